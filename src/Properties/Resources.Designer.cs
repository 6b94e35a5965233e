namespace DesktopTweet.Properties
{
    /// <summary>
    /// Strongly-typed access to Resources.resx. The art in Resources/ is a blank placeholder.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("DesktopTweet.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon systray_default
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("systray_default"); }
        }

        internal static global::System.Drawing.Icon systray_upload
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("systray_upload"); }
        }

        internal static global::System.Drawing.Icon systray_fail
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("systray_fail"); }
        }

        internal static global::System.Drawing.Icon logo
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("logo"); }
        }

        internal static global::System.Drawing.Bitmap form_header_dt
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("form_header_dt"); }
        }
    }
}
