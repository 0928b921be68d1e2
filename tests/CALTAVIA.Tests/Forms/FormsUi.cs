using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CALTAVIA.Tests.Forms;

/// <summary>
/// Runs form tests, one at a time, on one UI thread with a Windows Forms message loop (as the
/// program's; Mono's Windows Forms serves a single UI thread per process), and closes each message
/// box as it opens, keeping its text (a modal message box would block the test).
/// </summary>
internal static class FormsUi
{
    static readonly SemaphoreSlim _one = new SemaphoreSlim(1, 1);
    static SynchronizationContext _ui;
    static List<string> _messages = new List<string>();

    static SynchronizationContext Ui()
    {
        if (_ui != null) return _ui;
        var ready = new ManualResetEventSlim();
        var thread = new Thread(() =>
        {
            _ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(_ui);
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    _messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            ready.Set();
            Application.Run();
        }) { IsBackground = true, Name = "forms-ui" };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        ready.Wait();
        return _ui;
    }

    /// <summary>Runs body on the UI thread; it gets the list of the messages shown meanwhile.</summary>
    public static void Run(Func<List<string>, Task> body, int timeoutMs = 30000)
    {
        _one.Wait();
        try
        {
            var done = new TaskCompletionSource<bool>();
            Ui().Post(_ =>
            {
                try
                {
                    _messages = new List<string>();
                    body(_messages).ContinueWith(t =>
                    {
                        if (t.IsFaulted) done.TrySetException(t.Exception.InnerException);
                        else done.TrySetResult(true);
                    }, TaskContinuationOptions.ExecuteSynchronously);
                }
                catch (Exception ex) { done.TrySetException(ex); }
            }, null);
            if (!done.Task.Wait(timeoutMs) && !done.Task.IsCompleted) throw new TimeoutException("form test did not finish");
        }
        catch (AggregateException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
        finally { _one.Release(); }
    }

    /// <summary>Waits (the loop running) until the condition holds.</summary>
    public static async Task Until(Func<bool> condition, int timeoutMs = 15000)
    {
        var sw = Stopwatch.StartNew();
        while (!condition())
        {
            if (sw.ElapsedMilliseconds > timeoutMs) throw new TimeoutException("condition not met");
            await Task.Delay(20);
        }
    }

    /// <summary>A private field of a form (its controls).</summary>
    public static T Field<T>(object form, string name) =>
        (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
}
