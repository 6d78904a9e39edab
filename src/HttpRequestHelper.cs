using System;
using System.Net;
using System.Threading;
using System.Collections.Generic;


namespace smartUpdate
{
    class HttpRequestHelper
    {
     
        /// <summary>
        /// A struct, so each handler receives its own copy of the result.
        /// </summary>
        public struct FileExistsEventArgs
        {
            bool _FileExists;
            public bool FileExists
            {
                get { return _FileExists; }
                set { _FileExists = value; }
            }
        }


        public delegate void FileExistsEvent(FileExistsEventArgs e);
        public event FileExistsEvent FileExistsCompleted;

        List<Uri> UriCollection;
        long IncomingKilobytes = 0;

        

        /// <summary>
        /// Returns at once; the answer arrives later through FileExistsCompleted, raised on the
        /// worker thread rather than the caller's.
        /// </summary>
        public void FileExists(Uri FileUri)
        {
            // Handed to the worker as its start argument, so each call checks its own address.
            Thread thrd = new Thread(new ParameterizedThreadStart(fileexists));
            thrd.Start(FileUri);
        }
        private void fileexists(object fileUri)
        {
            try
            {
                FileExistsEventArgs arg;
                WebRequest req = WebRequest.Create((Uri)fileUri);
                req.Method = "HEAD";
                WebResponse resp = req.GetResponse();
                int ContentLength;
                // A length of 0 or 1 counts as "does not exist", not only a failed request. An
                // answer without Content-Length, or with one that is not an int, counts as existing.
                if (!int.TryParse(resp.Headers.Get("Content-Length"), out ContentLength) || ContentLength > 1)
                {
                    if (FileExistsCompleted != null)
                    {
                        arg = new FileExistsEventArgs();
                        arg.FileExists = true;
                        FileExistsCompleted(arg);

                    }
                }
                else
                {
                    if (FileExistsCompleted != null)
                    {
                        arg = new FileExistsEventArgs();
                        arg.FileExists = false;
                        FileExistsCompleted(arg);

                    }
                }
                resp.Close();

            }
            catch
            {
                // A failed request, such as a 404 that makes GetResponse throw, is reported as
                // false.
                if (FileExistsCompleted != null)
                {
                    FileExistsEventArgs arg;
                    arg = new FileExistsEventArgs();
                    arg.FileExists = false;
                    FileExistsCompleted(arg);

                }
            }
        }


        /// <summary>
        /// Runs in the background and raises no event; the total lands only in IncomingKilobytes.
        /// </summary>
        public void GetSize(List<Uri> UriList)
        {
            UriCollection = UriList;
          
            Thread thrd = new Thread(new ThreadStart(getsize));
            thrd.Start();
            
        }

        private void getsize()
        {
            // Any failed request abandons the whole total, leaving IncomingKilobytes at its previous
            // value.
            try
            {
                double number = 0;
                for (int i = 0; i <= UriCollection.Count - 1; i++)
                {
                    WebRequest req = WebRequest.Create(UriCollection[i]);
                    req.Method = "HEAD";
                    WebResponse resp = req.GetResponse();
                    int ContentLength;
                    if (int.TryParse(resp.Headers.Get("Content-Length"), out ContentLength))
                    {
                        // Each file is rounded to whole kilobytes before adding, e.g. 1500 bytes
                        // adds 1 and 1600 adds 2.
                        number += Math.Round(Convert.ToDouble(ContentLength) / 1024, 0);
                    }

                    resp.Close();
                }
                IncomingKilobytes = Convert.ToInt64(number);
                
            }
            catch
            {                
            }


        }

    }
}
