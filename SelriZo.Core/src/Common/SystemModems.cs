using System.Collections.Generic;

namespace SelriZo.Common
{
    /// <summary>
    /// The modems of this computer, by name.
    /// </summary>
    public static class SystemModems
    {
        private static readonly Dictionary<string, ControllerModem> _modems = new Dictionary<string, ControllerModem>();

        public static Dictionary<string, ControllerModem> Dictionary
        {
            get { return _modems; }
        }

        public static void Clear()
        {
            _modems.Clear();
        }

        /// <summary>
        /// Adds the modem under its name, replacing one of the same name.
        /// </summary>
        public static void Add(ControllerModem modem)
        {
            _modems[modem.Name] = modem;
        }

        /// <summary>
        /// The modem of that name, or null.
        /// </summary>
        public static ControllerModem Modem(string name)
        {
            ControllerModem modem;
            _modems.TryGetValue(name, out modem);
            return modem;
        }
    }
}
