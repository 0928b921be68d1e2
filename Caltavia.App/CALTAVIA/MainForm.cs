/*
 * The main window: the signaller and follower account lists that CommonView fills, the tracing
 * box behind CommonView.TraingRecorder, a menu that opens each setup form, Add account (the login
 * is tried on the platform's servers before the account is stored) and Start / Pause for the
 * selected account through QuoteClientManage.AccountStartAsync.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CALTAVIA.AppShare.App;
using CALTAVIA.Center;
using CALTAVIA.Entity;
using CALTAVIA.Infrastructure.Core;
using CALTAVIA.Servicer;
using static System.EnumData_.Free;
using AccountType = System.EnumData_.Table.T_L_TradeAccount.Type;
using InnerStatus = System.EnumData_.Table.T_L_TradeAccount.InnerStatus;
using FollowType = System.EnumData_.Table.T_L_TradeAccountBindSyb.FollowType;

namespace CALTAVIA
{
    internal class MainForm : Form
    {
        private readonly ILocalService lsrvc;

        /// <summary>
        /// The signal list; each of its rows has the T_L_TradeAccount it shows as its Tag (set in
        /// LoadLists), which SelectedAccount, OpenSymbolBinding and StartSelectedAsync read back.
        /// </summary>
        internal ListView signallerListView = NewAccountListView();
        internal ListView followerListView = NewAccountListView();
        internal RichTextBox tracingBox = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        internal TextBox accountBox = new TextBox { Width = 90 };
        internal TextBox passwordBox = new TextBox { Width = 90, UseSystemPasswordChar = true };
        internal ComboBox typeBox = new ComboBox { Width = 70, DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// The items are whole T_L_Platform objects with PlatName shown, so AddAccountAsync reads
        /// SelectedItem as the platform itself.
        /// </summary>
        internal ComboBox platformBox = new ComboBox { Width = 120, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = nameof(T_L_Platform.PlatName) };
        internal Button addButton = new Button { Text = "添加账户", AutoSize = true };
        internal Button startButton = new Button { Text = "开启", AutoSize = true };
        internal Button pauseButton = new Button { Text = "暂停", AutoSize = true };

        internal MainForm(ILocalService localService)
        {
            lsrvc = localService;
            Text = "CALTAVIA";
            ClientSize = new Size(900, 600);

            // The items are AccountType values, which AddAccountAsync casts SelectedItem back to;
            // index 0 makes Signal the default.
            typeBox.Items.AddRange(new object[] { AccountType.Signal, AccountType.Follow });
            typeBox.SelectedIndex = 0;
            var inputs = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            inputs.Controls.AddRange(new Control[] { new Label { Text = "账号", AutoSize = true }, accountBox, new Label { Text = "密码", AutoSize = true }, passwordBox,
                typeBox, platformBox, addButton, startButton, pauseButton });

            var lists = new SplitContainer { Dock = DockStyle.Fill };
            lists.Panel1.Controls.Add(new GroupBox { Text = "信号账户", Dock = DockStyle.Fill, Controls = { signallerListView } });
            lists.Panel2.Controls.Add(new GroupBox { Text = "跟随账户", Dock = DockStyle.Fill, Controls = { followerListView } });
            var body = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            body.Panel1.Controls.Add(lists);
            body.Panel2.Controls.Add(tracingBox);

            // Each setup form opened here reloads the lists when it closes.
            var menu = new MenuStrip();
            // The platforms and accounts are read again when a setup form closes.
            void Open(Form form)
            {
                form.FormClosed += (s, e) => LoadLists();
                form.Show(this);
            }
            menu.Items.Add("平台设置", null, (s, e) => Open(new PlatformSetup.PlatformEditForm()));
            menu.Items.Add("平台列表", null, (s, e) => Open(new PlatformList.PlatformListForm()));
            menu.Items.Add("服务器导入", null, (s, e) => Open(new ServerConfig.ServerConfigForm()));
            menu.Items.Add("品种绑定", null, (s, e) => OpenSymbolBinding());
            menu.Items.Add("账户绑定", null, (s, e) => OpenAccountBinding());

            // The Fill body is added first and the menu last because Windows Forms lays out docked
            // controls from the end of the collection: the menu takes the top edge, the inputs sit
            // under it and body fills what is left.
            Controls.Add(body);
            Controls.Add(inputs);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // Set in the constructor, before any notice can arrive, because the handler below
            // reads the lists back through CommonView.
            CommonView.SignallerLv = signallerListView;
            CommonView.FollowerLv = followerListView;
            CommonView.TraingRecorder = new RtbRecorder(tracingBox);
            QuoteClientManage.progressNotice_global_temp = m =>
            {
                CommonView.Tip_Tracing(m.title_add + m.msg, null);
                // A risk breach is shown on its account's row, found by the 帐号[n] its message starts with.
                if (m.riskStatus == null)
                    return;
                // The row is looked for only in the list of the message's account type.
                var lv = m.account_type == AccountType.Signal ? CommonView.SignallerLv : CommonView.FollowerLv;
                // For a message such as 帐号[12345] 风控…, account is "12345"; with no match it is an
                // empty string, which matches no row, so item is null.
                var account = Regex.Match(m.msg, @"帐号\[(\d+)\]").Groups[1].Value;
                var item = CommonView.TipEx(lv, () => lv.Items.Cast<ListViewItem>().FirstOrDefault(c => c.Text == account));
                CommonView.Tip_AccountLv(item, m.account_type, m.innerStatus, m.msg, m.riskStatus);
            };
            // Order notices are coloured by sign: Error red, Warn dark orange, any other sign
            // blue.
            QuoteClientManage.progressNotice_order = m => CommonView.Tip_Tracing(m.msg,
                m.sign == QuoteClientManage.TracingSign.Error ? Color.Red : m.sign == QuoteClientManage.TracingSign.Warn ? Color.DarkOrange : Color.Blue);

            foreach (var lv in new[] { signallerListView, followerListView })
            {
                // A click on a row makes it the one Start / Pause act on, even when it was selected already.
                EventHandler pick = (s, e) => lastSelected = Selected(lv) ?? lastSelected;
                // The handler keeps the old row when the selection is emptied: Selected returns
                // null and lastSelected stays as it was.
                lv.SelectedIndexChanged += pick;
                lv.Click += pick;
            }
            addButton.Click += async (s, e) => await AddAccountAsync();
            // Start and Pause differ only in the LoginExeType handed to StartSelectedAsync.
            startButton.Click += async (s, e) => await StartSelectedAsync(LoginExeType.Start);
            pauseButton.Click += async (s, e) => await StartSelectedAsync(LoginExeType.PauseAccount);
            // The first fill waits for Load; after that the lists are filled again when a setup
            // form closes, when an account is added and when account binding refreshes.
            Load += (s, e) => LoadLists();
        }

        static ListView NewAccountListView()
        {
            // With MultiSelect off, Selected yields at most one row; HideSelection off keeps that
            // row marked while focus is on the buttons.
            var lv = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            lv.Columns.Add("账号", 90);
            lv.Columns.Add("状态", 90);
            lv.Columns.Add("信息", 260);
            return lv;
        }

        /// <summary>
        /// Rebuilds the platform choices and both lists from lsrvc. A failed read leaves that
        /// control empty, and the platform choice goes back to the first entry.
        /// </summary>
        internal void LoadLists()
        {
            var platforms = lsrvc.GetPlatformList();
            platformBox.Items.Clear();
            if (platforms.IsSucceed)
                platformBox.Items.AddRange(platforms.Data.ToArray());
            // Index 0 is set only when there is an entry, since an empty combo box has no index 0.
            if (platformBox.Items.Count > 0)
                platformBox.SelectedIndex = 0;

            foreach (var (lv, type) in new[] { (signallerListView, AccountType.Signal), (followerListView, AccountType.Follow) })
            {
                lv.Items.Clear();
                var accounts = lsrvc.GetTradeAccountList(type);
                // A failed read of one type leaves its list empty and still loads the other list.
                if (!accounts.IsSucceed)
                    continue;
                foreach (var account in accounts.Data)
                {
                    var item = lv.Items.Add(account.Account.ToString());
                    item.Tag = account;
                    // Only the status text of GetInnerStatusStr is used; its out value is dropped.
                    item.SubItems.Add(CommonView.GetInnerStatusStr((InnerStatus)account.InnerStatus, out _));
                    item.SubItems.Add(account.Remark ?? "");
                }
            }
        }

        static ListViewItem Selected(ListView lv) => lv.SelectedItems.Cast<ListViewItem>().FirstOrDefault();

        /// <summary>
        /// The row selected or clicked last, in either list, while it is still selected.
        /// </summary>
        ListViewItem lastSelected;

        /// <summary>
        /// lastSelected wins only while it is still selected and still in a list. After LoadLists
        /// clears the lists, its old row has no ListView, so the signal list's selection is used,
        /// then the follower's. For example, if a signal row was clicked and then a follower row,
        /// the follower is used.
        /// </summary>
        ListViewItem SelectedItem() => lastSelected is { Selected: true, ListView: not null } ? lastSelected : Selected(signallerListView) ?? Selected(followerListView);

        /// <summary>
        /// Null when no row is selected or the row's Tag is not an account.
        /// </summary>
        T_L_TradeAccount SelectedAccount() => SelectedItem()?.Tag as T_L_TradeAccount;

        /// <summary>
        /// Opens the symbol binding form on the selected account's symbols. With a signal and a
        /// follower selected, the follower is bound to the signal lot for lot, and the symbols the
        /// form hands back on close are stored with that binding.
        /// </summary>
        internal TradeAccountBinding.TradeAccountBindForm OpenSymbolBinding()
        {
            var signal = Selected(signallerListView)?.Tag as T_L_TradeAccount;
            var follow = Selected(followerListView)?.Tag as T_L_TradeAccount;
            // With both kinds selected, the follower's symbols are the ones listed.
            var account = follow ?? signal;
            var form = new TradeAccountBinding.TradeAccountBindForm
            {
                AccountSymbols = account == null ? new List<T_L_TradeAccountSymbol>() : lsrvc.GetTradeAccountSymbolList(account.TradeAccountId).Data,
                BindSymbols = new List<T_L_TradeAccountBindSyb>(),
            };
            if (signal != null && follow != null)
            {
                // A new binding id is made on each open. StrategyValue 1 is the lot-for-lot ratio.
                var bind = new T_L_TradeAccountBind { TradeAccountBindId = Guid.NewGuid().ToString("N"), TradeAccountSignalId = signal.TradeAccountId, AccountSignal = signal.Account, TradeAccountFollowId = follow.TradeAccountId, AccountFollow = follow.Account, StrategyValue = 1 };
                form.CurrentBinding = bind;
                form.OnBindingsChanged = symbols =>
                {
                    symbols.ForEach(c =>
                    {
                        // Each handed-back symbol gets a new id and both accounts' ids and
                        // numbers. Its signal and follow symbols are the same name.
                        c.TradeAccountBindSybId = Guid.NewGuid().ToString("N");
                        (c.TradeAccountSignalId, c.AccountSignal, c.TradeAccountFollowId, c.AccountFollow) = (signal.TradeAccountId, signal.Account, follow.TradeAccountId, follow.Account);
                        c.SignalSymbol = c.FollowSymbol = c.Symbol;
                    });
                    // The follower leaves the signals it followed before: their cached bindings go too.
                    var before = lsrvc.GetTradeAccountBindList(follow.TradeAccountId, AccountType.Follow).Data ?? new List<T_L_TradeAccountBind>();
                    var saved = lsrvc.ExTradeAccountBind(follow.TradeAccountId, new List<T_L_TradeAccountBind> { bind }, symbols);
                    // If the follower had signals A and B and is now bound to A, the cache of A
                    // and of B is dropped once each, because Distinct removes the repeated A.
                    before.Select(c => c.TradeAccountSignalId).Append(signal.TradeAccountId).Distinct().ToList().ForEach(id => ServiceCacheHelper.Abandon_AccountBinds(id));
                    CommonView.Tip_Tracing(saved.isSuccess ? $"跟随帐号[{follow.Account}]已绑定信号帐号[{signal.Account}]" : saved.desc, saved.isSuccess ? Color.Green : Color.Red);
                };
            }
            form.Show(this);
            return form;
        }

        /// <summary>
        /// Opens the account binding form on the selected account; what its OK stores is read
        /// again, and the copier's cached bindings are dropped so that it uses the new amount.
        /// </summary>
        internal AccountBinding.TradeAccountBindForm OpenAccountBinding()
        {
            // SelectedAccount may be null when no row is selected.
            var form = new AccountBinding.TradeAccountBindForm { SelectedAccount = SelectedAccount() };
            form.RefreshCallback = () =>
            {
                LoadLists();
                // Every signal in any binding has its cache dropped, because the form does not say
                // which binding changed.
                lsrvc.GetTradeAccountBindList().Data?.ForEach(c => ServiceCacheHelper.Abandon_AccountBinds(c.TradeAccountSignalId));
            };
            form.Show(this);
            return form;
        }

        /// <summary>
        /// Tries the login on the platform's servers, one server's addresses at a time; the first
        /// that takes it is stored with the account, its risk row and its symbols.
        /// </summary>
        internal async Task<Result<object>> AddAccountAsync()
        {
            var result = new Result<object>();
            // The account must parse as an int and a platform must be chosen; otherwise nothing is
            // tried.
            if (!int.TryParse(accountBox.Text, out var account) || platformBox.SelectedItem is not T_L_Platform platform)
            {
                result.fail("请输入账号并选择平台");
                CommonView.Tip_Tracing(result.desc, Color.Red);
                return result;
            }
            var password = passwordBox.Text;
            var type = (AccountType)typeBox.SelectedItem;
            // Stays as the reason only when the platform has no servers. Each failed login
            // replaces it, so the last server's failure is what gets reported.
            string reason = "没有配置服务器";
            foreach (var server in lsrvc.GetPlatServerList(platform.PlatformId).Data ?? new List<T_L_PlatServer>())
            {
                // A server whose detail read gives no data is tried with an empty address list.
                var details = lsrvc.GetPlatSerDetailList(server.PlatServerId).Data?.Select(c => c.ToServerDetail()).ToList() ?? new List<ServerDetail>();
                var login = await PlatAccountHelper.TestLoginAccountAsync(account, password, details, details.Count, null, false);
                if (!login.isSuccess)
                {
                    reason = login.desc;
                    continue;
                }
                // The connection is used only to read the symbol names. It is disconnected before
                // the store.
                var qc = login.data.qc;
                var accountEn = new T_L_TradeAccount
                {
                    TradeAccountId = Guid.NewGuid().ToString("N"),
                    PlatServerId = server.PlatServerId,
                    ServerName = server.ServerName,
                    // The account binding form lists the current XServer's accounts by their broker.
                    F_XServerId = XServer.Instance.Id,
                    F_Company = platform.PlatName,
                    Account = account,
                    TradePwd = PlatAccountHelper.Encrypt_AccountPwd(password).data,
                    Type = (int)type,
                    Equity = login.data.equity,
                    Balance = login.data.balance,
                    TryTime = DateTime.Now,
                    UpdateTime = DateTime.Now,
                };
                // The risk row is linked to the new account by its TradeAccountId.
                var risk = new T_L_TradeAccountRisk { TradeAccountRiskId = Guid.NewGuid().ToString("N"), TradeAccountId = accountEn.TradeAccountId, Account = account, LimitUpdateTime = DateTime.Now, RiskTime = DateTime.Now };
                // One symbol row for each symbol the connection knows, each set to follow all
                // order types.
                var symbols = qc.Symbols.Keys.Select(s => new T_L_TradeAccountSymbol { TradeAccountSymbolId = Guid.NewGuid().ToString("N"), TradeAccountId = accountEn.TradeAccountId, Account = account, Type = (int)type, Symbol = s, OrderType = (int)FollowType.ALL, CreateTime = DateTime.Now }).ToList();
                PlatAccountHelper.TryDisConnectInner(qc, 0);
                // The first server that accepts the login ends the loop, whether or not the store
                // succeeds.
                result = lsrvc.AddTradeAccountWithExSymbols(accountEn, risk, symbols);
                CommonView.Tip_Tracing(result.isSuccess ? $"{login.desc} {server.ServerName}" : result.desc, result.isSuccess ? Color.Green : Color.Red);
                // The lists are reloaded after a failed store as well as a successful one.
                LoadLists();
                return result;
            }
            result.fail(reason);
            CommonView.Tip_Tracing(reason, Color.Red);
            return result;
        }

        /// <summary>
        /// Starts or pauses the selected account; its row shows each status step.
        /// </summary>
        internal async Task<Result<object>> StartSelectedAsync(LoginExeType exeType)
        {
            // With no account row selected this returns null rather than a failed Result. The
            // button handlers ignore the result anyway.
            var item = SelectedItem();
            if (item?.Tag is not T_L_TradeAccount account)
                return null;
            var result = await QuoteClientManage.AccountStartAsync(account, exeType, m =>
            {
                // The captured item keeps the progress on the started account's row even if the
                // selection changes meanwhile.
                CommonView.Tip_AccountLv(item, (AccountType)account.Type, m.innerStatus, m.progressMsg, null);
            });
            // When desc is null, the traced text falls back to Message.
            CommonView.Tip_Tracing(result.desc ?? result.Message, result.isSuccess ? Color.Green : Color.Red);
            return result;
        }
    }
}
