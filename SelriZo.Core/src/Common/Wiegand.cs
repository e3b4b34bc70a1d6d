using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelriZo.Common
{
    /// <summary>
    /// A user's Wiegand card. The code is a 24-bit number, stored as 8 decimal digits.
    /// </summary>
    public class Wiegand
    {
        public const int MAX_CODE = 0xFFFFFF;

        public Wiegand()
        {
            RalrefenGroups = new Dictionary<int, int>();
            for (int i = 1; i <= 4; i++)
            {
                RalrefenGroups.Add(i, 0);
            }
        }

        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Group slots 1..4; 0 marks a free slot.
        /// </summary>
        public Dictionary<int, int> RalrefenGroups { get; private set; }

        /// <summary>
        /// Shows a stored code in the given format: 1234 is "00001234" (Decimal), "0004D2" (Hex),
        /// "000-01234" (Notation: high byte, then the low 16 bits), "00000004D2" (Wiegand40Bits)
        /// or "1234" (DecNoFormat). Text that is not a code comes back unchanged.
        /// </summary>
        public static string FormatCode(string code, WiegandCodeFormat format)
        {
            int value;
            return TryParse(code, WiegandCodeFormat.Decimal, out value) ? Write(value, format) : code;
        }

        /// <summary>
        /// The stored code of a code written in the given format. A code with a dash is read as
        /// "PPP-SSSSS", as transmitter codes are written: "012-00100" gives "00786532".
        /// Text that is not a code gives an empty string.
        /// </summary>
        public static string GetCode(string code, WiegandCodeFormat format)
        {
            int value;
            return TryParse(code, format, out value) ? Write(value, WiegandCodeFormat.Decimal) : string.Empty;
        }

        internal static string Write(int value, WiegandCodeFormat format)
        {
            switch (format)
            {
                case WiegandCodeFormat.Hex:
                    return value.ToString("X6");
                case WiegandCodeFormat.Wiegand40Bits:
                    return value.ToString("X10");
                case WiegandCodeFormat.Notation:
                    return string.Format("{0:000}-{1:00000}", value >> 16, value & 0xFFFF);
                case WiegandCodeFormat.DecNoFormat:
                    return value.ToString(CultureInfo.InvariantCulture);
                default:
                    return value.ToString("00000000");
            }
        }

        internal static bool TryParse(string code, WiegandCodeFormat format, out int value)
        {
            value = 0;
            if (code == null)
            {
                return false;
            }
            long number;
            string[] parts = code.Trim().Split('-');
            if (parts.Length == 2)
            {
                long serial;
                if (!ParseNumber(parts[0], false, out number) || !ParseNumber(parts[1], false, out serial)
                    || number > 0xFF || serial > 0xFFFF)
                {
                    return false;
                }
                number = (number << 16) | serial;
            }
            else if (parts.Length != 1 || format == WiegandCodeFormat.Notation
                || !ParseNumber(parts[0], format == WiegandCodeFormat.Hex || format == WiegandCodeFormat.Wiegand40Bits, out number))
            {
                return false;
            }
            if (number > MAX_CODE)
            {
                return false;
            }
            value = (int)number;
            return true;
        }

        private static bool ParseNumber(string text, bool hex, out long number)
        {
            number = 0;
            return text.Length > 0 && text.Length <= 10
                && long.TryParse(text, hex ? NumberStyles.AllowHexSpecifier : NumberStyles.None, CultureInfo.InvariantCulture, out number);
        }
    }
}
