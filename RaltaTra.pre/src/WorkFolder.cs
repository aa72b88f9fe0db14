/*
 * Shows a modal folder browser owned by the given window, with the new-folder button enabled; any
 * dialog result other than OK gives an empty string, and the using block disposes the dialog once
 * the path is read.
 */
using System.Windows.Forms;

namespace RaltaTra.pre
{
    /// <summary>
    /// 作業フォルダの選択
    /// </summary>
    public class WorkFolder
    {
        /// <summary>
        /// フォルダ選択ダイアログを開き、選択したフォルダを返す。キャンセル時は string.Empty
        /// </summary>
        /// <param name="prompt">ダイアログの説明文</param>
        /// <param name="owner">親ウィンドウ</param>
        public string WorkDialog(string prompt, IWin32Window owner)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = prompt;
                fbd.ShowNewFolderButton = true;
                return fbd.ShowDialog(owner) == DialogResult.OK ? fbd.SelectedPath : string.Empty;
            }
        }
    }
}
