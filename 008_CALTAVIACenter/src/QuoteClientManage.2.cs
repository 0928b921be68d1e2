/*
 * The members of QuoteClientManage that the account start, pause and copy paths call and that the
 * next issue writes ("Accounts start and pause, signal orders are copied to followers, follower
 * risk is checked"): declared here with the signatures their callers need, each throwing until then.
 */
using CALTAVIA.Entity;
using EnumTable = System.EnumData_.Table;

namespace CALTAVIA.Center
{
    public partial class QuoteClientManage
    {
        internal const string Issue8 = "Accounts start and pause, signal orders are copied to followers, follower risk is checked (QuoteClientManage, part 008)";

        static Task<Result<object>> ExecLoginAsync(T_L_TradeAccount accountEn,
            Action<(EnumTable.T_L_TradeAccount.InnerStatus innerStatus, string progressMsg)> progressNotice,
            Action<(int token, int loop_max)>? loginLoopStart)
            => throw new NotImplementedException(Issue8);

        static Task<Result<object>> quoteReal_logout_async(int account, int type, bool bySystem,
            Action<(EnumTable.T_L_TradeAccount.InnerStatus? innerStatus, string progressMsg)>? progressNotice)
            => throw new NotImplementedException(Issue8);

        static Task CheckFollowerRiskAsync(QuoteClientReal signal)
            => throw new NotImplementedException(Issue8);

        static Task<int> CompareAllFixedOrder_Follow_withSymbol_act(string symbol)
            => throw new NotImplementedException(Issue8);
    }
}
