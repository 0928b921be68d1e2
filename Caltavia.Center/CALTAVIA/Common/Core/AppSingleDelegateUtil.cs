/*
 * Process-wide client actions: a client that has to quit is logged out and taken out of the
 * in-memory client cache (SdkCacheUtil) by server host and account.
 */
using System.Runtime.CompilerServices;
using CALTAVIA.Buffer.Cache;

namespace CALTAVIA.Common.Core
{
    public static class AppSingleDelegateUtil
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveClientsForExit(string host, int account)
        {
            foreach (var qc in SdkCacheUtil.RemoveAll(host, account))
                QcOpHelper.Disconnect(qc);
        }
    }
}
