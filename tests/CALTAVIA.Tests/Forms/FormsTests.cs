/*
 * Drives the platform setup, platform list, server import and account binding forms against the
 * fixture's local database, checking what each stores and which messages it shows. Every form body
 * runs through FormsUi.Run on the single UI thread. Until polls while the message loop keeps
 * running, Field reads private controls by name, and msgs collects the text of each message box
 * that appeared. svc reads the same database afterwards to check results outside the UI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CALTAVIA.AppShare.App;
using CALTAVIA.Entity;
using CALTAVIA.Servicer;
using CALTAVIA.Tests.Servicer;
using FF.Sticker.AppShare.App;
using PlatformList;
using PlatformSetup;
using ServerConfig;
using Xunit;
using static CALTAVIA.Tests.Forms.FormsUi;
using Info = System.SystemData_.ServerInfo;

namespace CALTAVIA.Tests.Forms;

/// <summary>
/// The forms that read and write the local database (jobs A4, A5, A6, A8), each opened under
/// Xvfb and clicked through.
/// </summary>
[Collection("Global")]
public class FormsTests : IClassFixture<LocalDbFixture>
{
    private readonly ILocalService svc = new LocalService();

    /// <summary>
    /// The database path is a process-wide static, set again for each test instance before any form
    /// opens.
    /// </summary>
    public FormsTests(LocalDbFixture db) => Info.Database.Master_Local_Base_Biz = db.Path;

    private static void CloseAll<T>() where T : Form
    {
        // ToList copies the open forms first because closing one changes Application.OpenForms
        // during the loop.
        foreach (var f in Application.OpenForms.OfType<T>().ToList()) f.Close();
    }

    [Fact]
    public void A4_PlatformSetup_LinksBySerialNumber_StoresAnMt5Trader_AndOpensTheList()
    {
        Run(async msgs =>
        {
            var form = new PlatformEditForm();
            form.Show();
            var mt4 = Field<Button>(form, "mt4Button");
            // With no serial number the click shows one message, the name of C_PARAM_ERROR, and
            // leaves the form open.
            mt4.PerformClick();
            await Until(() => msgs.Count == 1);
            Assert.Equal(nameof(ResultCode.C_PARAM_ERROR), msgs[0]);
            Assert.False(form.IsDisposed);

            Field<TextBox>(form, "serialTextBox").Text = "SN-4711";
            mt4.PerformClick();
            // A serial number closes the form, stores a platform named after it and opens a
            // platform list; Last takes the newest list in case earlier ones are still open.
            await Until(() => form.IsDisposed);
            Assert.Equal("SN-4711", svc.GetPlatform("SN-4711").Data.PlatName);
            var list = Application.OpenForms.OfType<PlatformListForm>().Last();
            await Until(() => Field<ListView>(list, "platformListView").Items.Count == 1);

            var form5 = new PlatformEditForm();
            form5.Show();
            // The MT5 button on a fresh form, with no serial entered, closes it and leaves exactly
            // one trader with F_State 2.
            Field<Button>(form5, "mt5Button").PerformClick();
            await Until(() => form5.IsDisposed);
            Assert.Single((await svc.GetListByConditionAsync<T_U_Trader>(t => t.F_State == 2)).Data);
            // Closes the lists opened along the way so later tests find no leftovers.
            CloseAll<PlatformListForm>();
        });
    }

    [Fact]
    public void A5_PlatformList_ShowsTheFirstPlatform_ConfirmAndCancelAnswer()
    {
        // The list shows one row, the first platform GetPlatformList returns, whatever else
        // earlier tests stored.
        Assert.True(svc.AddPlatform(new T_L_Platform { PlatName = "A5-Broker", CreateTime = DateTime.Now }).IsSucceed);
        var first = svc.GetPlatformList().Data.First();
        Run(async msgs =>
        {
            // Each button closes the list with its own DialogResult and shows no message.
            foreach (var (button, answer) in new[] { ("confirmButton", DialogResult.OK), ("cancelButton", DialogResult.Cancel) })
            {
                var form = new PlatformListForm();
                form.Show();
                var lv = Field<ListView>(form, "platformListView");
                await Until(() => lv.Items.Count == 1);
                Assert.Equal(first.PlatName, lv.Items[0].Text);
                Field<Button>(form, button).PerformClick();
                // PerformClick runs the handler synchronously, so the result and disposal can be
                // checked at once.
                Assert.Equal(answer, form.DialogResult);
                Assert.True(form.IsDisposed);
            }
            Assert.Empty(msgs);
        });
    }

    /// <summary>
    /// The platform combo fills asynchronously, so selecting by value waits for items; selecting
    /// earlier would find nothing to select.
    /// </summary>
    private static async Task<ServerConfigForm> OpenServerConfig(string platformId)
    {
        var form = new ServerConfigForm();
        form.Show();
        var combo = Field<ComboBox>(form, "platformComboBox");
        await Until(() => combo.Items.Count > 0);
        combo.SelectedValue = platformId;
        return form;
    }

    [Fact]
    public void A6_ServerImport_AddsNewServersWithAddresses_DropsRepeats_AndLinksStoredOnes()
    {
        var plat = new T_L_Platform { PlatName = "A6-Broker", CreateTime = DateTime.Now };
        Assert.True(svc.AddPlatform(plat).IsSucceed);
        var file = Path.GetTempFileName();
        // Of these rows only Live and Demo end up stored: Live2 repeats Live's address and port,
        // and neither Short, whose remarks are empty, nor After, which follows it, is kept.
        File.WriteAllLines(file, new[]
        {
            LocalResources.mt4ServerCfgHead,
            "Live,live.a6.test,443,none,main,Live.srv",
            "Live2,live.a6.test,443,none,repeat,Live2.srv",
            "Demo,demo.a6.test,444,none,demo,Demo.srv",
            "Short,short.a6.test,445,none,,Short.srv",
            "After,after.a6.test,446,none,after,After.srv",
        });
        try
        {
            Run(async msgs =>
            {
                // The same file is imported twice; the second round finds both servers already
                // stored and must not add them again.
                for (var round = 1; round <= 2; round++)
                {
                    var form = await OpenServerConfig(plat.PlatformId);
                    var done = false;
                    // The import finishes asynchronously and signals through Completion, which
                    // done records for Until.
                    form.Completion = () => done = true;
                    Field<TextBox>(form, "filePathTextBox").Text = file;
                    Field<Button>(form, "importButton").PerformClick();
                    await Until(() => done);
                    form.Close();
                }
                Assert.Empty(msgs);
            });
            // The second round found both servers stored: nothing added twice.
            var servers = svc.GetPlatServerList(plat.PlatformId).Data.OrderBy(s => s.F_Port).ToList();
            // Ordered by port, each stored server shows its name, address:port, remarks and
            // set-file name as read from the file.
            Assert.Equal(new[] { "Live live.a6.test:443 main Live.srv", "Demo demo.a6.test:444 demo Demo.srv" },
                servers.Select(s => $"{s.ServerName} {s.F_Address}:{s.F_Port} {s.F_Remarks} {s.F_SetFileName}"));
            // The Demo server has exactly one detail row, holding its host, port and platform id.
            var detail = svc.GetPlatSerDetailList(servers[1].PlatServerId).Data.Single();
            Assert.Equal(("demo.a6.test", 444, plat.PlatformId), (detail.ServerHost, detail.ServerPort, detail.PlatformId));
        }
        finally { File.Delete(file); }
    }

    /// <summary>
    /// Each case makes the import refuse the file: a header unlike mt4ServerCfgHead, a row of five
    /// fields instead of six, a port "44x", or no file at all.
    /// </summary>
    [Theory]
    [InlineData("bad header", "mt4ServerCfgHeadError")]
    [InlineData("no valid row", "NoValidServerFili")]
    [InlineData("bad port", "NoValidServerFili")]
    [InlineData("missing file", "mt4ServerCfgNotFound")]
    public void A6_ServerImport_RefusesAFileWithItsMessage(string refusal, string messageKey)
    {
        // A unique path; in the missing-file case nothing is written there, so the path does not
        // exist.
        var file = Path.Combine(Path.GetTempPath(), "caltavia-servers-" + Guid.NewGuid().ToString("N") + ".txt");
        if (refusal == "bad header") File.WriteAllLines(file, new[] { "servername,address,port,encryptiontype,remarks,setfilename", "A,h.test,443,x,r,f" });
        if (refusal == "no valid row") File.WriteAllLines(file, new[] { LocalResources.mt4ServerCfgHead, "A,h.test,443,x,f" });
        if (refusal == "bad port") File.WriteAllLines(file, new[] { LocalResources.mt4ServerCfgHead, "A,h.test,44x,x,r,f" });
        var plat = new T_L_Platform { PlatName = "A6-Refusals", CreateTime = DateTime.Now };
        Assert.True(svc.AddPlatform(plat).IsSucceed);
        try
        {
            Run(async msgs =>
            {
                var form = await OpenServerConfig(plat.PlatformId);
                var done = false;
                form.Completion = () => done = true;
                Field<TextBox>(form, "filePathTextBox").Text = file;
                Field<Button>(form, "importButton").PerformClick();
                await Until(() => msgs.Count == 1);
                var text = LocalResources.ResourceManager.GetString(messageKey);
                // The missing-file message is the resource text followed by the path; the others
                // are the text alone.
                Assert.Equal(refusal == "missing file" ? text + file : text, msgs[0]);
                // A refused import does not call Completion.
                Assert.False(done);
                // The template the link opens is shipped beside the program, header first.
                var template = (string)Field<LinkLabel>(form, "templateLinkLabel").Links[0].LinkData;
                Assert.Equal(LocalResources.mt4ServerCfgHead, File.ReadLines(template).First());
                form.Close();
            });
            // A refused file stores no server for the platform.
            Assert.Empty(svc.GetPlatServerList(plat.PlatformId).Data);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void A8_AccountBinding_LoadsTheXServersListedAccounts_RefusesAnAmountOutOfRange()
    {
        // The singleton's id decides which stored accounts the binding form loads.
        XServer.Instance.Id = "xs-a8";
        T_L_TradeAccount Acc(string xs, string company, int login) => new T_L_TradeAccount { Account = login, TradePwd = "p", F_XServerId = xs, F_Company = company };
        var saved = Acc("xs-a8", "RayFX ttc", 8001);
        // Two accounts on "xs-a8" reach the combo; "Other Ltd" on the same server and 8004 on
        // "xs-other" do not.
        foreach (var a in new[] { Acc("xs-a8", "MTradium", 8002), saved, Acc("xs-a8", "Other Ltd", 8003), Acc("xs-other", "MTradium", 8004) })
            Assert.True(svc.AddTradeAccount(a).IsSucceed);
        Run(async msgs =>
        {
            var refreshed = 0;
            // SelectedAccount preselects the saved account; RefreshCallback counts accepted OKs.
            var form = new AccountBinding.TradeAccountBindForm { SelectedAccount = saved, RefreshCallback = () => refreshed++ };
            form.Show();
            var combo = Field<ComboBox>(form, "_cbAccount");
            await Until(() => combo.Items.Count == 2);
            // Items read "company-login", with MTradium-8002 before RayFX ttc-8001.
            Assert.Equal(new[] { "MTradium-8002", "RayFX ttc-8001" }, combo.Items.Cast<object>().Select(c => c.ToString()));
            Assert.Equal("RayFX ttc-8001", combo.SelectedItem.ToString());

            // Choosing to trade without server SL/TP disables the offset box.
            Field<RadioButton>(form, "_rbWithoutServerSlTp").Checked = true;
            Assert.False(Field<TextBox>(form, "_tbOffset").Enabled);

            var amount = Field<TextBox>(form, "_tbExecutionAmount");
            var ok = Field<Button>(form, "_btnOk");
            // 0.005 is refused with one message and no refresh; 250 is then accepted, refreshing
            // once and showing no further message.
            amount.Text = "0.005";
            ok.PerformClick();
            await Until(() => msgs.Count == 1);
            Assert.Equal(0, refreshed);
            amount.Text = "250";
            ok.PerformClick();
            await Until(() => refreshed == 1);
            Assert.Single(msgs);
            form.Close();
        });
    }
}
