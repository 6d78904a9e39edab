/*
 * Drives one update from the window's Load event to the start of the setup. Load fetches the
 * update text and, when asked for, the release notes. The update-text handler stores SetupUri and,
 * when the release is newer, enables the update button; in any mode other than Normal it goes
 * straight on to CheckSetup. The helper's answer comes back through SetupChecked, which stores
 * SetupFile and downloads to it, and the download's completion starts that file and closes the
 * window. SetupUri must be set before CheckSetup runs, and the update button stays disabled until
 * then.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace smartUpdate
{
    /// <summary>
    /// The update window: reads the update text (release version, setup address), shows both
    /// versions and the release notes, then checks, downloads and starts the setup.
    /// </summary>
    partial class mainform : Form
    {
        UpdateOption setting;
        HttpRequestHelper helper = new HttpRequestHelper();
        Uri SetupUri;
        string SetupFile;

        public mainform(UpdateOption setting)
        {
            InitializeComponent();
            this.setting = setting;
            Icon = setting.ApplicationIcon;
            // Closing follows AllowCancel twice: without it the title bar has no close box and the
            // cancel button stays disabled.
            ControlBox = setting.AllowCancel;
            btnCancel.Enabled = setting.AllowCancel;
            sepChangelog.Visible = setting.IncludeChangelog;
            txtChangelog.Visible = setting.IncludeChangelog;
            lblInstalledVersion.Text = setting.ApplicationVersion;
            helper.FileExistsCompleted += helper_FileExistsCompleted;
        }

        /// <summary>
        /// Each download gets its own client because a WebClient runs only one asynchronous
        /// operation at a time, and Load starts two at once.
        /// </summary>
        WebClient CreateClient()
        {
            WebClient wc = new WebClient();
            // Default keeps the system's proxy; for NoProxy, validation has set Proxy to null.
            if (setting.ProxySetting != UpdateOption.ProxyModus.Default)
                wc.Proxy = setting.Proxy;
            return wc;
        }

        void Report(string msg)
        {
            if (setting.DebugMode) ReportViewer.WriteReportLine(msg);
        }

        void ShowError(string msg, Exception ex)
        {
            // Uses the innermost exception's message, because reading the Result of a failed
            // WebClient download throws an exception that wraps the real error.
            lblStatus.Text = msg + ": " + ex.GetBaseException().Message;
            Report(lblStatus.Text);
        }

        private void mainform_Load(object sender, EventArgs e)
        {
            Report("Lese Updateinformationen: " + setting.UpdateUri);
            WebClient wc = CreateClient();
            wc.DownloadStringCompleted += release_DownloadStringCompleted;
            wc.DownloadStringAsync(setting.UpdateUri);

            if (setting.IncludeChangelog)
            {
                Report("Lese Versionshinweise: " + setting.ChangeLog);
                WebClient cl = CreateClient();
                cl.DownloadStringCompleted += changelog_DownloadStringCompleted;
                cl.DownloadStringAsync(setting.ChangeLog);
            }
        }

        private void release_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // First line: the release version; second line: the address of its setup.
                string[] Releases = e.Result.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
                // Splitting on CRLF and LF keeps a trailing carriage return off the version. A
                // failed download (read through e.Result), a one-line text (Releases[1]) or a
                // relative second line all end in the catch and leave the button disabled. For
                // example, "1.2.4\r\nsetup.exe" gives "1.2.4" and then fails at new
                // Uri("setup.exe").
                lblReleaseVersion.Text = Releases[0];
                SetupUri = new Uri(Releases[1]);
                Report("Veröffentlichte Version: " + Releases[0] + " > Setup: " + SetupUri);

                // Compared as HiddenSearch does.
                if (UpdateSystem.IsNewer(Releases[0], setting.ApplicationVersion))
                {
                    lblHeadline.Text = "Eine neue Version ist verfügbar.";
                    btnUpdate.Enabled = true;
                    // In Silent or any other mode but Normal the check starts without a click; the
                    // button enabled just above is disabled again inside CheckSetup.
                    if (setting.UpdateModus != UpdateOption.Modus.Normal)
                        CheckSetup();
                }
                else
                {
                    lblHeadline.Text = "Die Anwendung ist auf dem neuesten Stand.";
                    Report("Kein Update verfügbar.");
                }
            }
            catch (Exception ex)
            {
                ShowError("Updateinformationen nicht lesbar", ex);
            }
        }

        private void changelog_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                txtChangelog.Lines = e.Result.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            }
            catch (Exception ex)
            {
                ShowError("Versionshinweise nicht lesbar", ex);
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            CheckSetup();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        void CheckSetup()
        {
            // Disabling blocks a second check while one is pending. The not-found path and a
            // failed download or start re-enable the button, and a started setup closes the
            // window.
            btnUpdate.Enabled = false;
            lblStatus.Text = "Suche Setup...";
            Report("Suche Setup: " + SetupUri);
            helper.FileExists(SetupUri);
        }

        /// <summary>
        /// Raised on the helper's worker thread, so the answer is handed to the window's thread.
        /// </summary>
        private void helper_FileExistsCompleted(HttpRequestHelper.FileExistsEventArgs e)
        {
            // BeginInvoke returns at once, so the helper's thread does not wait for the window.
            BeginInvoke(new Action<bool>(SetupChecked), e.FileExists);
        }

        void SetupChecked(bool exists)
        {
            if (!exists)
            {
                lblStatus.Text = "Das Setup wurde auf dem Server nicht gefunden.";
                Report("Setup nicht gefunden: " + SetupUri);
                btnUpdate.Enabled = true;
                return;
            }

            if (setting.ReportSystemUsage)
            {
                UpdateSystemStatistics.SendMessage(setting.ReportSystemUri);
                DeveloperUsage.SendMessage();
            }

            // The temp file takes the last segment of the setup address: an address ending in
            // /dl/setup-2.exe becomes setup-2.exe in the user's temp folder.
            SetupFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(SetupUri.LocalPath));
            lblStatus.Text = "Lade Setup herunter...";
            Report("Lade Setup herunter: " + SetupUri + " > " + SetupFile);
            WebClient wc = CreateClient();
            wc.DownloadProgressChanged += setup_DownloadProgressChanged;
            wc.DownloadFileCompleted += setup_DownloadFileCompleted;
            wc.DownloadFileAsync(SetupUri, SetupFile);
        }

        private void setup_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progressDownload.Value = e.ProgressPercentage;
        }

        private void setup_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // Rethrowing sends a download error through the same catch as a failed start.
                if (e.Error != null)
                    throw e.Error;
                progressDownload.Value = 100;
                Report("Starte Setup: " + SetupFile);
                ProcessStartInfo psi = new ProcessStartInfo(SetupFile);
                psi.UseShellExecute = true;
                // With UseShellExecute, the runas verb asks Windows to start the setup elevated. A
                // refused prompt makes Process.Start throw, and the catch then re-enables the
                // button.
                psi.Verb = "runas";
                Process.Start(psi);
                Close();
            }
            catch (Exception ex)
            {
                ShowError("Setup konnte nicht geladen oder gestartet werden", ex);
                btnUpdate.Enabled = true;
            }
        }
    }
}
