/*
 * Draws braces as segments. It builds Brace glyphs from the segment's start and end and from the
 * hint panel's type, spec and shape, then checks placement against the DocumentManager. AddPoint
 * blocks points until both a spec and a shape are chosen. The hint and info panels are static, so
 * every instance shares one selection, and their getters rebuild a panel once it has been
 * disposed. For Aiwan specs it enforces a width range, and it shows a one-time alert when the
 * foundation grade is 2.
 */
using System;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class BraceTool : Cad.SegmentGlyphTool
    {
        private static HintBracePanel _hintPanel = new HintBracePanel();
        private static BraceInfoPanel _infoPanel = new BraceInfoPanel();
        private static AiwanAlertForm _aiwanAlertForm = new AiwanAlertForm();
        /// <summary>
        /// ShowAlert sets this to false after the first alert, so the alert does not appear again
        /// while it stays false.
        /// </summary>
        public static bool NeedAiwanAlert = true;

        #region Cad.CadTool のメンバ

        public override Cad.Glyph[] MakeGlyph()
        {
            // Both endpoints are wrapped with a second argument of 1, the same as in Dummy, so the
            // placed brace matches the preview.
            var a = new[] { new Data.Brace(new Geometry.PointF2D(base._start, 1), new Geometry.PointF2D(base._end, 1),
                _hintPanel.Type, _hintPanel.BraceSpec, _hintPanel.BraceShape) };
            a[0].Name = "筋かい";
            a[0].DeteriorationGrade = DocumentManager.DefaultDeteriorationGrade;
            return a;
        }

        public static int AiwanFoundationGrade
        {
            get
            {
                return _aiwanAlertForm.FoundationGrade;
            }
        }

        /// <summary>
        /// A new brace is built on each read from the current segment and panel selection, so the
        /// preview follows changes without touching placed glyphs.
        /// </summary>
        public override Cad.Glyph Dummy
        {
            get
            {
                return new Data.Brace(new Geometry.PointF2D(base._start, 1), new Geometry.PointF2D(base._end, 1),
                    _hintPanel.Type, _hintPanel.BraceSpec, _hintPanel.BraceShape);
            }
        }

        public override Control HintPanel
        {
            get
            {
                if (_hintPanel == null || _hintPanel.IsDisposed)
                    _hintPanel = new HintBracePanel();
                return _hintPanel;
            }
        }

        public static BraceInfoPanel InfoPanel
        {
            get
            {
                if (_infoPanel == null || _infoPanel.IsDisposed)
                    _infoPanel = new BraceInfoPanel();
                return _infoPanel;
            }
        }

        public static void SetSpecList()
        {
            _hintPanel.SetComboBox();
            _infoPanel.SetComboBox();
        }

        public override bool IsPlaceable(Geometry.Point2D p, Cad.CadDocument document)
        {

            return (document as DocumentManager).IsBracePlaceable(p);
        }

        public override bool IsPlaceable(Cad.Glyph g, Cad.CadDocument document)
        {
            var dm = document as DocumentManager;
            var b = g as Data.Brace;

            //アイワン特殊制限
            if (b.IsAiwan)
            {
                // Aiwan braces must be between 700 and 2730 wide, and the minimum rises to 910 for
                // the two listed Spec.Info values. For example, a width of 800 passes for other
                // Aiwan specs but fails for those two.
                double maxW = 2730;
                double minW = 700;
                if (b.Spec.Info == "アイワン_ずれ大" || b.Spec.Info == "アイワン_ずれ極")
                    minW = 910;

                var w = b.Width;
                if (w < minW)
                {
                    return false;
                }
                else if (w > maxW)
                {
                    return false;
                }

            }



            // The brace is placeable only if both the general segment check and the brace-specific
            // check pass.
            return dm.IsSegmentDataPlaceable(b) && dm.IsBracePlaceable(b);;
        }

        public void SetDocumentManager(DocumentManager dm)
        {
            _infoPanel.DocumentManager = dm;
        }
        #endregion

        public override void ShowAlert()
        {
            // The alert shows only when all three conditions hold. The dialog is modal, and the
            // flag is cleared after it closes.
            if (DocumentManager.FoundationGrade == 2 && NeedAiwanAlert && _hintPanel.BraceSpec.IsAiwan)
            {
                _aiwanAlertForm.ShowDialog();
                NeedAiwanAlert = false;
            }
        }

        public override Cad.CadDocument CadDocument
        {
            set
            {
                _cadDocument = value;
                // If the document is not a DocumentManager, the cast yields null and the panel
                // receives null.
                _hintPanel.DocumentManager = _cadDocument as DocumentManager;
            }
        }

        public override AddPointStatus AddPoint(Geometry.Point2D p, Cad.CadDocument document)
        {
            // The point is refused with a modal alert until both the spec and the shape are set,
            // so a segment cannot be started without them.
            if (_hintPanel.BraceSpec == null ||
                _hintPanel.BraceShape == Data.Brace.BraceShapes.Null)
            {
                var af = new AlertForm("仕様の未選択", "筋かいの種類・筋かいの形状を選択してください。");
                af.ShowDialog();
                return AddPointStatus.Error;
            }

            return base.AddPoint(p, document);
        }

        public static void Initialize()
        {
            _hintPanel.Initialize();
        }
    }
}
