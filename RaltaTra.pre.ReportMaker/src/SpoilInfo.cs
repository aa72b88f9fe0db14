/*
 * Holds a building flag, a Dk value and two int score arrays, which stay null until assigned.
 */
namespace RaltaTra.pre.ReportMaker
{
    public class SpoilInfo
    {
        public bool IsOver10Building { get; set; }
        public double Dk { get; set; }
        public int[] ExistenceScore { get; set; }
        public int[] SpoiledScore { get; set; }
    }
}
