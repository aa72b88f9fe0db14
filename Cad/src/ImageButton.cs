using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cad
{
	/// <summary>
	/// Button that shows one of several images. _currentNumber picks the image; -1 shows none.
	/// Each click steps to the next image, and after the last one to -1 and then back to 0.
	/// </summary>
	public class ImageButton : Control
	{
		private Image[] _images;
		protected int _currentNumber;

		public ImageButton(int imageCount)
		{
			_images = new Image[imageCount];
			_currentNumber = 0;
		}

		protected Image getImage(int i)
		{
			return _images[i];
		}

		protected void setImage(int i, Image image)
		{
			_images[i] = image;
			this.Refresh();
		}

		protected override void OnClick(EventArgs e)
		{
			_currentNumber = (_currentNumber + 1 < _images.Length) ? _currentNumber + 1 : -1;
			this.Refresh();
			base.OnClick(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_currentNumber >= 0 && _images[_currentNumber] != null)
				e.Graphics.DrawImage(_images[_currentNumber], ClientRectangle);
		}
	}
}
