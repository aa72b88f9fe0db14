using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// コンテンツのフォーム
    /// </summary>
    public class Form1 : Form
    {
    }
}
