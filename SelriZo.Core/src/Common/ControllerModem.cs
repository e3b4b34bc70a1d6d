using System.Collections.Generic;

namespace SelriZo.Common
{
    /// <summary>
    /// A modem of this computer and its dialog script, keyed from 1.
    /// </summary>
    public class ControllerModem
    {
        public ControllerModem()
        {
            DialogItems = new Dictionary<int, ModemDialogItem>();
        }

        public ControllerModem(string name, string comPort) : this()
        {
            Name = name;
            ComPort = comPort;
        }

        public int Id { get; set; }

        public string Name { get; set; } = string.Empty;

        public string ComPort { get; set; } = string.Empty;

        public Dictionary<int, ModemDialogItem> DialogItems { get; private set; }
    }
}
