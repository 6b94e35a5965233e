using System;

namespace DesktopTweet
{
    /// <summary>
    /// Custom event args class for notifying remote clients of a
    /// requested twitter status update.
    /// </summary>
    public class EventTweetArgs
    {
        /// <summary>
        /// All three fields are set once in the constructor and never change, so one instance can
        /// be passed to several handlers.
        /// </summary>
        private readonly String _tweet;
        private readonly int _service;
        private readonly bool _postToTwitter;

        /// <summary>
        /// The actual tweet string.
        /// </summary>
        public string Tweet
        {
            get { return _tweet; }
        }
        /// <summary>
        /// The current twitter service the client is requesting.
        /// </summary>
        public int TwitterService
        {
            get { return _service; }
        }
        /// <summary>
        /// Whether to post to twitter.com or not.
        /// </summary>
        public bool PostToTwitter
        {
            get { return _postToTwitter; }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="Tweet">The actual tweet string.</param>
        /// <param name="serviceIndex">The index of the service.</param>
        /// <param name="postToTwitter">Whether to send the tweet to twitter.com.</param>
        public EventTweetArgs(String Tweet, int serviceIndex, bool postToTwitter)
        {
            _tweet = Tweet;
            // The index is stored as given with no range check, so handlers must validate it
            // against their own list of services.
            _service = serviceIndex;
            // This flag is kept apart from the service index, so a handler can receive a service
            // choice and still be told not to send.
            _postToTwitter = postToTwitter;
        }
    }
}
