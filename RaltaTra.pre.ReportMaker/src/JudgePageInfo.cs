/*
 * Plain data holder for the judgement page: owner name, judgePoint_min, message strings with
 * integer marks for the ground, geo and found checks, plus otherMessage.
 */
namespace RaltaTra.pre.ReportMaker
{
    public class JudgePageInfo
    {
        public string OwnerName { get; set; }
        public double judgePoint_min { get; set; }
        public string geoMessage { get; set; }
        public string groundMessage { get; set; }
        public string foundMessage { get; set; }
        public string otherMessage { get; set; }
        public int groundMark { get; set; }
        public int geoMark { get; set; }
        public int foundMark { get; set; }
    }
}
