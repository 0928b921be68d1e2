/*
 * The mark that opens the comment of an order this program opens (QcHelper.GenerateComment), so
 * that ParseComment can tell its own orders from others.
 */
namespace CALTAVIA.Common.Core
{
    public static class COMMENT_CONST
    {
        public const string IB_COMMENT_CST = "IB";
    }
}
