/*
 * Pushes trade-account state and trace text to Windows Forms controls held in static properties,
 * which callers set before use. Tip and TipEx run every UI change through the target control's
 * ExueteSafe extension, and the other Tip_ helpers build on Tip. Tip_AccountLv fills one account
 * row: a status label and color from GetInnerStatusStr, then a message that a risk status can
 * replace. Tip_Tracing feeds the Recorder callback and, when enabled, the shared RtbRecorder,
 * whose scroll and clear methods the ToBottom and Clean helpers forward to.
 */
using Have.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static System.EnumData_.Table.T_L_TradeAccount;

namespace System;

public class CommonView
{
    /// <summary>
    /// Static, so every caller shares one signaller list and one follower list for the whole
    /// process.
    /// </summary>
    static ListView _signallerLv;
    static ListView _followerLv;

    public static ListView SignallerLv { get => _signallerLv; set => _signallerLv = value; }
    public static ListView FollowerLv { get => _followerLv; set => _followerLv = value; }

    static RtbRecorder _traingRecorder;
    public static RtbRecorder TraingRecorder { get => _traingRecorder; set => _traingRecorder = value; }
    /// <summary>
    /// When false, Tip_Tracing still calls Recorder but skips the rich text box.
    /// </summary>
    public static bool ShowTraingRtb { get; set; } = true;
    static Action<string> _recorder;
    public static Action<string> Recorder { get => _recorder; set => _recorder = value; }

    public static void Tip(Control control, Action updateAction)
    {
        // A null action becomes a no-op, so ExueteSafe always receives something callable.
        updateAction ??= () => { };

        control.ExueteSafe(_ =>
        {
            updateAction();
        });
    }

    public static R TipEx<R>(Control control, Func<R> updateAction)
    {
        // A null function becomes one returning default(R), for example null for a reference type
        // or 0 for int, and that value comes back to the caller.
        updateAction ??= () => default;

        return control.ExueteSafe(_ =>
        {
            return updateAction();
        });
    }

    public static void Tip_Text(Control control, string text)
    {
        Tip(control, () =>
        {
            control.Text = text;
        });
    }

    public static void Tip_AccountLv(ListViewItem item, EnumData_.Table.T_L_TradeAccount.Type accountType, InnerStatus? status, string msg, EnumData_.Table.T_L_TradeAccountRisk.RiskStatus? riskStatus)
    {

        // A null item ends the call before item.ListView is read.
        if (item == null)
        {
            return;
        }

        Tip(item.ListView, () =>
        {
            var lv = item.ListView;

            try
            {
                // BeginUpdate pairs with EndUpdate in the finally block, so the list repaints once
                // even when a write below throws.
                lv.BeginUpdate();

                // With no status, nothing in the row changes.
                if (status != null)
                {
                    try
                    {
                        var innerStatus = status.Value;
                        var statusTxt = GetInnerStatusStr(innerStatus, out var color);
                        // Tag on column 1 holds the status written last, so each new status that
                        // reaches this row sets its text and color.
                        if (!Equals(item.SubItems[1].Tag, innerStatus))
                        {
                            item.SubItems[1].Text = statusTxt;
                            item.SubItems[1].Tag = innerStatus;
                            item.SubItems[1].ForeColor = color;
                        }

                        // Only a logged-in account with a risk status gets its message replaced;
                        // risk values outside the listed cases keep the caller's msg.
                        if (status == InnerStatus.Logedin && riskStatus != null)
                        {
                            var innerRiskStatus = riskStatus.Value;


                            switch (innerRiskStatus)
                            {
                                case EnumData_.Table.T_L_TradeAccountRisk.RiskStatus.LicenseInvalid:
                                    {
                                        msg = "注册码已过期";
                                    }
                                    break;
                                case EnumData_.Table.T_L_TradeAccountRisk.RiskStatus.IPInvalid:
                                    {

                                        msg = "IP不允许";
                                    }
                                    break;
                                case EnumData_.Table.T_L_TradeAccountRisk.RiskStatus.MonthProfitOver:
                                    {

                                        msg = "月收益已达最大额";
                                    }
                                    break;
                                case EnumData_.Table.T_L_TradeAccountRisk.RiskStatus.TotalProfitOver:
                                    {

                                        msg = "总收益已达最大额";
                                    }
                                    break;
                                case EnumData_.Table.T_L_TradeAccountRisk.RiskStatus.FiveProfitCheckBreakoff:
                                    {

                                        msg = "5日累计盈利可能停止";
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }


                        // Column 2 gets the message on every call that has a status, even when
                        // column 1 keeps the same status.
                        item.SubItems[2].Text = msg;
                    }
                    catch { }
                }
            }
            finally
            {
                lv.EndUpdate();
            }
        });
    }

    public static void Tip_Tracing(string text, Color? color)
    {
        // The callback gets the text whether or not the rich text box is shown.
        Recorder?.Invoke(text);


        if (TraingRecorder != null && ShowTraingRtb)
        {
            // A null color falls back to black.
            TraingRecorder.Write(text, color ?? Color.Black);
        }
    }

    /// <summary>
    /// This method and Tip_Tracing_Clean call TraingRecorder without a null check, so it must be
    /// set first.
    /// </summary>
    public static void Tip_Tracing_ToBottom()
    {
        TraingRecorder.ScrollToBottom(true);
    }

    public static void Tip_Tracing_Clean()
    {
        TraingRecorder.Clear();
    }


    /// <summary>
    /// Gray marks waiting, connecting and logged in, blue connected with trading, green connected
    /// without followers, red the error states; Reserved and any unlisted value give an empty label
    /// in red.
    /// </summary>
    public static string GetInnerStatusStr(EnumData_.Table.T_L_TradeAccount.InnerStatus innerStatus, out Color color)
    {
        string statusTxt;
        switch (innerStatus)
        {
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.Waitting: { statusTxt = "排队中"; color = Color.Gray; } break;
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.Connecting: { statusTxt = "连接中"; color = Color.Gray; } break;
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.ConnectedWithTraging: { statusTxt = "已连接"; color = Color.Blue; } break;
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.ConnectedButNoTrade: { statusTxt = "已连接-无跟随"; color = Color.Green; } break;
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.ErrorAndStop: { statusTxt = "错误停止"; color = Color.Red; } break;
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.Logedin: { statusTxt = "已登录"; color = Color.Gray; } break;
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.PwdInvalid: { statusTxt = "密码错误"; color = Color.Red; } break;
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.ServerInvalid: { statusTxt = "服务器错误"; color = Color.Red; } break;
            case EnumData_.Table.T_L_TradeAccount.InnerStatus.Reserved:
            default: { statusTxt = ""; color = Color.Red; } break;
        }

        return statusTxt;
    }
}
