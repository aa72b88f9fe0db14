/*
 * Segment tool that creates a window or door glyph from the drawn segment. It copies the type and
 * hinge side from the shared static hint panel and uses the document's default deterioration
 * grade. AddPoint blocks input with a modal alert until a type is selected, and for doors a hinge
 * side too. Placement checks go through DocumentManager: a point must pass the window check, and a
 * finished glyph must pass both the segment check and the window check.
 */
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using Cad;
using Geometry;

namespace RaltaTra.pre.LorbeVex.UI
{
	public class WindowTool : SegmentGlyphTool
	{
		public override Glyph[] MakeGlyph()
		{
			Glyph[] w = { new Window(new PointF2D(_start, 1.0), new PointF2D(_end, 1.0), _hintPanel.WindowType) };
            ((Window)w[0]).DoorHingeSide = _hintPanel.DoorHingeSide;
            w[0].Name = "窓・ドア";
            ((Window)w[0]).DeteriorationGrade = DocumentManager.DefaultDeteriorationGrade;
            return w;
		}

		public override bool IsPlaceable(Geometry.Point2D p, Cad.CadDocument document)
		{
            return (document as DocumentManager).IsWindowPlaceable(p);
		}

		public override bool IsPlaceable(Cad.Glyph g, Cad.CadDocument document)
		{
            DocumentManager dm = document as DocumentManager;
            // The && short-circuits, so the window check runs only when the segment check passes.
            return dm.IsSegmentDataPlaceable(g as Window) && dm.IsWindowPlaceable(g as Window);
		}

		public override Glyph Dummy
		{
			get
			{
                // The preview glyph gets only the type; hinge side, name and grade are left unset.
                return new Window(new PointF2D(_start, 1.0), new PointF2D(_end, 1.0), _hintPanel.WindowType);
			}
		}

		private static HintWindowPanel _hintPanel = new HintWindowPanel();
		public override System.Windows.Forms.Control HintPanel
		{
			get
			{
				if (_hintPanel == null || _hintPanel.IsDisposed)
				{
					_hintPanel = new HintWindowPanel();
				}
				return _hintPanel;
			}
		}

		private static WindowInfoPanel _infoPanel = new WindowInfoPanel();
		public static WindowInfoPanel InfoPanel
		{
			get
			{
				if (_infoPanel == null || _infoPanel.IsDisposed)
				{
					_infoPanel = new WindowInfoPanel();
				}
				return _infoPanel; 
			}
		}

        public override void ShowAlert()
        {
        }

        public static void SetSpecList()
        {
            // Refills the wall combo box of the shared info panel, which every WindowTool uses.
            _infoPanel.InitializeWallComboBox();
        }

        public override AddPointStatus AddPoint(Geometry.Point2D p, CadDocument document)
        {
            if (_hintPanel.WindowType == WindowType.Null)
            {
                AlertForm form = new AlertForm("仕様の未選択", "窓・ドアの種類を選択してください。",false,false);
                form.ShowDialog();
                return AddPointStatus.Invalid;
            }
            // Only doors need a hinge side; other window types pass once a type is chosen.
            if (_hintPanel.WindowType == WindowType.Door && _hintPanel.DoorHingeSide == DoorHingeSides.Null)
            {
                AlertForm form = new AlertForm("仕様の未選択", "ドアの開き勝手を選択してください。",false,false);
                form.ShowDialog();
                return AddPointStatus.Invalid;
            }
            return base.AddPoint(p, document);
        }

        public static void Initialize()
        {
            // Resets the shared hint panel, which affects every WindowTool.
            _hintPanel.Initialize();
        }
	}
}
