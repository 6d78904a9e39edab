/*
 * Complete builds the smallest option set that the tests treat as valid. Refused runs HiddenSearch
 * and returns the message it throws. Search points a fresh updater at a test server and waits for
 * its answer. The tests cover the version comparison over plain, short, empty and chunked texts,
 * each value that validation refuses, and the side effects validation leaves on the options.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace smartUpdate.Tests
{
    public class UpdateSystemTests
    {
        static UpdateOption Complete()
        {
            UpdateOption option = new UpdateOption();
            option.UpdateUri = new Uri("http://localhost/version.txt");
            option.ApplicationVersion = "1.0.0.0";
            option.ApplicationIcon = SystemIcons.Application;
            return option;
        }

        static string Refused(UpdateOption option)
        {
            UpdateSystem updater = new UpdateSystem();
            updater.Configuration = option;
            // Assert.Throws matches the exact type, so these checks pass only when plain Exception
            // is thrown, not a subclass.
            return Assert.Throws<Exception>(() => updater.HiddenSearch()).Message;
        }

        static bool Search(Uri uri, string version)
        {
            UpdateOption option = Complete();
            option.UpdateUri = uri;
            option.ApplicationVersion = version;
            UpdateSystem updater = new UpdateSystem();
            updater.Configuration = option;
            // A nullable answer tells "no answer yet" apart from false; the event may come on
            // another thread, so the value is polled for up to ten seconds.
            bool? answer = null;
            updater.HiddenSearchCompleted += e => answer = e.UpdateAvailable;
            updater.HiddenSearch();
            Assert.True(SpinWait.SpinUntil(() => answer.HasValue, 10000));
            return answer.Value;
        }

        [Fact]
        public void HiddenSearchComparesTheReleaseWithTheInstalledVersion()
        {
            using (TestServer server = new TestServer())
            {
                // "1.2.4" against installed "1.2.3" is newer, while the same "1.2.4" is not.
                server.Files["/version.txt"] = Encoding.ASCII.GetBytes("1.2.4\r\nsetup.exe");
                server.Files["/short.txt"] = Encoding.ASCII.GetBytes("9");
                server.Files["/three.txt"] = Encoding.ASCII.GetBytes("1.1.0");
                // Same bytes as version.txt, but sent chunked, so only the transfer differs.
                server.Files["/chunked.txt"] = server.Files["/version.txt"];
                server.Files["/empty.txt"] = new byte[0];
                server.Chunked.Add("/chunked.txt");
                server.Chunked.Add("/empty.txt");
                Assert.True(Search(server["version.txt"], "1.2.3"));
                Assert.False(Search(server["version.txt"], "1.2.4"));
                Assert.False(Search(server["short.txt"], "1.0"));
                // Parts are compared one by one, whatever their digit or part counts.
                Assert.True(Search(server["three.txt"], "1.0.0.0"));
                Assert.False(Search(server["three.txt"], "1.1.0.0"));
                // Without Content-Length the text is read and compared all the same.
                Assert.True(Search(server["chunked.txt"], "1.2.3"));
                // An empty chunked body gives no update rather than an error.
                Assert.False(Search(server["empty.txt"], "1.0"));
            }
        }

        [Fact]
        public void ValidationRefusesMissingValues()
        {
            // Each case starts from a fresh Complete(), so exactly one value is missing and the
            // message names that value.
            Assert.Equal("Configuration not set exception.", Refused(null));
            UpdateOption option = Complete();
            option.IncludeChangelog = true;
            Assert.Equal("ChangeLogUri not set exception", Refused(option));
            option = Complete();
            option.UpdateUri = null;
            Assert.Equal("UpdateDetailRelease not set exception", Refused(option));
            option = Complete();
            option.ApplicationIcon = null;
            Assert.Equal("AppIco not set exception", Refused(option));
            option = Complete();
            option.ProxySetting = UpdateOption.ProxyModus.CustomProxy;
            Assert.Equal("CustomProxy not set exception", Refused(option));
            option = Complete();
            option.ReportSystemUsage = true;
            Assert.Equal("ReportSystem Uri not set exception", Refused(option));
        }

        [Fact]
        public void ValidationFillsTheVersionClearsTheProxyAndWritesTheDebugLog()
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string log = Path.Combine(desktop, "debug_smartUpdate.txt");
            // The desktop folder is created in case it is absent, and the old log is deleted so
            // that only this run's text is checked.
            Directory.CreateDirectory(desktop);
            File.Delete(log);
            UpdateOption option = Complete();
            option.ApplicationVersion = null;
            option.ProxySetting = UpdateOption.ProxyModus.NoProxy;
            option.Proxy = new WebProxy("http://localhost:3128");
            option.ReportSystemUsage = true;
            option.DebugMode = true;

            // Validation refuses the missing ReportSystemUri, yet the version has already been
            // filled, the proxy cleared and the log written.
            Refused(option);
            Assert.Equal(Application.ProductVersion, option.ApplicationVersion);
            Assert.Null(option.Proxy);
            Assert.Contains("Fehlende Url: ReportSystemUri", File.ReadAllText(log));
        }
    }
}
