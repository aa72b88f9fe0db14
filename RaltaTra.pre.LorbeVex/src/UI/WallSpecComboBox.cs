/*
 * Shows board and brace specifications in a read-only drop-down, each row drawn by hand as a
 * colour swatch next to its display name. The constructor turns on owner drawing and wires
 * OnDrawItem, which WinForms calls for each row it paints. SelectedItem and SelectedText hide the
 * base members so that callers work with DocumentData, and text is matched against each item's
 * Info.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using RaltaTra.pre.WallCharaTable;
using RaltaTra.pre.WallCharaTable.Data;
using RaltaTra.pre.LorbeVex.Data;
using DocumentData = RaltaTra.pre.WallCharaTable.Data.DocumentData;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class WallSpecComboBox : ComboBox
    {
        public WallSpecComboBox()
        {
            // DropDownList blocks free typing, so the selection is always one of Items or nothing.
            DropDownStyle = ComboBoxStyle.DropDownList;

            DrawMode = DrawMode.OwnerDrawFixed;
            // DrawItem is raised only in an owner-draw mode, and OwnerDrawFixed gives every row
            // the same height.
            DrawItem += new DrawItemEventHandler(OnDrawItem);
        }

        protected void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            // The index is -1 when the control paints with no item, for example when the list is
            // empty.
            if (e.Index < 0)
                return;

            Color c;
            string name;

            if (Items[e.Index] is BoardSpec)
            {
                c = ((BoardSpec)Items[e.Index]).Color;
                name = ((DocumentData)Items[e.Index]).DisplayName;
            }
            else if (Items[e.Index] is BraceSpec)
            {
                c = ((BraceSpec)Items[e.Index]).Color;
                name = ((DocumentData)Items[e.Index]).DisplayName;
            }
            else
            {
                // Items of any other type are skipped before DrawBackground, so their rows are
                // left unpainted.
                return;
            }
            e.DrawBackground();
            Rectangle r = new Rectangle();
            r.X = e.Bounds.X + 2;
            r.Y = e.Bounds.Y + 2;
            r.Width = 18;
            // For a 20-pixel row the swatch is 18 by 15, inset 2 pixels from the top-left corner.
            r.Height = e.Bounds.Height - 5;
            e.Graphics.FillRectangle(new SolidBrush(c), r);
            e.Graphics.DrawRectangle(SystemPens.WindowText, r);

            Brush b;
            if ((e.State & DrawItemState.Selected) != (DrawItemState)0)
            {
                b = SystemBrushes.HighlightText;
            }
            else
            {
                b = SystemBrushes.WindowText;
            }
            // The vertical offset uses integer halving: a 20-pixel row with a 13-pixel font places
            // the text 3 pixels down.
            e.Graphics.DrawString(name, Font, b, e.Bounds.X + r.X + r.Width + 2,
                e.Bounds.Y + (e.Bounds.Height - Font.Height) / 2);

            if ((e.State & DrawItemState.NoFocusRect) == (DrawItemState)0)
            {
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// 選択された壁仕様
        /// </summary>
        public new DocumentData SelectedItem
        {
            get
            {
                // Returns null when nothing is selected, and the cast throws if the selected item
                // is not a DocumentData.
                return (DocumentData)base.SelectedItem;
            }
            set
            {
                base.SelectedItem = value;
            }
        }

        /// <summary>
        /// 選択した壁仕様のテキスト
        /// </summary>
        public new string SelectedText
        {
            get
            {
                if (SelectedIndex >= 0)
                    return SelectedItem.DisplayName;
                else
                    return string.Empty;
            }
            set
            {
                // Matching uses Info rather than DisplayName, so the getter's result may not
                // select back; the first match wins, and no match leaves the selection as it was.
                for (int i = 0; i < Items.Count; i++)
                {
                    if (((DocumentData)Items[i]).Info == value)
                    {
                        SelectedIndex = i;
                        break;
                    }
                }
            }
        }
    }
}
