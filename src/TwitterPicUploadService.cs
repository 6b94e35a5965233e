using System;

namespace DesktopTweet
{
    /// <summary>
    /// A picture service that takes a Twitter name and password: a multipart POST to
    /// .../upload, or .../uploadAndPost when the tweet goes to Twitter too.
    /// </summary>
    public abstract class TwitterPicUploadService
    {
        private bool _uploadAndPostToTwitter = false;

        public bool UploadAndPostToTwitter
        {
            get { return _uploadAndPostToTwitter; }
            set { _uploadAndPostToTwitter = value; }
        }

        public abstract string Name { get; }

        /// <summary>
        /// The service's API address, ending in a slash.
        /// </summary>
        protected abstract string ApiUrl { get; }

        public string UploadUrl
        {
            get { return ApiUrl + (_uploadAndPostToTwitter ? "uploadAndPost" : "upload"); }
        }
    }

    public class TwitPicService : TwitterPicUploadService
    {
        public override string Name { get { return "TwitPic"; } }
        protected override string ApiUrl { get { return Properties.Settings.Default.TwitPicUrl; } }
    }

    public class YfrogService : TwitterPicUploadService
    {
        public override string Name { get { return "yfrog"; } }
        protected override string ApiUrl { get { return Properties.Settings.Default.YfrogUrl; } }
    }
}
