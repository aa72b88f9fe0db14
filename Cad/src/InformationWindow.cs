using System.Drawing;
using System.Windows.Forms;

namespace Cad
{
	/// <summary>
	/// Small floating window beside the pointer: the ⊿X/⊿Y offset while inputting, or the name of
	/// the snap point (on AttensionBackColor).
	/// </summary>
	public class InformationWindow : Form
	{
		public static Color AttensionBackColor = Color.Yellow;

		private Label _label;

		public InformationWindow()
		{
			_label = new Label();
			_label.Dock = DockStyle.Fill;
			_label.TextAlign = ContentAlignment.MiddleLeft;
			_label.Font = SystemFonts.DefaultFont;
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.BackColor = Color.LightYellow;
			this.Controls.Add(_label);
		}

		// The window must not take the focus away from the canvas.
		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		public string InfoText
		{
			set { _label.Text = value; }
		}

		public void SetLocation(int x, int y, int w, int h)
		{
			this.SetBounds(x, y, w, h);
		}
	}
}
