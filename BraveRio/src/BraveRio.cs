/*
 * Builds and checks the framed packets of a request/reply protocol, plus the payloads for its
 * memory read and write commands. CreateMessage wraps a command and payload in STX, addresses, a
 * packet id, a length byte, a CRC-16 and ETX, and advances the packet id kept in the instance.
 * Received bytes are fed to FetchRxMessage in chunks of any size. It gathers them in a 256-byte
 * buffer across calls until it holds a frame whose CRC, address and packet id all match, and
 * GetLastRxMessage then unpacks that frame. The receive count and valid flag persist after a good
 * frame, so ResetRx is needed before waiting for the next reply. The *_Read, *_Write, CMD_Send and
 * PARAMS_* helpers only build payloads to pass to CreateMessage.
 */
using System;

namespace BraveRio {
    public class BraveRio {

        /// <summary>
        /// Sent in byte 4 of a request; the values count up from 0xC0, so MEMORY_READ is 0xC3 and
        /// MEMORY_WRITE is 0xC4.
        /// </summary>
        protected enum EN_CommandCode {
            LOGIN = 0xC0,
            LOGOUT,
            VERSION,
            MEMORY_READ,
            MEMORY_WRITE,
        }

        /// <summary>
        /// Read back raw from byte 4 of a reply by GetLastRxMessage, so a byte outside this list
        /// still casts without error.
        /// </summary>
        protected enum EN_ErrorCode {
            OK = 0x00,
            GENERAL_ERROR,
            UNKNOW_COMMAND,
            INVALID_PASSWORD,
            NOT_LOGGED_IN,
            BAD_FORMAT,
            LOGIN_FORBIDDEN,
        }

        protected enum EN_MEMORY_AREA {
            AREA_0 = 0x00,
            AREA_1,
        }

        /// <summary>
        /// Offsets within memory area 0. Fields read with length 2 span two offsets, which is why
        /// NUMBER_OF_TRANSMITTERS at 0x02 is followed by 0x04. RESULT, CMD and PARAMS need both
        /// address bytes of a request.
        /// </summary>
        protected enum EN_MEMORY_AREA_0_ADDRESSES {
            STATUS = 0x00,
            ERROR = 0x01,
            NUMBER_OF_TRANSMITTERS = 0x02,
            NUMBER_OF_TRANSMITTERS_FREE_SPACE = 0x04,
            MEM1_SIZE = 0x06,
            NUM_EVENTS_AVAILABLE = 0x08,
            LAST_LOG_AVAILABLE = 0x0A,
            RESULT = 0x0100,
            CMD = 0x8000,
            PARAMS = 0x8100,
        }

        /// <summary>
        /// Written as a single byte to the CMD address by CMD_Send.
        /// </summary>
        protected enum EN_CMD_Code {
            COPY_CONFIG_TO_MEM1 = 0x01,
            WRITE_CONFIG_FROM_MEM1 = 0x02,
            COPY_TRANSMITTERS_DB_TO_MEM1 = 0x03,
            WRITE_TRANSMITTERS_DB_FROM_MEM1 = 0x04,
            DISPLAY_TEXT = 0x05,
            COPY_EVENTS_TO_MEM1 = 0x06,
            SET_DATE_TIME = 0x07,
            COPY_EVENTS_FROM_DATE_TO_MEM1 = 0x08,
        }


        protected const byte _STX_ = 2;
        protected const byte _ETX_ = 3;
        protected const int MESSAGE_RETRY_COUNT = 3;
        /// <summary>
        /// 300000 - 5000 = 295000 ms.
        /// </summary>
        protected const uint CONNECTION_TIMEOUT_MS = 300000 - 5000;
        protected const uint DEFAULT_SINGLE_MESSAGE_TIMEOUT_MS = 400;
        protected const int PASSWORD_LENGTH = 10;
        protected const int MAX_PAYLOAD_SIZE = 128;

        /// <summary>
        /// One CRC engine per instance; its lookup table is built once in its constructor.
        /// </summary>
        BraveRio_Crc16 clCrc16;
        public byte SourceAddress {
            get { return btSourceAddress; }
            set { btSourceAddress = value; }
        }
        public byte DestinationAddress {
            get { return btDestinationAddress; }
            set { btDestinationAddress = value; }
        }

        public uint SingleMessageTimeout {
            get { return dwSingleMessageTimeout; }
            set { dwSingleMessageTimeout = value; }
        }

