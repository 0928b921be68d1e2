/*
 * Imports MetaTrader server entries from a text file into the server list of the platform chosen
 * in the combo box. ImportButton_Click reads and checks the file and builds one D_SrvServerConfig
 * per row. SaveServerConfigAsync then makes two service calls: it links the platform to its
 * existing servers and adds the servers not yet known. Completion runs only after both calls
 * succeed; the Close button does not run it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CALTAVIA.Infrastructure.Core;
using CALTAVIA.Servicer;
using CALTAVIA.Entity;
using CALTAVIA.Entity.DbModel;
using System.IO;
using FF.Sticker.AppShare.App;
using System.Resources;
using CALTAVIA.Center.Entrance;

namespace ServerConfig
{
    /// <summary>
    /// mt4 server configuration form
    /// </summary>
    internal class ServerConfigForm : Form
    {
        private ILocalService lsrvc = new LocalService();

        private Action completion;

        private string[] serverFiles;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label platformLabel;
        private System.Windows.Forms.Label fileLabel;
        private System.Windows.Forms.ComboBox platformComboBox;
        private System.Windows.Forms.TextBox filePathTextBox;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.LinkLabel templateLinkLabel;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label statusLabel;

        internal ServerConfigForm()
        {
            InitializeComponent();
            this.templateLinkLabel.Links[0].LinkData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LocalResources.mt4ServerCfgTemplate);
        }

        private async void ServerConfigForm_Load(object sender, EventArgs e)
        {
            Result<List<T_L_Platform>> result;
            result = await lsrvc.GetPlatformListAsync(false);
            if (result.IsSucceed)
            {
                // DisplayMember and ValueMember are set before DataSource so the binding uses them
                // at once, and SelectedValue becomes the chosen platform's PlatformId. On failure the
                // combo box stays empty.
                this.platformComboBox.DisplayMember = "PlatName";
                this.platformComboBox.ValueMember = "PlatformId";
                this.platformComboBox.DataSource = result.Data;
                return;
            }
            new FormHelper().ShowMessage(result.Message);
        }
        private void TemplateLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // UseShellExecute opens the link data with its default handler, as with a URL. Any
                // exception from the cast or the start is caught and shown in full.
                Process.Start(new ProcessStartInfo((string)e.Link.LinkData) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                new FormHelper().ShowMessage(ex.ToString());
            }
        }

        private async void ImportButton_Click(object sender, EventArgs e)
        {
            string filePath = this.filePathTextBox.Text;
            Result<object> result;
            // FileMode.Open needs an existing file, so a missing one is refused with its message
            // first. The stream stays open until the save has finished, because that await is
            // inside the using block.
            if (!File.Exists(filePath))
            {
                new FormHelper().ShowMessage(LocalResources.mt4ServerCfgNotFound + filePath);
                return;
            }
            using (FileStream input = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                Result<List<string>> readResult = FormHelper.ReadLines(input);
                if (!readResult.IsSucceed)
                {
                    new FormHelper().ShowMessage(LocalResources.mt4ServerCfgFormatError + readResult.Message);
                    return;
                }
                // The first entry is a header and must equal LocalResources.mt4ServerCfgHead
                // exactly, compared ordinally, so case matters.
                if (readResult.Data.Count == 0 || !string.Equals(readResult.Data[0], LocalResources.mt4ServerCfgHead, StringComparison.Ordinal))
                {
                    new FormHelper().ShowMessage(LocalResources.mt4ServerCfgHeadError);
                    return;
                }
                List<D_SrvServerConfig> list = new List<D_SrvServerConfig>();
                for (int i = 1; i < readResult.Data.Count; i++)
                {
                    // Rows are split on commas and empty fields are dropped, so "a,h,443,x,,f"
                    // gives 5 fields, not 6.
                    string[] fields = readResult.Data[i].Split(new string[]
                    {
                        ","
                    }, StringSplitOptions.RemoveEmptyEntries);
                    // The first row without exactly 6 fields or with a non-numeric port ends the
                    // loop, so every later row is ignored even when it is valid.
                    if (fields.Count<string>() != 6 || !int.TryParse(fields[2], out int port))
                    {
                        break;
                    }
                    // For "a,h,443,x,r,f" the item gets F_Port 443 and F_SetFileName "f".
                    D_SrvServerConfig item = new D_SrvServerConfig
                    {
                        ServerName = fields[0],
                        F_Address = fields[1],
                        F_Port = port,
                        F_EncryptionType = fields[3],
                        F_Remarks = fields[4],
                        F_SetFileName = fields[5]
                    };
                    // A row that repeats an address and port already in the list is dropped, so
                    // the first occurrence wins.
                    if (!list.Any((D_SrvServerConfig c) => c.F_Address == item.F_Address && c.F_Port == item.F_Port))
                    {
                        list.Add(item);
                    }
                }
                if (list.Count == 0)
                {
                    new FormHelper().ShowMessage(LocalResources.NoValidServerFili);
                    return;
                }
                // SelectedValue is the chosen platform's PlatformId, turned into text here.
                result = await this.SaveServerConfigAsync(Convert.ToString(this.platformComboBox.SelectedValue), list);
            }
            if (!result.IsSucceed)
            {
                new FormHelper().ShowMessage(result.Message);
                return;
            }
            this.completion?.Invoke();
        }

        private async Task<Result<object>> SaveServerConfigAsync(string platId, List<D_SrvServerConfig> serverCfgList)
        {
            Result<List<T_L_PlatServer>> serverCfg;
            // Servers of all platforms are fetched, because both lists below are built from them.
            serverCfg = await lsrvc.GetPlatServerListAsync(false);
            if (!serverCfg.IsSucceed)
            {
                return Result<object>.CreateFailedResult(serverCfg.Message);
            }
            // Links platId to every server already stored for it: for platId "3", each server with
            // PlatformId "3" gives a detail of {"3", that server's PlatServerId}. Servers added by
            // this import are not in this list.
            List<T_L_PlatSerDetail> details = (from s in serverCfg.Data
                                                 where s.PlatformId == platId
                                                 select new T_L_PlatSerDetail
                                                 {
                                                     PlatformId = platId,
                                                     PlatServerId = s.PlatServerId
                                                 }).ToList<T_L_PlatSerDetail>();
            List<T_L_PlatServer> newServers;
            // An imported entry counts as new only if no stored server on any platform has the
            // same address and port.
            newServers = (from c in serverCfgList
                                           where !serverCfg.Data.Any(s => s.F_Address == c.F_Address && s.F_Port == c.F_Port)
                                           select new T_L_PlatServer
                                           {
                                               PlatformId = platId,
                                               ServerName = c.ServerName,
                                               F_Address = c.F_Address,
                                               F_Port = c.F_Port,
                                               F_EncryptionType = c.F_EncryptionType,
                                               F_Remarks = c.F_Remarks,
                                               F_SetFileName = c.F_SetFileName
                                           }).ToList<T_L_PlatServer>();
            // The details are saved first; if that fails, the new servers are not saved.
            Result<object> result = await lsrvc.LinkPlatformServersAsync(platId, details);
            if (!result.IsSucceed)
            {
                return Result<object>.CreateFailedResult(result.Message);
            }
            Result<object> result2;
            result2 = await lsrvc.AddPlatServersAsync(newServers);
            return result2;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        internal Action Completion
        {
            get
            {
                return completion;
            }
            set
            {
                completion=value;
            }
        }

        /// <summary>
        /// The combo box uses DropDownList, so only bound platforms can be chosen.
        /// </summary>
        private void InitializeComponent()
        {

            this.platformLabel = new System.Windows.Forms.Label();
            this.fileLabel = new System.Windows.Forms.Label();
            this.platformComboBox = new System.Windows.Forms.ComboBox();
            this.filePathTextBox = new System.Windows.Forms.TextBox();
            this.importButton = new System.Windows.Forms.Button();
            this.templateLinkLabel = new System.Windows.Forms.LinkLabel();
            this.closeButton = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // platformLabel
            // 
            this.platformLabel.AutoSize = true;
            this.platformLabel.Location = new System.Drawing.Point(30, 30);
            this.platformLabel.Name = "platformLabel";
            this.platformLabel.TabIndex = 0;
            this.platformLabel.Text = LocalResources.ServerConfigPlatformLabel;
            // 
            // platformComboBox
            // 
            this.platformComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.platformComboBox.Location = new System.Drawing.Point(130, 26);
            this.platformComboBox.Name = "platformComboBox";
            this.platformComboBox.Size = new System.Drawing.Size(240, 20);
            this.platformComboBox.TabIndex = 1;
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new System.Drawing.Point(30, 66);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.TabIndex = 2;
            this.fileLabel.Text = LocalResources.ServerConfigFileLabel;
            // 
            // filePathTextBox
            // 
            this.filePathTextBox.Location = new System.Drawing.Point(130, 62);
            this.filePathTextBox.Name = "filePathTextBox";
            this.filePathTextBox.Size = new System.Drawing.Size(240, 21);
            this.filePathTextBox.TabIndex = 3;
            // 
            // templateLinkLabel
            // 
            this.templateLinkLabel.AutoSize = true;
            this.templateLinkLabel.Location = new System.Drawing.Point(130, 94);
            this.templateLinkLabel.Name = "templateLinkLabel";
            this.templateLinkLabel.TabIndex = 4;
            this.templateLinkLabel.TabStop = true;
            this.templateLinkLabel.Text = LocalResources.ServerConfigTemplateLink;
            this.templateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.TemplateLinkLabel_LinkClicked);
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(130, 124);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(107, 23);
            this.importButton.TabIndex = 5;
            this.importButton.Text = LocalResources.ServerConfigImportButton;
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(263, 124);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(107, 23);
            this.closeButton.TabIndex = 6;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(30, 162);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.TabIndex = 7;
            // 
            // ServerConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 190);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.templateLinkLabel);
            this.Controls.Add(this.filePathTextBox);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.platformComboBox);
            this.Controls.Add(this.platformLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ServerConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MT4 server configuration";
            this.Load += new System.EventHandler(this.ServerConfigForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
