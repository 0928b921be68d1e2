/*
 * Drives the main window end to end against a temporary database and the MT4 server process that
 * MT4ServerFixture runs. The constructor points the process-wide database setting at the
 * LocalDbFixture file. It also stores a fresh platform whose single server detail names the
 * fixture's host and port, so every account added through Add logs in there. Open shows a
 * MainForm, and Add fills its account fields and calls AddAccountAsync. Select and Click pick list
 * rows before StartSelectedAsync, OpenSymbolBinding or OpenAccountBinding act on them. Each test
 * runs its UI steps inside Run and checks results both on the form and through a separate
 * LocalService reading the same database.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CALTAVIA.Center;
using CALTAVIA.Entity;
using CALTAVIA.Repository.IDatabase;
using CALTAVIA.Servicer;
using CALTAVIA.Tests.Center;
using CALTAVIA.Tests.Servicer;
using FF.Sticker.AppShare.App;
using ServerConfig;
using Xunit;
using static CALTAVIA.Tests.Forms.FormsUi;
using static System.EnumData_.Free;
using Info = System.SystemData_.ServerInfo;
using AccType = System.EnumData_.Table.T_L_TradeAccount.Type;
using InnerStatus = System.EnumData_.Table.T_L_TradeAccount.InnerStatus;

namespace CALTAVIA.Tests.App;

/// <summary>
/// The tests that set process-wide state (the database setting, the forms' statics, the logging the
/// start sets up): one at a time, and not beside the other collections.
/// </summary>
[CollectionDefinition("Global", DisableParallelization = true)]
public class GlobalCollection
{
}

/// <summary>
/// The main window (jobs A1-A3) on a temporary database, its platform's server being the stand-in
/// MT4 server.
/// </summary>
[Collection("Global")]
public class MainFormTests : IClassFixture<MT4ServerFixture>, IClassFixture<LocalDbFixture>
{
    /// <summary>
    /// A second service over the same database, used to check what the form stored independently of
    /// the form's own LocalService.
    /// </summary>
    readonly ILocalService _svc = new LocalService();
    /// <summary>
    /// xUnit builds a new class instance per test, so each test gets a new platform id and its rows
    /// do not collide with rows left in the shared database by earlier tests.
    /// </summary>
    readonly T_L_Platform _platform = new T_L_Platform { PlatformId = Guid.NewGuid().ToString("N"), PlatName = "Stand-in", CreateTime = DateTime.Now };

    readonly MT4ServerFixture _server;

    public MainFormTests(MT4ServerFixture server, LocalDbFixture db)
    {
        _server = server;
        // This setting is process-wide, which is why the class sits in the Global collection, with
        // no parallel runs.
        Info.Database.Master_Local_Base_Biz = db.Path;
        var srv = new T_L_PlatServer { PlatServerId = Guid.NewGuid().ToString("N"), PlatformId = _platform.PlatformId, ServerName = "Live", CreateTime = DateTime.Now };
        using var c = DbLibrary.CreateConnection(DbLibrary.Database._bind);
        c.Insert(_platform);
        c.Insert(srv);
        // This detail is what login attempts connect to, so accounts added under _platform reach
        // the fixture's server.
        c.Insert(new T_L_PlatSerDetail { PlatSerDetailId = Guid.NewGuid().ToString("N"), PlatServerId = srv.PlatServerId, ServerName = "Live", ServerHost = MT4ServerFixture.Host, ServerPort = server.Port, Delay = 10 });
    }

    static MainForm Open(out RichTextBox tracing)
    {
        // Show raises the form's Load event; tests that need the lists populated still wait for
        // them with Until.
        var form = new MainForm(new LocalService());
        form.Show();
        tracing = form.tracingBox;
        return form;
    }

    async Task<Result<object>> Add(MainForm form, int login, string password, AccType type, string platformId = null)
    {
        // Defaults to this test's platform; the walkthrough passes the platform it imports
        // instead.
        platformId ??= _platform.PlatformId;
        form.accountBox.Text = login.ToString();
        form.passwordBox.Text = password;
        form.typeBox.SelectedItem = type;
        // Single throws unless the platform box holds exactly one entry with that id, failing the
        // test before the add is attempted.
        form.platformBox.SelectedItem = form.platformBox.Items.Cast<T_L_Platform>().Single(p => p.PlatformId == platformId);
        return await form.AddAccountAsync();
    }

    /// <summary>
    /// The start on the config file's database (created afresh), with logging and the error report set up.
    /// </summary>
    [Fact]
    public void A1_Start_CreatesTheDatabase_ListsTheStoredAccountsByType_AndReportsUnhandledErrors()
    {
        // The database Start is expected to create lives in the base directory; deleting it first
        // lets the existence check prove that Start created it.
        var dir = AppDomain.CurrentDomain.BaseDirectory;
        System.IO.File.Delete(System.IO.Path.Combine(dir, "caltavia.db"));
        // A unique text, so the log search below cannot match output from another run.
        var error = "a1-" + Guid.NewGuid().ToString("N");
        Run(async msgs =>
        {
            var form = CALTAVIA.Program.Start();
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dir, "caltavia.db")));
            // Inserted after Start but before Show, so the row can only reach the list through the
            // form's own loading.
            using (var c = DbLibrary.CreateConnection(DbLibrary.Database._bind))
                c.Insert(new T_L_TradeAccount { TradeAccountId = Guid.NewGuid().ToString("N"), Account = 7001, Type = (int)AccType.Follow, Remark = "stored" });
            form.Show();
            await Until(() => form.followerListView.Items.Count > 0);
            var row = form.followerListView.Items.Cast<ListViewItem>().Single(i => i.Text == "7001");
            // Sub-item 2 of a follower row carries the stored Remark.
            Assert.Equal("stored", row.SubItems[2].Text);
            Assert.DoesNotContain(form.signallerListView.Items.Cast<ListViewItem>(), i => i.Text == "7001");
            // The form registers its signaller list as the shared CommonView.SignallerLv instance.
            Assert.Same(form.signallerListView, CommonView.SignallerLv);

            // What the UI thread does not catch goes to Application.ThreadException.
            Application.OnThreadException(new InvalidOperationException(error));
            await Until(() => form.tracingBox.Text.Contains(error));
            form.Close();
        });
        // The logger is shut down before its files are read, and the unique error text must then
        // be found in one of the logs.
        CommonHelper.Logger.FinalShutdown();
        Assert.Contains(System.IO.Directory.GetFiles(System.IO.Path.Combine(dir, "logs"), "Log_*.log"), f => System.IO.File.ReadAllText(f).Contains(error));
    }

    [Fact]
    public void A2_AddAccount_StoresItWithRiskAndSymbols_AndAWrongPasswordStoresNothing()
    {
        // Accounts[1] is login 1002, which no other test in this class uses, so its rows cannot
        // clash.
        var (login, password, _) = MT4ServerFixture.Accounts[1];
        Run(async msgs =>
        {
            var form = Open(out var tracing);
            // A wrong password must fail and leave no account row at all; this is checked before
            // the right password is tried.
            var refused = await Add(form, login, password + "x", AccType.Signal);
            Assert.False(refused.isSuccess);
            Assert.DoesNotContain(_svc.GetTradeAccountList().Data, a => a.Account == login);

            // The tracing box text is the failure message, so a failed add shows what the form
            // logged.
            Assert.True((await Add(form, login, password, AccType.Signal)).isSuccess, tracing.Text);
            var stored = _svc.GetTradeAccountList(AccType.Signal).Data.Single(a => a.Account == login);
            // The stored password is encrypted, and decrypting it must give back the typed one.
            Assert.Equal(password, PlatAccountHelper.Decrypt_AccountPwd(stored.TradePwd).data);
            // Adding also stores the account's symbols, EURUSD among them, and a risk record keyed
            // by login.
            Assert.Contains(_svc.GetTradeAccountSymbolList(stored.TradeAccountId).Data, s => s.Symbol == "EURUSD");
            Assert.True(_svc.GetTradeAccountRisk(login).isSuccess);
            Assert.Contains(form.signallerListView.Items.Cast<ListViewItem>(), i => i.Text == login.ToString());
            form.Close();
        });
    }

    [Fact]
    public void A3_StartAndPause_TheSelectedAccount_ShowStatusOnItsRow()
    {
        // Accounts[3] is login 2002, added here as a follower.
        var (login, password, _) = MT4ServerFixture.Accounts[3];
        Run(async msgs =>
        {
            var form = Open(out var tracing);
            Assert.True((await Add(form, login, password, AccType.Follow)).isSuccess, tracing.Text);
            var row = form.followerListView.Items.Cast<ListViewItem>().Single(i => i.Text == login.ToString());
            row.Selected = true;

            // With no binding yet, the row's status column must take exactly the string checked
            // here, and the detail column must contain its connected prefix.
            Assert.True((await form.StartSelectedAsync(LoginExeType.Start)).isSuccess, tracing.Text);
            Assert.Equal("已连接-无跟随", row.SubItems[1].Text);
            Assert.Contains("已连接", row.SubItems[2].Text);

            Assert.True((await form.StartSelectedAsync(LoginExeType.PauseAccount)).isSuccess, tracing.Text);
            Assert.NotEqual("已连接-无跟随", row.SubItems[1].Text);
            // WaitForLine scans all output since the server started, so putting the login in the
            // prefix keeps another account's logout from matching.
            _server.WaitForLine(l => l.StartsWith($"logout {login} "));
            // Pausing also persists InnerStatus PAUSED for the account.
            Assert.Equal((int)InnerStatus.PAUSED, _svc.GetTradeAccountList(AccType.Follow).Data.Single(a => a.Account == login).InnerStatus);
            form.Close();
        });
    }

    /// <summary>
    /// Single throws if the login is missing from the list or is listed twice.
    /// </summary>
    static ListViewItem Select(ListView lv, int login)
    {
        var row = lv.Items.Cast<ListViewItem>().Single(i => i.Text == login.ToString());
        row.Selected = true;
        return row;
    }

    /// <summary>A click on the row, whether it was selected already or not.</summary>
    static ListViewItem Click(ListView lv, int login)
    {
        var row = Select(lv, login);
        // OnClick is protected on Control, so it is invoked by reflection. This runs the list's
        // Click handlers even when Selected did not change, which setting Selected alone would not
        // do.
        typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(lv, new object[] { EventArgs.Empty });
        return row;
    }

    [Fact]
    public void A7_RebindingAFollower_DropsTheCachedBindingsOfItsOldSignal()
    {
        // Two signals and one follower are inserted straight into the database, and the form lists
        // them when it loads.
        var accounts = new[] { (9101, AccType.Signal), (9102, AccType.Signal), (9201, AccType.Follow) }
            .Select(a => new T_L_TradeAccount { TradeAccountId = Guid.NewGuid().ToString("N"), Account = a.Item1, Type = (int)a.Item2 }).ToList();
        using (var c = DbLibrary.CreateConnection(DbLibrary.Database._bind))
            accounts.ForEach(a => c.Insert(a));
        Run(async msgs =>
        {
            var form = Open(out _);
            await Until(() => form.followerListView.Items.Count > 0);
            Select(form.signallerListView, 9101);
            Select(form.followerListView, 9201);
            // Opening the symbol binding with 9101 and 9201 selected binds them; closing right
            // away keeps the binding, as the next assert shows.
            form.OpenSymbolBinding().Close();
            // accounts[0] is signal 9101, which has exactly one cached binding after the first
            // bind.
            Assert.Single((await ServiceCacheHelper.Search_AccountBindsAsync(accounts[0].TradeAccountId, false)).data);
            Select(form.signallerListView, 9102);
            // Rebinding the follower to 9102 must empty 9101's cached bindings, not just add one
            // for 9102.
            form.OpenSymbolBinding().Close();
            Assert.Empty((await ServiceCacheHelper.Search_AccountBindsAsync(accounts[0].TradeAccountId, false)).data);
            form.Close();
        });
    }

    /// <summary>The README's walk-through: import the server, add, bind, start, a typed trade copied.</summary>
    [Fact]
    public void Walkthrough_ServerImported_AccountsAddedAndBound_ATypedTradeIsCopied()
    {
        // Signal 1001 and follower 2001 from the fixture's accounts file.
        var (signal, signalPwd, _) = MT4ServerFixture.Accounts[0];
        var (follow, followPwd, _) = MT4ServerFixture.Accounts[2];
        // A platform separate from _platform, so the imported server detail is the only route
        // these accounts have.
        var plat = new T_L_Platform { PlatName = "MTradium", CreateTime = DateTime.Now };
        Assert.True(_svc.AddPlatform(plat).IsSucceed);
        var file = System.IO.Path.GetTempFileName();
        // A header line, then one server line naming the fixture's host and port, which is the
        // shape the import form reads.
        System.IO.File.WriteAllLines(file, new[] { LocalResources.mt4ServerCfgHead, $"StandIn,{MT4ServerFixture.Host},{_server.Port},none,stand-in,StandIn.srv" });
        Run(async msgs =>
        {
            var import = new ServerConfigForm();
            import.Show();
            var combo = Field<ComboBox>(import, "platformComboBox");
            // The combo must be filled before selecting, or SelectedValue would find no matching
            // item.
            await Until(() => combo.Items.Count > 0);
            combo.SelectedValue = plat.PlatformId;
            var imported = false;
            import.Completion = () => imported = true;
            Field<TextBox>(import, "filePathTextBox").Text = file;
            Field<Button>(import, "importButton").PerformClick();
            await Until(() => imported);
            import.Close();

            var form = Open(out var tracing);
            Assert.True((await Add(form, signal, signalPwd, AccType.Signal, plat.PlatformId)).isSuccess, tracing.Text);
            Assert.True((await Add(form, follow, followPwd, AccType.Follow, plat.PlatformId)).isSuccess, tracing.Text);
            var signalRow = Click(form.signallerListView, signal);
            var followRow = Click(form.followerListView, follow);
            // GBPUSD follows sells only, the other symbols both sides.
            var symbolForm = form.OpenSymbolBinding();
            var symbols = Field<ComboBox>(symbolForm, "symbolComboBox");
            // Single throws unless GBPUSD is offered exactly once.
            symbols.SelectedItem = symbols.Items.Cast<CALTAVIA.AppShare.App.Symbol_ForFollowSymbolCMbx>().Single(c => c.Symbol == "GBPUSD");
            // Index 1 is the sells-only choice described above.
            Field<ComboBox>(symbolForm, "orderTypeComboBox").SelectedIndex = 1;
            Field<Button>(symbolForm, "addSymbolButton").PerformClick();
            symbolForm.Close();
            // The save is confirmed through the tracing box, so waiting on it puts the database
            // reads below after the save.
            await Until(() => tracing.Text.Contains("已绑定"));
            var followId = ((T_L_TradeAccount)followRow.Tag).TradeAccountId;
            var bindId = _svc.GetTradeAccountBindList(followId, AccType.Follow).Data.Single().TradeAccountBindId;
            var followTypes = _svc.GetTradeAccountBindSymbolList(bindId).Data.ToDictionary(c => c.Symbol, c => c.FollowType);
            // FollowType 2 for GBPUSD (sells only) and 3 for EURUSD (both sides).
            Assert.Equal((2, 3), (followTypes["GBPUSD"], followTypes["EURUSD"]));

            // Start and Pause act on the row clicked last, selected already or not.
            Click(form.signallerListView, signal);
            Assert.True((await form.StartSelectedAsync(LoginExeType.Start)).isSuccess, tracing.Text);
            Assert.Equal("已连接", signalRow.SubItems[1].Text);
            Click(form.followerListView, follow);
            Assert.True((await form.StartSelectedAsync(LoginExeType.Start)).isSuccess, tracing.Text);
            Assert.Equal("已连接", followRow.SubItems[1].Text);

            // The account binding form lists the follower, added under the platform MTradium; OK stores the amount.
            var bindForm = form.OpenAccountBinding();
            var account = Field<ComboBox>(bindForm, "_cbAccount");
            // The combo fills asynchronously, and the follower appears as platform name, dash,
            // login.
            await Until(() => account.SelectedItem != null);
            Assert.Equal($"MTradium-{follow}", account.SelectedItem.ToString());
            // 0.005 is not stored: OK raises one message and the amount stays 1.
            Field<TextBox>(bindForm, "_tbExecutionAmount").Text = "0.005";
            Field<Button>(bindForm, "_btnOk").PerformClick();
            await Until(() => msgs.Count == 1);
            Assert.Equal(1, _svc.GetTradeAccountBindList(followId, AccType.Follow).Data.Single().StrategyValue);
            Field<TextBox>(bindForm, "_tbExecutionAmount").Text = "0.5";
            Field<Button>(bindForm, "_btnOk").PerformClick();
            // 0.5 is stored as typed, and the per-symbol follow types set earlier stay unchanged.
            Assert.Equal(0.5m, _svc.GetTradeAccountBindList(followId, AccType.Follow).Data.Single().StrategyValue);
            Assert.Equal(followTypes, _svc.GetTradeAccountBindSymbolList(bindId).Data.ToDictionary(c => c.Symbol, c => c.FollowType));
            bindForm.Close();

            // A console command to the server: the signal opens 0.2 lots, which is copied as 0.1,
            // matching 0.2 × 0.5 with the amount set above.
            _server.Send($"open {signal} EURUSD buy 0.2");
            await Until(() => tracing.Text.Contains("跟单开仓"));
            Assert.Contains(" 0.1手", tracing.Text);
            _server.Send($"open {signal} GBPUSD buy 0.2");
            // A GBPUSD buy is logged as a direction not followed and is not copied.
            await Until(() => tracing.Text.Contains("不跟此方向"));
            _server.Send($"open {signal} GBPUSD sell 0.2");
            // The GBPUSD sell is copied, which makes two copy-open lines: the EURUSD buy and this
            // sell.
            await Until(() => Regex.Matches(tracing.Text, "跟单开仓").Count == 2);

            Click(form.signallerListView, signal);
            // Both accounts are paused before the form closes, so their connections end.
            Assert.True((await form.StartSelectedAsync(LoginExeType.PauseAccount)).isSuccess, tracing.Text);
            Click(form.followerListView, follow);
            Assert.True((await form.StartSelectedAsync(LoginExeType.PauseAccount)).isSuccess, tracing.Text);
            form.Close();
        });
    }
}
