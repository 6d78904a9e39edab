namespace smartUpdate
{
    partial class mainform
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeadline = new System.Windows.Forms.Label();
            this.lblInstalledCaption = new System.Windows.Forms.Label();
            this.lblInstalledVersion = new System.Windows.Forms.Label();
            this.lblReleaseCaption = new System.Windows.Forms.Label();
            this.lblReleaseVersion = new System.Windows.Forms.Label();
            this.sepChangelog = new smartUpdate.Seperator();
            this.txtChangelog = new System.Windows.Forms.TextBox();
            this.progressDownload = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.bottomBar = new smartUpdate.BottomBar();
            this.btnUpdate = new smartUpdate.UACButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.bottomBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeadline
            // 
            this.lblHeadline.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblHeadline.Location = new System.Drawing.Point(12, 12);
            this.lblHeadline.Name = "lblHeadline";
            this.lblHeadline.Size = new System.Drawing.Size(436, 25);
            this.lblHeadline.TabIndex = 0;
            this.lblHeadline.Text = "Suche nach Updates...";
            // 
            // lblInstalledCaption
            // 
            this.lblInstalledCaption.Location = new System.Drawing.Point(12, 48);
            this.lblInstalledCaption.Name = "lblInstalledCaption";
            this.lblInstalledCaption.Size = new System.Drawing.Size(130, 20);
            this.lblInstalledCaption.TabIndex = 1;
            this.lblInstalledCaption.Text = "Installierte Version:";
            // 
            // lblInstalledVersion
            // 
            this.lblInstalledVersion.Location = new System.Drawing.Point(148, 48);
            this.lblInstalledVersion.Name = "lblInstalledVersion";
            this.lblInstalledVersion.Size = new System.Drawing.Size(300, 20);
            this.lblInstalledVersion.TabIndex = 2;
            // 
            // lblReleaseCaption
            // 
            this.lblReleaseCaption.Location = new System.Drawing.Point(12, 70);
            this.lblReleaseCaption.Name = "lblReleaseCaption";
            this.lblReleaseCaption.Size = new System.Drawing.Size(130, 20);
            this.lblReleaseCaption.TabIndex = 3;
            this.lblReleaseCaption.Text = "Verfügbare Version:";
            // 
            // lblReleaseVersion
            // 
            this.lblReleaseVersion.Location = new System.Drawing.Point(148, 70);
            this.lblReleaseVersion.Name = "lblReleaseVersion";
            this.lblReleaseVersion.Size = new System.Drawing.Size(300, 20);
            this.lblReleaseVersion.TabIndex = 4;
            // 
            // sepChangelog
            // 
            this.sepChangelog.Location = new System.Drawing.Point(12, 100);
            this.sepChangelog.Name = "sepChangelog";
            this.sepChangelog.Size = new System.Drawing.Size(436, 20);
            this.sepChangelog.TabIndex = 5;
            this.sepChangelog.Text = "Versionshinweise";
            // 
            // txtChangelog
            // 
            this.txtChangelog.Location = new System.Drawing.Point(12, 124);
            this.txtChangelog.Multiline = true;
            this.txtChangelog.Name = "txtChangelog";
            this.txtChangelog.ReadOnly = true;
            this.txtChangelog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtChangelog.Size = new System.Drawing.Size(436, 150);
            this.txtChangelog.TabIndex = 6;
            // 
            // progressDownload
            // 
            this.progressDownload.Location = new System.Drawing.Point(12, 284);
            this.progressDownload.Name = "progressDownload";
            this.progressDownload.Size = new System.Drawing.Size(436, 18);
            this.progressDownload.TabIndex = 7;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 308);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(436, 36);
            this.lblStatus.TabIndex = 8;
            // 
            // bottomBar
            // 
            this.bottomBar.Controls.Add(this.btnUpdate);
            this.bottomBar.Controls.Add(this.btnCancel);
            this.bottomBar.Name = "bottomBar";
            this.bottomBar.TabIndex = 9;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(262, 8);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(105, 25);
            this.btnUpdate.TabIndex = 0;
            this.btnUpdate.Text = "Aktualisieren";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(373, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // mainform
            // 
            this.AcceptButton = this.btnUpdate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 392);
            this.Controls.Add(this.lblHeadline);
            this.Controls.Add(this.lblInstalledCaption);
            this.Controls.Add(this.lblInstalledVersion);
            this.Controls.Add(this.lblReleaseCaption);
            this.Controls.Add(this.lblReleaseVersion);
            this.Controls.Add(this.sepChangelog);
            this.Controls.Add(this.txtChangelog);
            this.Controls.Add(this.progressDownload);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.bottomBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "mainform";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update";
            this.Load += new System.EventHandler(this.mainform_Load);
            this.bottomBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblHeadline;
        private System.Windows.Forms.Label lblInstalledCaption;
        private System.Windows.Forms.Label lblInstalledVersion;
        private System.Windows.Forms.Label lblReleaseCaption;
        private System.Windows.Forms.Label lblReleaseVersion;
        private smartUpdate.Seperator sepChangelog;
        private System.Windows.Forms.TextBox txtChangelog;
        private System.Windows.Forms.ProgressBar progressDownload;
        private System.Windows.Forms.Label lblStatus;
        private smartUpdate.BottomBar bottomBar;
        private smartUpdate.UACButton btnUpdate;
        private System.Windows.Forms.Button btnCancel;
    }
}
