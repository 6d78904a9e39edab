/*
 * Checks a release address for a newer version in the background, or opens the update form.
 * HiddenSearch validates the settings and sends a HEAD request. It then either reports no update
 * at once or downloads the body asynchronously and compares its first line with the installed
 * version. The result is raised through HiddenSearchCompleted. Configuration must be set before
 * HiddenSearch or StartUpdate is called.
 */
using System;
using System.Net;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace smartUpdate
{
    public class UpdateSystem
    {
        /// <summary>
        /// ValidateConfiguration can change this object by filling ApplicationVersion and clearing
        /// Proxy.
        /// </summary>
        UpdateOption setting;
        public UpdateOption Configuration
        {
            get { return setting; }
            set { setting = value; }
        }
        /// <summary>
        /// Checks run in order and the first failing one throws, so a changed ApplicationVersion
        /// stays set even when a later icon or URI check fails.
        /// </summary>
        void ValidateConfiguration()
        {
            if(setting == null)
            {
                throw new Exception("Configuration not set exception.");
            }
            
            // With DebugMode on, the reason is written to the report file before the exception is
            // thrown.
            if(setting.IncludeChangelog && setting.ChangeLog == null)
            {
               if(setting.DebugMode) ReportViewer.WriteReportLine("Fehlende Url: Versionshinweiße");
                throw new Exception("ChangeLogUri not set exception");
            }

            if(setting.UpdateUri == null)
            {
                if (setting.DebugMode) ReportViewer.WriteReportLine("Fehlende Url: Updateinformationen > Release");
                throw new Exception("UpdateDetailRelease not set exception");
            }

            if(setting.ApplicationVersion == null)
            {
                setting.ApplicationVersion = Application.ProductVersion;
                if (setting.DebugMode) ReportViewer.WriteReportLine("Produktversion nicht festgelegt > Verwende AssemblyInformaton ("+Application.ProductVersion+")");
            }

            if(setting.ApplicationIcon == null)
            {
                if(setting.DebugMode) ReportViewer.WriteReportLine("Assemblyicon nicht festgelegt.");
                throw new Exception("AppIco not set exception");
            }

            if(setting.ProxySetting == UpdateOption.ProxyModus.CustomProxy && setting.Proxy == null)
            {
                if (setting.DebugMode) ReportViewer.WriteReportLine("Fehlende Url: Proxy");
                throw new Exception("CustomProxy not set exception");
            }

            // Clearing Proxy means a proxy object left over from an earlier setting does not
            // remain on the configuration.
            if(setting.ProxySetting == UpdateOption.ProxyModus.NoProxy)
            {
                if (setting.DebugMode) ReportViewer.WriteReportLine("Proxyoption: null");
                setting.Proxy = null;
            }

            if (setting.ProxySetting == UpdateOption.ProxyModus.Default)
            {
                if (setting.DebugMode) ReportViewer.WriteReportLine("Proxyoption: Standart");
            }

            if (setting.ProxySetting == UpdateOption.ProxyModus.CustomProxy)
            {
                if (setting.DebugMode) ReportViewer.WriteReportLine("Proxyoption: Eigen");
            }

            if (setting.ReportSystemUsage && setting.ReportSystemUri == null)
            {
                if (setting.DebugMode) ReportViewer.WriteReportLine("Fehlende Url: ReportSystemUri");
                throw new Exception("ReportSystem Uri not set exception");
            }
        }
        public event HiddenSearchEvent HiddenSearchCompleted;
        public delegate void HiddenSearchEvent(HiddenSearchArgs e);
        /// <summary>
        /// A struct, so each handler call gets its own copy and changing UpdateAvailable inside a
        /// handler does not affect the caller.
        /// </summary>
        public struct HiddenSearchArgs
        {
            private bool _updateAvailable;
            public bool UpdateAvailable
            {
                get { return _updateAvailable; }
                set { _updateAvailable = value; }
            }
        }
        public void HiddenSearch()
        {
            // Called outside the try, so configuration errors reach the caller instead of the
            // message box below.
            ValidateConfiguration();
            try
            {
                Uri URI = setting.UpdateUri;
                WebRequest req = WebRequest.Create(URI);
                // A HEAD request reads only the size first. The body is downloaded only when
                // Content-Length is more than 1, or when the header is missing or not a number.
                req.Method = "HEAD";
                WebResponse resp = req.GetResponse();
                int ContentLength;
                if (!int.TryParse(resp.Headers.Get("Content-Length"), out ContentLength) || ContentLength > 1)
                {
                    resp.Close();
                    WebClient wc = new WebClient();
                    wc.DownloadStringCompleted += checker_DownloadStringCompleted;
                    // HiddenSearch returns before the event fires on this path, while the
                    // no-update branch below raises it synchronously inside the call.
                    wc.DownloadStringAsync(URI);
                }
                else
                {
                    resp.Close();
                    if (HiddenSearchCompleted != null)
                    {
                        HiddenSearchArgs args = new HiddenSearchArgs();
                        args.UpdateAvailable = false;
                        HiddenSearchCompleted(args);
                    }
                }
            }
            catch (Exception ex)
            {
                // HEAD failures such as network errors or non-success status codes land here.
                // Their message is shown and they are reported as no update.
                MessageBox.Show(ex.Message);
                if (HiddenSearchCompleted != null)
                {
                    HiddenSearchArgs args = new HiddenSearchArgs();
                    args.UpdateAvailable = false;
                    HiddenSearchCompleted(args);
                }
            }
        }
        private void checker_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // Reading e.Result throws when the download failed, so the catch below turns a failed
            // download into no update.
            try
            {
                // An empty body, which arrives only when the HEAD answer had no Content-Length, is
                // reported as no update.
                if (e.Result != "")
                {
                    // Splitting on both CRLF and LF makes "2.1.0\r\nnotes" and "2.1.0\nnotes" both
                    // give "2.1.0" as the first element.
                    string[] Releases = e.Result.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

                    // A non-numeric part in either version makes Convert.ToInt64 throw, which the
                    // catch reports as no update.
                    if (IsNewer(Releases[0], setting.ApplicationVersion))
                    {
                        if (HiddenSearchCompleted != null)
                        {
                            HiddenSearchArgs args = new HiddenSearchArgs();
                            args.UpdateAvailable = true;
                            HiddenSearchCompleted(args);
                        }
                    }
                    else
                    {
                        if (HiddenSearchCompleted != null)
                        {
                            HiddenSearchArgs args = new HiddenSearchArgs();
                            args.UpdateAvailable = false;
                            HiddenSearchCompleted(args);
                        }
                    }
                }
                else if (HiddenSearchCompleted != null)
                {
                    HiddenSearchArgs args = new HiddenSearchArgs();
                    args.UpdateAvailable = false;
                    HiddenSearchCompleted(args);
                }

            }
            catch
            {
                if (HiddenSearchCompleted != null)
                {
                    HiddenSearchArgs args = new HiddenSearchArgs();
                    args.UpdateAvailable = false;
                    HiddenSearchCompleted(args);
                }
            }
        }

        /// <summary>
        /// Compares the versions part by part as whole numbers, a missing part counting as 0. For
        /// example, "1.2.10" beats "1.2.9" and "1.1.0" beats "1.0.0.0".
        /// </summary>
        internal static bool IsNewer(string release, string installed)
        {
            string[] r = release.Split('.');
            string[] i = installed.Split('.');
            // Equal versions of different lengths compare equal: "2.0" and "2.0.0" pass every step
            // and reach return false.
            for (int n = 0; n < Math.Max(r.Length, i.Length); n++)
            {
                long a = n < r.Length ? Convert.ToInt64(r[n]) : 0;
                long b = n < i.Length ? Convert.ToInt64(i[n]) : 0;
                if (a != b)
                    return a > b;
            }
            // Reached only when every part is equal, so the same version never counts as newer.
            return false;
        }

        public void StartUpdate()
        {
                   ValidateConfiguration();
                 
            // Show returns at once and the form stays open alongside the caller, whereas
            // ShowDialog blocks until the form closes.
            if (setting.UpdateModus == UpdateOption.Modus.Silent)
            {
                mainform mf = new mainform(setting);
                mf.Show();
            }
            else
            {
                mainform mf = new mainform(setting);
                mf.ShowDialog();
            }
        }
    }
}
