/*
 * The program's start: the config file's settings into SystemData_, logging, unhandled errors
 * reported to the log and the tracing box, the local database schema, then the main window.
 */
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CALTAVIA.Logger;
using CALTAVIA.Servicer;

namespace CALTAVIA
{
    internal static class Program
    {
        [STAThread]
        internal static void Main()
        {
            Application.Run(Start());
            CommonHelper.Logger.FinalShutdown();
        }

        /// <summary>
        /// Everything of the start up to the main window, which it returns (Main runs it).
        /// </summary>
        internal static MainForm Start()
        {
            // A relative database path lies in the program's folder.
            SystemData_.ServerInfo.Database.Master_Local_Base_Biz = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["Master_Local_Base_Biz"]);
            CommonHelper.Logger.Initialize();
            UnhandledExceptionReporter.SetLogger(msg =>
            {
                CommonHelper.Logger.Log(msg, Sign.ERROR);
                CommonView.Tip_Tracing(msg, Color.Red);
            });
            LocalService.EnsureSchema();

            Application.EnableVisualStyles();
            return new MainForm(new LocalService());
        }
    }
}
