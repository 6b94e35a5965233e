/*
 * Pairs a bitmap with a Graphics drawing onto it, using one-bit grid-fitted text, and keeps its
 * size; Dispose frees both, so the bitmap passed in is owned here.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace DesktopTweet
{
	/// <summary>
	/// PaintLayerArgs.
	/// </summary>
	public class PaintLayerArgs : IDisposable
	{
		private readonly Graphics _graphics;
		private readonly Bitmap _bmp;
		private readonly Size _size;
		
		public Size Size { get { return _size; } }
		public Graphics Graphics { get { return _graphics; } }
		public Bitmap Bitmap { get { return _bmp; } }

		/// <summary>
		/// Leaves all fields null; Dispose's null checks cover this case.
		/// </summary>
		public PaintLayerArgs()
		{

		}

		internal PaintLayerArgs(Bitmap bmp)
		{
			_bmp = bmp;
			_graphics = Graphics.FromImage(_bmp);
			_graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
			_size = new Size(_bmp.Width, _bmp.Height);
		}
		
		#region IDisposable メンバ
		/// <summary>Dispose</summary>
		public void Dispose()
		{
			if (_graphics != null)
				_graphics.Dispose();
			if (_bmp != null)
				_bmp.Dispose();
		}

		#endregion
	}
	
}
