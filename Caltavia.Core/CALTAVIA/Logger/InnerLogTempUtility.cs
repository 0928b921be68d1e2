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
        private object[] _lock = new object[] { };
        private string root_d;
        private string _consumerThreadId;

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
            root_d = globalFolder ?? AppDomain.CurrentDomain.BaseDirectory;
            root_path = getFullPath(root_d);
            _queueMsg = new InnerQueueUtility<LogItem>();
        }

        /// <summary>
        /// Log-Standard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLogStandard(string msg, string fileNameSign = "")
        {
            WriteLogAsync($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] {msg}", fileNameSign);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLogAsync(string msg, string fileNameSign = "")
        {
            var item = new LogItem();
            item.SetMessage(msg);
            item.SetFileNameSign(fileNameSign);
            _queueMsg.ProduceMsg(item);
            RunConsumeTask();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLog(string msg, string fileNameSign = "")
        {
            // One file per sign and day under the global folder: 20240131_sign.log (20240131.log without a sign).
            var file = Path.Combine(root_path, $"{DateTime.Now:yyyyMMdd}{(string.IsNullOrEmpty(fileNameSign) ? "" : "_" + fileNameSign)}.log");
            lock (_lock)
            {
                File.AppendAllText(file, msg + Environment.NewLine, System.Text.Encoding.UTF8);
            }
        }

        /// <summary>
        /// Ergodic Queue, and Sharing-Called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunConsumeTask()
        {
            lock (_lock)
            {
                if (_consumerThreadId != null)
                    return;
                // The thread that started the consumer.
                _consumerThreadId = Environment.CurrentManagedThreadId.ToString();
            }
            _queueMsg.ConsumeMsgTask(WriteAsProduceMsgCore);
        }

        /// <summary>
        /// The parameter has the same name as the field root_d and hides it, so root_d inside this
        /// method means the argument, not the field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getFullPath(string root_d)
        {
            var path = Path.Combine(Path.GetFullPath(root_d), "logs");
            Directory.CreateDirectory(path);
            return path;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteAsProduceMsgCore(LogItem obj)
        {
            WriteLog(obj.GetMessage(), obj.GetFileNameSign());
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
                return _msg;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetMessage(string value)
            {
                _msg = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetFileNameSign()
            {
                return _fName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetFileNameSign(string value)
            {
                _fName = value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public LogItem()
            {
                _msg = string.Empty;
                _fName = string.Empty;
            }

        }
    }
}
