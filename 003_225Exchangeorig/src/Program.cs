using System;
using System.Windows.Forms;

namespace PrinoVex.ExportImportMigration
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. The program starts as the demo version.
        /// </summary>
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(true));
        }
    }
}
