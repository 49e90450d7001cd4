using System;
using System.Windows.Forms;
using AdkNet4Wrapper;

namespace DorvoTix
{
    static class Program
    {
        /// <summary>
        /// Opens the accounting company named by the settings, runs the main window and closes the
        /// company when it shuts.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ADKERROR error = Api.AdkOpen(Properties.Settings.Default.CompanyFile);
            if (error.lRc != 0)
            {
                string s = new string(' ', 200);
                Api.AdkGetErrorText(ref error, 0, ref s, 200);
                MessageBox.Show($"Kan inte öppna företaget {Properties.Settings.Default.CompanyFile}: {s}", "DorvoTix", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                Application.Run(new MainForm());
            }
            finally
            {
                Api.AdkClose();
            }
        }
    }
}
