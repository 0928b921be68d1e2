/*
 * Lets the user build a list of symbol and order-type pairs for one trading account. The caller
 * sets AccountSymbols, and optionally BindSymbols and CurrentBinding, before the form loads. On
 * load, FilteredSymbols is seeded from BindSymbols, the symbol combo box is filled and
 * originalBindSymbols is built. Adding, double-click removal and clearing all edit FilteredSymbols
 * and then call RefreshSymbolList. Disposal hands originalBindSymbols to OnBindingsChanged.
 */
using CALTAVIA.AppShare.App;
using CALTAVIA.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ControlHelpers;
using System.Text.RegularExpressions;
using CALTAVIA.Common.Core.MethodTool;
namespace TradeAccountBinding
{
    internal partial class TradeAccountBindForm : Form
    {

        #region 委托与事件
        //负责窗体关闭时触发的事件
        private Action<List<T_L_TradeAccountBindSyb>> bindingsChangedHandler;
        /// <summary>
        /// Invoked from Dispose with originalBindSymbols; when it is null, no one is notified.
        /// </summary>
        internal Action<List<T_L_TradeAccountBindSyb>> OnBindingsChanged { get => bindingsChangedHandler; set => bindingsChangedHandler = value; }
        #endregion

        #region 字段
        /// <summary>
        /// Its TradeAccountBindId is stamped on every binding built in the Load handler; when it
        /// is null, originalBindSymbols stays unset and BindSymbols is left as passed in.
        /// </summary>
        internal T_L_TradeAccountBind CurrentBinding;
        /// <summary>
        /// 组合品种数据列表
        /// </summary>
        internal List<T_L_TradeAccountBindSyb> BindSymbols;
        /// <summary>
        /// 原始组合列表数据
        /// </summary>
        private List<T_L_TradeAccountBindSyb> originalBindSymbols;
        /// <summary>
        /// 交易账户品种数据
        /// </summary>
        private List<T_L_TradeAccountSymbol> accountSymbols;
        /// <summary>
        /// 自定义数据
        /// </summary>
        private List<T_L_TradeAccountSymbol> filteredSymbols;
        /// <summary>
        /// 组合品种数据列表
        /// </summary>
        internal List<T_L_TradeAccountSymbol> AccountSymbols { get => accountSymbols; set => accountSymbols = value; }
        /// <summary>
        /// 自定义数据
        /// </summary>
        internal List<T_L_TradeAccountSymbol> FilteredSymbols { get => filteredSymbols; set => filteredSymbols = value; }
        #endregion


        #region 构造函数
        /// <summary>
        /// 环境变量在父窗体传进来
        /// </summary>
        internal TradeAccountBindForm()
        {
            //窗体设计器依赖
            InitializeComponent();
        }
        #endregion
        #region 事件

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 检查表单
        /// </summary>
        /// <returns></returns>
        private (bool, string) ValidateForm(List<string> symbolList_src, string errorMessage)
        {

            // Fails when the list is empty or every entry is null or empty; one non-empty entry is
            // enough to pass.
            if (!symbolList_src.Any() || symbolList_src.All(s => string.IsNullOrEmpty(s))) return (false, "绑定品种列表不能为空");
            // A missing order type returns the message the caller passed in rather than a fixed
            // text.
            if (orderTypeComboBox.SelectedItem == null) return (false, errorMessage);

            return (true, "校验通过");

        }


