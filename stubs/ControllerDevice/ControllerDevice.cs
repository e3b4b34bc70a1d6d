// Stand-in for the access-control controller device that the BraveRio frames address. It listens
// on 127.0.0.1 and answers LOGIN, LOGOUT, VERSION, MEMORY_READ and MEMORY_WRITE, runs the commands
// written to the CMD register, keeps the configuration and transmitter images as written and an
// event log loaded from a file. With --modem it first answers a modem's AT dialog. Serial and USB
// controllers reach it through a pseudo-terminal that socat links to its port.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ControllerDevice {
    /// <summary>
    /// One controller on the line: password, registers, MEM1, images and event log. A slave is
    /// reached through its master and accepts a login only once the master is logged in.
    /// </summary>
    class Station : BraveRio.BraveRio {
        /// <summary>
        /// An event record: its date in the SET_DATE_TIME layout (7 bytes), the event type, then
        /// the code, relays and buttons as the host reads them.
        /// </summary>
        const int EVENT_RECORD_SIZE = 16;
        const byte EVENT_SET_TIME = 13;
        const int VERSION_LENGTH = 16;

        public readonly byte Address;
        public Station Master;
        public bool Modem;
        public TimeSpan Idle = TimeSpan.FromMinutes(5);
        public readonly Dictionary<byte, Station> Line;
        string password;
        readonly string version;
        readonly int capacity;
        readonly byte[] mem1 = new byte[0xFFFF];
        readonly List<byte[]> events = new List<byte[]>();
        byte[] parameters = new byte[0];
        byte[] config;
        byte[] users = new byte[0];
        int ntx;
        int mem1Used;
        EN_ErrorCode error;

        public Station(byte address, string password, string version, int capacity, Dictionary<byte, Station> line)
            : base(address) {
            Address = address;
            this.password = password;
            this.version = version;
            this.capacity = capacity;
            Line = line;
            line[address] = this;
        }

        /// <summary>
        /// One event a line: "yyyy-MM-dd HH:mm:ss" then the record bytes after the date in hex,
        /// e.g. "2024-05-01 08:30:00 00 39 30 01 00 01 01 00 00". Blank and '#' lines are skipped.
        /// </summary>
        public void LoadEvents(string path) {
            foreach(string line in File.ReadAllLines(path)) {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if(parts.Length < 2 || parts[0].StartsWith("#")) {
                    continue;
                }
                DateTime date = DateTime.ParseExact(parts[0] + " " + parts[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                byte[] rest = parts.Skip(2).Select(h => byte.Parse(h, NumberStyles.HexNumber)).ToArray();
                events.Add(Record(date, rest));
            }
        }

        byte[] Record(DateTime date, byte[] rest) {
            byte[] record = new byte[EVENT_RECORD_SIZE];
            DateBytes(date).CopyTo(record, 0);
            Array.Copy(rest, 0, record, 7, Math.Min(rest.Length, EVENT_RECORD_SIZE - 7));
            return record;
        }

        byte[] DateBytes(DateTime date) {
            // PARAMS_SetDateTime holds the 7 date bytes after its 4-byte memory header.
            return PARAMS_SetDateTime(date).Skip(4).ToArray();
        }

        DateTime? DateOf(byte[] data) {
            try {
                return new DateTime(MAKEWORD(data[5], data[6]), data[4], data[3], data[2], data[1], data[0]);
            } catch(ArgumentOutOfRangeException) {
                return null;
            } catch(IndexOutOfRangeException) {
                return null;
            }
        }

        static byte[] Pad(string text, int length) {
            byte[] padded = new byte[length];
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            Array.Copy(bytes, padded, Math.Min(bytes.Length, length));
            return padded;
        }

        /// <summary>
        /// Serves one connection: the modem dialog if any, then frames to the stations on the line.
        /// A login lapses after Idle (five minutes unless --idle gives seconds) without frames.
        /// </summary>
        public void Serve(TcpClient client) {
            using(client) {
                NetworkStream stream = client.GetStream();
                var session = new HashSet<byte>();
                var rx = new List<byte>();
                DateTime last = DateTime.Now;
                byte[] buffer = new byte[256];
                int count;
                try {
                    if(Modem && !AnswerModem(stream)) {
                        return;
                    }
                    while((count = stream.Read(buffer, 0, buffer.Length)) > 0) {
                        rx.AddRange(buffer.Take(count));
                        byte[] frame;
                        while((frame = NextFrame(rx)) != null) {
                            Station station;
                            if(!Line.TryGetValue(frame[1], out station)) {
                                continue;
                            }
                            if(DateTime.Now - last > Idle) {
                                session.Clear();
                            }
                            last = DateTime.Now;
                            byte[] reply;
                            lock(Line) {
                                reply = station.Answer(frame, session);
                            }
                            stream.Write(reply, 0, reply.Length);
                        }
                    }
                } catch(IOException) {
                }
            }
        }

        /// <summary>
        /// Command mode of a Hayes modem: each line ending in CR is answered OK, a dial (ATD...)
        /// with CONNECT, after which the line carries frames.
        /// </summary>
        bool AnswerModem(Stream stream) {
            var line = new StringBuilder();
            int b;
            while((b = stream.ReadByte()) >= 0) {
                if(b != '\r') {
                    if(b != '\n') {
                        line.Append((char)b);
                    }
                    continue;
                }
                string command = line.ToString().Trim().ToUpperInvariant();
                line.Clear();
                if(command.Length == 0) {
                    continue;
                }
                string answer = !command.StartsWith("AT") ? "ERROR" : command.StartsWith("ATD") ? "CONNECT 9600" : "OK";
                Console.WriteLine("modem: {0} -> {1}", command, answer);
                byte[] bytes = Encoding.ASCII.GetBytes("\r\n" + answer + "\r\n");
                stream.Write(bytes, 0, bytes.Length);
                if(answer.StartsWith("CONNECT")) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the next whole frame with a good end marker and CRC from the bytes received; bytes
        /// that cannot start one are dropped.
        /// </summary>
        byte[] NextFrame(List<byte> rx) {
            while(true) {
                int start = rx.IndexOf(_STX_);
                if(start < 0) {
                    rx.Clear();
                    return null;
                }
                rx.RemoveRange(0, start);
                if(rx.Count < 6 || rx.Count < rx[5] + 9) {
                    return null;
                }
                byte[] frame = rx.Take(rx[5] + 9).ToArray();
                ushort crc = CalcCrc(frame, 1, frame.Length - 4);
                if(frame[frame.Length - 1] == _ETX_ && frame[frame.Length - 3] == LSB(crc) && frame[frame.Length - 2] == MSB(crc)) {
                    rx.RemoveRange(0, frame.Length);
                    return frame;
                }
                rx.RemoveAt(0);
            }
        }

        byte[] Answer(byte[] frame, HashSet<byte> session) {
            byte[] payload = frame.Skip(6).Take(frame[5]).ToArray();
            byte[] data = null;
            EN_ErrorCode code = EN_ErrorCode.OK;
            EN_CommandCode command = (EN_CommandCode)frame[4];
            if(command == EN_CommandCode.LOGIN) {
                if(Master != null && !session.Contains(Master.Address)) {
                    code = EN_ErrorCode.LOGIN_FORBIDDEN;
                } else if(!payload.SequenceEqual(Pad(password, PASSWORD_LENGTH))) {
                    code = EN_ErrorCode.INVALID_PASSWORD;
                } else {
                    session.Add(Address);
                }
            } else if(!session.Contains(Address)) {
                code = EN_ErrorCode.NOT_LOGGED_IN;
            } else {
                switch(command) {
                    case EN_CommandCode.LOGOUT:
                        session.Remove(Address);
                        break;
                    case EN_CommandCode.VERSION:
                        data = Pad(version, VERSION_LENGTH);
                        break;
                    case EN_CommandCode.MEMORY_READ:
                        data = payload.Length == 4 ? Read(payload[0], MAKEWORD(payload[1], payload[2]), payload[3]) : null;
                        code = data == null ? EN_ErrorCode.BAD_FORMAT : EN_ErrorCode.OK;
                        break;
                    case EN_CommandCode.MEMORY_WRITE:
                        code = payload.Length == 4 + payload[3] ? Write(payload[0], MAKEWORD(payload[1], payload[2]), payload.Skip(4).ToArray()) : EN_ErrorCode.BAD_FORMAT;
                        break;
                    default:
                        code = EN_ErrorCode.UNKNOW_COMMAND;
                        break;
                }
            }
            Console.WriteLine("{0}: {1} -> {2}", Address, command, code);

            int length = data == null ? 0 : data.Length;
            byte[] reply = new byte[length + 9];
            reply[0] = _STX_;
            reply[1] = frame[2];
            reply[2] = Address;
            reply[3] = frame[3];
            reply[4] = (byte)code;
            reply[5] = (byte)length;
            if(length > 0) {
                data.CopyTo(reply, 6);
            }
            ushort crc = CalcCrc(reply, 1, reply.Length - 4);
            reply[reply.Length - 3] = LSB(crc);
            reply[reply.Length - 2] = MSB(crc);
            reply[reply.Length - 1] = _ETX_;
            return reply;
        }

        /// <summary>
        /// Area 0 holds the registers from STATUS to LAST_LOG_AVAILABLE, area 1 is MEM1. STATUS is
        /// 0 (ready): a command has run by the time its CMD write is answered. ERROR is its result.
        /// </summary>
        byte[] Read(int area, int address, int count) {
            byte[] from = mem1;
            if(area == (int)EN_MEMORY_AREA.AREA_0) {
                from = new byte[(int)EN_MEMORY_AREA_0_ADDRESSES.LAST_LOG_AVAILABLE + 7];
                from[(int)EN_MEMORY_AREA_0_ADDRESSES.ERROR] = (byte)error;
                Word(from, EN_MEMORY_AREA_0_ADDRESSES.NUMBER_OF_TRANSMITTERS, ntx);
                Word(from, EN_MEMORY_AREA_0_ADDRESSES.NUMBER_OF_TRANSMITTERS_FREE_SPACE, capacity - ntx);
                Word(from, EN_MEMORY_AREA_0_ADDRESSES.MEM1_SIZE, mem1Used);
                if(events.Count > 0) {
                    Array.Copy(events[events.Count - 1], 0, from, (int)EN_MEMORY_AREA_0_ADDRESSES.LAST_LOG_AVAILABLE, 7);
                }
            }
            if(count > MAX_PAYLOAD_SIZE || address + count > from.Length) {
                return null;
            }
            return from.Skip(address).Take(count).ToArray();
        }

        void Word(byte[] registers, EN_MEMORY_AREA_0_ADDRESSES address, int value) {
            registers[(int)address] = LSB((ushort)value);
            registers[(int)address + 1] = MSB((ushort)value);
        }

        int Parameter(int offset) {
            return MAKEWORD(parameters[offset], parameters[offset + 1]);
        }

        EN_ErrorCode Write(int area, int address, byte[] data) {
            if(area == (int)EN_MEMORY_AREA.AREA_1 && address + data.Length <= mem1.Length) {
                data.CopyTo(mem1, address);
                return EN_ErrorCode.OK;
            }
            if(area == (int)EN_MEMORY_AREA.AREA_0 && address == (int)EN_MEMORY_AREA_0_ADDRESSES.PARAMS) {
                parameters = data;
                return EN_ErrorCode.OK;
            }
            if(area == (int)EN_MEMORY_AREA.AREA_0 && address == (int)EN_MEMORY_AREA_0_ADDRESSES.CMD && data.Length == 1) {
                error = Run((EN_CMD_Code)data[0]);
                Console.WriteLine("{0}: {1} -> {2}", Address, (EN_CMD_Code)data[0], error);
                return EN_ErrorCode.OK;
            }
            return EN_ErrorCode.BAD_FORMAT;
        }

        EN_ErrorCode Run(EN_CMD_Code command) {
            DateTime? date;
            switch(command) {
                case EN_CMD_Code.COPY_CONFIG_TO_MEM1:
                    return config == null ? EN_ErrorCode.GENERAL_ERROR : ToMem1(config);
                case EN_CMD_Code.WRITE_CONFIG_FROM_MEM1:
                    // PARAMS: size, CRC.
                    if(parameters.Length != 4 || !CrcMatches(Parameter(0), Parameter(2))) {
                        return EN_ErrorCode.BAD_FORMAT;
                    }
                    config = mem1.Take(Parameter(0)).ToArray();
                    // The configuration image starts with the login password.
                    password = Encoding.ASCII.GetString(config, 0, PASSWORD_LENGTH).TrimEnd('\0');
                    return EN_ErrorCode.OK;
                case EN_CMD_Code.COPY_TRANSMITTERS_DB_TO_MEM1:
                    return ToMem1(users);
                case EN_CMD_Code.WRITE_TRANSMITTERS_DB_FROM_MEM1:
                    // PARAMS: number of transmitters, size, CRC.
                    if(parameters.Length != 6 || !CrcMatches(Parameter(2), Parameter(4))) {
                        return EN_ErrorCode.BAD_FORMAT;
                    }
                    if(Parameter(0) > capacity) {
                        return EN_ErrorCode.GENERAL_ERROR;
                    }
                    ntx = Parameter(0);
                    users = mem1.Take(Parameter(2)).ToArray();
                    return EN_ErrorCode.OK;
                case EN_CMD_Code.DISPLAY_TEXT:
                    Console.WriteLine("{0}: LCD [{1}]", Address, Encoding.ASCII.GetString(parameters));
                    return EN_ErrorCode.OK;
                case EN_CMD_Code.COPY_EVENTS_TO_MEM1:
                    return ToMem1(EventsSince(DateTime.MinValue));
                case EN_CMD_Code.COPY_EVENTS_FROM_DATE_TO_MEM1:
                    date = parameters.Length == 7 ? DateOf(parameters) : null;
                    return date == null ? EN_ErrorCode.BAD_FORMAT : ToMem1(EventsSince(date.Value));
                case EN_CMD_Code.SET_DATE_TIME:
                    date = parameters.Length == 7 ? DateOf(parameters) : null;
                    if(date == null) {
                        return EN_ErrorCode.BAD_FORMAT;
                    }
                    events.Add(Record(date.Value, new[] { EVENT_SET_TIME }));
                    return EN_ErrorCode.OK;
            }
            return EN_ErrorCode.UNKNOW_COMMAND;
        }

        bool CrcMatches(int size, int crc) {
            return size <= mem1.Length && CalcCrc(mem1, 0, size) == crc;
        }

        /// <summary>
        /// The events from a date on, in log order, as many whole records as MEM1 holds.
        /// </summary>
        byte[] EventsSince(DateTime since) {
            return events.Where(e => DateOf(e) >= since).Take(mem1.Length / EVENT_RECORD_SIZE).SelectMany(e => e).ToArray();
        }

        EN_ErrorCode ToMem1(byte[] image) {
            image.CopyTo(mem1, 0);
            mem1Used = image.Length;
            return EN_ErrorCode.OK;
        }
    }

    static class Program {
        const string USAGE = "ControllerDevice --port N --password P --version V [--events FILE] [--address A] [--capacity N] [--idle SECONDS] [--modem] [--slave ADDRESS:PASSWORD]...";

        static int Main(string[] args) {
            var options = new Dictionary<string, string>();
            var slaves = new List<string>();
            for(int i = 0; i < args.Length; ++i) {
                if(args[i] == "--modem") {
                    options[args[i]] = "";
                } else if(i + 1 < args.Length && args[i] == "--slave") {
                    slaves.Add(args[++i]);
                } else if(i + 1 < args.Length && args[i].StartsWith("--")) {
                    options[args[i]] = args[++i];
                } else {
                    Console.Error.WriteLine(USAGE);
                    return 2;
                }
            }
            if(!options.ContainsKey("--port") || !options.ContainsKey("--password") || !options.ContainsKey("--version")) {
                Console.Error.WriteLine(USAGE);
                return 2;
            }
            string value;
            int capacity = options.TryGetValue("--capacity", out value) ? int.Parse(value) : 1000;
            var line = new Dictionary<byte, Station>();
            var master = new Station(options.TryGetValue("--address", out value) ? byte.Parse(value) : (byte)1,
                options["--password"], options["--version"], capacity, line);
            master.Modem = options.ContainsKey("--modem");
            if(options.TryGetValue("--idle", out value)) {
                master.Idle = TimeSpan.FromSeconds(int.Parse(value));
            }
            if(options.TryGetValue("--events", out value)) {
                master.LoadEvents(value);
            }
            foreach(string slave in slaves) {
                string[] parts = slave.Split(new[] { ':' }, 2);
                new Station(byte.Parse(parts[0]), parts[1], options["--version"], capacity, line).Master = master;
            }

            var listener = new TcpListener(IPAddress.Loopback, int.Parse(options["--port"]));
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:{0}", ((IPEndPoint)listener.LocalEndpoint).Port);
            while(true) {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => master.Serve(client)) { IsBackground = true }.Start();
            }
        }
    }
}
