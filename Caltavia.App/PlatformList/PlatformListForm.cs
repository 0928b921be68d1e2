/*
 * Shows the platform list loaded from the local service and hands the user's choice back through
 * DialogResult. The list loads on the Load event, and again from the hidden test button after a
 * successful save. Every load path goes through LoadPlatformsAsync, which passes only the first
 * platform to ShowPlatform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CALTAVIA.Entity;
using CALTAVIA.Infrastructure.Core;
using CALTAVIA.Servicer;
using CALTAVIA.Entity.DbModel;
using MT4ServerApi;
using System.Resources;
using CALTAVIA.Center.Entrance;

namespace PlatformList
{
    /// <summary>
    /// Platform selection form
    /// </summary>
    internal class PlatformListForm : Form
    {

        private ILocalService lsrvc = new LocalService();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button confirmButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button testButton;
        private System.Windows.Forms.ListView platformListView;

        internal PlatformListForm()
        {
            InitializeComponent();
        }

       
        private async void PlatformListForm_Load(object sender, EventArgs e)
        {
            await this.LoadPlatformsAsync();
        }

        internal async Task LoadPlatformsAsync()
        {
            Result<List<T_L_Platform>> result;
            // On failure the message is passed on and ShowPlatform is not called. On success,
            // FirstOrDefault gives null for an empty list, so ShowPlatform must accept null.
            result = await lsrvc.GetPlatformListAsync(false);
            if (!result.IsSucceed)
            {
                new FormHelper().ShowMessage(result.Message);
                return;
            }
            this.ShowPlatform(result.Data.FirstOrDefault());
        }
        private void ConfirmButton_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so that a caller using ShowDialog reads OK. The
            // cancel handler does the same with Cancel.
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private async void TestButton_Click(object sender, EventArgs e)
        {
            // This runs only if testButton is made visible, because InitializeComponent hides it.
            // On success the list is reloaded and DialogResult is set to OK without an explicit
            // Close.
            Result<object> result = await this.lsrvc.AddMt4ServerAsync(new L_Server());
            if (result.IsSucceed)
            {
                await this.LoadPlatformsAsync();
                base.DialogResult = DialogResult.OK;
                return;
            }
            new FormHelper().ShowMessage(result.Message);
        }

    

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {

            this.testButton = new System.Windows.Forms.Button();
            this.platformListView = new System.Windows.Forms.ListView();
            this.confirmButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // testButton
            // 
            this.testButton.Location = new System.Drawing.Point(244, 186);
            this.testButton.Name = "testButton";
            this.testButton.Size = new System.Drawing.Size(75, 23);
            this.testButton.TabIndex = 2;
            this.testButton.Text = "test";
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Visible = false;
            this.testButton.Click += new System.EventHandler(this.TestButton_Click);
            // 
            // platformListView
            // 
            this.platformListView.Location = new System.Drawing.Point(35, 12);
            this.platformListView.Name = "platformListView";
            this.platformListView.Size = new System.Drawing.Size(284, 79);
            this.platformListView.TabIndex = 3;
            this.platformListView.UseCompatibleStateImageBehavior = false;
            // 
            // btn_Confirm
            // 
            this.confirmButton.Location = new System.Drawing.Point(129, 151);
            this.confirmButton.Name = "btn_Confirm";
            this.confirmButton.Size = new System.Drawing.Size(107, 23);
            this.confirmButton.TabIndex = 4;
            this.confirmButton.Text = "Confirm";
            this.confirmButton.UseVisualStyleBackColor = true;
            this.confirmButton.Click += new System.EventHandler(this.ConfirmButton_Click);
            // 
            // btn_Cancel
            // 
            this.cancelButton.Location = new System.Drawing.Point(129, 199);
            this.cancelButton.Name = "btn_Cancel";
            this.cancelButton.Size = new System.Drawing.Size(107, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // FormChooseOkex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 234);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.confirmButton);
            this.Controls.Add(this.platformListView);
            this.Controls.Add(this.testButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormChooseOkex";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select MT4 server";
            this.Load += new System.EventHandler(this.PlatformListForm_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the platform as the list's one row (its name, the platform in Tag); null leaves
        /// the list empty.
        /// </summary>
        private void ShowPlatform(T_L_Platform platform)
        {
            this.platformListView.Items.Clear();
            if (platform == null)
            {
                return;
            }
            this.platformListView.Items.Add(new ListViewItem(platform.PlatName) { Tag = platform });
        }

        /// <summary>
        /// This is async void, so an exception from LoadPlatformsAsync is not returned to a caller
        /// but raised on the UI thread's context.
        /// </summary>
        private async void RefreshPlatforms()
        {
            await this.LoadPlatformsAsync();
        }

        private async void ReloadPlatforms()
        {
            await this.LoadPlatformsAsync();
        }

      
    }
}
