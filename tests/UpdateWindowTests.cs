/*
 * Runs the whole update window against a local test server in Silent mode, so no button is
 * pressed. RunWindow serves a version text that points at a setup on the same server, pumps the
 * window's messages on the shared UI thread and gathers every control text seen. One test serves a
 * runnable setup, with and without Content-Length; the other leaves the setup out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace smartUpdate.Tests
{
    public class UpdateWindowTests
    {
        /// <summary>
        /// Opens the window in Silent mode on the tests' UI thread and pumps its messages until
        /// done holds; returns every text the window showed meanwhile.
        /// </summary>
        static HashSet<string> RunWindow(TestServer server, string setupName, Func<HashSet<string>, bool> done)
        {
            server.Files["/version.txt"] = Encoding.UTF8.GetBytes("2.0.0.0\r\n" + server.Root + setupName);
            server.Files["/changelog.txt"] = Encoding.UTF8.GetBytes("Neu: schneller Start");
            UpdateOption option = new UpdateOption();
            option.UpdateUri = server["version.txt"];
            option.ChangeLog = server["changelog.txt"];
            option.IncludeChangelog = true;
            option.ApplicationVersion = "1.0.0.0";
            option.ApplicationIcon = SystemIcons.Application;
            option.UpdateModus = UpdateOption.Modus.Silent;

            HashSet<string> shown = new HashSet<string>();
            UiThread.Run(() =>
            {
                UpdateSystem updater = new UpdateSystem();
                updater.Configuration = option;
                updater.StartUpdate();
                // Takes the most recently opened form as the update window.
                Form window = Application.OpenForms[Application.OpenForms.Count - 1];
                // The window closes itself after starting the setup, so its texts are gathered
                // once more before it goes.
                window.FormClosing += (sender, e) => Collect(window, shown);
                Stopwatch watch = Stopwatch.StartNew();
                while (!window.IsDisposed && !done(shown) && watch.Elapsed.TotalSeconds < 30)
                {
                    Collect(window, shown);
                    // The UI thread has no message loop of its own, so DoEvents delivers the
                    // download completions and BeginInvoke calls.
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // The window may already be gone while the setup is still writing its log, so the
                // condition gets up to ten more seconds.
                SpinWait.SpinUntil(() => done(shown), 10000);
                if (!window.IsDisposed)
                    window.Close();
            });
            return shown;
        }

        static void Collect(Control control, HashSet<string> shown)
        {
            // Gathers the text of the control and of all its descendants; the one-line release
            // notes make the text box's text equal that line exactly.
            shown.Add(control.Text);
            foreach (Control child in control.Controls)
                Collect(child, shown);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SilentUpdateShowsTheReleaseThenDownloadsAndStartsTheSetup(bool chunked)
        {
            string name = "setup-" + Guid.NewGuid().ToString("N") + ".exe";
            // The setup program appends to a .log file beside itself, so downloading
            // "setup-<guid>.exe" to temp puts its log at "setup-<guid>.log" there. A fresh guid
            // keeps earlier runs from meeting the check.
            string ran = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(name, ".log"));
            using (TestServer server = new TestServer())
            {
                server.Files["/" + name] = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup.exe"));
                if (chunked)
                    server.Chunked.Add("/" + name);
                HashSet<string> shown = RunWindow(server, name, s => File.Exists(ran));

                Assert.Contains("1.0.0.0", shown);
                Assert.Contains("2.0.0.0", shown);
                Assert.Contains("Neu: schneller Start", shown);
                Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), name)));
                Assert.True(File.Exists(ran));
            }
        }

        [Fact]
        public void MissingSetupIsReportedAndNothingStarts()
        {
            string name = "setup-" + Guid.NewGuid().ToString("N") + ".exe";
            using (TestServer server = new TestServer())
            {
                HashSet<string> shown = RunWindow(server, name, s => s.Contains("Das Setup wurde auf dem Server nicht gefunden."));

                Assert.Contains("Das Setup wurde auf dem Server nicht gefunden.", shown);
                // With the setup answered by a 404, the server must have received no GET for it,
                // so nothing was downloaded or started.
                Assert.DoesNotContain("GET /" + name, server.Requests);
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), name)));
            }
        }
    }
}
