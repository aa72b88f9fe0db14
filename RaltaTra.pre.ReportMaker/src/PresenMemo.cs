/*
 * Data record for one calculation: type, snow flag, story, direction, Qw with two reductions, Qu,
 * Qun and a judge point.
 */
namespace RaltaTra.pre.ReportMaker
{
  public  class PresenMemo
    {
        public int CalcType { get; set; }
        public bool IsHeavySnow { get; set; }
        public int Story { get; set; }
        public bool IsDirectX { get; set; }
        public double Qw { get; set; }
        public double StateReduction { get; set; }
        public double DegradReduction { get; set; }
        public double Qu { get; set; }
        public double Qun { get; set; }
        public double JudgePoint { get; set; }
    }
}
