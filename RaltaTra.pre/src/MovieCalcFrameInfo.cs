/*
 * Parses the text lines of a diagnosis model file into per-story weights, centers of gravity,
 * weight moments of inertia and wall strengths by direction, and writes them out as
 * comma-separated records for a visualization model. SetData runs first: SetWeightInfo reads
 * element rows after the center-of-gravity heading and SetWeight_Detail sums them per story, then
 * SetWallInfo reads either the general or the precise wall tables depending on IsGeneral.
 * CheckData and OutModelInfo index the filled lists for stories 1 to Story, so SetData must have
 * produced data for every story before they are called. The lists only grow, so calling SetData
 * again appends to them rather than replacing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaTra.pre
{
    /// <summary>
    /// 検討モデル単位での各種情報を保持するクラス
    /// </summary>
    class MovieCalcFrameInfo
    {
        // 検討モデル名
        public string Name { get; set; }

        // 階数
        public int Story { get; set; }

        // 一般か精算か（どちらも値が入っている可能性あり。）
        public bool IsGeneral { get; set; }
        /// <summary>
        /// Elements read by SetWeightInfo, each tagged with story 1 or 2; SigW and MomentW below
        /// are indexed by story minus one, while WeightCenter and WallInfo carry the 1-based story
        /// inside each item.
        /// </summary>
        private List<DevidedElement_WeightInfo> weight_info { get; set; } = new List<DevidedElement_WeightInfo>();
        // 各層重量 SigW(st=0,1,,,,,)
        private List<double> SigW { get; set; } = new List<double>();

        // 各層重量 Sigw*I(st=0,1,,,,,)
        private List<double> MomentW { get; set; } = new List<double>();

        // 各層重心
        private List<Movie_WeightCenter> WeightCenter { get; set; } = new List<Movie_WeightCenter>();

        // 各層各方向の耐力要素
        private List<Movie_WallStrength> WallInfo { get; set; } = new List<Movie_WallStrength>();

        public MovieCalcFrameInfo()
        {

        }

        /// <summary>
        /// Returns one message per problem for stories 1 to Story: a weight or weight moment below
        /// 0.0001, or a summed X or Y wall strength below 1.0; an empty list means every check
        /// passed. SigW and MomentW must already hold at least Story entries.
        /// </summary>
        public List<string> CheckData()
        {
            List< string > ret = new List<string> { };

            foreach(var st_ in Enumerable.Range(0,Story))
            {
                if (SigW[st_] < 0.0001)
                {
                    ret.Add($"{st_ + 1}階の重量が設定されていません。\r\n");
                }
                if (MomentW[st_] < 0.0001)
                {
                    ret.Add($"{st_ + 1}階の重量慣性モーメントが設定されていません。\r\n");
                }
                foreach(var xy_ in Enumerable.Range(0,2))
                {
                    // Sums every wall of this story and direction whatever its position, so a
                    // direction with no walls sums to 0 and is reported.
                    if (WallInfo
                        .Where(d=>d.Layer == st_ + 1 && d.IsDirectX == (xy_ == 0))
                        .Sum(d => d.Strength) < 1.0)
                    {
                        ret.Add($"{st_ + 1}階{(xy_ == 0 ? "X" : "Y")}方向の耐力が非常に小さいか、設定されていません。\r\n");
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 見える化モデルに記述するモデルの情報
        /// </summary>
        /// <returns></returns>
        public List<string> OutModelInfo()
        {
            List<string> ret = new List<string> { };
            // Output is the story count, then one Weight record per story, then the WallStrength
            // records; lines starting with # are headings.
            ret.Add($"Story,{Story}");

            // 重量情報
            ret.Add($"# 重量情報(Weight). 層, 重量[kN], 重量慣性M[kNm2],重心X[m],重心Y[m]");
            foreach(int st in Enumerable.Range(0, Story))
            {
                // FirstOrDefault returns null when no center was stored for this story, and
                // reading center.X then throws.
                var center = WeightCenter.FirstOrDefault(d => d.Story == st + 1);
                ret.Add($"Weight,{st+1},{SigW[st]},{MomentW[st]},{center.X},{center.Y}");
            }

            // 壁の耐力情報
            ret.Add($"# 耐力情報(WallStrength), 層, 方向, 位置[mm], 耐力[kN]");
            foreach(int st in Enumerable.Range(1, Story))
            {
                foreach(int xy_ in Enumerable.Range(0, 2))
                {
                    var list = WallInfo
                        .Where(d => d.Layer == st && d.IsDirectX == (xy_ == 0));

                    // Walls at the same position are merged, in the order positions are first met:
                    // two X walls on story 1 at position 910 with 3.0 and 2.5 give one line
                    // WallStrength,1,X,910,5.5.
                    foreach(int p_ in list.Select(d => d.Pos).Distinct())
                    {
                        var strength = list.Where(d => d.Pos == p_).Sum(d => d.Strength);
                        ret.Add($"WallStrength,{st},{(xy_ == 0 ? "X" : "Y")},{p_},{strength}");
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 与えられた診断モデルファイルの情報を付与する
        /// </summary>
        /// <param name="db_"></param>
        public void SetData(List<string> db_)
        {
            // Weights are read before walls; the two steps share no state and each searches db_
            // from its start.
            SetWeightInfo(db_);

            SetWallInfo(db_);
        }

        /// <summary>
        /// 重量情報を設定する
        /// </summary>
        /// <param name="db_"></param>
        private void SetWeightInfo(List<string> db_)
        {

            // FindIndex gives the first matching line or -1; the test below also skips the block
            // when the heading is at index 0. Element rows start two lines after the heading.
            int set = db_.FindIndex(d => d.Contains("重心の算定"));

            // Stories are not taken from the first column directly: rows count as story 1 until
            // that column drops below the previous row's value, then as story 2 for the rest, so
            // 1,2,3,1,2 becomes 1,1,1,2,2.
            int cnt_st = 1;

            if (set > 0)
            {
                set += 2;
                int last_st = 0;
                while (true)
                {
                    string st = db_[set++];
                    // The block ends at the first empty line; if none follows, the index runs past
                    // the end of db_ and throws.
                    if (st == "")
                    {
                        break;
                    }
                    else if (st.Contains("合計") || st.Contains("階") || st.Contains("番号"))
                    {
                        continue;
                    }

                    string[] data = st.Split(',');
                    int story = int.Parse(data[0]);

                    if (cnt_st == 1 && last_st > story)
                    {
                        cnt_st = 2;
                    }

                    last_st = story;
                    // Columns 5, 6, 7 and 10 are element X, Y, area and unit weight; rows with
                    // area of 0.0001 or less are dropped.
                    double area = double.Parse(data[7]);
                    if (area > 0.0001)
                    {
                        weight_info.Add(new DevidedElement_WeightInfo
                        {
                            Story = cnt_st,
                            Elem_X = double.Parse(data[5]),
                            Elem_Y = double.Parse(data[6]),
                            Elem_Area = area,
                            Unit_Weight = double.Parse(data[10]),
                        });
                    }
                }
            }

            // 各層重量,重心
            SetWeight_Detail();
        }

        /// <summary>
        /// For each story from 1 to the highest story read (or Story when no element was read),
        /// appends the summed weight, the weighted center and the moment about that center, so each
        /// list gets one entry per story in order.
        /// </summary>
        private void SetWeight_Detail()
        {
            foreach(int st in Enumerable.Range(1,weight_info.Select(d=>d.Story).DefaultIfEmpty(Story).Max()))
            {
                var list = weight_info.Where(d => d.Story == st).ToList();
                double w = 0;
                double w_x = 0;
                double w_y = 0;
                
                foreach(var data in list)
                {
                    double t = data.Elem_Area * data.Unit_Weight;
                    w += t;
                    w_x += t * data.Elem_X;
                    w_y += t * data.Elem_Y;
                }

                this.SigW.Add(w);
                // A story without elements has w = 0, so both center coordinates become NaN.
                var x = w_x / w;
                var y = w_y / w;

                this.WeightCenter.Add(new Movie_WeightCenter { 
                    Story = st,
                    X = x,
                    Y = y,
                });

                double Moment = 0;
                foreach(var data in list)
                {
                    double t = data.Elem_Area * data.Unit_Weight;
                    var dx = data.Elem_X - x;
                    var dy = data.Elem_Y - y;

                    // Each element adds its weight times its squared distance from the story
                    // center plus a fixed 1/12 times its weight, whatever its area: two elements
                    // of weight 10 at X = 0 and X = 2 (Y = 0) give center X = 1 and moment 2 × 10
                    // × (1/12 + 1) ≈ 21.67.
                    Moment += t * ((1.0 / 12.0) + dx * dx + dy * dy);
                }
                this.MomentW.Add(Moment);
            }
        }


        /// <summary>
        /// 壁の情報を設定する
        /// </summary>
        /// <param name="db_"></param>
        private void SetWallInfo(List<string> db_)
        {
            // IsGeneral selects the general-method tables; otherwise the precise-method table is
            // read.
            if (IsGeneral)
            {
                SetGeneralWall(db_);
            }
            else
            {
                SetPreciseWall(db_);
            }
        }

        /// <summary>
        /// Reads a multiplier per story and direction, then the wall rows of the no-opening and
        /// opening tables, storing each wall's strength times the multiplier for its story and
        /// direction. A missing heading ends the method there, so every later table is skipped as
        /// well.
        /// </summary>
        private void SetGeneralWall(List<string> db_)
        {
            // 各階の方向別の壁倍率
            int set = db_.FindIndex(d => d.Contains("上部構造評点"));
            if (set < 0)
            {
                // 対象の文字列がなかった場合には何もしない
                return;
            }
            set++;
            List < Tuple<int,int,double>> list = new List<Tuple<int, int, double>>();
            // Multiplier rows follow the heading in the order story 1 X, story 1 Y, story 2 X and
            // so on, starting two lines below it; column 4 holds the multiplier.
            foreach(var st in Enumerable.Range(1, Story))
            {
                foreach(var xy_ in Enumerable.Range(0, 2))
                {
                    set++;
                    var lines = db_[set].Split(',');
                    list.Add( new Tuple<int, int, double>(st, xy_, double.Parse(lines[4])));
                }
            }

            set = db_.FindIndex(d => d.Contains("無開口壁の耐力"));
            if (set < 0)
            {
                // 対象の文字列がなかった場合には何もしない
                return;
            }
            set++;
            foreach (var st_ in Enumerable.Range(1, Story))
            {
                foreach(var xy_ in Enumerable.Range(0, 2))
                {
                    // 倍率を取得する
                    var dbl = list.FirstOrDefault(d => d.Item1 == st_ && d.Item2 == xy_).Item3;

                    // The first block starts three lines after the heading, and each later block
                    // three lines after the previous total row, since set already points just past
                    // that row.
                    set += 2;// 見出し行の分先に進める
                    while (true)
                    {
                        string[] line = db_[set++].Split(',');
                        // Only the first field is tested here, whereas the opening-wall loop below
                        // tests the whole line.
                        if (line[0].Contains("合計"))
                        {
                            // 必ず最初に合計行がくる
                            break;
                        }

                        // データの部分
                        // 0 3 4 7 8 9 12
                        if (line.Length >= 12)
                        {
                            // 壁の位置
                            int pos = (int)double.Parse(line[1]);

                            // 壁の耐力
                            var p_ = double.Parse(line[12]) * dbl;

                            // Column 1 gives the position, truncated toward zero (1820.6 becomes
                            // 1820), and column 12 the strength before scaling; strengths of
                            // 0.00001 or less are not stored.
                            if (p_ > 0.00001)
                            {
                                WallInfo.Add(new Movie_WallStrength
                                {
                                    Layer = st_,
                                    IsDirectX = xy_ == 0,
                                    Pos = pos,
                                    Strength = p_,
                                });
                            }
                        }

                    }
                }
            }

            // 有開口壁
            set = db_.FindIndex(d => d.Contains("有開口壁の耐力（方法1-1）"));
            if (set < 0)
            {
                // 対象の文字列がなかった場合には何もしない
                return;
            }
            set++;
            foreach (var st_ in Enumerable.Range(1, Story))
            {
                foreach (var xy_ in Enumerable.Range(0, 2))
                {
                    // 倍率を取得する
                    var dbl = list.FirstOrDefault(d => d.Item1 == st_ && d.Item2 == xy_).Item3;

                    // Same block layout as the table above, but the strength comes from column 8;
                    // walls from both tables go into WallInfo, so OutModelInfo adds them together
                    // where positions match.
                    set += 2;// 見出し行の分先に進める
                    while (true)
                    {
                        string line_ = db_[set++];
                        if (line_.Contains("合計"))
                        {
                            // 必ず最初に合計行がくる
                            break;
                        }
                        string[] line = line_.Split(',');

                        //　データ位置
                        // 0 3 4 7 8 9 15
                        if (line.Length >= 12)
                        {
                            // 壁の位置
                            int pos = (int)double.Parse(line[1]);

                            // 壁の耐力
                            var p_ = double.Parse(line[8]) * dbl;

                            if (p_ > 0.00001)
                            {
                                WallInfo.Add(new Movie_WallStrength
                                {
                                    Layer = st_,
                                    IsDirectX = xy_ == 0,
                                    Pos = pos,
                                    Strength = p_,
                                });
                            }
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Reads one block per story and direction from the first table whose heading contains the
        /// searched text, taking the position from column 0 and the strength from column 13 with no
        /// multiplier.
        /// </summary>
        private void SetPreciseWall(List<string> db_)
        {
            // FindIndex matches the first line containing this text anywhere, so an earlier,
            // longer heading that includes it would be chosen instead.
            int set = db_.FindIndex(d => d.Contains("壁の耐力"));
            if (set < 0)
            {
                // 対象の文字列がなかった場合には何もしない
                return;
            }
            set++;

            foreach(int st in Enumerable.Range(1, Story)) 
            {
                foreach(int xy_ in Enumerable.Range(0, 2)) 
                {
                    set += 2; // 見出し行の分先に進める

                    while (true)
                    {
                        // データの処理
                        // 0 2 3 13 

                        string line = db_[set++];

                        if (line.Contains("合計"))
                        {
                            // 合計行がでるまで
                            break;
                        }

                        string[] data = line.Split(',');

                        int pos = (int)double.Parse(data[0]);

                        var p_ = double.Parse(data[13]);

                        if (p_ > 0.00001)
                        {
                            WallInfo.Add(new Movie_WallStrength { 
                                Layer = st,
                                IsDirectX = xy_ == 0,
                                Pos = pos,
                                Strength = p_,
                            });
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// One divided floor element: its story (1 or 2 as assigned by SetWeightInfo), centroid
    /// coordinates, area and unit weight, whose product is its weight.
    /// </summary>
    class DevidedElement_WeightInfo
    {
        public int Story { get; set; }
        public double Elem_X { get; set; }
        public double Elem_Y { get; set; }
        public double Elem_Area { get; set; }
        public double Unit_Weight { get; set; }
    }

    class Movie_WeightCenter
    {
        public int Story { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>
    /// One wall's strength contribution: Layer is the 1-based story, IsDirectX is true for X and
    /// false for Y, and Pos is the truncated position OutModelInfo groups by.
    /// </summary>
    class Movie_WallStrength
    {
        public int Layer { get; set; }
        public bool IsDirectX { get; set; }
        public int Pos { get; set; }

        public double Strength { get; set; }
    }
}
