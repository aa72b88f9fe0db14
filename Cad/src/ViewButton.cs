/*
 * Offers a two-image button whose current image index, _currentNumber in the ImageButton base, is
 * read and written as a GlyphViewMode for switching between visible and half-visible display.
 */
using System.Drawing;

namespace Cad
{
	/// <remarks> 
	/// 지상, 광로 보이기 전환을 위한 버턴. 
	/// </remarks> 
	public class ViewButton : Cad.ImageButton
	{
		public ViewButton() : base(2)
		{
		}
		public GlyphViewMode ViewMode
		{
			get
			{
                // Index -1 reads as InVisible, 0 as Visible, and 1 or any other value as
                // HalfVisible.
                switch( _currentNumber ){
                    case -1:
                        return GlyphViewMode.InVisible;
                    case 0:
                        return GlyphViewMode.Visible;
                    case 1:
                        return GlyphViewMode.HalfVisible;
                   default:
                        return GlyphViewMode.HalfVisible;
                    }
			}
			set
			{
                // Modes other than these three, such as HighLight or Wireframe, fall back to index
                // 0 (Visible), and every assignment refreshes the button.
                switch(value){
                case GlyphViewMode.Visible:
				    _currentNumber = 0; 
                    break;
                case GlyphViewMode.HalfVisible:
					_currentNumber = 1; 
                    break;
                case GlyphViewMode.InVisible:
					_currentNumber = -1;
                    break;
                default:
					_currentNumber = 0; 
                    break;
                }
			  this.Refresh();
			}
		}
		public Image VisibleImage
		{
			get { return getImage(0); }
			set { setImage(0, value); }
		}

		public Image HalfVisibleImage
		{
			get { return getImage(1); }
			set { setImage(1, value); }
		}

	}
}
