using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelriZo.Common
{
    /// <summary>
    /// One event, logged by the host or read from a controller. Relays, TransmitterButtons and
    /// RalrefenButtons are bit masks as the controller records them: bit 0 is relay or button 1.
    /// </summary>
    public class RalrefenEvent
    {
        public RalrefenEvent(DateTime eventDate)
        {
            EventDate = eventDate;
        }

        public DateTime EventDate { get; private set; }

        public RalrefenEventType EventType { get; set; }

        public RalrefenEventSource SourceType { get; set; }

        public string Details { get; set; } = string.Empty;

        /// <summary>
        /// Transmitter ("PPP-SSSSS") or Wiegand code that caused the event.
        /// </summary>
        public string SourceDeviceCode { get; set; } = string.Empty;

        public int SourceDeviceId { get; set; }

        public int SourceDeviceGroup { get; set; }

        public int SourceDeviceAddress { get; set; }

        public int EventIdStamp { get; set; }

        public int UserId { get; set; }

        public int Relays { get; set; }

        public int TransmitterButtons { get; set; }

        public int RalrefenButtons { get; set; }

        /// <summary>
        /// The relays that worked, as "1,3".
        /// </summary>
        public string DecodedRalrefenRelays
        {
            get { return DecodeRelays(null); }
        }

        /// <summary>
        /// The transmitter buttons pressed, as "A,C".
        /// </summary>
        public string DecodedTransmitterButtons
        {
            get { return string.Join(",", Decode(TransmitterButtons).ConvertAll(n => ((char)('A' + n - 1)).ToString())); }
        }

        /// <summary>
        /// The controller's own buttons pressed, as "1,2".
        /// </summary>
        public string DecodedRalrefenButtons
        {
            get { return string.Join(",", Decode(RalrefenButtons)); }
        }

        /// <summary>
        /// The relays that worked, each followed by its description on the given controller when
        /// it has one: "1 (Gate),3".
        /// </summary>
        public string DecodeRelays(Controller controller)
        {
            return string.Join(",", Decode(Relays).ConvertAll(n =>
            {
                ControllerRelay relay;
                if (controller != null && controller.Relays.TryGetValue(n, out relay) && !string.IsNullOrWhiteSpace(relay.Description))
                {
                    return string.Format("{0} ({1})", n, relay.Description.Trim());
                }
                return n.ToString(CultureInfo.InvariantCulture);
            }));
        }

        /// <summary>
        /// A number for the event's date, type, source and codes, the same for the same event
        /// read twice.
        /// </summary>
        public int BuildEventIdStamp()
        {
            string key = string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMddHHmmss}|{1}|{2}|{3}|{4}|{5}|{6}",
                EventDate, (int)EventType, SourceDeviceId, SourceDeviceCode, Relays, TransmitterButtons, RalrefenButtons);
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in key)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        // The 1-based numbers of the set bits.
        private static List<int> Decode(int mask)
        {
            List<int> numbers = new List<int>();
            for (int bit = 0; bit < 32; bit++)
            {
                if ((mask & (1 << bit)) != 0)
                {
                    numbers.Add(bit + 1);
                }
            }
            return numbers;
        }
    }
}
