/*
 * Sends a GET request to the given address without waiting for it, and nothing in the response is
 * used.
 */
using System;
using System.Net;

namespace smartUpdate
{
    public class UpdateSystemStatistics
    {
        public static void SendMessage(Uri Serveruri)
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += cl_DownloadStringCompleted;
            client.DownloadStringAsync(Serveruri);
        }
        /// <summary>
        /// Reads neither Result nor Error, so the outcome of the request does not reach the caller.
        /// </summary>
        static void cl_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try { }
            catch { }
        }

    }
}
