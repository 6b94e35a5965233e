using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesktopTweet.Tests
{
    /// <summary>
    /// Helpers for tests that need the Windows Forms message loop or a local HTTP listener.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Pumps messages until the condition holds; false after the timeout.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Closes the next modal box that opens while action runs, and returns its title.
        /// </summary>
        public static string CloseNextDialog(Action action)
        {
            string title = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    title = box.Text;
                    timer.Stop();
                    box.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return title;
        }

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Answers one request on a fresh port with the given reply, and hands the request's
        /// address and body to the test.
        /// </summary>
        public static HttpListener Serve(int port, string reply, Action<string, byte[]> seen)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            listener.BeginGetContext(delegate(IAsyncResult ar)
            {
                HttpListenerContext context = listener.EndGetContext(ar);
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                seen(context.Request.Url.PathAndQuery, body.ToArray());
                byte[] data = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }, null);
            return listener;
        }
    }
}
