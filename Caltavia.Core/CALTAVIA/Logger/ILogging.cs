/*
 * The program's logger as its callers see it (CommonHelper.Logger): set up once, lines written by
 * level (Sign) or by kind of text (SignSymbol), closed at exit.
 */
namespace CALTAVIA.Logger
{
    public interface ILogging
    {
        void Initialize(string? confDir = null, string? subRoot = null, bool autoWrap = false, int expireDays = 20, bool debugLogger = false);

        void FinalShutdown();

        void Log(string msg, Sign sign = Sign.INFO, bool isConnServer = false);

        void Log(string msg, SignSymbol sign = SignSymbol.Text, bool isConnServer = false);

        void Log_Inner(string msg, bool isConnServer = false);
    }

    /// <summary>
    /// 日志级别
    /// </summary>
    public enum Sign
    {
        TRACE,
        DEBUG,
        INFO,
        WARN,
        ERROR,
        FATAL
    }

    /// <summary>
    /// 日志内容类别
    /// </summary>
    public enum SignSymbol
    {
        Text
    }
}