        byte btSourceAddress;
        /// <summary>
        /// Id of the last message built; a reply is accepted only if it echoes this value.
        /// </summary>
        byte btPacketId;
        /// <summary>
        /// Number of bytes currently held in abtRxBuffer for the frame being assembled.
        /// </summary>
        int iRxCnt;
        byte[] abtRxBuffer;
        /// <summary>
        /// Set by FetchRxMessage on a complete, valid frame and cleared only by ResetRx.
        /// </summary>
        bool bValidRxMessage;
        byte btDestinationAddress;
        uint dwSingleMessageTimeout;

        /// <summary>
        /// The packet id starts at 0, so the first message sent carries id 1. Replies must be
        /// addressed to sourceaddress.
        /// </summary>
        public BraveRio(byte sourceaddress) {
            clCrc16 = new BraveRio_Crc16();
            SourceAddress = sourceaddress;
            DestinationAddress = 0x01;
            btPacketId = 0;
            iRxCnt = 0;
            bValidRxMessage = false;
            abtRxBuffer = new byte[256];
            dwSingleMessageTimeout = DEFAULT_SINGLE_MESSAGE_TIMEOUT_MS;
        }

        public BraveRio()
            : this(0xFF) { }

        protected ushort CalcCrc(byte[] buffer, int from, int size) {
            return clCrc16.ComputeChecksum(buffer, from, size);
        }
        protected byte LSB(ushort value) {
            return (byte)(value & 0x00FF);
        }
        protected byte MSB(ushort value) {
            return (byte)((value >> 8) & 0x00FF);
        }
        /// <summary>
        /// Example: lsb 0x34 and msb 0x12 give 0x34 + 256 * 0x12 = 0x1234.
        /// </summary>
        protected ushort MAKEWORD(byte lsb, byte msb) {
            return (ushort)(lsb + 256 * msb);
        }
        /// <summary>
        /// These uint overloads are chosen only when the argument's static type is uint. Callers
        /// that cast to ushort get the 16-bit versions above.
        /// </summary>
        protected byte LSB(uint value) {
            return (byte)(value & 0x000000FF);
        }
        protected byte LSB1(uint value) {
            return (byte)(value >> 8 & 0x000000FF);
        }
        protected byte MSB1(uint value) {
            return (byte)((value >> 16) & 0x000000FF);
        }
        protected byte MSB(uint value) {
            return (byte)((value >> 24) & 0x000000FF);
        }
        /// <summary>
        /// Example: MAKEDWORD(0x78, 0x56, 0x34, 0x12) returns 0x12345678.
        /// </summary>
        protected uint MAKEDWORD(byte lsb, byte lsb1, byte msb1, byte msb) {
            return lsb + (uint)(0x100 * lsb1) + (uint)(0x10000 * msb1) + (uint)(0x1000000 * msb);
        }

        /// <summary>
        /// Frame layout is STX, destination, source, packet id, command, payload length, payload,
        /// CRC low, CRC high, ETX. That is nine bytes of framing, so an empty or null payload gives
        /// a 9-byte frame.
        /// </summary>
        protected byte[] CreateMessage(byte destination_address, EN_CommandCode command, byte[] payload) {
            byte[] ret;
            if(payload == null || (payload.Length == 0)) {
                ret = new byte[9];
            } else {
                ret = new byte[9 + payload.Length];
            }
            ret[0] = _STX_;
            ret[1] = destination_address;
            ret[2] = SourceAddress;
            // Pre-increment and byte cast: the id is advanced before use and wraps from 255 to 0.
            ret[3] = btPacketId = (byte)(btPacketId + 1);
            ret[4] = (byte)command;
            ret[5] = (byte)(ret.Length - 9);
            if(ret[5] > 0) {
                for(int i = 0; i < payload.Length; ++i) {
                    ret[6 + i] = payload[i];
                }
            }
            // The CRC covers bytes 1 through the last payload byte. Length - 4 leaves out STX, the
            // two CRC bytes and ETX. With no payload, bytes 1..5 are hashed, the CRC goes to 6 and
            // 7, and ETX goes to 8.
            ushort crc = clCrc16.ComputeChecksum(ret, 1, ret.Length - 4);
            ret[ret.Length - 3] = LSB(crc);
            ret[ret.Length - 2] = MSB(crc);
            ret[ret.Length - 1] = _ETX_;
            return ret;
        }

