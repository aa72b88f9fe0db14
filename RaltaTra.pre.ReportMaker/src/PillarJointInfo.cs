/*
 * Holds one joint entry's mark, name, notice text, diameter and strength as settable properties.
 */
namespace RaltaTra.pre.ReportMaker
{
   public  class PillarJointInfo
    {
        public string Mark { get; set; }
        public string Name { get; set; }
        public string Notice1460 { get; set; }
        public double Diameter { get; set; }
        public double Strength { get; set; }
    }
}
