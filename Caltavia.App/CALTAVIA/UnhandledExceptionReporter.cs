/*
 * Reports unhandled exceptions as text through a callback. SetLogger stores the callback and
 * subscribes to both the Windows Forms thread-exception event and the app domain's
 * unhandled-exception event; each handler formats the exception with ErrorMsg under its own title
 * and passes the result on.
 */
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CALTAVIA;

internal class UnhandledExceptionReporter
{
    static Action<string> _recorder;
    static Action<string> Recorder
    {
        get
        {
            return _recorder;
        }
        set
        {
            _recorder = value;
        }
    }


    #region 异常错误

    /// <summary>
    /// Each call adds the handlers again, so calling it twice reports every exception twice; all of
    /// them use the latest callback.
    /// </summary>
    internal static void SetLogger(Action<string> writeRecorder)
    {
        Recorder = writeRecorder;

        //UI线程未捕获异常处理事件（UI主线程）
        System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
        //非UI线程未捕获异常处理事件(例如自己创建的一个子线程)
        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
    }

    static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
        var ex = e.Exception;
        string errorMsg = ErrorMsg(ex, "应用程序线程错误:");

        // With no callback set, the message is dropped.
        Recorder?.Invoke(errorMsg);
    }

    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        var ex = e.ExceptionObject as Exception;
        var errorMsg = ErrorMsg(ex, "应用程序UI线程错误:");

        Recorder?.Invoke(errorMsg);
    }

    static string ErrorMsg(Exception ex, string title)
    {
        // The message has four lines: the title, the exception's type name, its message and its
        // stack trace.
        StringBuilder str = new StringBuilder();
        str.AppendLine(title);

        str.AppendLine("异常类型：" + ex.GetType().Name);
        str.AppendLine("异常内容：" + ex.Message);
        str.AppendLine("堆栈信息：" + ex.StackTrace);

        return str.ToString();
    }
}
#endregion
