/*
 * Links a trading account by the serial number typed into the text box, or sends a trader record
 * for MT5, through the local service held in lsrvc. Either button closes the form only when the
 * service reports success. On failure the form stays open and the message goes to
 * FormHelper.ShowMessage. Closing the form for any reason runs completionHandler, which by
 * default opens a PlatformListForm.
 */
using System;
using System.Windows.Forms;
using FF.Sticker.AppShare.App;
using CALTAVIA.Entity;
using CALTAVIA.Entity.DbModel;
using CALTAVIA.Infrastructure.Core;
using CALTAVIA.Servicer;
using CALTAVIA.Common.Core;
using CALTAVIA.Center.Entrance;
using PlatformList;

namespace PlatformSetup
{
    internal class PlatformEditForm : Form
    {
        private ILocalService lsrvc = new LocalService();

        /// <summary>
        /// FormClosing invokes this without a null check, so SetCompletionHandler must not be given
        /// null.
        /// </summary>
        private Action completionHandler;

        private string platformName;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label serialLabel;
        private System.Windows.Forms.TextBox serialTextBox;
        private System.Windows.Forms.Button mt4Button;
        private System.Windows.Forms.Button mt5Button;

        internal PlatformEditForm()
        {
            InitializeComponent();
            base.Text = LocalResources.PlatformEditTitle;
            serialLabel.Text = LocalResources.PlatformEditSerialLabel;
            mt4Button.Text = LocalResources.PlatformEditMt4Button;
            mt5Button.Text = LocalResources.PlatformEditMt5Button;
            // LoadPlatformsAsync is started without being awaited, so the list form is shown
            // before it finishes. Show also raises that form's Load event, which starts a second
            // load.
            completionHandler = () =>
            {
                PlatformListForm form = new PlatformListForm();
                form.LoadPlatformsAsync();
                form.Show();
            };
        }

        private async void Mt4Button_Click(object sender, EventArgs e)
        {
            Result<T_L_Platform> result;
            result = await lsrvc.GetOrAddPlatformBySerialAsync(serialTextBox.Text);
            if (!result.IsSucceed)
            {
                new FormHelper().ShowMessage(result.Message);
                return;
            }
            base.Close();
        }

        private async void Mt5Button_Click(object sender, EventArgs e)
        {
            // The button stays disabled for the whole await so repeated clicks cannot send
            // overlapping requests. The finally block enables it again on every path, including
            // after Close.
            mt5Button.Enabled = false;
            try
            {
                Result<object> saveResult =
                    await lsrvc.AddTraderAsync(new T_U_Trader() { F_State = 2 });
                if (saveResult.IsSucceed)
                {
                    base.Close();
                    return;
                }

                new FormHelper().ShowMessage(saveResult.Message);
                return;
            }
            finally
            {
                mt5Button.Enabled = true;
            }
        }

        private void PlatformEditForm_FormClosing(object sender, EventArgs e)
        {
            completionHandler();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The captions written here are replaced by the LocalResources texts in the constructor.
        /// </summary>
        private void InitializeComponent()
        {

this.serialLabel = new System.Windows.Forms.Label();
this.serialTextBox = new System.Windows.Forms.TextBox();
this.mt4Button = new System.Windows.Forms.Button();
this.mt5Button = new System.Windows.Forms.Button();
this.SuspendLayout();
// 
// serialLabel
// 
this.serialLabel.AutoSize = true;
this.serialLabel.Location = new System.Drawing.Point(54, 61);
this.serialLabel.Name = "serialLabel";
this.serialLabel.Size = new System.Drawing.Size(68, 12);
this.serialLabel.TabIndex = 0;
this.serialLabel.Text = "Trade S/N: ";
// 
// serialTextBox
// 
this.serialTextBox.Location = new System.Drawing.Point(128, 57);
this.serialTextBox.Name = "serialTextBox";
this.serialTextBox.Size = new System.Drawing.Size(280, 21);
this.serialTextBox.TabIndex = 1;
// 
// mt4Button
// 
this.mt4Button.Location = new System.Drawing.Point(50, 109);
this.mt4Button.Name = "mt4Button";
this.mt4Button.Size = new System.Drawing.Size(103, 23);
this.mt4Button.TabIndex = 2;
this.mt4Button.Text = "MT4 Transaction";
this.mt4Button.UseVisualStyleBackColor = true;
this.mt4Button.Click += new System.EventHandler(this.Mt4Button_Click);
// 
// mt5Button
// 
this.mt5Button.Location = new System.Drawing.Point(167, 109);
this.mt5Button.Name = "mt5Button";
this.mt5Button.Size = new System.Drawing.Size(103, 23);
this.mt5Button.TabIndex = 3;
this.mt5Button.Text = "MT5 transaction";
this.mt5Button.UseVisualStyleBackColor = true;
this.mt5Button.Click += new System.EventHandler(this.Mt5Button_Click);
// 
// PlatformEditForm
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(425, 193);
this.Controls.Add(this.mt5Button);
this.Controls.Add(this.mt4Button);
this.Controls.Add(this.serialTextBox);
this.Controls.Add(this.serialLabel);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
this.Name = "PlatformEditForm";
this.Text = "Form2";
this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlatformEditForm_FormClosing);
this.ResumeLayout(false);
this.PerformLayout();

        }
        internal Action GetCompletionHandler(){
             return completionHandler;
        }
        internal void SetCompletionHandler(Action handler){
            this.completionHandler = handler;
        }
        internal string GetPlatformName(){
            return this.platformName;
        }
        internal void SetPlatformName(string name){
            this.platformName = name;
        }
    }
}
