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
using D99HpuLQVMbsfLO3eh;

namespace CALTAVIA
{
    internal static class Program
    {
        [STAThread]
        internal static void Main()
        {
            // A relative database path lies in the program's folder.
            SystemData_.ServerInfo.Database.Master_Local_Base_Biz = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["Master_Local_Base_Biz"]);
            CommonHelper.Logger.Initialize();
            ApbrnUnrZRuREym3dL.SetLogger(msg =>
            {
                CommonHelper.Logger.Log(msg, Sign.ERROR);
                CommonView.Tip_Tracing(msg, Color.Red);
            });
            LocalService.EnsureSchema();

            Application.EnableVisualStyles();
            Application.Run(new MainForm(new LocalService()));
            CommonHelper.Logger.FinalShutdown();
        }
    }
}
