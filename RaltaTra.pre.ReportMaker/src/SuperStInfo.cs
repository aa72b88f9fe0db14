/*
 * Collects six lists of (int, int, double) tuples plus a running minimum for one set of results.
 * The constructor creates empty lists and seeds sJudge_min with 100000.0, a large starting value.
 */
using System;
using System.Collections.Generic;

namespace RaltaTra.pre.ReportMaker
{
   public class SuperStInfo
    {
        public List<Tuple<int, int, double>> qu_p { get; set; }
        public List<Tuple<int, int, double>> ekfl_p { get; set; }
        public List<Tuple<int, int, double>> dk_p { get; set; }
        public List<Tuple<int, int, double>> edQu_p { get; set; }
        public List<Tuple<int, int, double>> qr_p { get; set; }
        public List<Tuple<int, int, double>> sJudge_p { get; set; }
        public double sJudge_min { get; set; }
        public SuperStInfo() {
            qu_p = new List<Tuple<int, int, double>>();
            ekfl_p=new List<Tuple<int, int, double>>();
                dk_p=new List<Tuple<int, int, double>>();
           edQu_p= new List<Tuple<int, int, double>>();
            qr_p = new List<Tuple<int, int, double>>();
            sJudge_p = new List<Tuple<int, int, double>>();
            sJudge_min=100000.0;

        }
        /// <summary>
        /// AllClear empties the six lists for reuse but leaves sJudge_min as it is.
        /// </summary>
        public void AllClear()
        { 
            qu_p.Clear();
            ekfl_p.Clear();
            dk_p.Clear();
            edQu_p.Clear();
            qr_p.Clear();
            sJudge_p.Clear();
        }


    }
}
