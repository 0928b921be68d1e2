/*
 * Regular expression matches as a list, so callers can count, index and use LINQ on them.
 */
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace CALTAVIA.Common.Core
{
    public static class MathUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Match> RegularMatch(string input, string pattern)
        {
            return Regex.Matches(input ?? "", pattern).Cast<Match>().ToList();
        }
    }
}
