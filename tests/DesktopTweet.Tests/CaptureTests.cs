using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace DesktopTweet.Tests
{
    public class CaptureTests
    {
        class Frame : ScreenCaptureForm
        {
            public void Press(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
        }

        [Fact]
        public void CapturedRegionHasTheAskedSizeAndTheScreensPixels()
        {
            Color green = Color.FromArgb(10, 200, 30);
            using (Form patch = new Form { FormBorderStyle = FormBorderStyle.None, BackColor = green,
                StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(100, 100, 200, 150) })
            {
                patch.Show();
                Ui.WaitFor(() => false, 500);

                using (Bitmap shot = (Bitmap)ScreenCapture.CaptureRegion(120, 130, 50, 40))
                {
                    Assert.Equal(new Size(50, 40), shot.Size);
                    Assert.Equal(green.ToArgb(), shot.GetPixel(0, 0).ToArgb());
                    Assert.Equal(green.ToArgb(), shot.GetPixel(49, 39).ToArgb());
                }
            }
        }

        [Fact]
        public void FrameEnterReportsTheAreaInsideItClampedAtTheScreenEdges()
        {
            using (Frame frame = new Frame())
            {
                Rectangle reported = Rectangle.Empty;
                frame.SnapshotEvent += (sender, e) => reported = e.Region;
                frame.Show();
                frame.Location = new Point(200, 100);
                Ui.WaitFor(() => frame.Left == 200);

                frame.Press(Keys.Return);
                Assert.Equal(new Rectangle(215, 115, 300, 250), reported);

                frame.Location = new Point(-40, -20);
                Ui.WaitFor(() => frame.Left == -40);
                frame.Press(Keys.Return);
                Assert.Equal(new Rectangle(0, 0, 300, 250), reported);
            }
        }
    }
}
