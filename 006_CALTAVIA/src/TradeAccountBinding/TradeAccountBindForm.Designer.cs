namespace TradeAccountBinding
{
    partial class TradeAccountBindForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Windows 窗体设计器生成的代码

        private System.Windows.Forms.Button addSymbolButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.ComboBox orderTypeComboBox;
        private System.Windows.Forms.ListView symbolListView;
        private System.Windows.Forms.TextBox symbolIdTextBox;
        private System.Windows.Forms.ComboBox symbolComboBox;
        #endregion
    }
}
