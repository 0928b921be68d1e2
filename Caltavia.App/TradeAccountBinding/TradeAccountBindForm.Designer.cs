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
        private System.Windows.Forms.ColumnHeader symbolColumn;
        private System.Windows.Forms.ColumnHeader orderTypeColumn;

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.symbolComboBox = new System.Windows.Forms.ComboBox();
            this.orderTypeComboBox = new System.Windows.Forms.ComboBox();
            this.symbolIdTextBox = new System.Windows.Forms.TextBox();
            this.addSymbolButton = new System.Windows.Forms.Button();
            this.symbolListView = new System.Windows.Forms.ListView();
            this.symbolColumn = new System.Windows.Forms.ColumnHeader();
            this.orderTypeColumn = new System.Windows.Forms.ColumnHeader();
            this.clearButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // symbolComboBox
            // 
            this.symbolComboBox.DisplayMember = "Title";
            this.symbolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.symbolComboBox.Location = new System.Drawing.Point(12, 12);
            this.symbolComboBox.Name = "symbolComboBox";
            this.symbolComboBox.Size = new System.Drawing.Size(150, 20);
            this.symbolComboBox.TabIndex = 0;
            // 
            // orderTypeComboBox
            // 
            this.orderTypeComboBox.DisplayMember = "Title";
            this.orderTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.orderTypeComboBox.Items.AddRange(new object[] {
            new CALTAVIA.AppShare.App.Type_ForFollowTypeCMbx { Title = "Only BUY", OrderType = (int)System.EnumData_.Table.T_L_TradeAccountBindSyb.FollowType.ONLY_BUY },
            new CALTAVIA.AppShare.App.Type_ForFollowTypeCMbx { Title = "Only SELL", OrderType = (int)System.EnumData_.Table.T_L_TradeAccountBindSyb.FollowType.ONLY_SELL },
            new CALTAVIA.AppShare.App.Type_ForFollowTypeCMbx { Title = "BUY & SELL", OrderType = (int)System.EnumData_.Table.T_L_TradeAccountBindSyb.FollowType.ALL }});
            this.orderTypeComboBox.Location = new System.Drawing.Point(170, 12);
            this.orderTypeComboBox.Name = "orderTypeComboBox";
            this.orderTypeComboBox.Size = new System.Drawing.Size(110, 20);
            this.orderTypeComboBox.TabIndex = 1;
            // 
            // symbolIdTextBox
            // 
            this.symbolIdTextBox.Location = new System.Drawing.Point(288, 12);
            this.symbolIdTextBox.Name = "symbolIdTextBox";
            this.symbolIdTextBox.Size = new System.Drawing.Size(80, 21);
            this.symbolIdTextBox.TabIndex = 2;
            // 
            // addSymbolButton
            // 
            this.addSymbolButton.Location = new System.Drawing.Point(376, 11);
            this.addSymbolButton.Name = "addSymbolButton";
            this.addSymbolButton.Size = new System.Drawing.Size(75, 23);
            this.addSymbolButton.TabIndex = 3;
            this.addSymbolButton.Text = "Add";
            this.addSymbolButton.UseVisualStyleBackColor = true;
            this.addSymbolButton.Click += new System.EventHandler(this.AddSymbolButton_Click);
            // 
            // symbolListView
            // 
            this.symbolListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.symbolColumn,
            this.orderTypeColumn});
            this.symbolListView.FullRowSelect = true;
            this.symbolListView.Location = new System.Drawing.Point(12, 44);
            this.symbolListView.MultiSelect = false;
            this.symbolListView.Name = "symbolListView";
            this.symbolListView.Size = new System.Drawing.Size(439, 200);
            this.symbolListView.TabIndex = 4;
            this.symbolListView.UseCompatibleStateImageBehavior = false;
            this.symbolListView.View = System.Windows.Forms.View.Details;
            this.symbolListView.DoubleClick += new System.EventHandler(this.SymbolListView_DoubleClick);
            // 
            // symbolColumn
            // 
            this.symbolColumn.Text = "Symbol";
            this.symbolColumn.Width = 200;
            // 
            // orderTypeColumn
            // 
            this.orderTypeColumn.Text = "Order type";
            this.orderTypeColumn.Width = 200;
            // 
            // clearButton
            // 
            this.clearButton.Location = new System.Drawing.Point(12, 254);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(75, 23);
            this.clearButton.TabIndex = 5;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(295, 254);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 6;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(376, 254);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // TradeAccountBindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 289);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.symbolListView);
            this.Controls.Add(this.addSymbolButton);
            this.Controls.Add(this.symbolIdTextBox);
            this.Controls.Add(this.orderTypeComboBox);
            this.Controls.Add(this.symbolComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TradeAccountBindForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Symbol binding";
            this.Load += new System.EventHandler(this.TradeAccountBindForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
