namespace RaltaTra.pre.ReportMaker
{
    public partial class EmfMake
    {
    }
}
