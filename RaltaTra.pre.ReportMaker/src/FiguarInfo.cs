/*
 * Holds the pillar and wall entries for figures: FiguarWall_Pillar owns one list of each, creates
 * both empty in its constructor and empties both together in AllClear.
 */
using System.Collections.Generic;

namespace RaltaTra.pre.ReportMaker
{
    public class FiguarWall_Pillar
    {
        public List<Fig_Pillar> f_pillar { get; set; }
        public List<Fig_Wall> f_wall { get; set; }

        public FiguarWall_Pillar() {
            f_pillar = new List<Fig_Pillar>();
            f_wall = new List<Fig_Wall>();
        }
        public void AllClear() { f_pillar.Clear(); f_wall.Clear(); }
    }
    public class Fig_Wall
    {
        public int Story { get; set; }
        public string No { get; set; }
        public string GroupName { get; set; }
        public bool IsX { get; set; }
        public int[] pNo { get; set; }
        public bool IsReinface { get; set; }
        /// <summary>
        /// A new wall starts with a two-element pNo array of zeros and IsReinface set to false.
        /// </summary>
        public Fig_Wall(){ pNo =new int[2]; IsReinface = false; }

    }
    public class Fig_Pillar
    {
        public int Story { get; set; }
        public int No { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
