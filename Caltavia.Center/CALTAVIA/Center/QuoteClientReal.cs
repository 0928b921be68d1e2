using ServerAPIExtend;
using TradingAPI.MT4Server;

namespace CALTAVIA.Center
{
    /// <summary>
    /// mt4真实的QuoteClient,继承TradingAPI.MT4Server的QuoteClient
    /// </summary>
    public class QuoteClientReal : TradingAPI.MT4Server.QuoteClient
    {
        /// <summary>
        /// 服务器功能Id状态Id
        /// </summary>
        public string SessionId { get; set; }
        /// <summary>
        /// _连接失败 _连接成功
        /// </summary>
        public bool __IsOnline { get; set; } = true;

        /// <summary>
        /// 登录的账户id
        /// </summary>
        public string __AccountId { get; set; }

        /// <summary>
        /// 登录的账户用户类型
        /// </summary>
        public int __AccountUser { get; set; }

        /// <summary>
        /// 订阅类型
        /// </summary>
        public int __Type { get; set; }

        //下单Api对象
        public OrderClient OrderChannel { get; set; }

        /// <summary>
        /// 最近处理的报价时间（服务器时间）
        /// </summary>
        public DateTime LastProcessTime { get; set; }

        /// <summary>
        /// 找不到连接时代替它的空连接（不连任何服务器）
        /// </summary>
        public static readonly QuoteClientReal Disable_Connecter = new QuoteClientReal();
    }
}
