/*
 * Provides an instance logger that wraps each message and its file-name sign in a LogItem and
 * carries these through an InnerQueueUtility of LogItem. The class is marked obsolete, so code
 * that uses it gets a compiler warning.
 */
using System;
using System.Runtime.CompilerServices;

namespace CALTAVIA.Logger
{
    /// <summary>
    /// The attribute is given no error flag, so using this class compiles with a warning rather
    /// than failing.
    /// </summary>
    [Obsolete("Please use the [FixedLogUtility] By:Bing")]
    public class InnerLogTempUtility
    {
        private object[] __c_lck = new object[] { };
        private string root_d;
        private string r_tid;

        /// <summary>
        /// The element type is the private nested LogItem, so only this class can create the items
        /// this queue holds.
        /// </summary>
        private InnerQueueUtility<LogItem> _queueMsg;

        private string root_path { get; set; }

        /// <summary>
        /// Instanced logger.
        /// </summary>
        /// <param name="globalFolder">null = AppDirectory</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InnerLogTempUtility(string globalFolder = null)
        {
        }

        /// <summary>
        /// Log-Standard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLogStandard(string msg, string fileNameSign = "")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLogAsync(string msg, string fileNameSign = "")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLog(string msg, string fileNameSign = "")
        {
        }

        /// <summary>
        /// Ergodic Queue, and Sharing-Called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunConsumeTask()
        {
        }

        /// <summary>
        /// The parameter has the same name as the field root_d and hides it, so root_d inside this
        /// method means the argument, not the field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getFullPath(string root_d)
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteAsProduceMsgCore(LogItem obj)
        {
        }

        /// <summary>
        /// Pairs one message with the file-name sign it is meant for. Both values are reached
        /// through get and set methods instead of properties.
        /// </summary>
        private class LogItem
        {
            private string _msg;
            private string _fName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetMessage()
            {
                return default;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetMessage(string value)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetFileNameSign()
            {
                return default;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetFileNameSign(string value)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LogItem()
            {
            }

        }
    }
}
