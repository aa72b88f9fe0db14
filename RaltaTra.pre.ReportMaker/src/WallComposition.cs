/*
 * Turns a seven-part tuple into a wall group: the group name, the values from Items 6 and 7 copied
 * as given, and one WallCharacter for each entry of the parallel lists in Items 2 to 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
   public  class WallComposition
    {
        public string Group { get; set; }
        public double Sig_Qw { get; set; }
        public double Sig_Kw { get; set; }
        public List<WallCharacter> Composition { get; set; }
        public WallComposition(Tuple<string, List<string>, List<string>, List<double>, List<double>, double, double> da_) { 
            
            
            Group = da_.Item1;
            Sig_Qw = da_.Item6;
            Sig_Kw = da_.Item7;

            Composition = new List<WallCharacter>();

            // The entry count comes from Item2, so Items 3 to 5 must be at least as long or
            // indexing throws. Item2 feeds EvaluationInstitution and Item3 feeds Name.
            foreach(int i in Enumerable.Range(0,da_.Item2.Count))
            {
                WallCharacter wc = new WallCharacter();
                wc.Name = da_.Item3[i];
                wc.EvaluationInstitution = da_.Item2[i];
                wc.Qw = da_.Item4[i];
                wc.Kw = da_.Item5[i];
                Composition.Add(wc);
            }
        }
    }
}
