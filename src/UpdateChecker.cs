/*
 * Fetches the newest version number from the configured update address on a background run. When
 * that version beats the running assembly's version, it shows a notice through the run's Report,
 * then raises UpdateCheckResultsEvent. Check builds the query from the current version and the
 * first-time flag, then reads two reply lines. Any failure becomes a null version, so the event
 * carries false. ShowNewVersion is virtual, so a subclass can capture the notice instead of
 * showing a box.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DesktopTweet
{
    /// <summary>
    /// success is true when the reply's first line parsed as a version, whether or not that version
    /// was newer.
    /// </summary>
    public delegate void EventUpdateCheckComplete(object sender, bool success);

    /// <summary>
    /// Asks the update address for the newest version, and tells the user when it is newer
    /// than this one. The reply is the version on its first line and the download page on the
    /// second.
    /// </summary>
    public class UpdateChecker
    {
        public event EventUpdateCheckComplete UpdateCheckResultsEvent;

        private readonly bool _firstTime;
        private readonly BackgroundRun _check = new BackgroundRun();

        public UpdateChecker(bool firstTime)
        {
            _firstTime = firstTime;
        }

        public void CheckForNewVersion()
        {
            _check.Start(Check);
        }

        /// <summary>
        /// Stops a check still running; no event follows.
        /// </summary>
        public void CancelCheck()
        {
            _check.Cancel();
        }

        private void Check(int run)
        {
            Version current = Assembly.GetExecutingAssembly().GetName().Version;
            string url = string.Format("{0}?version={1}&firsttime={2}", Properties.Settings.Default.UpdateCheckUrl,
                current, _firstTime ? 1 : 0);

            Version newest = null;
            string downloadPage = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Proxy = null;
                request.Timeout = 30000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // On an empty reply ReadLine returns null and Trim throws. That, a bad version
                    // string or a network error all land in the general catch and leave newest
                    // null.
                    newest = new Version(reader.ReadLine().Trim());
                    downloadPage = reader.ReadLine();
                }
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception)
            {
            }

            _check.Report(run, delegate
            {
                if (newest != null && newest > current)
                    ShowNewVersion(newest, downloadPage == null ? "" : downloadPage.Trim());
                if (UpdateCheckResultsEvent != null)
                    UpdateCheckResultsEvent(this, newest != null);
            });
        }

        protected virtual void ShowNewVersion(Version newest, string downloadPage)
        {
            MessageBox.Show(string.Format("DesktopTweet {0} is out! You have version {1}.\n\nGet it from: {2}",
                newest, Assembly.GetExecutingAssembly().GetName().Version, downloadPage),
                "A new version of DesktopTweet is available!", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
