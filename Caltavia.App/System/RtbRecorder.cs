/*
 * Writes, scrolls, clears and crops the text of one RichTextBox. Each public method takes one of
 * ten static lock objects by index, so calls with the same index are serialized across all
 * RtbRecorder instances, and most then run their work through the box's ExueteSafe extension.
 * Write and WriteInnerUnSafe both hand off to WriteCore, the first under a lock and inside
 * ExueteSafe, the second directly.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Have.ComponentModel;

namespace System;

public partial class RtbRecorder
{
    /// <summary>
    /// Filled once by the static constructor with ten objects; lockIdx must stay within 0 to 9, or
    /// the list indexer throws ArgumentOutOfRangeException.
    /// </summary>
    readonly static List<object> _locks;

    static RtbRecorder()
    {
        _locks = new List<object>();
        for (int i = 0; i < 10; i++)
        {
            _locks.Add(new object());
        }
    }

    RichTextBox ___rtbox;

    public RichTextBox RTbox { get => ___rtbox; set => ___rtbox = value; }

    public RtbRecorder(RichTextBox rtb)
    {
        this.RTbox = rtb;
    }

    public void ScrollToBottom(bool focus, int lockIdx = 0)
    {
        lock (_locks[lockIdx])
        {
            var rtb = this.RTbox;

            rtb.ExueteSafe(_ =>
            {
                try
                {
                    // Putting the caret at the end of the text and scrolling to it brings the last
                    // line into view; any exception here is swallowed.
                    rtb.SelectionStart = rtb.Text.Length;
                    rtb.ScrollToCaret();

                    if (focus)
                    {
                        rtb.Focus();
                    }
                }
                catch { }
            });
        }
    }

    public void Clear(int lockIdx = 0)
    {
        lock (_locks[lockIdx])
        {
            var rtb = this.RTbox;

            // Unlike the other methods, this clears the box directly under the lock, without
            // ExueteSafe.
            rtb.Clear();
        }
    }

    public void Crop(int toReservedLineCount, bool cropToBottom = false, int lockIdx = 0)
    {



        /******************************************************************************************
         *  若行数超过X(最大限制项)则截至为Y(缩减至)行 
         ******************************************************************************************/
        lock (_locks[lockIdx])
        {
            var rtb = this.RTbox;

            rtb.ExueteSafe(_ =>
            {
                rtb.SuspendLayout();

                var text = rtb.Text;

                var retainStartIdx = 0;
                var lineCount = 0;
                // Counts line-feed and carriage-return characters; the newline that brings the
                // count to toReservedLineCount + 1 marks the boundary, and on the next character
                // retainStartIdx moves to that index and the loop ends. Example:
                // toReservedLineCount 2 and text "a\nb\nc\nd" put the third newline at index 5, so
                // retainStartIdx becomes 6. With fewer newlines it stays 0.
                for (int i = 0; i < text.Length; i++)
                {
                    if (!retainStartIdx.Equals(0))
                    {
                        retainStartIdx = i;
                        break;
                    }


                    if (text[i] == 10 || text[i] == 13)
                    {
                        lineCount++;
                        if (lineCount - 1 == toReservedLineCount)
                        {
                            retainStartIdx = i;
                        }
                    }
                }

                try
                {
                    var length = text.Length - retainStartIdx;

                    // Length is zero only for empty text, since retainStartIdx never passes the
                    // last index.
                    if (length > 0)
                    {
                        // Without cropToBottom the range from 0 to retainStartIdx gets the system
                        // Control background color and is then removed; with it, the range from
                        // retainStartIdx to the end is.
                        if (!cropToBottom)
                        {
                            rtb.SelectionStart = 0;
                            rtb.SelectionLength = retainStartIdx;

                            rtb.SelectionBackColor = Color.FromName("Control");
                            rtb.SelectedText = "";
                        }
                        else
                        {
                            rtb.SelectionStart = retainStartIdx;
                            rtb.SelectionLength = length;
                            rtb.SelectionBackColor = Color.FromName("Control");
                            rtb.SelectedText = "";
                        }
                    }
                }
                finally
                {
                    rtb.ResumeLayout();
                }
            });
        }
    }

    /// <summary>
    /// The optional values default to black text, 5000 and 2000 lines and lock 0; a null color
    /// reaches WriteCore as black.
    /// </summary>
    public void Write(string msg, Color? textColor = null, bool everyToBottom = false, bool cropToBottom = false, int maxLimitLineCount = 5000, int toReservedLineCount = 2000, int lockIdx = 0)
    {
        lock (_locks[lockIdx])
        {
            var rtb = this.RTbox;

            rtb.ExueteSafe(_ =>
            {
                /******************************************************************************************
                 *  滚动处理 
                 ******************************************************************************************/
                if (!rtb.Disposing)
                {
                    WriteCore(msg, textColor ?? Color.Black, everyToBottom, cropToBottom, maxLimitLineCount, toReservedLineCount);
                }

            });
        }
    }

    /// <summary>
    /// Takes no lock and skips ExueteSafe, so WriteCore runs on whatever thread calls this.
    /// </summary>
    public void WriteInnerUnSafe(string msg, Color? textColor = null, bool everyToBottom = false, bool cropToBottom = false, int maxLimitLineCount = 5000, int toReservedLineCount = 2000)
    {
        var rtb = this.RTbox;

        /******************************************************************************************
         *  滚动处理 
         ******************************************************************************************/
        if (!rtb.Disposing)
        {
            WriteCore(msg, textColor ?? Color.Black, everyToBottom, cropToBottom, maxLimitLineCount, toReservedLineCount);
        }
    }

    /// <summary>
    /// Runs updateAction on the given control through that control's ExueteSafe; it neither locks
    /// nor touches RTbox.
    /// </summary>
    public void ExueteRtb(RichTextBox control, Action<RichTextBox> updateAction)
    {
        control.ExueteSafe(_ =>
        {
            updateAction(control);
        });
    }
}
