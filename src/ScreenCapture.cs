using System;
using System.Drawing;

namespace DesktopTweet
{
    public static class ScreenCapture
    {
        /// <summary>
        /// Copies an area of the screen into a new image.
        /// </summary>
        /// <returns>The picture, or null when the screen could not be read.</returns>
        public static Image CaptureRegion(int x, int y, int width, int height)
        {
            Bitmap bmp = null;
            try
            {
                bmp = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(bmp))
                    g.CopyFromScreen(x, y, 0, 0, new Size(width, height));
                return bmp;
            }
            catch (Exception)
            {
                if (bmp != null)
                    bmp.Dispose();
                return null;
            }
        }
    }
}
