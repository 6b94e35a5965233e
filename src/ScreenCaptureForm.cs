/*
 * Shows a resizable, translucent capture frame whose area, minus a 15-pixel tab band along the top
 * and left edges, marks a screen region to snapshot. Mouse and key overrides feed the Handle
 * methods, which share the mouse-down fields and _resizeRegion: a press records the grab point and
 * picks a resize edge, later moves either resize or drag the form, and a release clears the edge.
 * Enter or a double click clips the region to the virtual screen and raises SnapshotEvent, while
 * Escape raises CancelSnapshotEvent. Each layered paint rebuilds the pens and brushes, draws the
 * frame and disposes them.
 */
#region Namespaces

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DesktopTweet
{
    #region Delegates

    /// <summary>
    /// Receives the clipped screen rectangle chosen by Enter or a double click.
    /// </summary>
    public delegate void SnapshotTakenEventHandler(object sender, SnapshotEventArgs e);

    /// <summary>
    /// Raised with no data when Escape is pressed.
    /// </summary>
    public delegate void SnapshotCancelEventHandler(object sender);

    #endregion

    public class ScreenCaptureForm : LayeredForm
    {
        #region Constructor, Destructor

        public ScreenCaptureForm()
        {
            ClientSize = new Size(315, 265);
        }

        #endregion

        #region Events

        public event SnapshotTakenEventHandler SnapshotEvent;
        public event SnapshotCancelEventHandler CancelSnapshotEvent;

        #endregion

        #region Paint Methods

        /// <summary>
        /// The outline and the translucent fill both start at 15, just inside the tab band, and
        /// span the active size.
        /// </summary>
        private void DrawCaptureBox(Graphics g)
        {
            g.DrawRectangle(_borderPen, 15, 15, ActiveWidth - 1, ActiveHeight - 1);
            g.FillRectangle(_fillBrush, 15 + 1, 15 + 1, ActiveWidth - 1, ActiveHeight - 1);
        }

        private void DrawCrosshairs(Graphics g)
        {
            // Centre of the active area, offset by the band: an active area of 300 by 250 puts the
            // centre at (165, 140), with arms reaching 10 pixels each way.
            var center = new Point(ActiveWidth/2 + 15, ActiveHeight/2 + 15);
            g.DrawLine(_borderPen, new Point(center.X, center.Y - CrosshairSize),
                       new Point(center.X, center.Y + CrosshairSize));
            g.DrawLine(_borderPen, new Point(center.X - CrosshairSize, center.Y),
                       new Point(center.X + CrosshairSize, center.Y));
        }

        private void DrawResizeLines(Graphics g)
        {
            var lineStart = new Point(0, 0);
            var lineEnd = new Point(0, 0);
            for (int i = 1; i <= 3; i++)
            {
                // Three diagonals in the bottom-right corner mark the resize grip; on a 330 by 280
                // form, i = 1 draws (323, 278) to (328, 273) and i = 3 draws (313, 278) to (328,
                // 263).
                lineStart = new Point((Width - (i*5)) - 2, Height - 2);
                lineEnd = new Point(Width - 2, (Height - (i*5)) - 2);
                g.DrawLine(_borderPen, lineStart, lineEnd);
            }
        }

        private void DrawTab(Graphics g)
        {
            // tabPoints is an L shape 15 pixels thick covering the top-left corner, bevelled where
            // its two arms end.
            g.FillPolygon(_headingBrush, tabPoints);
        }

        private void DrawTabText(Graphics g, int width, int height)
        {
            // The width label is written along the top band; the 90-degree rotation then turns the
            // height label to run down the left band.
            g.DrawString(width + " px", feedbackFont, _textBrush, TextMargin, 0);
            g.RotateTransform(90);
            g.DrawString(height + " px", feedbackFont, _textBrush, TextMargin, -15);
        }

        private void PaintUI(Graphics graphics)
        {
            // Pens and brushes are created anew on every paint and disposed after it.
            InitBrushes();
            // The box is drawn first, so the crosshairs, grip, tab and labels land over its fill.
            DrawCaptureBox(graphics);
            DrawCrosshairs(graphics);
            DrawResizeLines(graphics);
            DrawTab(graphics);
            DrawTabText(graphics, ActiveWidth, ActiveHeight);
            _borderPen.Dispose();
            _linesPen.Dispose();
            _fillBrush.Dispose();
            _headingBrush.Dispose();
            _textBrush.Dispose();
        }

        private void InitBrushes()
        {
            _borderPen = new Pen(_borderColor, LineHeight);
            _linesPen = new Pen(_linesColor, LineHeight);
            // An alpha of 70 out of 255 lets the screen below show through the box.
            _fillBrush = new SolidBrush(Color.FromArgb(FillOpacity, _fillColor));
            _headingBrush = new SolidBrush(_headingColor);
            _textBrush = new SolidBrush(_textColor);
        }

        #endregion

        #region Colors

        private Color _borderColor = Color.FromArgb(255, 255, 255);
        private Color _fillColor = Color.FromArgb(120, 120, 120);
        private Color _linesColor = Color.FromArgb(130, 130, 130);
        private Color _headingColor = Color.FromArgb(165, 000, 000);
        private Color _textColor = Color.FromArgb(255, 255, 255);

        #endregion

        #region Constants

        private const int FillOpacity = 70;

        private const int TextMargin = 15;

        private const float LineHeight = 1.0f;
        private const int CrosshairSize = 10;
        private const int TabWidth = 60;
        /// <summary>
        /// Width of the strip, measured inward from the client edges, that InResizeRegion and
        /// GetResizeRegion treat as grab handles.
        /// </summary>
        private const int ResizeMargin = 15;

        #endregion

        #region Properties

        /// <summary>
        /// The capture size excludes the 15-pixel tab band: a form 330 wide has an ActiveWidth of
        /// 315, and setting 315 makes the form 330 wide.
        /// </summary>
        public int ActiveWidth
        {
            get { return Width - 15; }
            set { Width = value + 15; }
        }

        public int ActiveHeight
        {
            get { return Height - 15; }
            set { Height = value + 15; }
        }

        /// <summary>
        /// Screen coordinates of the capture area's top-left corner, just inside the tab band,
        /// which DoSnapshot uses as the region origin.
        /// </summary>
        public int PositionX
        {
            get { return Left + 15; }
        }

        public int PositionY
        {
            get { return Top + 15; }
        }

        #region Tab

        private readonly Point[] tabPoints = new[]
                                                 {
                                                     new Point(0, 0),
                                                     new Point(TabWidth, 0),
                                                     new Point(TabWidth + 15, 15),
                                                     new Point(15, 15),
                                                     new Point(15, TabWidth + 15),
                                                     new Point(0, TabWidth),
                                                 };

        private readonly Font feedbackFont = new Font("Verdana", 8);

        #endregion

        #endregion

        /// <summary>
        /// Which edge a press grabbed; the top and left edges have no value, so they never resize.
        /// </summary>
        private enum ResizeRegion
        {
            None = 0,
            E = 1,
            SE = 2,
            S = 3
        }

        #region Form Layout

        private Pen _borderPen;
        private Pen _linesPen;
        private Brush _fillBrush;
        private Brush _headingBrush;
        private Brush _textBrush;

        #endregion

        #region Class Members

        /// <summary>
        /// Client point of the last press, subtracted from the mouse position while dragging so the
        /// grabbed point stays under the cursor.
        /// </summary>
        private Point _offset = new Point(0, 0);
        /// <summary>
        /// Client rectangle and screen cursor at the last press; HandleResize adds the cursor's
        /// travel to this saved size rather than to the current one, so the size follows the cursor
        /// without accumulating.
        /// </summary>
        private Rectangle mouseDownClientRect = new Rectangle(0, 0, 0, 0);
        private Point mouseDownScreenPoint = new Point(0, 0);
        /// <summary>
        /// None except between a press inside the edge strip and the next release; any other value
        /// makes mouse moves resize instead of drag.
        /// </summary>
        private ResizeRegion _resizeRegion;

        #endregion

        #region Overrides

        /// <summary>
        /// The frame is painted before the base layer paint runs.
        /// </summary>
        protected override void OnPaintLayer(PaintLayerArgs e)
        {
            PaintUI(e.Graphics);
            base.OnPaintLayer(e);
        }

        #endregion

        #region Resize Form Methods

        private void HandleResize()
        {
            // Cursor travel since the press in screen pixels: pressing at (800, 600) and moving to
            // (840, 590) gives (40, -10), so an E grab on a 300-wide client sets Width to 340.
            var point = new Point(MousePosition.X - mouseDownScreenPoint.X, MousePosition.Y - mouseDownScreenPoint.Y);
            // Both size changes are made while FreezePainting is set.
            FreezePainting = true;
            switch (_resizeRegion)
            {
                case ResizeRegion.E:
                    Width = mouseDownClientRect.Width + point.X;
                    break;
                case ResizeRegion.S:
                    Height = mouseDownClientRect.Height + point.Y;
                    break;
                case ResizeRegion.SE:
                    Width = mouseDownClientRect.Width + point.X;
                    Height = mouseDownClientRect.Height + point.Y;
                    break;
            }
            // Each dimension is held at 75 or more, the same floor ResizeFormByKeys keeps when
            // shrinking.
            if (Width < 75)
                Width = 75;
            if (Height < 75)
                Height = 75;
            FreezePainting = false;
        }

        private bool InResizeRegion()
        {
            // True for any point in the 15-pixel strip inside all four edges, including the top
            // and left, where GetResizeRegion then returns None.
            Point p = PointToClient(MousePosition);
            Rectangle smallBox = ClientRectangle;
            smallBox.Inflate(-ResizeMargin, -ResizeMargin);

            return
                ClientRectangle.Contains(p) &&
                !smallBox.Contains(p);
        }

        private ResizeRegion GetResizeRegion()
        {
            Point p = PointToClient(MousePosition);

            // Right strip excluding both corners: on a 330 by 280 client, (320, 100) is E because
            // 15 < 100 < 265 and 320 > 315.
            if (p.Y > ResizeMargin)
                if (p.Y < ClientRectangle.Height - ResizeMargin)
                    if (p.X > ClientRectangle.Width - ResizeMargin)
                        return ResizeRegion.E;

            // Bottom strip excluding the corners, tested the same way along x.
            if (p.X > ResizeMargin)
                if (p.X < ClientRectangle.Width - ResizeMargin)
                    if (p.Y > ClientRectangle.Height - ResizeMargin)
                        return ResizeRegion.S;

            // The bottom-right square uses >=, so a point exactly at x = Width - 15 and y = Height
            // - 15 counts as SE.
            if (
                p.X >= ClientRectangle.Width - ResizeMargin &&
                p.Y >= ClientRectangle.Height - ResizeMargin)
                return ResizeRegion.SE;

            return ResizeRegion.None;
        }

        private void SetResizeCursor(ResizeRegion region)
        {
            switch (region)
            {
                case ResizeRegion.E:
                    Cursor = Cursors.SizeWE;
                    break;
                case ResizeRegion.S:
                    Cursor = Cursors.SizeNS;
                    break;
                case ResizeRegion.SE:
                    Cursor = Cursors.SizeNWSE;
                    break;
                default:
                    Cursor = Cursors.Default;
                    break;
            }
        }

        #endregion

        private Point HandleDragForm()
        {
            // Grabbing at client (40, 20) with the cursor at screen (500, 300) gives a location of
            // (460, 280).
            return new Point(MousePosition.X - _offset.X, MousePosition.Y - _offset.Y);
        }

        /// <summary>
        /// Each arrow press moves the form one pixel.
        /// </summary>
        private void MoveFormByKeys(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    Top -= 1;
                    break;
                case Keys.Down:
                    Top += 1;
                    break;
                case Keys.Left:
                    Left -= 1;
                    break;
                case Keys.Right:
                    Left += 1;
                    break;
            }
        }

        /// <summary>
        /// Up and Left shrink, Down and Right grow, one pixel per press; shrinking stops at 75.
        /// </summary>
        private void ResizeFormByKeys(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (Height > 75)
                        Height -= 1;
                    break;
                case Keys.Down:
                    Height += 1;
                    break;
                case Keys.Left:
                    if (Width > 75)
                        Width -= 1;
                    break;
                case Keys.Right:
                    Width += 1;
                    break;
            }
        }

        /// <summary>
        /// Uses the area inside the tab band, clipped to the virtual screen, whose left and top
        /// are below zero when a monitor lies left of or above the primary one.
        /// </summary>
        private void DoSnapshot()
        {
            Rectangle screen = SystemInformation.VirtualScreen;
            var captureRegion = new Rectangle();

            captureRegion.X = PositionX;
            captureRegion.Y = PositionY;
            captureRegion.Width = ActiveWidth;
            captureRegion.Height = ActiveHeight;

            // A clamped left or top edge keeps the right and bottom edges where they were.
            if (captureRegion.X < screen.Left)
            {
                // With the virtual screen starting at -1920, a region at X = -1950 that is 300
                // wide becomes X = -1920 and 270 wide.
                captureRegion.Width -= screen.Left - captureRegion.X;
                captureRegion.X = screen.Left;
            }
            if (captureRegion.Y < screen.Top)
            {
                captureRegion.Height -= screen.Top - captureRegion.Y;
                captureRegion.Y = screen.Top;
            }
            // The right and bottom edges are cut at the screen edge: X = 1800 with width 300
            // against a right edge of 1920 leaves a width of 120.
            if (captureRegion.X + captureRegion.Width > screen.Right)
                captureRegion.Width = screen.Right - captureRegion.X;
            if (captureRegion.Y + captureRegion.Height > screen.Bottom)
                captureRegion.Height = screen.Bottom - captureRegion.Y;

            OnSnapshot(new SnapshotEventArgs(captureRegion));
        }

        #region Handle Methods

        private void HandleMouseDown(MouseEventArgs e)
        {
            // Recorded for every button; an edge is chosen only when the press lands in the strip,
            // otherwise _resizeRegion keeps the None left by the last release.
            _offset = new Point(e.X, e.Y);
            mouseDownClientRect = ClientRectangle;
            mouseDownScreenPoint = MousePosition;

            if (InResizeRegion())
            {
                _resizeRegion = GetResizeRegion();
            }
        }

        private void HandleMouseUp(MouseEventArgs e)
        {
            // Ends any resize, so later moves drag or update the hover cursor again.
            _resizeRegion = ResizeRegion.None;
            Cursor = Cursors.Default;
        }

        private void HandleMouseMove(MouseEventArgs e)
        {
            // A held left button counts as dragging, and hover cursors are suppressed while it is
            // down.
            bool resizing = (_resizeRegion != ResizeRegion.None);
            bool dragging = (e.Button == MouseButtons.Left);
            bool inResizeRegion = InResizeRegion() && !(e.Button == MouseButtons.Left);

            // Resizing takes priority: the form is not moved while an edge is held.
            if (resizing)
            {
                HandleResize();
                return;
            }

            if (dragging)
                Location = HandleDragForm();

            // The cursor shows the edge under the pointer; outside the strip, or while dragging,
            // it reverts to the default.
            if (inResizeRegion)
            {
                SetResizeCursor(GetResizeRegion());
                return;
            }

            Cursor = Cursors.Default;
        }

        private void HandleKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    DoSnapshot();
                    break;
                case Keys.Escape:
                    OnFormCancel();
                    break;
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    // Shift turns the arrow keys from moving the form into resizing it.
                    if ((e.Modifiers & Keys.Shift) != 0)
                        ResizeFormByKeys(e);
                    else
                        MoveFormByKeys(e);
                    break;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only when a handler is attached; derived classes can override it to intercept the
        /// region.
        /// </summary>
        protected virtual void OnSnapshot(SnapshotEventArgs e)
        {
            //Call the event
            if (SnapshotEvent != null)
                SnapshotEvent(this, e);
        }

        protected virtual void OnFormCancel()
        {
            if (CancelSnapshotEvent != null)
                CancelSnapshotEvent(this);
        }

        #endregion

        #region Windows Messages

        protected override void OnMouseDown(MouseEventArgs e)
        {
            HandleMouseDown(e);

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            HandleMouseUp(e);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// A double click captures the region just as Enter does.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            DoSnapshot();
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            HandleMouseMove(e);
            base.OnMouseMove(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            HandleKeyDown(e);
            base.OnKeyDown(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        #endregion
    }
}
