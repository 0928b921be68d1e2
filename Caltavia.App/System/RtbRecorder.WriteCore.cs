/*
 * WriteCore: the message as one line at the end of the box in its colour; past maxLimitLineCount
 * lines the box is cropped (Crop with toReservedLineCount and cropToBottom), and with
 * everyToBottom it scrolls to the last line.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

namespace System;

public partial class RtbRecorder
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    void WriteCore(string msg, Color textColor, bool everyToBottom, bool cropToBottom, int maxLimitLineCount, int toReservedLineCount)
    {
        var rtb = this.RTbox;

        rtb.SelectionStart = rtb.TextLength;
        rtb.SelectionLength = 0;
        rtb.SelectionColor = textColor;
        rtb.AppendText(msg + Environment.NewLine);
        rtb.SelectionColor = rtb.ForeColor;

        if (rtb.Lines.Length > maxLimitLineCount)
        {
            Crop(toReservedLineCount, cropToBottom);
        }

        if (everyToBottom)
        {
            rtb.SelectionStart = rtb.TextLength;
            rtb.ScrollToCaret();
        }
    }
}