        /// <summary>
        /// 添加品种
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddSymbolButton_Click(object sender, EventArgs e)
        {

            var idText = symbolIdTextBox.Text;
            // An empty box is valid and yields a null id, which becomes id "0" below; text the
            // pattern rejects ends the add without any message.
            var (isValid, symbolId) = ParseSymbolId(idText);
            if (isValid == false) return;

            // A symbol and an order type must be chosen; else the add ends with the reason.
            var (isChosen, reason) = ValidateForm(new List<string> { (symbolComboBox.SelectedItem as Symbol_ForFollowSymbolCMbx)?.Symbol }, "请选择订单类型");
            if (!isChosen)
            {
                MessageBox.Show(reason);
                return;
            }

            T_L_TradeAccountSymbol symbol = new T_L_TradeAccountSymbol();
            symbol.TradeAccountSymbolId = ((symbolId == null) ? 0 : symbolId.Value).ToString();
            symbol.OrderType = (orderTypeComboBox.SelectedItem as Type_ForFollowTypeCMbx).OrderType;
            symbol.Symbol = (symbolComboBox.SelectedItem as Symbol_ForFollowSymbolCMbx).Symbol;
            symbol.Status = 0;

            //检测数据能否添加
            if (FilteredSymbols.Exists(symbolMap => symbolMap.Symbol.Equals(symbol.Symbol) && symbolMap.OrderType == symbol.OrderType))
            {
                // A duplicate needs both the same symbol text and the same order type, so one
                // symbol can be added once with order type 0 and again with order type 1.
                MessageBox.Show("组合品种已添加:" + symbol.Symbol);
                return;
            }


            FilteredSymbols.Add(symbol);
            // Emptying the id box after a successful add means the next add starts without an id.
            symbolIdTextBox.Text = null;

            //刷新列表
            RefreshSymbolList();

            ImageListHelper.ApplyImages(this.symbolListView, ImageList_Enum.symbol);


        }

        //正则表达式验证输入数据
        private (bool, decimal?) ParseSymbolId(string text)
        {

            // Empty input means no id was typed, and it is accepted rather than rejected.
            if (string.IsNullOrEmpty(text))
            {
                return (true, null);
            }

            // decimal.Parse below runs only on text this pattern has matched.
            Regex idRegex = new Regex(StringDecoder.Decode(new byte[]
            {
                67,
                48,
                54,
                49,
                56,
                51
            }), RegexOptions.Singleline | RegexOptions.IgnoreCase);

            if (idRegex.IsMatch(text) == false)
            {
                return (false, null);
            }

            return (true, decimal.Parse(text));
        }

        /// <summary>
        /// 双击子菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SymbolListView_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no row selected has nothing to remove.
            if (this.symbolListView.SelectedItems.Count == 0)
            {
                return;
            }

            // The row's Tag is read as the binding it shows; RemoveSymbol matches on its Symbol
            // and FollowType.
            T_L_TradeAccountBindSyb binding = (T_L_TradeAccountBindSyb)symbolListView.SelectedItems[0].Tag;

            //删除
            RemoveSymbol(binding);
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {

            if (disposing && components != null)
            {
                components.Dispose();

            }
            //强制垃圾回收
            GC.Collect();
            // Passes originalBindSymbols, not FilteredSymbols: a symbol the user picked takes the
            // order types picked for it (BUY and SELL together make ALL), the others keep theirs.
            originalBindSymbols?.ForEach(symbolMap =>
            {
                var picked = FilteredSymbols?.Where(c => c.Symbol.Equals(symbolMap.Symbol)).ToList();
                if (picked?.Any() == true)
                    symbolMap.FollowType = picked.Aggregate(0, (type, c) => type | c.OrderType);
            });
            OnBindingsChanged?.Invoke(originalBindSymbols);
            // The caller is told once, even when the form is disposed again.
            bindingsChangedHandler = null;

            base.Dispose(disposing);
        }
        #endregion

