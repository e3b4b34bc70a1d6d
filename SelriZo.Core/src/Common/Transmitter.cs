using System.Collections.Generic;

namespace SelriZo.Common
{
    /// <summary>
    /// A user's radio transmitter. Its code is "PPP-SSSSS": a prefix of 1..255 and a serial of
    /// at most 65535.
    /// </summary>
    public class Transmitter
    {
        public Transmitter()
        {
            Buttons = new Dictionary<int, TransmitterButton>();
            for (int i = 1; i <= 4; i++)
            {
                Buttons.Add(i, new TransmitterButton());
            }
        }

        public string Code { get; set; } = string.Empty;

        public TransmitterType Type { get; set; }

        /// <summary>
        /// Buttons 1..4 (A..D).
        /// </summary>
        public Dictionary<int, TransmitterButton> Buttons { get; private set; }

        /// <summary>
        /// Shows a stored code in the given format. Hex is the stored form and returns the code
        /// as it is; the other formats write the 24-bit number that prefix and serial make
        /// (see Wiegand.FormatCode). Text that is not a code comes back unchanged.
        /// </summary>
        public static string FormatCode(string code, WiegandCodeFormat format)
        {
            int value;
            if (format == WiegandCodeFormat.Hex || !Wiegand.TryParse(code, WiegandCodeFormat.Notation, out value))
            {
                return code;
            }
            return Wiegand.Write(value, format);
        }
    }
}
