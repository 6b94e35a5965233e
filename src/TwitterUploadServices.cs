using System;
using System.Collections;
using System.Windows.Forms;

namespace DesktopTweet
{
    /// <summary>
    /// A service's name, as the tweet window lists it, and the type that uploads to it.
    /// </summary>
    public class TwitterServiceHandler
    {
        private readonly string _name;
        private readonly Type _serviceType;

        public TwitterServiceHandler(string name, Type serviceType)
        {
            _name = name;
            _serviceType = serviceType;
        }

        public string Name { get { return _name; } }
        public Type ServiceType { get { return _serviceType; } }
    }

    public static class TwitterUploadServices
    {
        public static readonly ArrayList Services = new ArrayList(new TwitterServiceHandler[] {
            new TwitterServiceHandler("TwitPic", typeof(TwitPicService)),
            new TwitterServiceHandler("yfrog", typeof(YfrogService)) });

        /// <summary>
        /// Adds the service names, in the order of Services.
        /// </summary>
        public static void PopulateCollection(ComboBox.ObjectCollection items)
        {
            foreach (TwitterServiceHandler handler in Services)
                items.Add(handler.Name);
        }
    }
}
