using System.Collections.Generic;
using System.IO;

namespace SelriZo.Common
{
    /// <summary>
    /// A controller reached through a modem.
    /// </summary>
    public class ModemController : Controller
    {
        public ModemController()
        {
            CommunicationType = CommunicationType.Modem;
        }

        /// <summary>
        /// The serial port of the modem named ModemName in SystemModems.
        /// </summary>
        protected override Stream OpenLink()
        {
            ControllerModem modem = SystemModems.Modem(ModemName);
            return modem == null ? null : OpenSerialPort(modem.ComPort, BaudRate);
        }

        /// <summary>
        /// Runs the modem's script: the dial step sends PhoneNumber after its command, an init
        /// step the controller's ModemInitString when it has one.
        /// </summary>
        protected override bool Dial()
        {
            Dictionary<int, ModemDialogItem> items = SystemModems.Modem(ModemName).DialogItems;
            int step = 0;
            foreach (ModemDialogItem item in items.Values)
            {
                string request = item.CommandToSend;
                if (item.Command == ModemCommand.Dial)
                {
                    request += PhoneNumber;
                }
                else if (item.Command == ModemCommand.Init && !string.IsNullOrEmpty(ModemInitString))
                {
                    request = ModemInitString;
                }
                if (!ModemStep(request, item.ExpectedAnswer, 100 * ++step / items.Count))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
