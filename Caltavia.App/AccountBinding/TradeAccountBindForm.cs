/*
 * Shows a dialog whose account combo box is filled asynchronously from the local service, limited
 * to accounts on the current XServer, and re-selects SelectedAccount if one was set. ParseAmount
 * checks an execution amount against a fixed range. SaveBindings empties BindDetails before
 * calling RefreshBindings. The constructor builds every control in InitializeComponent before
 * BindEvents wires their handlers.
 */
using CALTAVIA.AppShare.App;
using CALTAVIA.Entity;
using CALTAVIA.Servicer;
using TradeAccountBindingModels;

namespace AccountBinding
{
    internal partial class TradeAccountBindForm : Form
    {
        /// <summary>
        /// One service instance, created with the form, serves every data call here: the account
        /// query in LoadAccounts, and the bind list, bind symbol lists and save in RefreshBindings.
        /// </summary>
        private ILocalService _localService = new LocalService();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _lblExecutionAmount;
        private System.Windows.Forms.Label _lblRangeHint;
        private System.Windows.Forms.Label _lblLeverage;
        private System.Windows.Forms.Label _lblEffectiveNotice;
        private System.Windows.Forms.TextBox _tbExecutionAmount;
        private System.Windows.Forms.RadioButton _rbWithServerSlTp;
        private System.Windows.Forms.RadioButton _rbWithoutServerSlTp;
        private System.Windows.Forms.Panel _panelMain;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnRemove;
        private System.Windows.Forms.CheckedListBox _clbSymbols;
        /// <summary>
        /// Filled only with _comboxItem entries, and its DropDownList style allows no free text, so
        /// SelectedItem is either one of those entries or null. RefreshBindings depends on this
        /// when it casts the selection.
        /// </summary>
        private System.Windows.Forms.ComboBox _cbAccount;
        private System.Windows.Forms.GroupBox _gbButtons;
        private System.Windows.Forms.GroupBox _gbSlaveAccounts;
        private System.Windows.Forms.ListBox _lbSlaveAccounts;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.GroupBox _gbExecutionParams;
        private System.Windows.Forms.Label _lblPriceNote;
        private System.Windows.Forms.Label _lblSlippage;
        private System.Windows.Forms.TextBox _tbSlippage;
        private System.Windows.Forms.TextBox _tbStopLoss;
        private System.Windows.Forms.TextBox _tbRange;
        private System.Windows.Forms.Label _lblStopLoss;
        private System.Windows.Forms.GroupBox _gbTakeProfitMode;
        private System.Windows.Forms.TextBox _tbTakeProfitPercent;
        private System.Windows.Forms.Label _lblSlTpNote;
        private System.Windows.Forms.TextBox _tbMinPoints;
        private System.Windows.Forms.Label _lblPercent;
        private System.Windows.Forms.TextBox _tbSlTpPercent;
        private System.Windows.Forms.TextBox _tbOffset;
        private System.Windows.Forms.Label _lblMinPoints;
        private System.Windows.Forms.Label _lblPlusMinus;

        /// <summary>
        /// Called only after ExTradeAccountBind reports success. It is invoked with ?., so a form
        /// whose caller never sets it still saves and simply skips the notification.
        /// </summary>
        internal Action RefreshCallback { get; set; }
        /// <summary>
        /// When set before the accounts load, LoadAccounts selects the combo entry whose
        /// TradeAccountId matches it; otherwise nothing is preselected.
        /// </summary>
        internal T_L_TradeAccount SelectedAccount { get; set; }

        internal TradeAccountBindForm()
        {

            InitializeComponent();


            // This must stay after InitializeComponent, because BindEvents subscribes to events of
            // controls that are null until then. In the reverse order the first += would throw a
            // NullReferenceException.
            BindEvents();
        }

        /// <summary>
        /// Starts as an empty list, so the Clear in SaveBindings never meets null.
        /// </summary>
        private List<TradeAccountBindDetail> BindDetails { get; set; } = new List<TradeAccountBindDetail>();

