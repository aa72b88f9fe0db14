/*
 * Base panel for editing the selected elements. SetData stores the selection and calls ShowValue,
 * which subclasses override to fill their controls while _isSetting is true. Subclass control
 * handlers call ChangeData, which clones each element and applies the edit to the clones. It then
 * makes the clones the current selection and reports the after and before lists to the registered
 * handler as a Changed event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cad;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 選択した要素の情報パネルの基底クラス。変更はデータの複製に加え、変更前後のデータをハンドラに渡す
    /// </summary>
    public class DataInfoPanel : UserControl
    {
        protected List<DocumentData> _dataList = new List<DocumentData>();
        private GlyphEventHandler _dataChanged;

        /// <summary>
        /// コントロールに値を設定中は真 (変更を通知しない)
        /// </summary>
        protected bool _isSetting;

        public DocumentManager DocumentManager { get; set; }

        public void SetData(List<DocumentData> dataList)
        {
            _dataList = dataList;
            SetValue();
        }

        public void SetDataChangedHandler(GlyphEventHandler handler)
        {
            _dataChanged = handler;
        }

        /// <summary>
        /// データの値をコントロールに表示する
        /// </summary>
        public void SetValue()
        {
            if (_dataList.Count == 0) return;
            _isSetting = true;
            // With several elements selected, only the first one's values are shown.
            ShowValue(_dataList[0]);
            _isSetting = false;
        }

        protected virtual void ShowValue(DocumentData data)
        {
        }

        /// <summary>
        /// 選択データの複製に変更を加えて、変更を通知する
        /// </summary>
        protected void ChangeData(Action<DocumentData> change)
        {
            // Nothing happens while values are being shown, when no handler is set, or when
            // nothing is selected.
            if (_isSetting || _dataChanged == null || _dataList.Count == 0) return;
            var before = new List<Glyph>(_dataList);
            var after = _dataList.Select(data => data.Clone()).ToList();
            after.ForEach(change);
            // Later edits build on the clones, while the originals held in before are left
            // unchanged.
            _dataList = after;
            _dataChanged(this, new GlyphEventArgs(null, null, after, before, GlyphEventArgs.GlyphEventTypes.Changed));
        }

        /// <summary>
        /// 劣化度のコンボボックスの選択 (1～3、未設定は -1)
        /// </summary>
        protected static void SetGrade(ComboBox comboBox, int grade)
        {
            // With three items, grade 2 selects index 1, and grades 0 or 4 select -1, which leaves
            // the box blank.
            comboBox.SelectedIndex = grade < 1 || grade > comboBox.Items.Count ? -1 : grade - 1;
        }
    }
}
