/*
 * Carries a captured screen rectangle to SnapshotEvent handlers; Size repeats the rectangle's
 * width and height, and the public parameterless constructor leaves both at their defaults.
 */
using System.Drawing;

namespace DesktopTweet
{
    public class SnapshotEventArgs
    {
        public SnapshotEventArgs()
        {
        }

        internal SnapshotEventArgs(Rectangle region)
        {
            _size = new Size(region.Width, region.Height);
            _region = region;
        }

        private readonly Size _size;
        private readonly Rectangle _region;

        public Size Size
        {
            get { return _size; }
        }

        public Rectangle Region
        {
            get { return _region; }
        }
    }
}
