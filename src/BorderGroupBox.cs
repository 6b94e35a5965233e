using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopTweet
{
    /// <summary>
    /// A GroupBox that draws its border in BorderColor.
    /// </summary>
    public class BorderGroupBox : GroupBox
    {
        private Color _borderColor = Color.Black;

        [DefaultValue(typeof(Color), "Black")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Size textSize = TextRenderer.MeasureText(Text, Font);
            Rectangle border = ClientRectangle;
            border.Y += textSize.Height / 2;
            border.Height -= textSize.Height / 2 + 1;
            border.Width -= 1;

            e.Graphics.Clear(BackColor);
            using (Pen pen = new Pen(_borderColor))
                e.Graphics.DrawRectangle(pen, border);

            Rectangle textRect = new Rectangle(6, 0, textSize.Width, textSize.Height);
            using (Brush back = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(back, textRect);
            TextRenderer.DrawText(e.Graphics, Text, Font, textRect, ForeColor);
        }
    }
}
