using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 入力ツールのボタン
    /// </summary>
    public class RadioButton2 : RadioButton
    {
    }
}