        private List<T_L_TradeAccountSymbol> Symbols { get; set; }
        private List<T_L_TradeAccountSymbol> FilteredSymbols { get; set; }

        /// <summary>
        /// This handler runs when the form loads, but the form can show before the await returns.
        /// An OK click in that gap finds no selected account and gets the "Please choose an
        /// account" message.
        /// </summary>
        private async void LoadAccounts(object sender, EventArgs e)
        {

            // Asks for accounts on the current XServer whose company is one of three fixed names;
            // the await keeps the UI thread free while the query runs.
            var _account_Result = await this._localService.GetListByConditionAsync<T_L_TradeAccount>(it =>
                it.F_XServerId == XServer.Instance.Id &&
                (it.F_Company == "RayFX ttc"
                || it.F_Company == "MTradium"
                || it.F_Company == "Skilling Ltd")
            );
            // On failure the service message is shown and the combo box keeps its old items.
            if (!_account_Result.Status)
            {
                MessageBox.Show($"Get_Accounts:{_account_Result.Message}");
                return;
            }
            var accounts = _account_Result.Data;

            // Cleared first, so loading again does not duplicate entries.
            this._cbAccount.Items.Clear();
            // Sorted by company, then account; each item shows "Company-Account" and carries the
            // login as an int, the password and the whole entity.
            accounts.OrderBy(c => c.F_Company).ThenBy(c => c.Account).ToList().ForEach(c =>
            {
                // The showing text joins company and account with a dash, so account 1234 shows as
                // "<company>-1234". The int login later becomes AccountFollow in RefreshBindings.
                var _Item = new _comboxItem($"{c.F_Company}-{c.Account}", c.Account, c.TradePwd, c);
                this._cbAccount.Items.Add(_Item);
                // The match is by TradeAccountId, not by reference, so a SelectedAccount object
                // loaded elsewhere still finds its entry. If no id matches, the combo box keeps no
                // selection after the Clear.
                if (SelectedAccount != null && SelectedAccount.TradeAccountId == c.TradeAccountId)
                    this._cbAccount.SelectedItem = _Item;
            });
        }

        /// <summary>
        /// Returns (true, value) only for a decimal from 0.01 to 10000 inclusive; blank, unparsable
        /// or out-of-range text gives (false, null). For example "0.005" fails the lower bound,
        /// while "250" gives (true, 250). decimal.TryParse uses the current culture, so the decimal
        /// separator follows system settings.
        /// </summary>
        private (bool, decimal?) ParseAmount(string text)
        {
            // Whitespace-only text such as "   " is refused here, before any parsing.
            if (string.IsNullOrWhiteSpace(text))
            {
                return (false, null);
            }
            if (decimal.TryParse(text, out decimal parsedValue))
            {
                // Both bounds are inclusive: "0.01" and "10000" pass, while "10000.01" gives
                // (false, null).
                if (0.01m <= parsedValue && 10000m >= parsedValue)
                {
                    return (true, parsedValue);
                }
                else
                {
                    return (false, null);
                }
            }
            else
            {
                return (false, null);
            }
        }

        /// <summary>
        /// With server SL/TP the take-profit values apply and their boxes are enabled; without,
        /// they are disabled.
        /// </summary>
        private void OnOptionChanged(object sender, EventArgs e)
        {
            // Switching modes raises CheckedChanged on both radio buttons, so this runs twice per
            // switch. Reading Checked, not the sender, makes both runs set the same state. Neither
            // button is checked when the form is built, so the four boxes stay enabled until the
            // first switch.
            var withServerSlTp = this._rbWithServerSlTp.Checked;
            this._tbMinPoints.Enabled = withServerSlTp;
            this._tbOffset.Enabled = withServerSlTp;
            this._tbTakeProfitPercent.Enabled = withServerSlTp;
            this._tbSlTpPercent.Enabled = withServerSlTp;
        }

