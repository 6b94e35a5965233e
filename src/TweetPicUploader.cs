using System;
using System.IO;
using System.Threading;
using System.Xml;

namespace DesktopTweet
{
    public delegate void EventUploadProgress(object sender, string status);

    public delegate void EventUploadCompleted(object sender, EventUploadCompletedArgs e);

    public class EventUploadCompletedArgs : EventArgs
    {
        public bool Succeeded = false;
        public string PicURL = "";
        public bool LoginFailed = false;
        /// <summary>
        /// The name of the service that gave no reply; "" when it replied.
        /// </summary>
        public string ServiceTimeout = "";
        public string ErrorMsg = "";
    }

    /// <summary>
    /// Uploads the picture and the tweet to a picture service on a background thread.
    /// </summary>
    public class TweetPicUploader
    {
        private const string WrongLoginCode = "1001";

        private readonly TwitterPicUploadService _service;
        private string _userName = "";
        private string _password = "";
        private string _tweet = "";
        private MemoryStream _picture;
        private string _fileName;
        private string _mimeType;
        private EventUploadProgress _progress;
        private EventUploadCompleted _completed;
        private readonly BackgroundRun _upload = new BackgroundRun();

        public TweetPicUploader(TwitterPicUploadService service)
        {
            _service = service;
        }

        public void SetLogin(string userName, string password)
        {
            _userName = userName;
            _password = password;
        }

        public void SetTweet(string tweet)
        {
            _tweet = tweet;
        }

        public void SetPictureData(ref MemoryStream picture, string fileName, string mimeType)
        {
            _picture = picture;
            _fileName = fileName;
            _mimeType = mimeType;
        }

        public void SetEventCallbacks(EventUploadProgress progress, EventUploadCompleted completed)
        {
            _progress = progress;
            _completed = completed;
        }

        public void SendTweetAndPic()
        {
            _upload.Start(Upload);
        }

        /// <summary>
        /// Ends the upload; no callback comes after this.
        /// </summary>
        public void Cancel()
        {
            _upload.Cancel();
        }

        private void Upload(int run)
        {
            EventUploadCompletedArgs result = new EventUploadCompletedArgs();
            PostFileHttpRequest request = new PostFileHttpRequest(_service.UploadUrl, _service.Name);
            try
            {
                request.UploadProgressEvent += delegate(object sender, string status)
                {
                    _upload.Report(run, delegate { if (_progress != null) _progress(this, status); });
                };
                request.AddStreamParam("media", _picture, _fileName, _mimeType);
                request.AddTextParam("username", _userName);
                request.AddTextParam("password", _password);
                request.AddTextParam("message", _tweet);

                if (!request.SendRequest())
                    result.ServiceTimeout = _service.Name;
                else
                    ReadReply(request, result);
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception ex)
            {
                result.ErrorMsg = ex.Message;
            }
            finally
            {
                request.Dispose();
            }

            _upload.Report(run, delegate { if (_completed != null) _completed(this, result); });
        }

        /// <summary>
        /// Reads the service's XML reply: &lt;rsp stat="ok"&gt; with a mediaurl, or
        /// &lt;rsp stat="fail"&gt; with an err code and msg.
        /// </summary>
        private static void ReadReply(PostFileHttpRequest request, EventUploadCompletedArgs result)
        {
            XmlDocument reply = new XmlDocument();
            using (Stream stream = request.Response.GetResponseStream())
                reply.Load(stream);

            XmlElement rsp = reply.DocumentElement;
            if (rsp.GetAttribute("stat") == "ok")
            {
                result.Succeeded = true;
                result.PicURL = rsp.SelectSingleNode("mediaurl").InnerText;
                return;
            }

            XmlElement err = (XmlElement)rsp.SelectSingleNode("err");
            if (err != null && err.GetAttribute("code") == WrongLoginCode)
                result.LoginFailed = true;
            else
                result.ErrorMsg = err != null ? err.GetAttribute("msg") : "The service's reply could not be read.";
        }
    }
}
