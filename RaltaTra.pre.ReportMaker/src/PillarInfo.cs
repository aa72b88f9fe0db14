/*
 * Builds a pillar record by reading one flat list of strings by position, with a cursor that walks
 * through fixed fields, two wall sections of varying length and the joint data after them. Field
 * order in the list is the whole contract, so any shift misaligns every later value. With at most
 * three walls per side, the list needs at least 45 entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace RaltaTra.pre.ReportMaker
{
   public class PillarInfo
    {

        public int Story { get; set; }
        public string Direct { get; set; }
        public string LineName { get; set; }
        public int No { get; set; }
        public PointF Pos { get; set; }
        public bool IsCorner { get; set; }
        public bool IsTop { get; set; }
        public bool IsBallon { get; set; }
        public List<int>[] SideWall { get; set; }
        public List<double>[] WallStrength {get;set;}
        public double DiffWallStrength { get; set; }
        public double Correction { get; set; }
        public double A { get; set; }
        public double B { get; set; }
        public double L { get; set; }
        public double N { get; set; }
        public double UpperAxisForce { get; set; }
        public int[] UnderPillar { get; set; }
        public string[] Joint { get; set; }
        public double[] JointStreangth { get; set; }
        public bool IsAdapt { get; set; }
        public string[] JointRank { get; set; }
        public int[] numberOfLines { get; set; }

        public PillarInfo(List<string> da_)
        { 
           int c =0;
            Story = int.Parse(da_[c++]);
            Direct = da_[c++].Trim();
            LineName = da_[c++].Trim();
            No =int.Parse( da_[c++]);
            Pos = new PointF(float.Parse(da_[c++]), float.Parse(da_[c++]));
            // A flag is true when its uppercased text contains TRUE anywhere, so "true" and "True"
            // both count, and anything else, including empty text, is false.
            IsCorner = da_[c++].ToUpper().Contains("TRUE");
            IsTop = da_[c++].ToUpper().Contains("TRUE");
            IsBallon = da_[c++].ToUpper().Contains("TRUE");

            int buf = 0;
            SideWall = new List<int>[2];
            WallStrength = new List<double>[2];
            foreach(int j in Enumerable.Range(0,2))
            {
                SideWall[j] = new List<int>();
                WallStrength[j] = new List<double>();
            }
            // Each side gives a declared wall count followed by that many id/strength pairs, but
            // at least three pairs are always read. A pair whose id is 0 or cannot be parsed is
            // dropped from both lists together, which keeps SideWall and WallStrength
            // index-aligned.
            int wallSave1 = int.Parse(da_[c++]);

            int cS = wallSave1;
            if (cS < 3) { cS = 3; }
            double wallSave1_1 = 0;
            foreach (int j in Enumerable.Range(0, cS))
            {
                int.TryParse(da_[c++], out buf);
                // A strength that cannot be parsed becomes 0, but it is still stored if its id is
                // nonzero.
                double.TryParse(da_[c++], out wallSave1_1);
                if (buf != 0)
                {
                    SideWall[0].Add(buf);
                    WallStrength[0].Add(wallSave1_1);
                }
            }
            int wallSave2 = int.Parse(da_[c++]);
            int cD = wallSave2;
            if (cD < 3) { cD = 3; }

             wallSave1_1 = 0;
            foreach (int j in Enumerable.Range(0, cD))
            {
                int.TryParse(da_[c++], out buf);
                double.TryParse(da_[c++], out wallSave1_1);
                if (buf != 0)
                {
                    SideWall[1].Add(buf);
                    WallStrength[1].Add(wallSave1_1);
                }
            }

            // Two fields are skipped here without being stored.
            c += 2;//側辺長乗り
            // These seven values use double.Parse, so a malformed entry throws instead of
            // defaulting to 0.
            DiffWallStrength = double.Parse(da_[c++]);
            Correction = double.Parse(da_[c++]);
            A= double.Parse(da_[c++]);
            B = double.Parse(da_[c++]);
            L = double.Parse(da_[c++]);
            N = double.Parse(da_[c++]);
            UpperAxisForce = double.Parse(da_[c++]);
            UnderPillar = new int[5];
            // Under-pillar numbers and joint strengths that cannot be parsed become 0.
            foreach (int j in Enumerable.Range(0, 5))
            {
                int.TryParse(da_[c++], out buf);
                UnderPillar[j] = buf;

            }
            Joint = new string[] { da_[c++].Trim(), da_[c++].Trim() }; ;
            JointStreangth = new double[2];
            foreach(int i in Enumerable.Range(0,2))
            {
                double u = 0.0;
                double.TryParse(da_[c++],out u);
                JointStreangth[i] = u;

            }

            IsAdapt = da_[c++].ToUpper().Contains("TRUE");
            // The third rank is the last field read, so the cursor is not advanced after it.
            JointRank = new string[] { da_[c++].Trim(), da_[c++].Trim(), da_[c].Trim() };
            // Line counts come from the declared wall counts, not from the walls kept, and are
            // rounded up and never below 1: a count of 5 gives 2 and then 3, and a count of 0
            // gives 0 and then 1.
            numberOfLines = new int[] {wallSave1/2,wallSave2/2 };
                if(wallSave1 % 2==1) { numberOfLines[0]++; }
            if (wallSave2 % 2 == 1) { numberOfLines[1]++; }
            if (numberOfLines[0] == 0) { numberOfLines[0] = 1; }
            if (numberOfLines[1] == 0) { numberOfLines[1] = 1; }

        }
    }
}
