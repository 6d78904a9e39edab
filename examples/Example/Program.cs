using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using smartUpdate;

namespace Example
{
    static class Program
    {
        /// <summary>
        /// Arguments: the address of the update text and the installed version,
        /// e.g. http://127.0.0.1:8000/version.txt 1.0.0.0
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            UpdateOption option = new UpdateOption();
            option.UpdateUri = new Uri(args[0]);
            option.ChangeLog = new Uri(option.UpdateUri, "changelog.txt");
            option.IncludeChangelog = true;
            option.AllowCancel = true;
            option.DebugMode = true;
            option.ApplicationVersion = args[1];
            option.ApplicationIcon = Icon.ExtractAssociatedIcon(Application.ExecutablePath) ?? SystemIcons.Application;

            UpdateSystem updater = new UpdateSystem();
            updater.Configuration = option;
            bool available = false;
            ManualResetEvent searched = new ManualResetEvent(false);
            updater.HiddenSearchCompleted += e => { available = e.UpdateAvailable; searched.Set(); };
            updater.HiddenSearch();
            searched.WaitOne();

            Console.WriteLine(available ? "An update is available." : "No update is available.");
            // The answer arrives on a worker thread; the window is opened on the main thread.
            if (available)
                updater.StartUpdate();
        }
    }
}
