/*
 * Draws wall-board elements as segments, building ExternalWall glyphs from the segment endpoints
 * and the hint panel's type and board spec. The placement rules depend on the selected board spec.
 * Log walls get a length range and a log-wall check, mud walls get a mud-wall check, and other
 * boards get a board-wall check, each combined with the general segment check. The panels are
 * static and shared by every instance, and AddPoint refuses points until a board spec is chosen.
 */
using System;
using System.Windows.Forms;

using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    class ExternalWallTool : Cad.SegmentGlyphTool
    {
        private static HintExternalWallPanel _hintPanel = new HintExternalWallPanel();
        private static ExtWallInfoPanel _infoPanel = new ExtWallInfoPanel();

        #region Cad.CadTool のメンバ

        public override Cad.Glyph[] MakeGlyph()
        {
            var a = new[] { new ExternalWall(new Geometry.PointF2D(base._start, 1), new Geometry.PointF2D(base._end, 1), _hintPanel.Type, _hintPanel.BoardSpec) };
            var aw = a[0];
            // A log wall starts with the largest dowel count that the wall itself reports it
            // allows.
            if (aw.IsLogWall)
                aw.DowellCount = aw.MaxDowellCount();
            a[0].Name = "面材要素";
            a[0].DeteriorationGrade = DocumentManager.DefaultDeteriorationGrade;
            return a;
        }

        public override Control HintPanel
        {
            get
            {
                if (_hintPanel == null || _hintPanel.IsDisposed)
                    _hintPanel = new HintExternalWallPanel();
                return _hintPanel;
            }
        }

        public static ExtWallInfoPanel InfoPanel
        {
            get
            {
                if (_infoPanel == null || _infoPanel.IsDisposed)
                    _infoPanel = new ExtWallInfoPanel();
                return _infoPanel;
            }
        }

        public override Cad.Glyph Dummy
        {
            get
            {
                return new ExternalWall(
                    new Geometry.PointF2D(_start, 1), new Geometry.PointF2D(_end, 1),
                    _hintPanel.Type, _hintPanel.BoardSpec);
            }
        }

        public static void SetSpecList()
        {
            _hintPanel.SetComboBox();
            _infoPanel.SetComboBox();
        }

        /// <summary>
        /// This point check has no log-wall branch, so a log wall falls through to the board-wall
        /// point test.
        /// </summary>
        public override bool IsPlaceable(Geometry.Point2D p, Cad.CadDocument document)
        {
            if (_hintPanel.BoardSpec.IsMudWall)
                return (document as DocumentManager).IsMudWallPlaceable(p);
            return (document as DocumentManager).IsBoardWallPlaceable(p);
        }

        public override bool IsPlaceable(Cad.Glyph g, Cad.CadDocument document)
        {
            // The branch follows the hint panel's current spec, not the glyph. Log walls must be
            // between 700 and 3640 long; for example, 3640 passes and 3641 fails.
            if (_hintPanel.BoardSpec.IsLogWall)
            {
                var w = g as ExternalWall;
                var len = w.Width;
                if (len < 700)
                    return false;
                if (len > 3640)
                    return false;
                var dm = document as DocumentManager;
                return dm.IsSegmentDataPlaceable(w) && dm.IsLogWallPlaceable(w);
            }
            if (_hintPanel.BoardSpec.IsMudWall)
            {
                var dm = document as DocumentManager;
                var w = g as ExternalWall;
                return dm.IsSegmentDataPlaceable(w) && dm.IsMudWallPlaceable(w);
            }
            else
            {
                var dm = document as DocumentManager;
                var w = g as ExternalWall;
                return dm.IsSegmentDataPlaceable(w) && dm.IsBoardWallPlaceable(w);
            }

        }
        #endregion

        /// <summary>
        /// Wall boards have no alert to show.
        /// </summary>
        public override void ShowAlert()
        {
        }

        public override Cad.CadTool.AddPointStatus AddPoint(Geometry.Point2D p, Cad.CadDocument document)
        {
            if (_hintPanel.BoardSpec == null)
            {
                var af = new AlertForm("仕様の未選択", "面材の種類を選択してください。");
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
