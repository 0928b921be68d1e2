/*
 * The XServer this program runs as: its id is the setting XServerId of the program's config file
 * (appSettings), read on first use; a test may set it.
 */
using System.Configuration;

namespace CALTAVIA.AppShare.App
{
    public class XServer
    {
        public static XServer Instance { get; } = new XServer();

        string _id;

        /// <summary>
        /// 当前 XServer 的 ID（配置项 XServerId）
        /// </summary>
        public string Id
        {
            get { return _id ??= ConfigurationManager.AppSettings["XServerId"]; }
            set { _id = value; }
        }
    }
}
