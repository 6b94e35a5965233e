/*
 * Sends a TwitPic upload through TweetPicUploader to a one-shot loopback listener. It checks the
 * completion arguments, the request path and body, and the progress texts. Upload wires the login,
 * tweet, picture bytes and both callbacks, then pumps messages until completion. The listener and
 * callbacks fill _path, _body and _progress, which the test reads afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace DesktopTweet.Tests
{
    public class UploadTests
    {
        string _path;
        string _body;
        /// <summary>
        /// Progress texts pile up across every Upload call made within one test.
        /// </summary>
        readonly List<string> _progress = new List<string>();

        EventUploadCompletedArgs Upload(string reply, bool postToTwitter = false, bool listen = true)
        {
            int port = Ui.FreePort();
            // Points the TwitPic address at a free loopback port; with listen false nothing
            // answers there.
            Properties.Settings.Default["TwitPicUrl"] = string.Format("http://127.0.0.1:{0}/twitpic/api/", port);
            HttpListener listener = listen ? Ui.Serve(port, reply, (path, body) =>
            {
                _path = path;
                _body = Encoding.UTF8.GetString(body);
            }) : null;

            // UploadAndPostToTwitter picks the path: true posts to uploadAndPost and false to
            // upload, as the first two tests check.
            TweetPicUploader uploader = new TweetPicUploader(new TwitPicService { UploadAndPostToTwitter = postToTwitter });
            MemoryStream picture = new MemoryStream(Encoding.ASCII.GetBytes("PNGDATA"));
            uploader.SetLogin("alice", "hunter2");
            uploader.SetTweet("first test");
            uploader.SetPictureData(ref picture, "shot.png", "image/png");
            EventUploadCompletedArgs result = null;
            uploader.SetEventCallbacks((sender, status) => _progress.Add(status), (sender, e) => result = e);

            uploader.SendTweetAndPic();
            Assert.True(Ui.WaitFor(() => result != null, 20000));
            if (listener != null)
                listener.Close();
            return result;
        }

        [Fact]
        public void SuccessGivesTheAddressAndSendsPictureLoginAndTweet()
        {
            EventUploadCompletedArgs result = Upload("<rsp stat=\"ok\"><mediaid>1</mediaid><mediaurl>http://pics/1.png</mediaurl></rsp>", true);

            Assert.True(result.Succeeded);
            Assert.Equal("http://pics/1.png", result.PicURL);
            Assert.Equal("", result.ServiceTimeout);
            Assert.Equal("/twitpic/api/uploadAndPost", _path);
            // The multipart body must hold the media part header with its file name, the picture
            // bytes, both login fields and the tweet.
            foreach (string part in new[] { "name=\"media\"; filename=\"shot.png\"", "PNGDATA", "alice", "hunter2", "first test" })
                Assert.Contains(part, _body);
            Assert.Contains("Connecting to TwitPic", _progress);
            Assert.Contains(_progress, p => p.EndsWith("% Uploaded"));
        }

        [Fact]
        public void WrongLoginAndServiceErrorsAreToldApart()
        {
            // Code 1001 is expected to mark a login failure, while code 1002 only fills ErrorMsg
            // from the msg attribute. In both cases an answer came, so ServiceTimeout stays empty.
            EventUploadCompletedArgs login = Upload("<rsp stat=\"fail\"><err code=\"1001\" msg=\"Invalid twitter username or password\"/></rsp>");
            Assert.Equal("/twitpic/api/upload", _path);
            Assert.True(login.LoginFailed);
            Assert.False(login.Succeeded);
            Assert.Equal("", login.ServiceTimeout);

            EventUploadCompletedArgs error = Upload("<rsp stat=\"fail\"><err code=\"1002\" msg=\"Image not found\"/></rsp>");
            Assert.False(error.LoginFailed);
            Assert.False(error.Succeeded);
            Assert.Equal("Image not found", error.ErrorMsg);
            Assert.Equal("", error.ServiceTimeout);

            // A reply that is not XML still ends as a failure with some error text.
            EventUploadCompletedArgs garbled = Upload("Service Unavailable");
            Assert.False(garbled.Succeeded);
            Assert.NotEqual("", garbled.ErrorMsg);
        }

        [Fact]
        public void AttachedFileThatIsGoneOrLockedFailsTheRequestWithItsOwnError()
        {
            string path = Path.GetTempFileName();
            PostFileHttpRequest request = new PostFileHttpRequest("http://127.0.0.1:9/", "TwitPic");
            Assert.True(request.AddFileParam("media", path, "image/png"));

            // Holding the file with FileShare.None makes the request's own read fail with an
            // IOException. An error box with the title checked below is shown as well.
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                string title = Ui.CloseNextDialog(() => Assert.ThrowsAny<IOException>(() => request.SendRequest()));
                Assert.Equal("Error! POST Request Data Exception occurred!", title);
            }

            File.Delete(path);
            Assert.Throws<FileNotFoundException>(() => request.SendRequest());
        }

        [Fact]
        public void NoReplyNamesTheServiceAsTimedOut()
        {
            EventUploadCompletedArgs result = Upload(null, listen: false);

            Assert.False(result.Succeeded);
            Assert.False(result.LoginFailed);
            Assert.Equal("TwitPic", result.ServiceTimeout);
        }
    }
}
