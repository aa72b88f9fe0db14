// Stand-in for the AdvancedDataGridView tree grid (TreeGridView, TreeGridNode, TreeGridColumn, TreeGridNodeCollection),
// which is not to be had as a package in this form. Written from the callers in 003 (DataTreeView.cs, TreeGridDataNode.cs):
// a DataGridView whose rows are tree nodes; the rows of expanded nodes are shown, the tree column draws the indent,
// the +/- box (click it to expand or collapse) and the node image; a mouse click in another column raises NodeClicked, in place of the cell's own click.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    public class TreeGridView : DataGridView
    {
        public delegate void NodeClickEventHandler(object sender, TreeGridNode node, MouseEventArgs e);

        public event NodeClickEventHandler NodeClicked;

        private readonly TreeGridNodeCollection _nodes;

        public TreeGridView()
        {
            _nodes = new TreeGridNodeCollection(this, null);
        }

        public TreeGridNodeCollection Nodes
        {
            get { return _nodes; }
        }

        public ImageList ImageList { get; set; }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (!IsNodeClickCell(e.RowIndex, e.ColumnIndex))
            {
                return;
            }
            TreeGridNode node = Rows[e.RowIndex] as TreeGridNode;
            if (node != null && NodeClicked != null)
            {
                NodeClicked(this, node, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta));
            }
        }

        // A click in another column is handled by NodeClicked alone: the cell's own click would change it a second time.
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (!IsNodeClickCell(e.RowIndex, e.ColumnIndex)) base.OnCellClick(e);
        }

        // A data cell outside the tree column: its clicks go to NodeClicked.
        private bool IsNodeClickCell(int row, int column)
        {
            return row >= 0 && column >= 0 && !(Columns[column] is TreeGridColumn);
        }

        // Inserts the rows of node and of its shown descendants at index; returns the index after them.
        internal int ShowRows(TreeGridNode node, int index)
        {
            Rows.Insert(index++, node);
            if (node.Expanded())
            {
                foreach (TreeGridNode child in node.Nodes)
                {
                    index = ShowRows(child, index);
                }
            }
            return index;
        }

        // Removes the rows of the shown descendants of node.
        internal void HideChildRows(TreeGridNode node)
        {
            foreach (TreeGridNode child in node.Nodes)
            {
                if (child.IsShown)
                {
                    HideChildRows(child);
                    Rows.Remove(child);
                }
            }
        }
    }

    public class TreeGridNode : DataGridViewRow
    {
        private TreeGridNodeCollection _nodes;
        private bool _expanded;

        public TreeGridNode()
        {
        }

        internal TreeGridView Grid { get; set; }

        public TreeGridNode Parent { get; internal set; }

        public TreeGridNodeCollection Nodes
        {
            get
            {
                if (_nodes == null)
                {
                    _nodes = new TreeGridNodeCollection(Grid, this);
                }
                return _nodes;
            }
        }

        public object Data { get; set; }

        public Image Image { get; set; }

        public int ImageIndex { get; set; } = -1;

        public int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        internal bool HasChildren
        {
            get { return _nodes != null && _nodes.Count > 0; }
        }

        // True while the node has a row in the grid.
        internal bool IsShown
        {
            get { return DataGridView != null && Index >= 0; }
        }

        public bool Expanded()
        {
            return _expanded;
        }

        /// <summary>
        /// Always returns true and raises no expanding or expanded events in this stub, unlike the
        /// library's TreeGridNode, whose Expand goes through the grid's NodeExpanding event, which
        /// can cancel it and make Expand return false; Collapse below likewise skips
        /// NodeCollapsing.
        /// </summary>
        public bool Expand()
        {
            if (!_expanded)
            {
                _expanded = true;
                if (IsShown && HasChildren)
                {
                    int index = Index + 1;
                    foreach (TreeGridNode child in Nodes)
                    {
                        index = Grid.ShowRows(child, index);
                    }
                }
                InvalidateTreeCell();
            }
            return true;
        }

        public bool Collapse()
        {
            if (_expanded)
            {
                _expanded = false;
                if (IsShown)
                {
                    Grid.HideChildRows(this);
                }
                InvalidateTreeCell();
            }
            return true;
        }

        // A node without a row counts as not selected.
        public override bool Selected
        {
            get { return IsShown && base.Selected; }
            set
            {
                if (IsShown)
                {
                    base.Selected = value;
                }
            }
        }

        internal void InvalidateTreeCell()
        {
            if (IsShown)
            {
                Grid.InvalidateRow(Index);
            }
        }

        // Number of rows shown for the descendants of this node.
        internal int ShownDescendantCount()
        {
            int count = 0;
            if (_expanded && _nodes != null)
            {
                foreach (TreeGridNode child in _nodes)
                {
                    count += 1 + child.ShownDescendantCount();
                }
            }
            return count;
        }
    }

    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private readonly List<TreeGridNode> _list = new List<TreeGridNode>();
        private readonly TreeGridView _grid;
        private readonly TreeGridNode _owner;

        internal TreeGridNodeCollection(TreeGridView grid, TreeGridNode owner)
        {
            _grid = grid;
            _owner = owner;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public TreeGridNode this[int index]
        {
            get { return _list[index]; }
        }

        public TreeGridNode Add(params object[] values)
        {
            TreeGridNode node = new TreeGridNode();
            node.Grid = _grid;
            node.Parent = _owner;
            node.CreateCells(_grid, values);

            bool show = _owner == null || (_owner.IsShown && _owner.Expanded());
            int index = _owner == null ? _grid.Rows.Count : _owner.Index + 1 + _owner.ShownDescendantCount();
            _list.Add(node);
            if (show)
            {
                _grid.Rows.Insert(index, node);
            }
            if (_owner != null && _list.Count == 1)
            {
                _owner.InvalidateTreeCell();
            }
            return node;
        }

        // Removes the node that is the given object or holds it as Data.
        public void Remove(object item)
        {
            int i = _list.FindIndex(n => n == item || n.Data == item);
            if (i >= 0)
            {
                RemoveAt(i);
            }
        }

        public void RemoveAt(int index)
        {
            TreeGridNode node = _list[index];
            if (node.IsShown)
            {
                _grid.HideChildRows(node);
                _grid.Rows.Remove(node);
            }
            _list.RemoveAt(index);
            if (_owner != null && _list.Count == 0)
            {
                _owner.InvalidateTreeCell();
            }
        }

        public void Clear()
        {
            while (_list.Count > 0)
            {
                RemoveAt(_list.Count - 1);
            }
        }

        public IEnumerator<TreeGridNode> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }

    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        public TreeGridColumn()
        {
            CellTemplate = new TreeGridCell();
        }

        public Image DefaultNodeImage { get; set; }
    }

    public class TreeGridCell : DataGridViewTextBoxCell
    {
        private const int IndentWidth = 16;
        private const int GlyphSize = 9;

        private Image NodeImage(TreeGridNode node)
        {
            if (node.Image != null)
            {
                return node.Image;
            }
            TreeGridView grid = DataGridView as TreeGridView;
            if (grid != null && grid.ImageList != null && node.ImageIndex >= 0 && node.ImageIndex < grid.ImageList.Images.Count)
            {
                return grid.ImageList.Images[node.ImageIndex];
            }
            TreeGridColumn column = OwningColumn as TreeGridColumn;
            return column == null ? null : column.DefaultNodeImage;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            TreeGridNode node = OwningRow as TreeGridNode;
            if (node == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            Image image = NodeImage(node);
            int glyphLeft = cellBounds.Left + node.Level * IndentWidth + 4;
            int imageLeft = glyphLeft + IndentWidth;
            int textLeft = imageLeft + (image == null ? 0 : image.Width + 3);

            DataGridViewCellStyle style = new DataGridViewCellStyle(cellStyle);
            style.Padding = new Padding(textLeft - cellBounds.Left, cellStyle.Padding.Top, cellStyle.Padding.Right, cellStyle.Padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, style, advancedBorderStyle, paintParts);

            int middle = cellBounds.Top + cellBounds.Height / 2;
            if (node.HasChildren)
            {
                Rectangle box = new Rectangle(glyphLeft, middle - GlyphSize / 2, GlyphSize - 1, GlyphSize - 1);
                graphics.FillRectangle(Brushes.White, box);
                graphics.DrawRectangle(Pens.Gray, box);
                graphics.DrawLine(Pens.Black, box.Left + 2, middle, box.Right - 2, middle);
                if (!node.Expanded())
                {
                    graphics.DrawLine(Pens.Black, box.Left + box.Width / 2, box.Top + 2, box.Left + box.Width / 2, box.Bottom - 2);
                }
            }
            if (image != null)
            {
                graphics.DrawImage(image, imageLeft, middle - image.Height / 2, image.Width, image.Height);
            }
        }

        // A click on the +/- box (or a double click on the cell) expands or collapses the node.
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnMouseDown(e);
            TreeGridNode node = OwningRow as TreeGridNode;
            if (node == null || !node.HasChildren)
            {
                return;
            }
            int glyphLeft = node.Level * IndentWidth + 4;
            if (e.X >= glyphLeft && e.X < glyphLeft + IndentWidth)
            {
                Toggle(node);
            }
        }

        protected override void OnDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnDoubleClick(e);
            TreeGridNode node = OwningRow as TreeGridNode;
            if (node != null && node.HasChildren)
            {
                Toggle(node);
            }
        }

        private static void Toggle(TreeGridNode node)
        {
            if (node.Expanded())
            {
                node.Collapse();
            }
            else
            {
                node.Expand();
            }
        }
    }
}
