// Stand-in for a release's Windows installer: the update window downloads and starts it. It
// installs nothing; it only records that it ran, in a .log file beside itself.
using System;
using System.IO;
using System.Reflection;

namespace setup
{
    static class Program
    {
        static void Main()
        {
            string log = Path.ChangeExtension(Assembly.GetEntryAssembly().Location, ".log");
            File.AppendAllText(log, DateTime.Now + ": setup ran" + Environment.NewLine);
        }
    }
}
