// Build scaffolding while src/UI stays out of the build (see LorbeVex.csproj): the DocumentManager
// statics and the AlertForm that the Data classes read. Delete this file when the UI compiles.
namespace RaltaTra.pre.LorbeVex.UI
{
    public partial class DocumentManager
    {
        public static int FoundationGrade { get; set; }
        public static CheckModes CheckMode { get; set; } = CheckModes.Standard;
        public static double[] StoryHeight { get; set; } = { 2.8f, 2.8f, 2.8f };
        public static int DefaultDeteriorationGrade = -1;
    }

    public class AlertForm : System.Windows.Forms.Form
    {
        public AlertForm(string title, string message, bool b1 = false, bool b2 = false)
        {
            Text = title;
        }
    }
}

namespace RaltaTra.pre.LorbeVex.UI
{
    public class VirtualWallInfoPanel : System.Windows.Forms.UserControl
    {
    }
}