        private async void SaveBindings(object sender, EventArgs e)
        {

            // BindDetails is emptied before RefreshBindings runs, so that call starts from an
            // empty list.
            this.BindDetails.Clear();
            // Validation happens inside RefreshBindings. If it refuses the account or the amount,
            // it returns after this Clear, and BindDetails is left empty.
            this.RefreshBindings();

        }

        /// <summary>
        /// Wires the handlers: the accounts load with the form, OK saves, Cancel closes, either
        /// take-profit mode runs OnOptionChanged.
        /// </summary>
        private void BindEvents()
        {
            this.Load += new EventHandler(this.LoadAccounts);
            this._btnOk.Click += new EventHandler(this.SaveBindings);
            // Cancel closes the form without changing BindDetails and without calling
            // RefreshCallback.
            this._btnCancel.Click += (s, e) => this.Close();
            this._rbWithServerSlTp.CheckedChanged += new EventHandler(this.OnOptionChanged);
            this._rbWithoutServerSlTp.CheckedChanged += new EventHandler(this.OnOptionChanged);
        }

        /// <summary>
        /// Adds the chosen account's binding with its execution amount and take-profit mode to
        /// BindDetails, stores the amount on the account's bindings as a follower (their signal
        /// and symbols stay) and tells RefreshCallback. No chosen account, or an amount
        /// ParseAmount refuses, shows a message and stores nothing.
        /// </summary>
        private void RefreshBindings()
        {
            // The pattern match checks for null and casts in one step. With nothing selected,
            // SelectedItem is null and the message branch runs.
            if (!(this._cbAccount.SelectedItem is _comboxItem item))
            {
                new CALTAVIA.Center.Entrance.FormHelper().ShowMessage("Please choose an account");
                return;
            }
            // ParseAmount returns true only together with a non-null amount, so amount.Value below
            // cannot throw once this check has passed.
            var (isValid, amount) = this.ParseAmount(this._tbExecutionAmount.Text);
            if (!isValid)
            {
                new CALTAVIA.Center.Entrance.FormHelper().ShowMessage("Execution amount must be from 0.01 to 10000");
                return;
            }
            // IsEnabled copies the state of the "With Server SL/TP" radio button. If the user
            // never picked a mode, neither button is checked and the detail is stored with
            // IsEnabled false.
            this.BindDetails.Add(new TradeAccountBindDetail
            {
                TradeAccountFollowId = item.Entity.TradeAccountId,
                AccountFollow = item.Value,
                StrategyValue = amount.Value,
                IsSelected = true,
                IsEnabled = this._rbWithServerSlTp.Checked
            });
            // A null Data is replaced by an empty list, so an account with no follow bindings goes
            // on with nothing to update. ExTradeAccountBind is still called, with empty lists.
            var binds = this._localService.GetTradeAccountBindList(item.Entity.TradeAccountId, System.EnumData_.Table.T_L_TradeAccount.Type.Follow).Data ?? new List<T_L_TradeAccountBind>();
            // Every follow binding of the account gets the same amount. For example, typing "250"
            // sets StrategyValue to 250 on each binding, whatever its previous value.
            binds.ForEach(c => c.StrategyValue = amount.Value);
            // Each binding's symbols are fetched and flattened into one list. This lets the save
            // receive them again alongside the changed bindings, so the symbols stay as they were.
            var symbols = binds.SelectMany(c => this._localService.GetTradeAccountBindSymbolList(c.TradeAccountBindId).Data).ToList();
            var saved = this._localService.ExTradeAccountBind(item.Entity.TradeAccountId, binds, symbols);
            // On failure the service's desc text is shown, and RefreshCallback is not called, so
            // the caller is told only about saves that succeeded.
            if (!saved.isSuccess)
            {
                new CALTAVIA.Center.Entrance.FormHelper().ShowMessage(saved.desc);
                return;
            }
            this.RefreshCallback?.Invoke();
        }



