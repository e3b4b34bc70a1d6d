using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using SelriZo.AccessPersistence;

namespace SelriZo
{
    static class Program
    {
        /// <summary>
        /// The language is loaded before any form reads its texts; the system database and its
        /// modems, and the lists the forms bind to, are ready before the main window is built.
        /// Login happens per site, from the sites list.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LoadSystemData();
            Application.Run(new ContainerForm());
        }

        /// <summary>
        /// What the main window needs before it is built.
        /// </summary>
        internal static void LoadSystemData()
        {
            UIUtils.SetDefaultLanguage();
            if (!UiDataSources.DataSourcesInitializationComplete)
            {
                // The language file could not be loaded: the lists are built with placeholder texts.
                UiDataSources.Load();
            }

            UIUtils.GetSystemDb();
            // The modems of this computer, by port: a modem may sit on any serial port, and takes
            // the port's name.
            Dictionary<string, string> modems = new Dictionary<string, string>();
            foreach (string port in SerialPort.GetPortNames())
            {
                modems[port] = port;
            }
            SiteConfiguration.PopulateModemsData(modems);
        }
    }
}
