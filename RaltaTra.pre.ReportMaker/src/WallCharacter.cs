/*
 * Record for one wall entry inside a WallComposition: name, evaluation institution, Qw and Kw.
 */
namespace RaltaTra.pre.ReportMaker
{
   public class WallCharacter
    {

        public string Name { get; set; }
        public string EvaluationInstitution { get; set; }
        public double Qw { get; set; }
        public double Kw { get; set; }
    }
}
