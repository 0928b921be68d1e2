/*
 * Tries the items of a list in order until one succeeds (at most limitCount tries). After a
 * success, goOn decides whether to try further items. Each try is told to loopStart (1-based index
 * and count), each success to loopSuccess, each failure to loopFailed, whose answer says whether
 * the failure is kept in the answer list (no loopFailed keeps it). The answer lists the kept tries:
 * the item, its index, the try's result and the result's data (the client, or the exception).
 */
using System.Runtime.CompilerServices;
using CALTAVIA.Center;

namespace CALTAVIA.Common.Core
{
    public static class TryAtLeastOneExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<KeyValuePair<T, (int s_index, (bool isOK, object data) m_Result, object data)>> TryAtLeastOne_Easy<T>(
            this IList<T> items,
            Func<T, int, (bool isOK, object data)> tryFunc,
            Func<T, (bool isOK, object data), int, bool> goOn,
            int limitCount,
            Action<(int sIndex, int serverCount)>? loopStart = null,
            Action<(int s_index, int server_count, QuoteClientReal qc)>? loopSuccess = null,
            Func<(int s_index, int server_count, Exception exception), bool>? loopFailed = null)
        {
            var result = new List<KeyValuePair<T, (int s_index, (bool isOK, object data) m_Result, object data)>>();
            var count = items.Count;
            for (int i = 0; i < count && i < limitCount; i++)
            {
                var item = items[i];
                loopStart?.Invoke((i + 1, count));
                var r = tryFunc(item, i);
                if (r.isOK)
                {
                    loopSuccess?.Invoke((i, count, (r.data as QuoteClientReal)!));
                    result.Add(new KeyValuePair<T, (int, (bool, object), object)>(item, (i, r, r.data)));
                    if (!goOn(item, r, i))
                        break;
                }
                else if (loopFailed == null || loopFailed((i, count, (r.data as Exception)!)))
                {
                    result.Add(new KeyValuePair<T, (int, (bool, object), object)>(item, (i, r, r.data)));
                }
            }
            return result;
        }
    }
}
