/*
 * Runs UpdateChecker against a one-shot local HTTP listener and records what it would show and
 * report. Check points the update address at a free loopback port. It serves the reply, or nothing
 * when reply is null, so the connection fails. Then it pumps messages until the result event
 * arrives.
 */
using System;
using System.Net;
using Xunit;

namespace DesktopTweet.Tests
{
    public class UpdateTests
    {
        class Checker : UpdateChecker
        {
            public Version Shown;
            public Checker() : base(true) { }
            protected override void ShowNewVersion(Version newest, string downloadPage) { Shown = newest; }
        }

        Checker Check(string reply, out bool? success, out string asked)
        {
            int port = Ui.FreePort();
            Properties.Settings.Default["UpdateCheckUrl"] = string.Format("http://127.0.0.1:{0}/update", port);
            string path = null;
            // Without a listener nothing answers on the port, so the check fails and the event
            // reports false.
            HttpListener listener = reply == null ? null : Ui.Serve(port, reply, (p, body) => path = p);

            Checker checker = new Checker();
            bool? result = null;
            checker.UpdateCheckResultsEvent += (sender, ok) => result = ok;
            checker.CheckForNewVersion();
            Assert.True(Ui.WaitFor(() => result != null, 20000));
            if (listener != null)
                listener.Close();
            success = result;
            asked = path;
            return checker;
        }

        [Fact]
        public void NewerVersionIsShownAndTheRequestCarriesVersionAndFirstRun()
        {
            bool? success;
            string asked;
            Checker checker = Check("1.1\r\nhttp://127.0.0.1/download\r\n", out success, out asked);

            Assert.True(success);
            Assert.Equal(new Version(1, 1), checker.Shown);
            Assert.Equal("/update?version=1.0.0.0&firsttime=1", asked);
        }

        [Fact]
        public void SameVersionShowsNothing()
        {
            bool? success;
            string asked;
            Checker checker = Check("1.0.0.0\r\nhttp://127.0.0.1/download\r\n", out success, out asked);

            Assert.True(success);
            Assert.Null(checker.Shown);
        }

        [Fact]
        public void NoReplyReportsFailure()
        {
            bool? success;
            string asked;
            Checker checker = Check(null, out success, out asked);

            Assert.False(success);
            Assert.Null(checker.Shown);
        }
    }
}
