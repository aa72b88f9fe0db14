/*
 * Places street (grid) lines in the CAD view. Horizontal and vertical streets take one click;
 * diagonal streets take two. The slope type on the shared static hint panel decides which, so
 * every StreetTool instance and clone reads the same panel. AddPoint sends each click to a
 * diagonal or orthogonal handler. The handler records _start/_end, then asks the DocumentManager
 * whether the in-progress glyph from Dummy can go on the shown story, and calls CallFinish on
 * success. MakeGlyph then builds a single named StreetData from StartPoint and EndPoint, and the
 * Street class holds a sign, a position and a list of extra positions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Geometry;

using Cad;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 通り芯のツール
    /// </summary>
    public class StreetTool : Cad.SegmentGlyphTool
    {
        /// <summary>
        /// ヒントパネル
        /// </summary>
        private static HintStreetPanel _hintPanel = new HintStreetPanel();

        /// <summary>
        /// 情報パネル
        /// </summary>
        private static StreetInfoPanel _infoPanel = new StreetInfoPanel();


        #region CADマウスツール用メソッド

        /// <summary>
        /// ラバーバンドの描画
        /// </summary>
        /// <param name="g"></param>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public override void DrawRubberBand(
            Graphics g,
            Point p1,
            Point p2)
        {
        }

        /// <summary>
        /// 作成中の効果図形の描画
        /// </summary>
        /// <param name="g"></param>
        /// <param name="scale"></param>
        /// <param name="ox"></param>
        /// <param name="oy"></param>
        public override void DrawProcess(Graphics g, float scale, int ox, int oy)
        {
        }

        /// <summary>
        /// プレビュー時の図形の描画
        /// </summary>
        /// <param name="g"></param>
        /// <param name="scale"></param>
        /// <param name="ox"></param>
        /// <param name="oy"></param>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <param name="cp"></param>
        public override void DrawPreview(
           Graphics g, 
           double scale, 
           int ox, int oy, 
           int cx, int cy,
           Point2D cp)
        {
            // A diagonal preview needs a fixed first point, so nothing is drawn before the first
            // click; horizontal and vertical previews are drawn from the cursor point alone.
            if (_hintPanel.SlopeType == SlopeTypes.Diagonal)
            {
                if (_hasPrev == true)
                {
                    // Skips drawing when the cursor sits exactly on the start point, which would
                    // give a zero-length diagonal.
                    if (StartPoint.Equals(cp))
                        return;

                    List<Point2D> PointList = new List<Point2D>();
                    PointList.Add(StartPoint);
                    PointList.Add(cp);
                    StreetData s = new StreetData(_hintPanel.SlopeType, PointList);
                    s.Draw(g, scale, ox, oy);
                }
            }
            else
            {
                // Orthogonal preview uses a one-point list with the current slope type, matching
                // the single-click placement in AddPointOrthogonal.
                List<Point2D> PointList = new List<Point2D>();
                PointList.Add(cp);
                StreetData s = new StreetData(_hintPanel.SlopeType, PointList);
                s.Draw(g, scale, ox, oy);
            }

        }

        /// <summary>
        /// 図形の描画
        /// </summary>
        /// <param name="p"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        public override AddPointStatus AddPoint(Point2D p, CadDocument document)
        {
            // The branch is chosen on every click from the shared panel, so changing the slope
            // type between the first and second diagonal click sends the second click to the
            // orthogonal handler.
            if (_hintPanel.SlopeType == SlopeTypes.Diagonal)
                return AddPointDiagonal(p, document);
            else
                return AddPointOrthogonal(p, document);
        }


        /// <summary>
        /// 図形の描画
        /// </summary>
        /// <param name="p"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        private AddPointStatus AddPointDiagonal(Point2D p, CadDocument document)
        {
            // ShowAlert runs only on the first click of a diagonal street; its body is empty here.
            if (_hasPrev == false)
                ShowAlert();

            // On the second click, a point sharing X or Y with the start returns Through and
            // _hasPrev stays true, e.g. start (0,0) then click (0,5) keeps waiting for another end
            // point.
            if (_hasPrev == true)
            {
                // 縦または横に並ぶ場合はスルー
                if ((_start.X == p.X) || (_start.Y == p.Y))
                    return AddPointStatus.Through;

                // The end point is stored before the placement check, so a rejected point stays in
                // _end until the next valid second click overwrites it.
                _end = p;
                if (IsPlaceable(Dummy, document))
                {
                    // Clearing _hasPrev before CallFinish makes the following click start a new
                    // street.
                    _hasPrev = false;
                    CallFinish(this);
                    return AddPointStatus.Added;
                }
                else
                {
                    return AddPointStatus.Through;
                }
            }
            else
            {
                // The first click only records the start and reports PlaceFirstPoint; no placement
                // check is made yet.
                _hasPrev = true;
                _start = p;
                return AddPointStatus.PlaceFirstPoint;
            }
        }
        /// <summary>
        /// 図形の描画
        /// </summary>
        /// <param name="p"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        private AddPointStatus AddPointOrthogonal(Point2D p, CadDocument document)
        {
            // One click is a complete orthogonal street: store it, check placement, and finish at
            // once.
            _start = p;
            if (IsPlaceable(Dummy, document))
            {
                CallFinish(this);
                return AddPointStatus.Added;
            }
            else
                return AddPointStatus.Through;
        }

        /// <summary>
        /// 図形の作成
        /// </summary>
        /// <returns></returns>
        public override Glyph[] MakeGlyph()
        {
            // Exactly one glyph is returned per finished street.
            StreetData[] returnData = new StreetData[1];

            List<Point2D> PointList = new List<Point2D>();
            PointList.Add(StartPoint);
            // Casting to object forces a reference null test. With no end point, the start is
            // repeated so the list always holds two points.
            if ((object)EndPoint == null)
                PointList.Add(StartPoint);
            else
                PointList.Add(EndPoint);

            returnData[0] = new StreetData(_hintPanel.SlopeType, PointList);

            // The name gives the coordinate in module units to one decimal: y = 3600 with Module =
            // 900 gives "Y4.0". Vertical streets use x with "X", and any other slope is named "W".
            if (_hintPanel.SlopeType == SlopeTypes.Horizontal)
                returnData[0].Name = "Y" + (StartPoint.y / Document.Instance.Module).ToString("0.0");
            else if (_hintPanel.SlopeType == SlopeTypes.Vertical)
                returnData[0].Name = "X" + (StartPoint.x / Document.Instance.Module).ToString("0.0");
            else
                returnData[0].Name = "W";

            return returnData;
        }
        /// <summary>
        /// ツールのコピー
        /// </summary>
        /// <returns></returns>
        public override CadTool Clone()
        {
            // Shallow copy: per-tool fields such as _start and _hasPrev are copied, while both
            // panels stay shared because they are static.
            return (StreetTool)MemberwiseClone();
        }
        /// <summary>
        /// 指定点上面に作図可能か確認する
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public override bool IsPlaceable(Point2D p, CadDocument document)
        {
            // The point overload accepts every point; the actual rule lives in the glyph overload
            // below.
            return true;
        }
        /// <summary>
        /// 指定の図形上面に作図可能か確認する
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public override bool IsPlaceable(Glyph g, CadDocument document)
        {
            // Requires the glyph to be a StreetData and the document to be a DocumentManager. The
            // check is run against the currently shown story.
            var dg = g as StreetData;

            return (document as DocumentManager).IsStreetPlaceable(dg, DocumentManager.ShownStory);
        }

        /// <summary>
        /// ツールアラートの表示
        /// </summary>
        public override void ShowAlert()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// ツールのインタフェースパネル
        /// </summary>
        public override System.Windows.Forms.Control HintPanel
        {
            get
            {
                // Recreates the panel if it was disposed, so hosts always receive a usable
                // control.
                if (_hintPanel == null || _hintPanel.IsDisposed)
                    _hintPanel = new HintStreetPanel();
                return _hintPanel;
            }
        }

        /// <summary>
        /// 作業中の図形
        /// </summary>
        public override Glyph Dummy
        {
            get
            {
                // Follows the same two-point rule as MakeGlyph, so the placement check sees the
                // shape that will actually be created.
                List<Point2D> g = new List<Point2D>();
                g.Add(StartPoint);
                g.Add((object)EndPoint == null ? StartPoint : EndPoint);
                return (Glyph)(new StreetData(_hintPanel.SlopeType, g));
            }
            set
            {
                // Dummy is computed from the current points only; assigning it throws.
                throw new NotSupportedException();
            }
        }
        public static StreetInfoPanel InfoPanel
            {
                get
                {
                    // Lazily recreated after disposal, like HintPanel.
                    if (_infoPanel == null || _infoPanel.IsDisposed)
                        _infoPanel = new StreetInfoPanel();
                    return _infoPanel;
                }
            }

        /// <summary>
        /// グリッドにスナップするか
        /// </summary>
        public override bool IsGridSnap
        {
            // Grid snapping is turned off for this tool.
            get { return false; }
        }

        /// <summary>
        /// 斜めの並列作図の許可 プロパティ
        /// </summary>
        public bool AllowDiagonalStreet
        {
            set
            {
                // Written straight to the static panel, so the setting affects every StreetTool
                // instance at once.
                _hintPanel.AllowDiagonalStreet = value;
            }
        }



        #endregion
    }

        /// <summary>
        /// Holds a sign and a main position, plus a separate list of positions that is filled
        /// through AddPosition/AddPositions. Count and the indexer cover only that list, never
        /// Position.
        /// </summary>
        public class Street
        {
            private List<float> _positions = new List<float>();
            public Street(string sign, float position)
            {
                this.Sign = sign;
                this.Position = position;
            }
            public string Sign { get; set; }
            public float Position { get; set; }
            public void AddPosition(float p)
            {
                _positions.Add(p);
            }
            public void AddPositions(List<float> p)
            {
                _positions.AddRange(p);
            }
            public int Count
            {
                get { return _positions.Count; }
            }
            /// <summary>
            /// Reading or writing an index outside 0..Count-1 throws ArgumentOutOfRangeException
            /// from the underlying List.
            /// </summary>
            public float this[int i]
            {
                get
                {
                    return _positions[i];
                }
                set
                {
                    _positions[i] = value;
                }
            }
        }
    }
