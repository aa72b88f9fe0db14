/*
 * Holds a floor spec string and four lists of result tuples, three keyed by three ints and one
 * keyed by two ints, all created empty.
 */
using System;
using System.Collections.Generic;

namespace RaltaTra.pre.ReportMaker
{
   public class WallReductionInfo
    {
        public string FloorSpec { get; set; }
        public List<Tuple< int, int, int, double>> qr_p { get; set; }
        public List<Tuple<int, int, int, double>> qw_p { get; set; }
        public List<Tuple<int, int, int, double>> qwqr_p { get; set; }
        public List<Tuple<int, int, double>> ekfl_p { get; set; }
        public WallReductionInfo() {

            FloorSpec = string.Empty;
            qr_p = new List<Tuple<int, int, int, double>>();
            qw_p = new List<Tuple<int, int, int, double>>();
            qwqr_p = new List<Tuple<int,int, int, double>>();
            ekfl_p = new List<Tuple<int, int, double>>();
        }
        /// <summary>
        /// AllClear restores the constructed state: FloorSpec goes back to empty and every list is
        /// emptied, while the list objects themselves are kept.
        /// </summary>
        public void AllClear()
        {
            FloorSpec = string.Empty;
            qr_p.Clear();
            qw_p.Clear();
            qwqr_p.Clear();
            ekfl_p.Clear();
        }
    }
}
