/*
 * Builds a seismic-diagnosis report as a series of pages in an output folder, with one entry
 * method per diagnosis method. Each entry method derives a folder from the base directory, the
 * method kind and whether the document is a current-state or reinforcement one, and clears the
 * collected contents. It then emits pages in a fixed order: annotation page, building overview,
 * per-floor wall figures read from the folder and then deleted, plan images picked by file-name
 * suffix, optional N-value frame figures, table groups, judgement pages, and the front page last.
 * Table groups are laid out by advancing a vertical cursor, Qmax, while filling WriteGroup lists,
 * and are then flushed by repeated GroupWrite calls. Millimetres convert to drawing units at 4 per
 * mm, and metafile bounds scale by DpiScaleFactor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
        #region Field

        /// <summary>
        /// Paper size in drawing units, set to 635 by 977 in the constructor.
        /// </summary>
        private Size papar;
        /// <summary>
        /// Drawable area of 631 by 973: the paper less 2 units on each side, matching the (2,2)
        /// origin offset.
        /// </summary>
        private Size DrawAria;

        /// <summary>
        /// Top-left offset of the drawable area inside the paper.
        /// </summary>
        private Point origin;
        /// <summary>
        /// Reset to 1 by each Work method after the annotation page has been emitted and before any
        /// content page.
        /// </summary>
        private int PageNo;
        /// <summary>
        /// Per-run output folder "{dir_}\{kind}_{what}", assigned by each Work method; the
        /// wall-figure step reads F_{floor}F.emf files from it and deletes them.
        /// </summary>
        private string outDir;

        /// <summary>メートル換算倍率</summary>
        private const double unit_mm = 4;


        private Metafile meta;
        private Graphics emfg;
        private const float BaseDpi = 96f;

        private WorkMain wm_;

        private string waterMark;

        /// <summary>
        /// Page contents gathered during one run; each Work method clears it first, so runs on the
        /// same instance do not mix.
        /// </summary>
        private List<Contents> contents;
        #endregion

        /// <summary>
        /// Floor count, 2 by default. It drives the per-floor loops and the image-suffix
        /// arithmetic, so it must match the building before a Work method is called.
        /// </summary>
        public int Story { get; set; }

        /// <summary>
        /// フォント/図形の拡大率
        /// </summary>
        public float DpiScaleFactor { get; set; }

        /// <summary>
        /// 拡大率に合わせて実際の論理座標(mm→EMF座標系)に変換する共通メソッド
        /// </summary>
        protected static float Mm(double valueInMillimeter)
        {
            // Example: Mm(7) = 7 × 4 = 28 drawing units, which is the default step of
            // AddVerticalSpacing.
            return (float)(valueInMillimeter * unit_mm);
        }

        /// <summary>
        /// 参照渡しの座標に対して、縦方向の間隔を加算する共通メソッド
        /// </summary>
        protected void AddVerticalSpacing(ref float current, double millimeters = 7)
        {
            // Used on the Qmax cursor of the group builders; with the default argument it adds 28
            // units.
            current += Mm(millimeters);
        }

        /// <summary>
        /// DPIスケール(手動調整値)をかけた後の「論理→物理」のピクセル値に変換
        /// </summary>
        private int ScaleByDpi(int logicalLength)
        {
            // A zero or negative factor falls back to 1, so the bounds keep the logical size
            // instead of collapsing or flipping.
            float factor = DpiScaleFactor > 0 ? DpiScaleFactor : 1.0f;
            // Math.Round rounds halves to even by default: 635 × 1.5 = 952.5 becomes 952, while
            // 977 × 1.5 = 1465.5 becomes 1466.
            int scaled = (int)Math.Round(logicalLength * factor);
            return scaled;
        }

        /// <summary>
        /// Metafile作成用に、論理サイズを拡大率(DpiScaleFactor)を適用して物理ピクセルの矩形を返す
        /// </summary>
        private Rectangle CreateMetafileBounds(int logicalWidth, int logicalHeight)
        {
            // The origin stays at (0,0); only width and height are scaled, and each is rounded on
            // its own.
            return new Rectangle(
                0,
                0,
                ScaleByDpi(logicalWidth),
                ScaleByDpi(logicalHeight));
        }


        /// <summary>
        /// The Work methods read wm_ members without a null check, so they need a WorkMain passed
        /// here; the scale defaults to 1 and the watermark to empty.
        /// </summary>
        public EmfMake(WorkMain wm0_ = null, float dpi_alp = 1.0f, string waterMark_ = "")
        {
            this.wm_ = wm0_;

            papar = new Size(635, 977);
            origin = new Point(2, 2);
            DrawAria = new Size(631, 973);


            // Default floor count; set Story afterwards for other buildings.
            this.Story = 2;

            this.DpiScaleFactor = dpi_alp;
            this.waterMark = waterMark_;

            this.contents = new List<Contents>();
        }

        #region 業務


        /// <summary>
        /// Precise-method report. doc_.Item2 chooses current state (0) or reinforcement (any other
        /// value), and doc_.Item1 is not read here. The plan-image block base (index1) is 4.
        /// </summary>
        public void Work_Precise(string dir_, Tuple<int, int> doc_)
        {
            string kind = "精密診断法1_精算法";
            string main = "「精密診断法1 方法1」による耐震診断";
            string sub = "精算法"; //標準法・詳細法 建築基準法施行令に準じて求める方法
            double index1 = 4;  //0-3,0-7検討用図面位置番号
            string what = doc_.Item2 == 0 ? "現況診断" : "補強設計";
            // Example: dir_ "out" with Item2 = 1 gives "out\精密診断法1_精算法_補強設計", which is created if
            // absent.
            outDir = $@"{dir_}\{kind}_{what}";
            if (!System.IO.Directory.Exists(outDir))
            {
                System.IO.Directory.CreateDirectory(outDir);
            }

            // Cleared before the annotation page so entries from an earlier run are dropped.
            this.contents.Clear();
            //表紙
            this.AnnotationPage(kind);
            PageNo = 1;

            //計算書2.平断面図
            SetFiguarWall_Pillar(true);


            this.BuildingOverview_Precise(false);
            {
                //計算書0-1-2.伏図
                WallFigRegend();
                bool run = true;//初回判定
                foreach (int fl in Enumerable.Range(1, Story))
                {
                    // In a mixed structure floor 1 gets no wall-figure page, and its file, if
                    // present, is neither used nor deleted.
                    if (wm_.IsMixedStructure && fl == 1) continue;

                    string emf_path = $"{this.outDir}\\F_{fl}F.emf";
                    if (File.Exists(emf_path))
                    {
                        // run is true only for the first floor whose file exists, so the
                        // first-page flag follows the first page actually produced, not floor 1.
                        WallFigPage(run, fl, emf_path, false);
                        run = false;
                        // The figure file is deleted once its page is made, so a later run needs
                        // the file to be present again.
                        File.Delete(emf_path);
                    }
                }

                //鉄筋
                int n = (int)(index1 + (doc_.Item2 == 0 ? 0 : 1)) * Story;//0-3
                // The cast covers the sum before the multiplication by Story. Example: index1 4,
                // reinforcement, Story 2 gives n = (4 + 1) × 2 = 10, so the patterns are "_10."
                // and "_11."; current state gives "_8." and "_9.". Each method and document pair
                // therefore owns Story consecutive indices.
                var tar_cha = new List<string>();
                foreach (int fl in Enumerable.Range(0, Story))
                {
                    tar_cha.Add($"_{n + fl}.");
                }

                int po = 1;
                // Every file in dir_\平面図 whose full path contains one of the patterns becomes a
                // page, in enumeration order, and po numbers those pages from 1.
                foreach (var pic_path in Directory.EnumerateFiles($"{dir_}\\平面図").Where((d) => tar_cha.Any((c) => d.Contains(c))))
                {
                    PlanFigPage(pic_path, po++);
                }

                //目地
                tar_cha.Clear();
                foreach (int fl in Enumerable.Range(0, Story))
                {
                    // Joint images sit 8 × Story indices after the rebar ones. With Story 2 and n
                    // 10 the patterns are "_26." and "_27.".
                    tar_cha.Add($"_{8 * Story + n + fl}.");
                }

                po = 1;
                foreach (var pic_path in Directory.EnumerateFiles($"{dir_}\\平面図").Where((d) => tar_cha.Any((c) => d.Contains(c))))
                {
                    PlanFigPage_RecommendedJoint(pic_path, po++);
                }
            }


            this.OutGroup_01(false);
            //階ごとの各軸の壁量検討・鉛直・耐震要素等低減係数の調査表

            if (wm_.bwallLine.WallLineInfo.Any((d) => d.IsFig_Nvalue))
            {
                // The frame extent comes from pillar positions, so f_pillar must be non-empty,
                // since Min and Max throw on an empty sequence.
                FiguarWall_Pillar fig = wm_.figuarWall_Pillar;
                float grid = 910f;
                float[] xs = new float[2];
                float[] ys = new float[2];
                foreach (int i in Enumerable.Range(0, 2))
                {
                    if (i == 0)
                    {
                        xs[i] = fig.f_pillar.Min((d) => d.X);
                        ys[i] = fig.f_pillar.Min((d) => d.Y);
                    }
                    else
                    {
                        xs[i] = fig.f_pillar.Max((d) => d.X);
                        ys[i] = fig.f_pillar.Max((d) => d.Y);
                    }
                }

                // Adds 3 × 910 = 2730 to each extent.
                float width = xs[1] - xs[0] + grid * 3f;
                float height = ys[1] - ys[0] + grid * 3f;
                // The frame is square: its side is the larger padded extent, raised to at least 15
                // × 910 = 13650. Example: pillars spanning 0–9100 by 0–7280 give 11830 by 10010,
                // so the side is raised to 13650 and the centre is (4550, 3640).
                float size = Math.Max(width, height);
                float minSize = 15f * grid;
                size = minSize <= size ? size : minSize;
                float cx = (xs[0] + xs[1]) / 2f;
                float cy = (ys[0] + ys[1]) / 2f;
                // The vertical centre is capped at 8000 whatever the pillar extent.
                if (cy > 8000f) cy = 8000f;
                var center = new PointF(cx, cy);

                // A heavy-snow region gets two passes, the second with the snow flag true;
                // otherwise there is one pass with false.
                foreach (int bl in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1))
                {
                    foreach (string dir0_ in new string[] { "X", "Y" })
                    {
                        // Flagged lines are drawn X names first and then Y names, each ordered by
                        // LinePos. Distinct keeps the first occurrence of a repeated name, and a
                        // name containing both "X" and "Y" is drawn in both passes.
                        foreach (string name in wm_.bwallLine.WallLineInfo.Where((d) => d.IsFig_Nvalue && d.Name.Contains(dir0_)).OrderBy((d) => d.LinePos).Select((d) => d.Name).Distinct())
                        {
                            DrawFrame_NValue(name, size, center, bl == 1);
                        }
                    }
                }
            }

            // Receives the same false flag as OutGroup_01 above.
            this.OutGroup_DemandStrength(false);
            //Is


            this.StrengthGroup_Precise(5);
            //Qu

            this.ReductionFactors_JudgeGroup(false);
            //最小値


            //判定
            this.JudgePage_Precise();

            // The front page is built after every content page.
            this.FrontPage(main, sub, doc_.Item2);

        }

        /// <summary>
        /// Ai-method variant of the precise pipeline. It uses index1 6,
        /// BuildingOverview_Precise(true), the Ai demand-strength tables, StrengthGroup_Precise(4)
        /// instead of 5, and ReductionFactors_JudgeGroup(true).
        /// </summary>
        public void Work_Ai(string dir_, Tuple<int, int> doc_)
        {
            string kind = "精密診断法1_Ai法";
            string main = "「精密診断法1 方法1」による耐震診断";
            string sub = "建築基準法施行令に準じて求める方法"; //標準法・詳細法 建築基準法施行令に準じて求める方法
            double index1 = 6;  //0-3,0-7検討用図面位置番号
            string what = doc_.Item2 == 0 ? "現況診断" : "補強設計";
            outDir = $@"{dir_}\{kind}_{what}";
            if (!System.IO.Directory.Exists(outDir))
            {
                System.IO.Directory.CreateDirectory(outDir);
            }

            this.contents.Clear();
            //表紙
            this.AnnotationPage(kind);
            PageNo = 1;

            //計算書2.平断面図
            SetFiguarWall_Pillar(true);


            this.BuildingOverview_Precise(true);
            {
                //計算書0-1-2.伏図
                WallFigRegend();
                bool run = true;//初回判定
                foreach (int fl in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && fl == 1) continue;

                    string emf_path = $"{this.outDir}\\F_{fl}F.emf";
                    if (File.Exists(emf_path))
                    {
                        WallFigPage(run, fl, emf_path, false);
                        run = false;
                        File.Delete(emf_path);
                    }
                }

                //鉄筋
                int n = (int)(index1 + (doc_.Item2 == 0 ? 0 : 1)) * Story;//0-3
                // Example with index1 6 and Story 2: current state gives n = 12, with patterns
                // "_12." and "_13."; the joint patterns are then "_28." and "_29.".
                var tar_cha = new List<string>();
                foreach (int fl in Enumerable.Range(0, Story))
                {
                    tar_cha.Add($"_{n + fl}.");
                }

                int po = 1;
                foreach (var pic_path in Directory.EnumerateFiles($"{dir_}\\平面図").Where((d) => tar_cha.Any((c) => d.Contains(c))))
                {
                    PlanFigPage(pic_path, po++);
                }

                //目地
                tar_cha.Clear();
                foreach (int fl in Enumerable.Range(0, Story))
                {
                    tar_cha.Add($"_{8 * Story + n + fl}.");
                }

                po = 1;
                foreach (var pic_path in Directory.EnumerateFiles($"{dir_}\\平面図").Where((d) => tar_cha.Any((c) => d.Contains(c))))
                {
                    PlanFigPage_RecommendedJoint(pic_path, po++);
                }
            }

            this.OutGroup_01(false);
            //階ごとの各軸の壁量検討・鉛直・耐震要素等低減係数の調査表


            if (wm_.bwallLine.WallLineInfo.Any((d) => d.IsFig_Nvalue))
            {
                FiguarWall_Pillar fig = wm_.figuarWall_Pillar;
                float grid = 910f;
                float[] xs = new float[2];
                float[] ys = new float[2];
                foreach (int i in Enumerable.Range(0, 2))
                {
                    if (i == 0)
                    {
                        xs[i] = fig.f_pillar.Min((d) => d.X);
                        ys[i] = fig.f_pillar.Min((d) => d.Y);
                    }
                    else
                    {
                        xs[i] = fig.f_pillar.Max((d) => d.X);
                        ys[i] = fig.f_pillar.Max((d) => d.Y);
                    }
                }

                float width = xs[1] - xs[0] + grid * 3f;
                float height = ys[1] - ys[0] + grid * 3f;
                float size = Math.Max(width, height);
                float minSize = 15f * grid;
                size = minSize <= size ? size : minSize;
                float cx = (xs[0] + xs[1]) / 2f;
                float cy = (ys[0] + ys[1]) / 2f;
                // Same 8000 cap on the vertical centre as in the precise method.
                if (cy > 8000f) cy = 8000f;
                var center = new PointF(cx, cy);

                foreach (int bl in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1))
                {
                    foreach (string dir0_ in new string[] { "X", "Y" })
                    {
                        foreach (string name in wm_.bwallLine.WallLineInfo.Where((d) => d.IsFig_Nvalue && d.Name.Contains(dir0_)).OrderBy((d) => d.LinePos).Select((d) => d.Name).Distinct())
                        {
                            DrawFrame_NValue(name, size, center, bl == 1);
                        }
                    }
                }
            }


            // Takes the place of OutGroup_DemandStrength, which the other two methods call.
            this.OutGroup_DemandStrength_Ai();
            //Is,固定荷重・積雪10YR・積雪10Um・積雪50YR・都市・Ss,Se地震時

            this.StrengthGroup_Precise(4);
            //Qu,アスペクト比ほぞ差し込みによる補正・(Ai法は建物周辺地盤の影響を考慮する場合の検討

            this.ReductionFactors_JudgeGroup(true);
            //最小値･


            //判定
            this.JudgePage_Precise();

            this.FrontPage(main, sub, doc_.Item2);


        }

        //決められた入力から保有水平耐力報告書を自動作成
        public void Work(string dir_, Tuple<int, int> doc_)
        {
            // General-method report: doc_.Item1 0 selects the standard method and 1 the detailed
            // one. Any other value leaves kind, main and sub empty and index1 at 0, so the folder
            // is "{dir_}\_{what}" and images are chosen as for the standard method.
            string kind = "";
            string main = "";
            string sub = ""; //標準法・詳細法 建築基準法施行令に準じて求める方法
            int index1 = 0;  //0-3,0-5検討用図面位置番号

            switch (doc_.Item1)
            {
                case 0:
                    kind = "一般診断法_標準法";
                    main = "「一般診断法 方法1」による耐震診断";
                    sub = "標準法";
                    index1 = 0;
                    break;
                case 1:
                    kind = "一般診断法_詳細法";
                    main = "「一般診断法 方法1」による耐震診断";
                    sub = "詳細法";
                    // Example with Story 2 and reinforcement: n = (2 + 1) × 2 = 6, giving "_6."
                    // and "_7."; the standard method, current state, gives "_0." and "_1.".
                    index1 = 2;
                    break;
                default:
                    break;
            }

            string what = doc_.Item2 == 0 ? "現況診断" : "補強設計";
            outDir = $@"{dir_}\{kind}_{what}";
            if (!System.IO.Directory.Exists(outDir))
            {
                System.IO.Directory.CreateDirectory(outDir);
            }

            this.contents.Clear();
            //表紙
            this.AnnotationPage(kind);
            PageNo = 1;

            //計算書2.平断面図
            SetFiguarWall_Pillar(false);


            this.BuildingOverview();
            {
                //計算書0-1-2.伏図
                WallFigRegend();
                bool run = true;//初回判定
                foreach (int fl in Enumerable.Range(1, Story))
                {
                    if (wm_.IsMixedStructure && fl == 1) continue;

                    string emf_path = $"{this.outDir}\\F_{fl}F.emf";
                    if (File.Exists(emf_path))
                    {
                        // The last argument is true only for the standard method.
                        WallFigPage(run, fl, emf_path, doc_.Item1 == 0);
                        run = false;
                        File.Delete(emf_path);
                    }
                }

                //鉄筋
                int n = (int)(index1 + (doc_.Item2 == 0 ? 0 : 1)) * Story;//0-3
                var tar_cha = new List<string>();
                foreach (int fl in Enumerable.Range(0, Story))
                {
                    tar_cha.Add($"_{n + fl}.");
                }

                int po = 1;
                foreach (var pic_path in Directory.EnumerateFiles($"{dir_}\\平面図").Where((d) => tar_cha.Any((c) => d.Contains(c))))
                {
                    PlanFigPage(pic_path, po++);
                }

                //目地
                tar_cha.Clear();
                foreach (int fl in Enumerable.Range(0, Story))
                {
                    tar_cha.Add($"_{8 * Story + n + fl}.");
                }

                po = 1;
                foreach (var pic_path in Directory.EnumerateFiles($"{dir_}\\平面図").Where((d) => tar_cha.Any((c) => d.Contains(c))))
                {
                    PlanFigPage_RecommendedJoint(pic_path, po++);
                }
            }


            // The simple-method flag is true only for the standard method, and the same flag goes
            // to the demand-strength and strength groups below.
            this.OutGroup_01(doc_.Item1 == 0);
            //階ごとの各軸の壁量検討・鉛直・耐震要素等低減係数の調査表
            if (doc_.Item1 == 1)
            {
                // N-value frames are drawn only for the detailed method, with the same sizing as
                // in the precise methods.
                if (wm_.bwallLine.WallLineInfo.Any((d) => d.IsFig_Nvalue))
                {
                    FiguarWall_Pillar fig = wm_.figuarWall_Pillar;
                    float grid = 910f;
                    float[] xs = new float[2];
                    float[] ys = new float[2];
                    foreach (int i in Enumerable.Range(0, 2))
                    {
                        if (i == 0)
                        {
                            xs[i] = fig.f_pillar.Min((d) => d.X);
                            ys[i] = fig.f_pillar.Min((d) => d.Y);
                        }
                        else
                        {
                            xs[i] = fig.f_pillar.Max((d) => d.X);
                            ys[i] = fig.f_pillar.Max((d) => d.Y);
                        }
                    }

                    float width = xs[1] - xs[0] + grid * 3f;
                    float height = ys[1] - ys[0] + grid * 3f;
                    float size = Math.Max(width, height);
                    float minSize = 15f * grid;
                    size = minSize <= size ? size : minSize;
                    float cx = (xs[0] + xs[1]) / 2f;
                    float cy = (ys[0] + ys[1]) / 2f;
                    if (cy > 8000f) cy = 8000f;
                    var center = new PointF(cx, cy);

                    foreach (int bl in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1))
                    {
                        foreach (string dir0_ in new string[] { "X", "Y" })
                        {
                            foreach (string name in wm_.bwallLine.WallLineInfo.Where((d) => d.IsFig_Nvalue && d.Name.Contains(dir0_)).OrderBy((d) => d.LinePos).Select((d) => d.Name).Distinct())
                            {
                                DrawFrame_NValue(name, size, center, bl == 1);
                            }
                        }
                    }
                }
            }

            this.OutGroup_DemandStrength(doc_.Item1 == 0);
            //Is
            this.StrengthGroup(doc_.Item1 == 0);
            //Qu
            if (doc_.Item1 == 1)
            {
                //柱の低減係数
                this.ExcentricityReductionFactorGroup();
            }

            // Runs for both general methods, after the detailed method's extra pillar-reduction
            // group.
            this.Spoil_JudgeSuperstructure();
            //最小値･

            //積雪時の検討
            if (wm_.IsHeavySnowRegion)
            {
                // Extra snow-load group only in heavy-snow regions, in addition to the snow pass
                // inside OutGroup_01.
                this.OutGroup_02();
            }

            //判定
            this.JudgePage();

            this.FrontPage(main, sub, doc_.Item2);

        }


        /// <summary>
        /// The tables are first laid out into WriteGroups by helpers that advance the shared Qmax
        /// cursor, with page-break checks between tables. The cursor is then reset and GroupWrite
        /// is called until every group is written.
        /// </summary>
        private void OutGroup_01(bool IsSimpleMethod)
        {
            var wrt = new List<WriteGroup>();
            // Running vertical position in drawing units; the table helpers advance it and append
            // WriteGroups.
            var Qmax = 0.0f;

            //耐震・準耐震壁量計算表
            UseWallList(ref Qmax, wrt);

            // The fraction of the current 960-unit span in use decides the break. Qmax 800 gives
            // 0.83, so a new group starts and the cursor resets. Qmax 500 gives 0.52, so 28 units
            // of spacing make it 528. Qmax 1700 is measured as 740, giving 0.77.
            if (Qmax % 960.0f / 960.0f > 0.8f)
            {
                wrt.Add(new WriteGroup());
                Qmax = 0.0f;
            }
            else
            {
                // Spacing is added only once something has been placed, so a fresh group starts
                // flush.
                if (Qmax > 0.1f) AddVerticalSpacing(ref Qmax, millimeters: 7);
            }

            PillarJointList(ref Qmax, wrt);

            //壁立体・構造表
            if (Qmax % 960.0f / 960.0f > 0.8f)
            {
                wrt.Add(new WriteGroup());
                Qmax = 0.0f;
            }
            else
            {
                if (Qmax > 0.1f) AddVerticalSpacing(ref Qmax, millimeters: 7);
            }

            WallCompositionList(ref Qmax, wrt);

            // A looser 0.7 threshold applies after the wall composition table, and no spacing is
            // added here.
            if (Qmax % 960.0f / 960.0f > 0.7f)
            {
                wrt.Add(new WriteGroup());
                Qmax = 0.0f;
            }


            // The diagonal-wall table appears only when the building has diagonal walls; the
            // non-simple method uses the precise variant.
            if (wm_.HasDiagonalWall)
            {
                if (Qmax > 0.1f) AddVerticalSpacing(ref Qmax, millimeters: 7);

                if (IsSimpleMethod)
                {
                    DiagonalWallList(ref Qmax, wrt);
                }
                else
                {
                    DiagonalWallList_Precise(ref Qmax, wrt);
                }

                // The same 0.7 break check runs after the diagonal table.
                if (Qmax % 960.0f / 960.0f > 0.7f)
                {
                    wrt.Add(new WriteGroup());
                    Qmax = 0.0f;
                }
            }


            foreach (int bl in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1))
            {

                // With the simple method only the first pass draws a pillar list, so the second
                // heavy-snow pass adds nothing. The precise method draws both passes, the second
                // with the snow flag.
                if (IsSimpleMethod)
                {
                    //鉛直
                    if (bl != 1)
                    {
                        //初めは無視する
                        if (Qmax > 0.1f) AddVerticalSpacing(ref Qmax, millimeters: 7);
                        PillarList_simple(ref Qmax, wrt, IsSimpleMethod, bl == 1);
                    }
                }
                else
                {
                    //初めは無視する
                    if (Qmax > 0.1f) AddVerticalSpacing(ref Qmax, millimeters: 7);
                    PillarList_precision(ref Qmax, wrt, IsSimpleMethod, bl == 1);
                }
            }

            //出力処理
            Qmax = 0.0f;

            // Qmax was reset to 0 so it serves as the output cursor. The loop ends only once every
            // group reports IsOuttoEnd, so GroupWrite must finish at least one group or advance
            // one on each call.
            while (!wrt.All((d) => d.IsOuttoEnd))
            {
                GroupWrite(ref Qmax, wrt);
            }

        }

        /// <summary>
        /// Ai demand-strength tables, written once per load pass (twice in heavy-snow regions):
        /// unit weight, floor areas, weight per floor area, supported weight and required
        /// horizontal strength. The break check runs only before the unit-weight table, and the
        /// following tables only advance Qmax through their helpers.
        /// </summary>
        private void OutGroup_DemandStrength_Ai()
        {
            var wrt = new List<WriteGroup>();
            // Cursor shared by all five tables of both passes.
            var Qmax = 0.0f;


            foreach (int bl in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1))
            {
                //固定荷重
                if (Qmax % 960.0f / 960.0f > 0.8f)
                {
                    wrt.Add(new WriteGroup());
                    Qmax = 0.0f;
                }
                else
                {
                    if (Qmax > 0.1f) AddVerticalSpacing(ref Qmax, millimeters: 7);
                }

                // The second pass passes true, after the break check has run again on the cursor
                // left by the first pass.
                UnitWeight_Ai(ref Qmax, wrt, bl == 1);

                //各階の床面積表
                UseArea_Ai(ref Qmax, wrt, bl == 1);

                //各階の床面積当たりの重量表
                AreaWeight_Ai(ref Qmax, wrt, bl == 1);

                //各階の支える床面積・重量表
                SupportWeight_Ai(ref Qmax, wrt, bl == 1);


                //各階の必要保有水平耐力 Ai法  保有水平耐力計算_Is
                Qr_Ai(ref Qmax, wrt, bl == 1);
            }

            //出力処理
            Qmax = 0.0f;

            // The same flush as in OutGroup_01: the cursor restarts at 0 and GroupWrite repeats
            // until every group IsOuttoEnd.
            while (!wrt.All((d) => d.IsOuttoEnd))
            {
                GroupWrite(ref Qmax, wrt);
            }

        }
        #endregion

    }
}