        #region 周期函数
        /// <summary>
        /// 显示前处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TradeAccountBindForm_Load(object sender, EventArgs e)
        {
            // Carries TradeAccountSymbolId over; without BindSymbols, FilteredSymbols keeps
            // whatever the caller assigned.
            if (BindSymbols != null)
            {
                FilteredSymbols = BindSymbols.Select(c => new T_L_TradeAccountSymbol
                {
                    TradeAccountSymbolId = c.TradeAccountSymbolId,
                    Symbol = c.Symbol,
                    OrderType = c.FollowType
                }).ToList();
            }
            // A symbol already present in the combo box is not added a second time; both Title and
            // Symbol get the symbol text.
            var existingItems = ImageListHelper.GetItems(symbolComboBox, ImageList_Enum.symbol);
            foreach (var accountSymbol in AccountSymbols)
            {
                if (existingItems.Any(c => ((Symbol_ForFollowSymbolCMbx)c.Tag).Symbol.Equals(accountSymbol.Symbol)))
                {
                    continue;
                }
                Symbol_ForFollowSymbolCMbx item = new Symbol_ForFollowSymbolCMbx();
                item.Symbol = accountSymbol.Symbol;
                item.Title = accountSymbol.Symbol;
                this.symbolComboBox.Items.Add(item);

            }

            if (CurrentBinding != null)
            {
                // Builds one normal-status binding per account symbol, then copies OrderType into
                // FollowType from the account symbol with the same TradeAccountSymbolId and
                // Symbol; a binding with no match keeps its default FollowType.
                originalBindSymbols = accountSymbols.Select(c => new T_L_TradeAccountBindSyb
                {
                    TradeAccountBindId = CurrentBinding.TradeAccountBindId,
                    TradeAccountSymbolId = c.TradeAccountSymbolId,
                    Symbol = c.Symbol,
                    Status = (int)EnumStatus.normal
                }).ToList();
                //绑定
                originalBindSymbols.ForEach(symbolMap =>
                {
                    var matches = AccountSymbols.Where(c => c.TradeAccountSymbolId == symbolMap.TradeAccountSymbolId && c.Symbol.Equals(symbolMap.Symbol)).ToList();
                    if (!matches.Any())
                    {
                        return;
                    }

                    symbolMap.FollowType = matches.First().OrderType;
                });


                // Rebuilds BindSymbols from FilteredSymbols so every entry carries this account's
                // Id, the normal status and its chosen order type.
                BindSymbols = FilteredSymbols.Select(c => new T_L_TradeAccountBindSyb
                {
                    TradeAccountBindId = CurrentBinding.TradeAccountBindId,
                    TradeAccountSymbolId = c.TradeAccountSymbolId,
                    Symbol = c.Symbol,
                    Status = (int)EnumStatus.normal,
                    FollowType = c.OrderType
                }).ToList();
            }
            //刷新品种列表
            RefreshSymbolList();
        }


        /// <summary>
        /// 删除列表行事件
        /// </summary>
        /// <param name="binding"></param>
        private void RemoveSymbol(T_L_TradeAccountBindSyb binding)
        {
            // Removes the entry with the row's symbol and order type; with no match, null is
            // passed to Remove and the list stays unchanged.
            if (this.FilteredSymbols != null)
                this.FilteredSymbols.Remove(this.FilteredSymbols.Where(symbolMap => symbolMap.Symbol.Equals(binding.Symbol) && symbolMap.OrderType == binding.FollowType).ToList().FirstOrDefault());
            //刷新列表
            //刷新品种列表            
            this.RefreshSymbolList();
        }

        /// <summary>
        /// Lists FilteredSymbols, one row each (symbol, order type title); a row's Tag is the
        /// binding it shows.
        /// </summary>
        private void RefreshSymbolList()
        {
            this.symbolListView.BeginUpdate();
            this.symbolListView.Items.Clear();
            this.FilteredSymbols?.ForEach(symbol =>
            {
                var orderType = this.orderTypeComboBox.Items.Cast<Type_ForFollowTypeCMbx>().FirstOrDefault(c => c.OrderType == symbol.OrderType);
                var item = new ListViewItem(symbol.Symbol);
                item.SubItems.Add(orderType?.Title ?? symbol.OrderType.ToString());
                item.Tag = new T_L_TradeAccountBindSyb
                {
                    TradeAccountBindId = CurrentBinding?.TradeAccountBindId,
                    TradeAccountSymbolId = symbol.TradeAccountSymbolId,
                    Symbol = symbol.Symbol,
                    Status = (int)EnumStatus.normal,
                    FollowType = symbol.OrderType
                };
                this.symbolListView.Items.Add(item);
            });
            this.symbolListView.EndUpdate();
        }

        /// <summary>
        /// Removes each cleared symbol from originalBindSymbols as well as from FilteredSymbols,
        /// then closes the form, whose disposal hands OnBindingsChanged the reduced list.
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            //取消所有组合品种
            FilteredSymbols?.ForEach(symbolMap => originalBindSymbols?.RemoveAll(item => item.Symbol.Equals(symbolMap.Symbol)));
            FilteredSymbols?.Clear();

            //刷新列表，以便系统检测到FilteredSymbols有更改
            RefreshSymbolList();

            //触发关闭事件
            Close();
        }
        #endregion
    }
}
