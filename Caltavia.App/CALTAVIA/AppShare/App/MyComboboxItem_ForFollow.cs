/*
 * Combo box item types: the symbol item holds display text and a symbol, and the order-type item
 * holds display text and an integer order type.
 */
using CALTAVIA.AppShare.App;

namespace CALTAVIA.AppShare.App
{
    /// <summary>
    /// 品种自定义下拉菜单
    /// </summary>
    public class Symbol_ForFollowSymbolCMbx
    {
        public string Title { get; set; }

        public string Symbol { get; set; }

    }

    /// <summary>
    /// 跟随策略单类型下拉菜单
    /// </summary>
    public class Type_ForFollowTypeCMbx
    {
        public string Title { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public int OrderType { get; set; }
    }
}
