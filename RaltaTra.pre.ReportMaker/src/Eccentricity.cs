/*
 * Declares data holders keyed by story number and direction, and a parser that turns
 * comma-separated text rows into per-story values. The list properties start empty, so callers can
 * add to them directly. The parser walks the rows once, keeping the current story number from the
 * last story heading row and tagging each data row and total with it. Average rows are collected
 * in order, without a story number.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
    public class Eccentricity
    {
        public int FloorRank { get; set; }
        public List<PreWeightCenter> preWeightCenters { get; set; }
        public List<Tuple<int, List<double>>> WeightCenterInfo { get; set; }
        /// <summary>
        /// Unlike the list properties, this field is not created by the constructor and stays null
        /// until it is assigned.
        /// </summary>
        public FloorStiffRatio_Average_Precise fStiffR_ave;
        public List<StiffCenterInfo> stiffCenterInfos { get; set; }
        public List<Tuple<int, string, double[]>> Re { get; set; }
        public List<Tuple<int, string, double, double>> eKfl { get; set; }
        public Eccentricity()
        {
            preWeightCenters = new List<PreWeightCenter>();
            WeightCenterInfo = new List<Tuple<int, List<double>>>();
            stiffCenterInfos = new List<StiffCenterInfo>();
            Re = new List<Tuple<int, string, double[]>>();
            eKfl = new List<Tuple<int, string, double, double>>();
        }
    }
    public class StiffCenterInfo
    {
        public int Story { get; set; }
        public string Direct { get; set; }
        public List<Tuple<string, double[]>> Data { get; set; }
        public double[] Sig_Data { get; set; }
        public double StiffCenter { get; set; }
    }
    public class PreWeightCenter
    {
        public int Story { get; set; }
        public List<Tuple<string, double[]>> Data { get; set; }
        public double Sig_Ai { get; set; }
        public double Sig_AiXi { get; set; }
        public double Sig_AiYi { get; set; }
        public double UnitW { get; set; }
        public double Sig_WAi { get; set; }
        public double Sig_WAiXi { get; set; }
        public double Sig_WAiYi { get; set; }
    }
    public class FloorStiffRatio_Average_Precise
    {
        public List<Tuple<int, string, double[]>> data { get; set; }
        public List<Tuple<int, double, double>> Sig { get; set; }//合計計算結果
        public List<double> FloorStiffRatio_ave { get; set; }

        /// <summary>
        /// Each element of da_ is one comma-separated row. The branches are tested in order, so a
        /// story heading is recognised before any other rule is checked.
        /// </summary>
        public FloorStiffRatio_Average_Precise(List<string> da_)
        {
            data = new List<Tuple<int, string, double[]>>();
            Sig = new List<Tuple<int, double, double>>();
            FloorStiffRatio_ave = new List<double>();

            // Rows that come before the first story heading are tagged with story 0.
            int storyNo = 0;

            foreach (var o_da in da_)
            {
                string[] da = o_da.Split(',');
                if (da[1] == "" && da[0].Contains("階"))    //▼〇階
                {
                    // Only the first character is parsed, so a heading must begin with a
                    // single-digit story number.
                    storyNo = int.Parse(da[0].Substring(0, 1));
                }
                else if (o_da.Contains("名称,面積[m2],床構面倍率,火打構面倍率,合計床倍率,面積×倍率"))
                {
                    continue;
                }
                else if (da[0] == "合計" && da[2] == "" && da[3] == "")//Sigma：　Σの部分
                {
                    // Keeps fields 1 and 5 of the total row, tagged with the current story.
                    Sig.Add(new Tuple<int, double, double>(storyNo, double.Parse(da[1]), double.Parse(da[5])));
                }
                else if (da[0] == "平均床倍率" && da.Length == 2)//平均倍率：　α_Rf階部分
                {
                    // Averages are appended in row order without a story number, so their index
                    // follows the order in which the average rows appear.
                    FloorStiffRatio_ave.Add(double.Parse(da[1]));

                }
                else
                {
                    // Any other row must carry five numeric fields after its name; double.Parse
                    // throws on an empty or non-numeric field, which ends the whole parse.
                    double[] d = da.Skip(1).Take(5).Select(d_ => double.Parse(d_)).ToArray();
                    data.Add(new Tuple<int, string, double[]>(storyNo, da[0], d));
                }
            }
        }
    }
}