        private void OnPanelPaint(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The designer container is disposed only when disposing is true, as from Dispose(), not
        /// from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Layout is suspended on the form, the panel and the group boxes until all children are
        /// added, so each is laid out once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lblExecutionAmount = new System.Windows.Forms.Label();
            this._lblRangeHint = new System.Windows.Forms.Label();
            this._lblLeverage = new System.Windows.Forms.Label();
            this._lblEffectiveNotice = new System.Windows.Forms.Label();
            this._tbExecutionAmount = new System.Windows.Forms.TextBox();
            this._rbWithServerSlTp = new System.Windows.Forms.RadioButton();
            this._rbWithoutServerSlTp = new System.Windows.Forms.RadioButton();
            this._panelMain = new System.Windows.Forms.Panel();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnRemove = new System.Windows.Forms.Button();
            this._clbSymbols = new System.Windows.Forms.CheckedListBox();
            this._cbAccount = new System.Windows.Forms.ComboBox();
            this._gbButtons = new System.Windows.Forms.GroupBox();
            this._gbSlaveAccounts = new System.Windows.Forms.GroupBox();
            this._lbSlaveAccounts = new System.Windows.Forms.ListBox();
            this._btnOk = new System.Windows.Forms.Button();
            this._gbExecutionParams = new System.Windows.Forms.GroupBox();
            this._lblPriceNote = new System.Windows.Forms.Label();
            this._lblSlippage = new System.Windows.Forms.Label();
            this._tbSlippage = new System.Windows.Forms.TextBox();
            this._tbStopLoss = new System.Windows.Forms.TextBox();
            this._tbRange = new System.Windows.Forms.TextBox();
            this._lblStopLoss = new System.Windows.Forms.Label();
            this._gbTakeProfitMode = new System.Windows.Forms.GroupBox();
            this._tbTakeProfitPercent = new System.Windows.Forms.TextBox();
            this._lblSlTpNote = new System.Windows.Forms.Label();
            this._tbMinPoints = new System.Windows.Forms.TextBox();
            this._lblPercent = new System.Windows.Forms.Label();
            this._tbSlTpPercent = new System.Windows.Forms.TextBox();
            this._tbOffset = new System.Windows.Forms.TextBox();
            this._lblMinPoints = new System.Windows.Forms.Label();
            this._lblPlusMinus = new System.Windows.Forms.Label();
            this._panelMain.SuspendLayout();
            this._gbButtons.SuspendLayout();
            this._gbSlaveAccounts.SuspendLayout();
            this._gbExecutionParams.SuspendLayout();
            this._gbTakeProfitMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblExecutionAmount
            // 
            this._lblExecutionAmount.AutoSize = true;
            this._lblExecutionAmount.Location = new System.Drawing.Point(21, 43);
            this._lblExecutionAmount.Name = "_lblExecutionAmount";
            this._lblExecutionAmount.Size = new System.Drawing.Size(103, 15);
            this._lblExecutionAmount.TabIndex = 0;
            this._lblExecutionAmount.Text = "Execution Amount";
            // 
            // _lblRangeHint
            // 
            this._lblRangeHint.AutoSize = true;
            this._lblRangeHint.ForeColor = System.Drawing.Color.Gainsboro;
            this._lblRangeHint.Location = new System.Drawing.Point(21, 84);
            this._lblRangeHint.Name = "_lblRangeHint";
            this._lblRangeHint.Size = new System.Drawing.Size(409, 45);
            this._lblRangeHint.TabIndex = 3;
            this._lblRangeHint.Text = "Range(0.01-1000):           Uniform protection\r\nAbove:                             for SL/TP gene" +
    "ration,\r\nBelow:                             for SL/TP modify for profit/stoplower";
            // 
            // _lblLeverage
            // 
            this._lblLeverage.AutoSize = true;
            this._lblLeverage.Location = new System.Drawing.Point(22, 22);
            this._lblLeverage.Name = "_lblLeverage";
            this._lblLeverage.Size = new System.Drawing.Size(59, 15);
            this._lblLeverage.TabIndex = 4;
            this._lblLeverage.Text = "Leverage";
            // 
            // _lblEffectiveNotice
            // 
            this._lblEffectiveNotice.AutoSize = true;
            this._lblEffectiveNotice.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblEffectiveNotice.ForeColor = System.Drawing.Color.Red;
            this._lblEffectiveNotice.Location = new System.Drawing.Point(90, 129);
            this._lblEffectiveNotice.Name = "_lblEffectiveNotice";
            this._lblEffectiveNotice.Size = new System.Drawing.Size(240, 15);
            this._lblEffectiveNotice.TabIndex = 6;
            this._lblEffectiveNotice.Text = "Effective immediately, not for existing orders";
            // 
            // _tbExecutionAmount
            // 
            this._tbExecutionAmount.Location = new System.Drawing.Point(123, 39);
            this._tbExecutionAmount.MaxLength = 128;
            this._tbExecutionAmount.Name = "_tbExecutionAmount";
            this._tbExecutionAmount.Size = new System.Drawing.Size(311, 23);
            this._tbExecutionAmount.TabIndex = 1;
            this._tbExecutionAmount.Text = "0.1";
            // 
            // _rbWithServerSlTp
            // 
            this._rbWithServerSlTp.AutoSize = true;
            this._rbWithServerSlTp.Location = new System.Drawing.Point(23, 19);
            this._rbWithServerSlTp.Name = "_rbWithServerSlTp";
            this._rbWithServerSlTp.Size = new System.Drawing.Size(123, 19);
            this._rbWithServerSlTp.TabIndex = 0;
            this._rbWithServerSlTp.Text = "With Server SL/TP";
            this._rbWithServerSlTp.UseVisualStyleBackColor = true;
            // 
            // _rbWithoutServerSlTp
            // 
            this._rbWithoutServerSlTp.AutoSize = true;
            this._rbWithoutServerSlTp.Location = new System.Drawing.Point(190, 19);
            this._rbWithoutServerSlTp.Name = "_rbWithoutServerSlTp";
            this._rbWithoutServerSlTp.Size = new System.Drawing.Size(127, 19);
            this._rbWithoutServerSlTp.TabIndex = 1;
            this._rbWithoutServerSlTp.Text = "Without Server SL/TP";
            this._rbWithoutServerSlTp.UseVisualStyleBackColor = true;
            // 
            // _panelMain
            // 
            this._panelMain.Controls.Add(this._gbButtons);
            this._panelMain.Controls.Add(this._gbSlaveAccounts);
            this._panelMain.Controls.Add(this._btnOk);
            this._panelMain.Controls.Add(this._btnRemove);
            this._panelMain.Controls.Add(this._clbSymbols);
            this._panelMain.Controls.Add(this._cbAccount);
            this._panelMain.Controls.Add(this._gbExecutionParams);
            this._panelMain.Controls.Add(this._gbTakeProfitMode);
            this._panelMain.Location = new System.Drawing.Point(2, 2);
            this._panelMain.Name = "_panelMain";
            this._panelMain.Size = new System.Drawing.Size(451, 530);
            this._panelMain.TabIndex = 0;
            this._panelMain.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelPaint);
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(362, 500);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 0;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnRemove
            // 
            this._btnRemove.Location = new System.Drawing.Point(135, 341);
            this._btnRemove.Name = "_btnRemove";
            this._btnRemove.Size = new System.Drawing.Size(63, 23);
            this._btnRemove.TabIndex = 2;
            this._btnRemove.Text = "<<";
            this._btnRemove.UseVisualStyleBackColor = true;
            // 
            // _clbSymbols
            // 
            this._clbSymbols.CheckOnClick = true;
            this._clbSymbols.FormattingEnabled = true;
            this._clbSymbols.Location = new System.Drawing.Point(205, 285);
            this._clbSymbols.Name = "_clbSymbols";
            this._clbSymbols.Size = new System.Drawing.Size(229, 174);
            this._clbSymbols.TabIndex = 4;
            // 
            // _cbAccount
            // 
            this._cbAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbAccount.FormattingEnabled = true;
            this._cbAccount.Location = new System.Drawing.Point(18, 10);
            this._cbAccount.Name = "_cbAccount";
            this._cbAccount.Size = new System.Drawing.Size(416, 23);
            this._cbAccount.TabIndex = 1;
            // 
            // _gbButtons
            // 
            this._gbButtons.Controls.Add(this._btnCancel);
            this._gbButtons.Location = new System.Drawing.Point(228, -190);
            this._gbButtons.Name = "_gbButtons";
            this._gbButtons.Size = new System.Drawing.Size(455, 30);
            this._gbButtons.TabIndex = 2;
            this._gbButtons.TabStop = false;
            this._gbButtons.Visible = false;
            // 
            // _gbSlaveAccounts
            // 
            this._gbSlaveAccounts.Controls.Add(this._lbSlaveAccounts);
            this._gbSlaveAccounts.Location = new System.Drawing.Point(2, 472);
            this._gbSlaveAccounts.Name = "_gbSlaveAccounts";
            this._gbSlaveAccounts.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this._gbSlaveAccounts.Size = new System.Drawing.Size(214, 10);
            this._gbSlaveAccounts.TabIndex = 0;
            this._gbSlaveAccounts.TabStop = false;
            this._gbSlaveAccounts.Text = "Slavery to the Account";
            this._gbSlaveAccounts.Visible = false;
            // 
            // _lbSlaveAccounts
            // 
            this._lbSlaveAccounts.BackColor = System.Drawing.SystemColors.Control;
            this._lbSlaveAccounts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lbSlaveAccounts.FormattingEnabled = true;
            this._lbSlaveAccounts.HorizontalScrollbar = true;
            this._lbSlaveAccounts.ItemHeight = 15;
            this._lbSlaveAccounts.Location = new System.Drawing.Point(6, 19);
            this._lbSlaveAccounts.Name = "_lbSlaveAccounts";
            this._lbSlaveAccounts.Size = new System.Drawing.Size(201, 495);
            this._lbSlaveAccounts.TabIndex = 0;
            // 
            // _btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(287, 500);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            this._btnOk.TabIndex = 3;
            this._btnOk.Text = "OK";
            this._btnOk.UseVisualStyleBackColor = true;
            // 
            // _gbExecutionParams
            // 
            this._gbExecutionParams.Controls.Add(this._lblPriceNote);
            this._gbExecutionParams.Controls.Add(this._lblEffectiveNotice);
            this._gbExecutionParams.Controls.Add(this._lblSlippage);
            this._gbExecutionParams.Controls.Add(this._tbSlippage);
            this._gbExecutionParams.Controls.Add(this._tbStopLoss);
            this._gbExecutionParams.Controls.Add(this._tbRange);
            this._gbExecutionParams.Controls.Add(this._lblStopLoss);
            this._gbExecutionParams.Controls.Add(this._lblRangeHint);
            this._gbExecutionParams.Controls.Add(this._tbExecutionAmount);
            this._gbExecutionParams.Controls.Add(this._lblExecutionAmount);
            this._gbExecutionParams.Location = new System.Drawing.Point(2, 213);
            this._gbExecutionParams.Name = "_gbExecutionParams";
            this._gbExecutionParams.Size = new System.Drawing.Size(446, 233);
            this._gbExecutionParams.TabIndex = 3;
            this._gbExecutionParams.TabStop = false;
            this._gbExecutionParams.Text = "ExecutionParams";
            // 
            // _lblPriceNote
            // 
            this._lblPriceNote.AutoSize = true;
            this._lblPriceNote.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblPriceNote.ForeColor = System.Drawing.Color.Red;
            this._lblPriceNote.Location = new System.Drawing.Point(21, 195);
            this._lblPriceNote.Name = "_lblPriceNote";
            this._lblPriceNote.Size = new System.Drawing.Size(299, 30);
            this._lblPriceNote.TabIndex = 7;
            this._lblPriceNote.Text = "Ensure the default price is four decimal places,\r\nNon-four-bit notebooks are cut t" +
    "o four bits";
            // 
            // _lblSlippage
            // 
            this._lblSlippage.AutoSize = true;
            this._lblSlippage.ForeColor = System.Drawing.Color.Gainsboro;
            this._lblSlippage.Location = new System.Drawing.Point(21, 147);
            this._lblSlippage.Name = "_lblSlippage";
            this._lblSlippage.Size = new System.Drawing.Size(59, 15);
            this._lblSlippage.TabIndex = 0;
            this._lblSlippage.Text = "Slippage";
            // 
            // _tbSlippage
            // 
            this._tbSlippage.Location = new System.Drawing.Point(123, 144);
            this._tbSlippage.MaxLength = 128;
            this._tbSlippage.Name = "_tbSlippage";
            this._tbSlippage.Size = new System.Drawing.Size(188, 23);
            this._tbSlippage.TabIndex = 1;
            this._tbSlippage.Text = "0.1";
            // 
            // _tbStopLoss
            // 
            this._tbStopLoss.Location = new System.Drawing.Point(123, 170);
            this._tbStopLoss.MaxLength = 32;
            this._tbStopLoss.Name = "_tbStopLoss";
            this._tbStopLoss.Size = new System.Drawing.Size(311, 23);
            this._tbStopLoss.TabIndex = 1;
            this._tbStopLoss.Text = "0.1";
            // 
            // _tbRange
            // 
            this._tbRange.Location = new System.Drawing.Point(123, 78);
            this._tbRange.MaxLength = 128;
            this._tbRange.Name = "_tbRange";
            this._tbRange.Size = new System.Drawing.Size(311, 23);
            this._tbRange.TabIndex = 1;
            this._tbRange.Text = "0.1";
            // 
            // _lblStopLoss
            // 
            this._lblStopLoss.AutoSize = true;
            this._lblStopLoss.ForeColor = System.Drawing.Color.Gainsboro;
            this._lblStopLoss.Location = new System.Drawing.Point(22, 173);
            this._lblStopLoss.Name = "_lblStopLoss";
            this._lblStopLoss.Size = new System.Drawing.Size(61, 15);
            this._lblStopLoss.TabIndex = 0;
            this._lblStopLoss.Text = "StopLoss*";
            // 
            // _gbTakeProfitMode
            // 
            this._gbTakeProfitMode.Controls.Add(this._tbTakeProfitPercent);
            this._gbTakeProfitMode.Controls.Add(this._lblSlTpNote);
            this._gbTakeProfitMode.Controls.Add(this._tbMinPoints);
            this._gbTakeProfitMode.Controls.Add(this._lblPercent);
            this._gbTakeProfitMode.Controls.Add(this._tbSlTpPercent);
            this._gbTakeProfitMode.Controls.Add(this._tbOffset);
            this._gbTakeProfitMode.Controls.Add(this._lblMinPoints);
            this._gbTakeProfitMode.Controls.Add(this._lblPlusMinus);
            this._gbTakeProfitMode.Controls.Add(this._rbWithoutServerSlTp);
            this._gbTakeProfitMode.Controls.Add(this._rbWithServerSlTp);
            this._gbTakeProfitMode.Location = new System.Drawing.Point(218, 37);
            this._gbTakeProfitMode.Name = "_gbTakeProfitMode";
            this._gbTakeProfitMode.Size = new System.Drawing.Size(216, 172);
            this._gbTakeProfitMode.TabIndex = 1;
            this._gbTakeProfitMode.TabStop = false;
            this._gbTakeProfitMode.Text = "TakeprofitMode*";
            // 
            // _tbTakeProfitPercent
            // 
            this._tbTakeProfitPercent.Location = new System.Drawing.Point(141, 70);
            this._tbTakeProfitPercent.MaxLength = 9;
            this._tbTakeProfitPercent.Name = "_tbTakeProfitPercent";
            this._tbTakeProfitPercent.Size = new System.Drawing.Size(63, 23);
            this._tbTakeProfitPercent.TabIndex = 3;
            this._tbTakeProfitPercent.Text = "10";
            // 
            // _lblSlTpNote
            // 
            this._lblSlTpNote.AutoSize = true;
            this._lblSlTpNote.ForeColor = System.Drawing.Color.Gainsboro;
            this._lblSlTpNote.Location = new System.Drawing.Point(20, 120);
            this._lblSlTpNote.Name = "_lblSlTpNote";
            this._lblSlTpNote.Size = new System.Drawing.Size(101, 30);
            this._lblSlTpNote.TabIndex = 0;
            this._lblSlTpNote.Text = "SL and TP of the\r\norder to be opened:";
            // 
            // _tbMinPoints
            // 
            this._tbMinPoints.Location = new System.Drawing.Point(141, 44);
            this._tbMinPoints.MaxLength = 9;
            this._tbMinPoints.Name = "_tbMinPoints";
            this._tbMinPoints.Size = new System.Drawing.Size(63, 23);
            this._tbMinPoints.TabIndex = 1;
            this._tbMinPoints.Text = "0.00";
            // 
            // _lblPercent
            // 
            this._lblPercent.AutoSize = true;
            this._lblPercent.ForeColor = System.Drawing.Color.Gainsboro;
            this._lblPercent.Location = new System.Drawing.Point(213, 73);
            this._lblPercent.Name = "_lblPercent";
            this._lblPercent.Size = new System.Drawing.Size(14, 15);
            this._lblPercent.TabIndex = 0;
            this._lblPercent.Text = "%";
            // 
            // _tbSlTpPercent
            // 
            this._tbSlTpPercent.Location = new System.Drawing.Point(141, 96);
            this._tbSlTpPercent.MaxLength = 9;
            this._tbSlTpPercent.Name = "_tbSlTpPercent";
            this._tbSlTpPercent.Size = new System.Drawing.Size(63, 23);
            this._tbSlTpPercent.TabIndex = 3;
            this._tbSlTpPercent.Text = "10";
            // 
            // _tbOffset
            // 
            this._tbOffset.Location = new System.Drawing.Point(22, 70);
            this._tbOffset.MaxLength = 9;
            this._tbOffset.Name = "_tbOffset";
            this._tbOffset.Size = new System.Drawing.Size(78, 23);
            this._tbOffset.TabIndex = 1;
            this._tbOffset.Text = "0.003";
            // 
            // _lblMinPoints
            // 
            this._lblMinPoints.AutoSize = true;
            this._lblMinPoints.ForeColor = System.Drawing.Color.Gainsboro;
            this._lblMinPoints.Location = new System.Drawing.Point(213, 47);
            this._lblMinPoints.Name = "_lblMinPoints";
            this._lblMinPoints.Size = new System.Drawing.Size(71, 15);
            this._lblMinPoints.TabIndex = 0;
            this._lblMinPoints.Text = "minPoint(s)";
            // 
            // _lblPlusMinus
            // 
            this._lblPlusMinus.AutoSize = true;
            this._lblPlusMinus.ForeColor = System.Drawing.Color.Gainsboro;
            this._lblPlusMinus.Location = new System.Drawing.Point(103, 74);
            this._lblPlusMinus.Name = "_lblPlusMinus";
            this._lblPlusMinus.Size = new System.Drawing.Size(17, 15);
            this._lblPlusMinus.TabIndex = 0;
            this._lblPlusMinus.Text = "+/";
            // 
            // TradeAccountBindForm
            // 
            this.ClientSize = new System.Drawing.Size(455, 540);
            this.Controls.Add(this._panelMain);
            this.Name = "TradeAccountBindForm";
            this._panelMain.ResumeLayout(false);
            this._gbButtons.ResumeLayout(false);
            this._gbSlaveAccounts.ResumeLayout(false);
            this._gbExecutionParams.ResumeLayout(false);
            this._gbExecutionParams.PerformLayout();
            this._gbTakeProfitMode.ResumeLayout(false);
            this._gbTakeProfitMode.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