        protected void ResetRx() {
            iRxCnt = 0;
            bValidRxMessage = false;
        }
        /// <summary>
        /// Returns true only once a whole valid frame is buffered. Partial data returns false and
        /// is kept for the next call. A bad ETX, CRC, address or packet id returns false and
        /// discards everything collected.
        /// </summary>
        protected bool FetchRxMessage(byte[] rxbuffer, int from, int count) {
            // Only at the start of a frame are leading bytes before STX skipped. If no STX is
            // found, count drops to 0 and nothing is stored.
            if(iRxCnt == 0) {
                for(; count > 0; --count) {
                    if(rxbuffer[from] == _STX_) {
                        break;
                    }
                    ++from;
                }
            }
            int i = 0;
            // Copies until the chunk is used up or the buffer is full. Bytes past the end of the
            // frame are copied too and stay in the buffer.
            while((i < count) && (iRxCnt < abtRxBuffer.Length)) {
                abtRxBuffer[iRxCnt] = rxbuffer[from];
                ++i;
                ++iRxCnt;
                ++from;
            }
            // The length byte at index 5 must be present before the frame size can be known.
            if(iRxCnt < 6) {
                return false;
            }
            // Example: a length byte of 4 means a 13-byte frame with ETX at index 12.
            int size = abtRxBuffer[5] + 9;
            if(iRxCnt < size) {
                return false;
            }
            if(abtRxBuffer[size - 1] != _ETX_) {
                iRxCnt = 0;
                return false;
            }

            // Same CRC range as CreateMessage: bytes 1 to size - 4.
            ushort rx_crc = clCrc16.ComputeChecksum(abtRxBuffer, 1, size - 4);
            if((LSB(rx_crc) != abtRxBuffer[size - 3]) || (MSB(rx_crc) != abtRxBuffer[size - 2])) {
                iRxCnt = 0;
                return false;
            }
            // The reply's destination must be this instance's SourceAddress. Its packet id must
            // equal the id of the last message built, so a late reply to an earlier request is
            // dropped.
            if((abtRxBuffer[1] != SourceAddress) || (abtRxBuffer[3] != btPacketId)) {
                iRxCnt = 0;
                return false;
            }
            bValidRxMessage = true;
            return true;
        }

        /// <summary>
        /// Returns false until FetchRxMessage has accepted a frame. The payload reference is left
        /// unchanged when the reply's length byte is 0, so callers must initialize it themselves.
        /// </summary>
        protected bool GetLastRxMessage(ref byte source_address, ref EN_ErrorCode errorcode, ref byte[] payload) {
            if(!bValidRxMessage) {
                return false;
            }
            source_address = abtRxBuffer[2];
            errorcode = (EN_ErrorCode)abtRxBuffer[4];
            if(abtRxBuffer[5] > 0) {
                payload = new byte[abtRxBuffer[5]];
                for(int i = 0; i < payload.Length; ++i) {
                    payload[i] = abtRxBuffer[6 + i];
                }
            }
            return true;
        }

