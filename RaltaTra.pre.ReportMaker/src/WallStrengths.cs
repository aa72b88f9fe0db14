/*
 * Parses tables of wall strength rows into objects for one story and direction: OpenWallStrength
 * for the open-wall table and NonOpenWallStrength for the other. Each constructor takes rows of
 * (story, direction, cells), reads story and direction from the first row and walks the rows once.
 * An area header row closes the previous area's subtotal and advances an area index from 0 to 2. A
 * total row closes area 2 and sets the overall sum. Every row with more than one cell becomes one
 * Info entry, tagged with the current area.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
    public class OpenWall_Info
    {
        /// <summary>
        /// The area index from the parser: -1 before the first header, otherwise 0 to 2.
        /// </summary>
        public int Area { get; set; }
        public double Pos { get; set; }
        public int No { get; set; }
        public string Name { get; set; }
        public int[] PillarNo { get; set; }
        public double Fw { get; set; }
        public double L { get; set; }
        public double Qei { get; set; }
        public bool IsReinforce { get; set; }
    }

    public class OpenWallStrength
    {
        public int Story { get; set; }
        public string Direct { get; set; }
        public List<OpenWall_Info> Info { get; set; }
        public double[] Sig_AreaQe { get; set; }
        public double Sig_Qe { get; set; }

        public OpenWallStrength() { }
        /// <summary>
        /// da_ must not be empty, because First() throws otherwise.
        /// </summary>
        public OpenWallStrength(List<Tuple<int, string, List<string>>> da_)
        {
            double d = 0;
            Story = da_.First().Item1;
            Direct = da_.First().Item2;
            Info = new List<OpenWall_Info>();
            Sig_AreaQe = new double[3];
            // ist is the current area index and stays -1 until the first area header, so wall rows
            // before any header get Area -1.
            var ist = -1;
            // q_prv holds the last cell of the most recent row other than a total, and it becomes
            // the subtotal when a section closes.
            var q_prv = 0d;
            foreach (var da in da_.Select(d_ => d_.Item3).ToArray())
            {
                if (da[0].Contains("合計"))
                {
                    // The value carried from the row just before the total closes area 2.
                    Sig_AreaQe[2] = q_prv;
                    double.TryParse(da.Last(), out d);
                    q_prv = d; Sig_Qe = q_prv;
                }
                else
                {
                    // A header stores the carried value for the previous area and moves to the
                    // next; a fourth header would index past Sig_AreaQe. For example, last cells
                    // of 3.2 and 5.0 before the second and third headers give Sig_AreaQe[0] 3.2
                    // and [1] 5.0.
                    if (da[0].Contains("側端部") || da[0].Contains("中央部"))
                    {
                        if (ist >= 0) Sig_AreaQe[ist] = q_prv;
                        ist++;
                    }
                    // TryParse leaves 0 when the last cell is not a number, as in a label row with
                    // one cell.
                    double.TryParse(da.Last(), out d); q_prv = d;

                    // A row with more than one cell is read as a wall row of at least ten cells;
                    // Parse throws on malformed numbers.
                    if (da.Count() != 1)
                    {
                        var wi = new OpenWall_Info();
                        wi.Area = ist;
                        wi.Pos = double.Parse(da[1]);
                        wi.No = int.Parse(da[2]);
                        wi.Name = da[3].Trim();
                        wi.PillarNo = new int[] { int.Parse(da[4]), int.Parse(da[5]) };
                        wi.Fw = double.Parse(da[6]);
                        wi.L = double.Parse(da[7]);
                        wi.Qei = double.Parse(da[8]);
                        // The reinforcement flag is the text 補強 in cell 9.
                        wi.IsReinforce = da[9].Contains("補強");
                        Info.Add(wi);
                    }
                }
            }
        }
    }

    public class NonOpenWall_Info
    {
        public int Area { get; set; }//外側端部・中央・外側端部
        public double Pos { get; set; }
        public int No { get; set; }
        public string Name { get; set; }
        public int BaseSpec { get; set; }//基礎接合部の仕様
        public int[] PillarNo { get; set; }
        public double Fw { get; set; }// 長手方向耐力(kN)
        public double Fw2 { get; set; }// 長手方向耐力(kN)
        public double Sw { get; set; }// 水平構面間距離
        public double Sw2 { get; set; }// 水平構面間距離
        public double Kj { get; set; }// 壁倍率
        public double Kj2 { get; set; }// 壁倍率
        public double L { get; set; }// 壁長さ
        public double Qwi { get; set; }// 存在壁量(kN/m)
        public bool IsReinforce { get; set; }// 補強かどうか
        public bool IsReverse { get; set; }// たすき掛けであり、左右逆なら
        public string[] JointSpec { get; set; }
    }

    public class NonOpenWallStrength
    {
        public int Story { get; set; }
        public string Direct { get; set; }
        public List<NonOpenWall_Info> Info { get; set; }
        public double[] Sig_AreaQw { get; set; }
        public double Sig_Qw { get; set; }

        public NonOpenWallStrength() { }
        public NonOpenWallStrength(List<Tuple<int, string, List<string>>> da_)
        {
            double d = 0;
            Story = da_.First().Item1;
            Direct = da_.First().Item2;
            Info = new List<NonOpenWall_Info>();
            Sig_AreaQw = new double[3];
            var ist = -1;
            // Unlike the open-wall parser, the carried value comes from cell 15 of wall rows only,
            // so header rows do not reset it.
            var q_prv = 0d;
            foreach (var da in da_.Select(d_ => d_.Item3).ToArray())
            {
                if (da[0].Contains("合計"))
                {
                    Sig_AreaQw[2] = q_prv;
                    double.TryParse(da.Last(), out d);
                    q_prv = d; Sig_Qw = q_prv;
                }
                else
                {
                    if (da[0].Contains("側端部") || da[0].Contains("中央部"))
                    {
                        if (ist >= 0) Sig_AreaQw[ist] = q_prv; ist++;
                    }

                    // Wall rows need at least 21 cells, and cell 11 is not read.
                    if (da.Count() != 1)
                    {
                        double.TryParse(da[15], out d); q_prv = d;
                        var wi = new NonOpenWall_Info();
                        wi.Area = ist;
                        wi.Pos = double.Parse(da[1]);
                        wi.No = int.Parse(da[2]);
                        wi.Name = da[3].Trim();
                        wi.PillarNo = new int[] { int.Parse(da[4]), int.Parse(da[5]) };
                        wi.BaseSpec = int.Parse(da[6]);
                        wi.Fw = double.Parse(da[7]);
                        wi.Sw = double.Parse(da[8]);
                        wi.Kj = double.Parse(da[9]);
                        wi.L = double.Parse(da[10]);
                        wi.Qwi = double.Parse(da[12]);
                        wi.IsReinforce = da[13].Contains("補強");
                        wi.IsReverse = da[14].Contains("反転");
                        // Two joint specs, each with the text 接合部 removed.
                        wi.JointSpec = new string[] { da[16].Replace("接合部", ""), da[17].Replace("接合部", "") };
                        wi.Fw2 = double.Parse(da[18]);
                        wi.Sw2 = double.Parse(da[19]);
                        wi.Kj2 = double.Parse(da[20]);
                        Info.Add(wi);
                    }
                }
            }
        }
    }
}
