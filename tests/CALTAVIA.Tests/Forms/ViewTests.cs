/*
 * Checks the symbol binding form, the CommonView tracing box and account-row helpers, and the font
 * picker. The form tests run inside FormsUi.Run on the shared UI thread, read controls through
 * Field and get message-box texts in msgs. Each test puts the statics it changed back in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CALTAVIA.AppShare.App;
using CALTAVIA.Entity;
using Xunit;
using static CALTAVIA.Tests.Forms.FormsUi;
using EnumTable = System.EnumData_.Table;
using SymbolForm = TradeAccountBinding.TradeAccountBindForm;

namespace CALTAVIA.Tests.Forms;

/// <summary>
/// The symbol binding form (A7), the tracing box and the view helpers (A9), the font picker (A10).
/// They set process-wide statics (CommonView, FontCusPicker).
/// </summary>
[Collection("Global")]
public class ViewTests
{
    [Fact]
    public void A7_SymbolBinding_AddsRefusesARepeat_RemovesOnDoubleClick_ClearHandsTheListBack()
    {
        // Sym builds an account symbol from an id and a symbol name.
        T_L_TradeAccountSymbol Sym(string id, string symbol) => new T_L_TradeAccountSymbol { TradeAccountSymbolId = id, Symbol = symbol };
        Run(async msgs =>
        {
            List<T_L_TradeAccountBindSyb> handedBack = null;
            var told = 0;
            // The form starts with two account symbols, EURUSD already bound with FollowType 3, a
            // current binding "b1", and a callback that keeps the handed-back list and counts
            // calls.
            var form = new SymbolForm
            {
                AccountSymbols = new List<T_L_TradeAccountSymbol> { Sym("s1", "EURUSD"), Sym("s2", "GBPUSD") },
                BindSymbols = new List<T_L_TradeAccountBindSyb> { new T_L_TradeAccountBindSyb { TradeAccountSymbolId = "s1", Symbol = "EURUSD", FollowType = 3 } },
                CurrentBinding = new T_L_TradeAccountBind { TradeAccountBindId = "b1" },
                OnBindingsChanged = list => { handedBack = list; told++; }
            };
            form.Show();
            var symbols = Field<ComboBox>(form, "symbolComboBox");
            var orderType = Field<ComboBox>(form, "orderTypeComboBox");
            var lv = Field<ListView>(form, "symbolListView");
            var add = Field<Button>(form, "addSymbolButton");
            Assert.Equal(new[] { "EURUSD", "GBPUSD" }, symbols.Items.Cast<Symbol_ForFollowSymbolCMbx>().Select(c => c.Symbol));
            // The bound row shows the symbol and, for FollowType 3, "BUY & SELL".
            Assert.Equal(new[] { "EURUSD BUY & SELL" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));

            // The first click with no symbol chosen and the third, repeating GBPUSD, each show one
            // message; only the second click adds a row.
            add.PerformClick();
            symbols.SelectedIndex = 1;
            orderType.SelectedIndex = 0;
            add.PerformClick();
            add.PerformClick();
            await Until(() => msgs.Count == 2);
            Assert.Equal(new[] { "绑定品种列表不能为空", "组合品种已添加:GBPUSD" }, msgs);
            Assert.Equal(new[] { "EURUSD", "GBPUSD" }, lv.Items.Cast<ListViewItem>().Select(i => i.Text));
            // A newly added row's tag carries the current binding's id.
            Assert.Equal("b1", ((T_L_TradeAccountBindSyb)lv.Items[1].Tag).TradeAccountBindId);

            lv.Items[0].Selected = true;
            // The double-click handler is called by reflection with the EURUSD row selected; it
            // removes that row, leaving FilteredSymbols with GBPUSD only.
            typeof(SymbolForm).GetMethod("SymbolListView_DoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { lv, EventArgs.Empty });
            Assert.Equal(new[] { "GBPUSD" }, form.FilteredSymbols.Select(c => c.Symbol));

            // With a binding, Clear empties FilteredSymbols, hands back a list holding EURUSD,
            // calls the callback once and disposes the form.
            Field<Button>(form, "clearButton").PerformClick();
            Assert.Empty(form.FilteredSymbols);
            Assert.Equal(new[] { "EURUSD" }, handedBack.Select(c => c.Symbol));
            Assert.Equal(1, told);
            Assert.True(form.IsDisposed);

            // Without a binding Clear empties and closes too; a form closed, then disposed, tells once.
            foreach (var button in new[] { "clearButton", "closeButton" })
            {
                // These forms have no current binding and one account symbol, which gets added
                // before the button is clicked.
                var other = new SymbolForm { AccountSymbols = new List<T_L_TradeAccountSymbol> { Sym("s1", "EURUSD") }, BindSymbols = new List<T_L_TradeAccountBindSyb>(), OnBindingsChanged = _ => told++ };
                other.Show();
                Field<ComboBox>(other, "symbolComboBox").SelectedIndex = 0;
                Field<ComboBox>(other, "orderTypeComboBox").SelectedIndex = 0;
                Field<Button>(other, "addSymbolButton").PerformClick();
                Field<Button>(other, button).PerformClick();
                // Disposing after the click must not call the callback a second time: told goes
                // from 1 to 3, one call for each form.
                other.Dispose();
                // Clear leaves no symbols, Close leaves the one added.
                Assert.Equal(button == "clearButton" ? 0 : 1, other.FilteredSymbols.Count);
            }
            Assert.Equal(3, told);
        });
    }

    [Fact]
    public void A9_TracingBox_WritesInColour_CropsPastTheLimit_AndTheViewHelpersReachTheirControls()
    {
        Run(async msgs =>
        {
            var form = new Form();
            var rtb = new RichTextBox();
            var label = new Label();
            var lv = new ListView();
            form.Controls.AddRange(new Control[] { rtb, label, lv });
            form.Show();
            var traced = new List<string>();
            // The recorder writes into rtb, and Recorder receives each Tip_Tracing text.
            CommonView.TraingRecorder = new RtbRecorder(rtb);
            CommonView.Recorder = traced.Add;
            try
            {
                CommonView.Tip_Tracing("l1", Color.Red);
                // A null colour is accepted and writes in the box's default colour.
                CommonView.Tip_Tracing("l2", null);
                rtb.Select(0, 1);
                Assert.Equal(Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());
                // Past the limit (lines counted with the empty last one) the text up to the line
                // break after toReservedLineCount + 1 lines goes.
                CommonView.TraingRecorder.Write("l3", maxLimitLineCount: 3, toReservedLineCount: 1);
                // Before the write rtb held "l1\nl2\n", which is 3 lines counting the empty last
                // one, so at a limit of 3 the old text is cropped, leaving "l3\n".
                Assert.Equal("l3\n", rtb.Text);
                CommonView.TraingRecorder.Write("l4", everyToBottom: true, maxLimitLineCount: 2, toReservedLineCount: 0);
                // With toReservedLineCount 0 the whole earlier text goes, so only "l4\n" is left.
                Assert.Equal("l4\n", rtb.Text);
                CommonView.TraingRecorder.Write("l5");
                // A write without limits appends; empty lines are filtered out because the text
                // ends with a line break.
                Assert.Equal(new[] { "l4", "l5" }, rtb.Lines.Where(l => l != "").ToArray());
                CommonView.Tip_Tracing_ToBottom();
                CommonView.Tip_Tracing_Clean();
                Assert.Equal("", rtb.Text);
                // Only the Tip_Tracing texts reached Recorder, not the direct Write calls.
                Assert.Equal(new[] { "l1", "l2" }, traced);

                // From another thread the helpers run on the control's own thread.
                await Task.Run(() => CommonView.Tip_Text(label, "set"));
                Assert.Equal("set", await Task.Run(() => CommonView.TipEx(label, () => label.Text)));

                var row = new ListViewItem(new[] { "1001", "", "" });
                lv.Items.Add(row);
                // The second call overwrites the first: status text and message go to subitems 1
                // and 2, in red for PwdInvalid.
                CommonView.Tip_AccountLv(row, EnumTable.T_L_TradeAccount.Type.Follow, EnumTable.T_L_TradeAccount.InnerStatus.Logedin, "ok", EnumTable.T_L_TradeAccountRisk.RiskStatus.IPInvalid);
                CommonView.Tip_AccountLv(row, EnumTable.T_L_TradeAccount.Type.Follow, EnumTable.T_L_TradeAccount.InnerStatus.PwdInvalid, "bad", null);
                Assert.Equal(("密码错误", "bad", Color.Red), (row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[1].ForeColor));
                // GetInnerStatusStr returns the status text and gives its colour through the out
                // parameter, gray for Waitting.
                Assert.Equal("排队中", CommonView.GetInnerStatusStr(EnumTable.T_L_TradeAccount.InnerStatus.Waitting, out var gray));
                Assert.Equal(Color.Gray, gray);
            }
            finally
            {
                // Resetting the statics keeps later tests from writing into this closed form's
                // box.
                CommonView.TraingRecorder = null;
                CommonView.Recorder = null;
                form.Close();
            }
        });
    }

    [Fact]
    public void A10_FontPicker_TakesTheFamilyOfTheFontFile()
    {
        // The font of fonts-dejavu-core, which install.sh installs.
        var file = "/usr/share/fonts/truetype/dejavu/DejaVuSerif.ttf";
        // Initialize replaces the process-wide family, so the previous one is restored afterwards.
        var before = FontCusPicker.FontFamily;
        try
        {
            FontCusPicker.Initialize(file);
            // The family name is read from the font file itself.
            Assert.Equal("DejaVu Serif", FontCusPicker.FontFamily.Name);
        }
        finally { FontCusPicker.FontFamily = before; }
    }
}