        /// <summary>
        /// Read payload is area, address low byte, address high byte, byte count. The address is
        /// cut to 16 bits and the count to 8 bits. Example: RESULT_Read gives 00 00 01 20.
        /// </summary>
        byte[] GetMemoryReadMessage(EN_MEMORY_AREA area, uint address, int wanted_bytes) {
            byte[] data = new byte[4];
            data[0] = (byte)area;
            data[1] = LSB((ushort)address);
            data[2] = MSB((ushort)address);
            data[3] = (byte)wanted_bytes;

            return data;
        }
        /// <summary>
        /// Uses the enum's numeric value as the address.
        /// </summary>
        byte[] GetMemoryReadMessage(EN_MEMORY_AREA area, EN_MEMORY_AREA_0_ADDRESSES address, int wanted_bytes) {
            return GetMemoryReadMessage(area, (uint)address, wanted_bytes);
        }
        protected byte[] STATUS_Read() {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.STATUS, 0x01);
        }
        protected byte[] ERROR_Read() {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.ERROR, 0x01);
        }
        protected byte[] NTX_Read() {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.NUMBER_OF_TRANSMITTERS, 0x02);
        }
        protected byte[] NTX_FREE_Read() {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.NUMBER_OF_TRANSMITTERS_FREE_SPACE, 0x02);
        }
        protected byte[] MEM1_SIZE_Read() {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.MEM1_SIZE, 0x02);
        }
        protected byte[] NLOG_Read() {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.NUM_EVENTS_AVAILABLE, 0x02);
        }
        protected byte[] LAST_LOG_Read() {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.LAST_LOG_AVAILABLE, 0x07);
        }
        protected byte[] RESULT_Read() {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.RESULT, 32);
        }
        /// <summary>
        /// Offsets in area 1 are passed straight through as the address.
        /// </summary>
        protected byte[] MEM1_Read(int offset, int length) {
            return GetMemoryReadMessage(EN_MEMORY_AREA.AREA_1, (uint)offset, length);
        }
        /// <summary>
        /// Write payload is area, address low, address high, data length, then the data bytes. The
        /// length byte comes from the array size.
        /// </summary>
        protected byte[] GetMemoryWriteMessage(EN_MEMORY_AREA area, uint address, byte[] data_to_write) {
            byte[] data = new byte[4 + data_to_write.Length];
            data[0] = (byte)area;
            data[1] = LSB((ushort)address);
            data[2] = MSB((ushort)address);
            data[3] = (byte)data_to_write.Length;
            for(int i = 0; i < data_to_write.Length; ++i) {
                data[4 + i] = data_to_write[i];
            }
            return data;
        }
        /// <summary>
        /// Builds the same layout as the uint overload, taking the address from the enum value.
        /// </summary>
        protected byte[] GetMemoryWriteMessage(EN_MEMORY_AREA area, EN_MEMORY_AREA_0_ADDRESSES address, byte[] data_to_write) {
            byte[] data = new byte[4 + data_to_write.Length];
            data[0] = (byte)area;
            data[1] = LSB((ushort)address);
            data[2] = MSB((ushort)address);
            data[3] = (byte)data_to_write.Length;
            for(int i = 0; i < data_to_write.Length; ++i) {
                data[4 + i] = data_to_write[i];
            }
            return data;
        }
        protected byte[] MEM1_Write(int offset, byte[] data_to_write) {
            return GetMemoryWriteMessage(EN_MEMORY_AREA.AREA_1, (uint)offset, data_to_write);
        }
        /// <summary>
        /// Produces 00 00 80 01 followed by the command code: area 0, address 0x8000, one data
        /// byte.
        /// </summary>
        protected byte[] CMD_Send(EN_CMD_Code cmd) {
            byte[] payload = new byte[1];
            payload[0] = (byte)cmd;
            return GetMemoryWriteMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.CMD, payload);
        }
        /// <summary>
        /// Seven parameter bytes: second, minute, hour, day, month, then the year as low byte and
        /// high byte.
        /// </summary>
        protected byte[] PARAMS_SetDateTime(DateTime datetime_to_set) {
            byte[] data = new byte[7];

            data[0] = (byte)(datetime_to_set.Second);
            data[1] = (byte)(datetime_to_set.Minute);
            data[2] = (byte)(datetime_to_set.Hour);
            data[3] = (byte)(datetime_to_set.Day);
            data[4] = (byte)(datetime_to_set.Month);
            data[5] = (LSB((ushort)datetime_to_set.Year));
            data[6] = (MSB((ushort)datetime_to_set.Year));

            return GetMemoryWriteMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.PARAMS, data);
        }
        protected byte[] PARAMS_SetLcdText(string text) {
            // Keeps at most 32 characters. Each char is cast to byte, which keeps only its low 8
            // bits.
            int msgsize = text.Length > 32 ? 32 : text.Length;
            byte[] msg = new byte[msgsize];
            for(int i = 0; i < msgsize; ++i) {
                msg[i] = (byte)text[i];
            }
            return GetMemoryWriteMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.PARAMS, msg);
        }
        /// <summary>
        /// Size and CRC each go as low byte then high byte; a size above 65535 loses its upper
        /// bits.
        /// </summary>
        protected byte[] PARAMS_SetConfigurationSizeAndCrc(int size, ushort crc) {
            byte[] data = new byte[4];
            data[0] = (LSB((ushort)size));
            data[1] = (MSB((ushort)size));
            data[2] = (LSB(crc));
            data[3] = (MSB(crc));

            return GetMemoryWriteMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.PARAMS, data);
        }
        /// <summary>
        /// Transmitter count, data length and CRC, each as two bytes with the low byte first.
        /// </summary>
        protected byte[] PARAMS_SetTransmitterDBSizeAndCrc(int ntx, int length, ushort crc) {
            byte[] data = new byte[6];
            data[0] = (LSB((ushort)ntx));
            data[1] = (MSB((ushort)ntx));
            data[2] = (LSB((ushort)length));
            data[3] = (MSB((ushort)length));
            data[4] = (LSB(crc));
            data[5] = (MSB(crc));

            return GetMemoryWriteMessage(EN_MEMORY_AREA.AREA_0, EN_MEMORY_AREA_0_ADDRESSES.PARAMS, data);
        }
    }
}
