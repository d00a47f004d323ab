/*
 * Builds the update dialog and ties it to VersionChecker. The constructor registers the form and
 * marks it open, and closing clears both again. Showing the dialog or pressing the check button
 * refreshes the UI to its start state and begins an asynchronous check. The download button starts
 * disabled and opens Version.DownloadUrl once something enables it.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using TypePal.Services;
using Version = TypePal.Services.API.Version;

namespace TypePal.UI {
    /// <summary>
    /// The update window. VersionChecker fills it while it is open.
    /// </summary>
    internal class UpgradeForm : Form {
        internal Button CheckUpdateBtn;
        internal Button DownloadBtn;
        internal Label NewVersionLabel;
        internal WebBrowser webBrowser;

        public UpgradeForm() {
            InitializeComponent();
            VersionChecker.upgradeForm = this;
            VersionChecker.IsCheckFormOpen = true;
        }

        private void InitializeComponent() {
            this.CheckUpdateBtn = new Button();
            this.DownloadBtn = new Button();
            this.NewVersionLabel = new Label();
            this.webBrowser = new WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.Size = new System.Drawing.Size(440, 250);
            this.webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // NewVersionLabel
            // 
            this.NewVersionLabel.AutoSize = true;
            this.NewVersionLabel.Location = new System.Drawing.Point(12, 268);
            this.NewVersionLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // 
            // CheckUpdateBtn
            // 
            this.CheckUpdateBtn.Location = new System.Drawing.Point(226, 262);
            this.CheckUpdateBtn.Size = new System.Drawing.Size(100, 26);
            this.CheckUpdateBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CheckUpdateBtn.Text = "检查更新(&R)";
            this.CheckUpdateBtn.Click += new EventHandler(this.CheckUpdateBtn_Click);
            // 
            // DownloadBtn
            // 
            this.DownloadBtn.Enabled = false;
            this.DownloadBtn.Location = new System.Drawing.Point(332, 262);
            this.DownloadBtn.Size = new System.Drawing.Size(96, 26);
            this.DownloadBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.DownloadBtn.Text = "下载(&D)";
            this.DownloadBtn.Click += new EventHandler(this.DownloadBtn_Click);
            // 
            // UpgradeForm
            // 
            this.ClientSize = new System.Drawing.Size(440, 300);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.NewVersionLabel);
            this.Controls.Add(this.CheckUpdateBtn);
            this.Controls.Add(this.DownloadBtn);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgradeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "检查更新";
            this.Shown += new EventHandler(this.CheckUpdateBtn_Click);
            this.FormClosed += new FormClosedEventHandler(this.UpgradeForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Also wired to Shown, so a check starts as soon as the dialog appears, without a click.
        /// </summary>
        private void CheckUpdateBtn_Click(object sender, EventArgs e) {
            VersionChecker.RefreshFormUI("start");
            VersionChecker.CheckUpdateAsync();
        }

        private void DownloadBtn_Click(object sender, EventArgs e) {
            Process.Start(Version.DownloadUrl);
        }

        private void UpgradeForm_FormClosed(object sender, FormClosedEventArgs e) {
            VersionChecker.IsCheckFormOpen = false;
            VersionChecker.upgradeForm = null;
        }
    }
}
