/*
 * Fires one asynchronous GET to a fixed usage-reporting address and returns at once. The
 * completion handler does nothing with the downloaded text.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using System.Net;
using System.Windows;
using System.Management;

namespace smartUpdate
{
    class DeveloperUsage
    {

        public static void SendMessage()
        {
            WebClient cl = new WebClient();
            cl.DownloadStringCompleted += new DownloadStringCompletedEventHandler(cl_DownloadStringCompleted);
            cl.DownloadStringAsync(new Uri("http://updates.example/project/smartupdate/developer/smartupdateusage.php?app=updatesystem_sendmessage_func"));
        }
        /// <summary>
        /// Neither the result nor e.Error is read here, so the caller never learns whether the
        /// request succeeded.
        /// </summary>
        private static void cl_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {

            }
            catch{

            }
        }
    }
}
