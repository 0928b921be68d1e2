/*
 * Runs an update on a control's own UI thread: directly when the caller is on it, else through
 * Invoke, which waits for the update and hands back its result.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Have.ComponentModel
{
    public static class ControlExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExueteSafe<T>(this T control, Action<T> updateAction) where T : Control
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new Action(() => updateAction(control)));
                return;
            }
            updateAction(control);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static R ExueteSafe<T, R>(this T control, Func<T, R> updateAction) where T : Control
        {
            if (control.InvokeRequired)
            {
                return (R)control.Invoke(new Func<R>(() => updateAction(control)));
            }
            return updateAction(control);
        }
    }
}
