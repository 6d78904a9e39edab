/*
 * Appends timestamped lines to a text file on the current user's desktop, returns the whole file
 * as one string, or deletes it. The three static methods share only the fixed path. Each write
 * reads the entire existing file into memory and writes it back with the new line added.
 */
using System;
using System.IO;

namespace smartUpdate
{
    class ReportViewer
    {
        /// <summary>
        /// Computed once when the type is first used, so every method works on the same desktop
        /// file.
        /// </summary>
        static string DebugFileLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "debug_smartUpdate.txt");

        public static void WriteReportLine(string msg)
        {
            string old = "";
            if(File.Exists(DebugFileLocation))
            {
                StreamReader sr = new StreamReader(DebugFileLocation);
                while (!sr.EndOfStream)
                {
                    // ReadLine drops each original line ending and Environment.NewLine is added
                    // back, so the rewritten file uses the platform's line endings throughout.
                    old += sr.ReadLine() + Environment.NewLine;
                }
                // The reader is closed before the writer opens the same path, so the two streams
                // never hold the file at once.
                sr.Close();
            }

            // This constructor overwrites the file from the start, which is why the content read
            // above has to be written back first.
            StreamWriter sw = new StreamWriter(DebugFileLocation);
            sw.Write(old);
            // ToLongTimeString gives only the time of day in the current culture's format, so
            // entries from different days cannot be told apart.
            sw.WriteLine(DateTime.Now.ToLongTimeString() + ": " + msg);
            sw.Close();
        }

        public static void DeleteReport()
        {
            if (File.Exists(DebugFileLocation))
                File.Delete(DebugFileLocation);
        }

        public static string ReadReport()
        {
            if (File.Exists(DebugFileLocation))
            {
                StreamReader sr = new StreamReader(DebugFileLocation);
                string data = sr.ReadToEnd();
                sr.Close();
                return data;
            }
            else
            {
                // A missing file reads as an empty string rather than throwing.
                return "";
            }
        }

    }
}
