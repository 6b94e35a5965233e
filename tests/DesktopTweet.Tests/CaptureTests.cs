/*
 * Drives screen capture on a real desktop: grabbing pixels from a region, the capture frame's
 * Enter key and the area it reports, and opening a picture file through MainForm's private file
 * command. A form timer answers that command's dialogs. Every test runs on the one UI thread and
 * pumps messages through Ui.WaitFor while windows settle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DesktopTweet.Tests
{
    public class CaptureTests
    {
        /// <summary>
        /// Subclass only to reach the protected OnKeyDown, so key presses can be fed without real
        /// input.
        /// </summary>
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
                // The condition never holds, so this pumps messages for the full 500 ms while the
                // patch paints.
                Ui.WaitFor(() => false, 500);

                // The region from (120,130) to (169,169) lies inside the patch's area of 100–299
                // by 100–249, so both checked corners must be green.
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
                // The reported area starts 15 pixels in from the frame's top-left corner and is
                // 300 by 250.
                Assert.Equal(new Rectangle(215, 115, 300, 250), reported);

                frame.Location = new Point(-40, -20);
                Ui.WaitFor(() => frame.Left == -40);
                frame.Press(Keys.Return);
                // Unclamped, the area would start at (-25,-5). Clamping to the screen edge trims
                // 25 and 5 pixels, leaving 275 by 245.
                Assert.Equal(new Rectangle(0, 0, 275, 245), reported);
            }
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each parent before its children, so
        /// controls nested in dialog panels are found.
        /// </summary>
        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control inner in All(c))
                    yield return inner;
            }
        }

        /// <summary>
        /// Picks the file in the open-file dialog that snapping from a file shows, and closes
        /// any message box after it; returns the message box's title.
        /// </summary>
        static string SnapFromFile(MainForm main, string path)
        {
            string title = null;
            // The dialog's modal loop still dispatches this form timer's ticks, so they fire while
            // the Invoke below is blocked.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                // The open-file dialog is told apart from a message box by its Open button. The
                // access-key ampersand is stripped before comparing.
                Button open = box == null ? null : All(box).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open");
                if (open != null)
                {
                    // The editable combo box is the file-name field; filling it and clicking Open
                    // picks the file.
                    All(box).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    open.PerformClick();
                }
                else if (box != null)
                {
                    title = box.Text;
                    box.Close();
                }
            };
            timer.Start();
            // The timer stays running, so it also closes any message box that follows the pick;
            // title stays null when none appears.
            typeof(MainForm).GetMethod("SetSnapshotFromFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
            timer.Dispose();
            return title;
        }

        [Fact]
        public void PictureFileOpensTheTweetFormUnlessItsPngIsOverFourMegabytes()
        {
            Settings s = Config.AppSettings;
            s.Login.UserName = "alice";
            s.Login.Password = "hunter2";
            s.ExtraSettings.DoUpdateCheck = false;
            s.ExtraSettings.DoPrintScreen = false;
            // Another test's MainForm may still hold its combinations, so this one registers none.
            s.Hotkeys.ScreenRegionHotkey.Key = s.Hotkeys.ScreenFullHotkey.Key = s.Hotkeys.FromFileHotkey.Key = Keys.None;
            Config.FirstTime = false;
            string big = Path.Combine(Path.GetTempPath(), "dt_big.png");
            string small = Path.Combine(Path.GetTempPath(), "dt_small.gif");
            // A fixed seed gives the same noise each run. Random ARGB pixels barely compress, so
            // 1100 by 1100 at four bytes each, about 4.8 million bytes, keeps the PNG above four
            // megabytes.
            Random random = new Random(1);
            using (Bitmap noise = new Bitmap(1100, 1100))
            {
                for (int y = 0; y < noise.Height; y++)
                    for (int x = 0; x < noise.Width; x++)
                        noise.SetPixel(x, y, Color.FromArgb(random.Next()));
                noise.Save(big, ImageFormat.Png);
            }
            using (Bitmap plain = new Bitmap(40, 30))
                plain.Save(small, ImageFormat.Gif);

            using (MainForm main = new MainForm())
            {
                Assert.Equal("Error! Picture File Error", SnapFromFile(main, big));
                Assert.Empty(Application.OpenForms.OfType<WritePicTweetForm>());

                Assert.Null(SnapFromFile(main, small));
                WritePicTweetForm tweetForm = Application.OpenForms.OfType<WritePicTweetForm>().Single();
                tweetForm.Dispose();
            }
            File.Delete(big);
            File.Delete(small);
        }
    }
}
