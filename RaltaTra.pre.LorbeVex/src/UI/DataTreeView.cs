/*
 * Lists one story's drawing data in a dockable two-column tree grid. There are seven fixed
 * category rows, with item rows under them. Exterior walls and braces sit one level deeper, under
 * a group row per spec. Data enters through SetData, AddData, RemoveData and HandleDataChanged.
 * Selection is synced both ways: HandleSelectionChanged copies data to tree, and HandleSelect
 * copies tree to data and raises DataSelectionChanged. The shared _needToNotifyHandleSelect flag
 * stops programmatic changes from echoing back. Clicking icon cells changes view modes, and
 * SetDataViewMode pushes the resulting visibility onto the data before DataViewModeChanged is
 * raised.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using WeifenLuo.WinFormsUI.Docking;
using AdvancedDataGridView;
using Cad;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// Each row has two cells: index 0 is the tree label column from the designer, and index 1 is
    /// the icon column that InitializeNodes appends. Every method reaches cells by those indexes.
    /// </summary>
    public class DataTreeView : DockContent
    {
        /// <summary>
        /// These category rows are created once in InitializeNodes and are never removed; ClearData
        /// only empties their children.
        /// </summary>
        private TreeGridNode _outlineNode;
        private TreeGridNode _roomNode;
        private TreeGridNode _intWallNode;
        private TreeGridNode _extWallNode;
        private TreeGridNode _braceNode;
        private TreeGridNode _windowNode;
        private TreeGridNode _pillarNode;

        private System.ComponentModel.IContainer components = null;
        private TreeGridView _treeGridView;
        private ImageList imageList1;
        private TreeGridColumn ColumnTree;

        /// <summary>
        /// Raised by HandleSelect after the tree's selection has been copied onto the data items,
        /// and only while notification is enabled.
        /// </summary>
        public event EventHandler DataSelectionChanged;
        /// <summary>
        /// Raised by HandleClicked after view modes change and visibility has been pushed to the
        /// data.
        /// </summary>
        public event EventHandler DataViewModeChanged;

        /// <summary>
        /// Cleared around every programmatic change to rows or selection, so the SelectionChanged
        /// events those changes fire are ignored by HandleSelect. They then neither write selection
        /// back to the data nor raise DataSelectionChanged. Each method that clears it sets it true
        /// again at its end.
        /// </summary>
        private bool _needToNotifyHandleSelect = true;

        /// <summary>
        /// Selection colors used by item rows only; root rows and spec group rows use a white
        /// background with black text, so selecting them shows no highlight.
        /// </summary>
        private static Color _selectedBackColor = Color.LightCyan;
        private static Color _selectedForeColor = Color.Black;

        public DataTreeView()
        {
            // Must run first, since it creates _treeGridView and the label column that later
            // becomes cell 0.
            InitializeComponent();

            _treeGridView.DefaultValuesNeeded += this.DataGridView1_DefaultValuesNeeded;
            _treeGridView.SelectionChanged += HandleSelect;
            _treeGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // NodeClicked drives view mode changes, while SelectionChanged drives the tree-to-data
            // selection sync.
            _treeGridView.NodeClicked += new TreeGridView.NodeClickEventHandler(HandleClicked);

            InitializeNodes();
        }

        private void InitializeNodes()
        {
            // Suppresses HandleSelect while root rows are added and CurrentCell is cleared, since
            // both can raise SelectionChanged.
            _needToNotifyHandleSelect = false;

            Font selectedFont = new Font(_treeGridView.DefaultCellStyle.Font, FontStyle.Bold);

            // Added after the designer's tree column, so it becomes column index 1, the icon cell
            // every other method reads as Cells[1].
            DataGridViewIconColumn column = new DataGridViewIconColumn();
            column.Width = 35;
            column.Resizable = DataGridViewTriState.False;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            column.DefaultCellStyle.NullValue = null;
            column.ValuesAreIcons = true;
            _treeGridView.Columns.Add(column);

            // Each root's ImageIndex follows the key order of imageList1. That is why the window
            // root uses 3 and the exterior wall root 4, even though the window root is added
            // before it.
            _outlineNode = _treeGridView.Nodes.Add(new object[] { "外周（ライン）", DataGridViewIconCell._visibleIcon });
            _outlineNode.ImageIndex = 0;

            _roomNode = _treeGridView.Nodes.Add(new object[] { "用途（部屋）", DataGridViewIconCell._visibleIcon });
            _roomNode.ImageIndex = 1;

            _intWallNode = _treeGridView.Nodes.Add(new object[] { "間仕切り", DataGridViewIconCell._visibleIcon });
            _intWallNode.ImageIndex = 2;

            _windowNode = _treeGridView.Nodes.Add(new object[] { "窓・ドア", DataGridViewIconCell._visibleIcon });
            _windowNode.ImageIndex = 3;

            _extWallNode = _treeGridView.Nodes.Add(new object[] { "面材要素", DataGridViewIconCell._visibleIcon });
            _extWallNode.ImageIndex = 4;

            _braceNode = _treeGridView.Nodes.Add(new object[] { "筋かい", DataGridViewIconCell._visibleIcon });
            _braceNode.ImageIndex = 5;

            _pillarNode = _treeGridView.Nodes.Add(new object[] { "柱", DataGridViewIconCell._visibleIcon });
            _pillarNode.ImageIndex = 6;

            // Root icon cells are flagged IsRoot, which HandleClicked and InquiryVisible use to
            // treat them as the top of the visibility chain.
            foreach (TreeGridNode node in _treeGridView.Nodes)
            {
                node.Cells[0].Style.SelectionBackColor = Color.White;
                node.Cells[0].Style.SelectionForeColor = Color.Black;
                (node.Cells[1] as DataGridViewIconCell).IsRoot = true;
            }
            // Clears the grid's initial current cell so that no row starts selected.
            _treeGridView.CurrentCell = null;

            _needToNotifyHandleSelect = true;
        }
        private void Form1_Load(object sender, EventArgs e)
        {

        }
        void Form1_Shown(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Gives rows the grid creates itself the visible icon in column 1; rows added through
        /// Nodes.Add pass their icon explicitly.
        /// </summary>
        void DataGridView1_DefaultValuesNeeded(object sender,
            DataGridViewRowEventArgs e)
        {
            e.Row.Cells[1].Value
                = DataGridViewIconCell._visibleIcon;
        }

        #region データの追加

        /// <summary>
        /// Rebuilds the tree for one story: all item rows are cleared, then each entry whose Story
        /// equals story is added. The foreach casts each element to DocumentData, so an element of
        /// another type throws InvalidCastException.
        /// </summary>
        public void SetData(IEnumerable<DocumentData> list, int story)
        {
            _needToNotifyHandleSelect = false;

            ClearData();

            foreach (DocumentData d in list)
            {
                if (d.Story == story)
                {
                    AddData(d);
                }
            }

            _needToNotifyHandleSelect = true;
        }
        /// <summary>
        /// Adds rows without clearing existing ones, and skips entries from other stories. Although
        /// the parameter is typed object, the foreach casts each element to DocumentData.
        /// </summary>
        public void AddData(IEnumerable<object> list, int story)
        {
            _needToNotifyHandleSelect = false;

            foreach (DocumentData d in list)
            {
                if (d.Story == story)
                {
                    AddData(d);
                }
            }

            _needToNotifyHandleSelect = true;
        }
        /// <summary>
        /// Dispatches on runtime type to the matching Add method; an object of none of the seven
        /// types adds no row. The checks run in this order, so a type that passes more than one
        /// test goes to the first.
        /// </summary>
        private void AddData(Object d)
        {
            if (d is Outline)
            {
                AddOutline((Outline)d, null);
            }
            else if (d is Room)
            {
                AddRoom((Room)d, null);
            }
            else if (d is InternalWall)
            {
                AddIntWall((InternalWall)d, null);
            }
            else if (d is ExternalWall)
            {
                AddExtWall((ExternalWall)d);
            }
            else if (d is Brace)
            {
                AddBrace((Brace)d);
            }
            else if (d is Window)
            {
                AddWindow((Window)d, null);
            }
            else if (d is Pillar)
            {
                AddPillar((Pillar)d, null);
            }
        }
        /// <summary>
        /// Existing outline rows are cleared first, so this category holds at most one row. As a
        /// result count is always 1 and the label is the outline's Name followed by 1.
        /// </summary>
        private void AddOutline(Outline outline, string name)
        {
            _outlineNode.Nodes.Clear();

            int count = _outlineNode.Nodes.Count + 1;
            string name2 = outline.Name + count.ToString();
            TreeGridNode node = _outlineNode.Nodes.Add(new object[] { name2, DataGridViewIconCell._halfVisibleIcon });

            SetDataRow(node, outline);
        }
        /// <summary>
        /// The label is the room name followed by its type text in parentheses; ChangeRoom builds
        /// the same text.
        /// </summary>
        private void AddRoom(Room room, string name)
        {
            int count = _roomNode.Nodes.Count;
            string name2 = room.RoomName  
                + "(" + Room.RoomTypeString(room.Type) + ")";
            TreeGridNode node = _roomNode.Nodes.Add(new object[] { name2, DataGridViewIconCell._halfVisibleIcon });

            SetDataRow(node, room);
        }
        /// <summary>
        /// The label is Name plus a number taken from the current child count: with two walls
        /// already listed, the new one gets Name followed by 3. Numbers are not reassigned after
        /// removals.
        /// </summary>
        private void AddIntWall(InternalWall wall, string name)
        {
            int count = _intWallNode.Nodes.Count + 1;
            string name2 = wall.Name + count.ToString();
            TreeGridNode node = _intWallNode.Nodes.Add(new object[] { name2, DataGridViewIconCell._halfVisibleIcon });

            SetDataRow(node, wall);
        }
        /// <summary>
        /// Reuses the first group row whose BoardSpec Info is == to the wall's spec Info; otherwise
        /// it creates a group row with a 15 by 15 swatch filled with the spec color. The lookup
        /// relies on every row under _extWallNode being such a group carrying a BoardSpec.
        /// </summary>
        private void AddExtWall(ExternalWall wall)
        {
            TreeGridNode specNode = null;
            foreach (TreeGridNode existingNode in _extWallNode.Nodes)
            {
                BoardSpec spec = existingNode.Data as BoardSpec;
                if (wall.Spec.Info == spec.Info)
                {
                    specNode = existingNode;
                    break;
                }
            }
            if (specNode == null)
            {
                specNode = _extWallNode.Nodes.Add(new object[] { wall.Spec.Info, DataGridViewIconCell._halfVisibleIcon });

                // The Graphics is disposed after drawing, while the bitmap stays with the row as
                // its image.
                Bitmap bm = new Bitmap(15, 15);
                Graphics gr = Graphics.FromImage(bm);
                gr.Clear(wall.Spec.Color);
                specNode.Image = bm;
                gr.Dispose();

                SetSpecRow(specNode, wall.Spec);
            }

            // The wall row carries the same Info text as its group row.
            TreeGridNode node = specNode.Nodes.Add(new object[] { wall.Spec.Info, DataGridViewIconCell._halfVisibleIcon });

            SetDataRow(node, wall);
        }
        /// <summary>
        /// Same grouping as AddExtWall, keyed on BraceSpec Info under the brace root.
        /// </summary>
        private void AddBrace(Brace wall)
        {
            TreeGridNode specNode = null;
            foreach (TreeGridNode existingNode in _braceNode.Nodes)
            {
                BraceSpec spec = existingNode.Data as BraceSpec;
                if (wall.Spec.Info == spec.Info)
                {
                    specNode = existingNode;
                    break;
                }
            }
            if (specNode == null)
            {
                specNode = _braceNode.Nodes.Add(new object[] { wall.Spec.Info, DataGridViewIconCell._halfVisibleIcon });

                Bitmap bm = new Bitmap(15, 15);
                Graphics gr = Graphics.FromImage(bm);
                gr.Clear(wall.Spec.Color);
                specNode.Image = bm;
                gr.Dispose();

                SetSpecRow(specNode, wall.Spec);
            }

            TreeGridNode node = specNode.Nodes.Add(new object[] { wall.Spec.Info, DataGridViewIconCell._halfVisibleIcon });

            SetDataRow(node, wall);
        }
        /// <summary>
        /// The label is only the window type text, so windows of the same type show identical
        /// labels; ChangeWindow rebuilds this text.
        /// </summary>
        private void AddWindow(Window w, string name)
        {
            int count = _windowNode.Nodes.Count;
            string name2 = Window.WindowTypeString(w.WindowType);
            TreeGridNode node = _windowNode.Nodes.Add(new object[] { name2, DataGridViewIconCell._halfVisibleIcon });

            SetDataRow(node, w);
        }
        /// <summary>
        /// Numbered from the pillar child count in the same way as AddIntWall.
        /// </summary>
        private void AddPillar(Pillar p, string name)
        {
            int count = _pillarNode.Nodes.Count + 1;
            string name2 = p.Name + count.ToString();
            TreeGridNode node = _pillarNode.Nodes.Add(new object[] { name2, DataGridViewIconCell._halfVisibleIcon });

            SetDataRow(node, p);
        }
        /// <summary>
        /// Item row setup: the icon cell is read-only to direct edits, and Follow mode makes
        /// InquiryVisible resolve the row's visibility from its parents. Data links the row to the
        /// object that the selection and visibility sync write to.
        /// </summary>
        private void SetDataRow(TreeGridNode node, object obj)
        {
            node.Cells[0].Style.SelectionBackColor = _selectedBackColor;
            node.Cells[0].Style.SelectionForeColor = _selectedForeColor;
            node.Cells[1].ReadOnly = true;
            (node.Cells[1] as DataGridViewIconCell).DataViewMode = DataViewModes.Follow;
            node.Data = obj;
        }
        /// <summary>
        /// Spec group row setup: like item rows but with white selection colors. Data holds the
        /// spec rather than a DocumentData, which is how SetDataViewMode and the selection methods
        /// tell groups from items.
        /// </summary>
        private void SetSpecRow(TreeGridNode node, object obj)
        {
            node.Cells[0].Style.SelectionBackColor = Color.White;
            node.Cells[0].Style.SelectionForeColor = Color.Black;
            node.Cells[1].ReadOnly = true;
            (node.Cells[1] as DataGridViewIconCell).DataViewMode = DataViewModes.Follow;
            node.Data = obj;
        }
        /// <summary>
        /// Empties every category but keeps the seven root rows and their icon modes.
        /// </summary>
        public void ClearData()
        {
            foreach (TreeGridNode node in _treeGridView.Nodes)
            {
                node.Nodes.Clear();
            }
        }

        #endregion データの追加

        #region データの削除

        /// <summary>
        /// Removes rows for entries on the given story, then clears the grid selection.
        /// HandleSelect is suppressed throughout, so neither step changes the data's Selected
        /// flags.
        /// </summary>
        public void RemoveData(IEnumerable<object> list, int story)
        {
            _needToNotifyHandleSelect = false;

            foreach (DocumentData d in list)
            {
                if (d.Story == story)
                {
                    RemoveData(d);
                }
            }
            _treeGridView.ClearSelection();

            _needToNotifyHandleSelect = true;
        }
        /// <summary>
        /// Same type dispatch as AddData; types outside the seven remove nothing.
        /// </summary>
        private void RemoveData(Object d)
        {
            if (d is Outline)
            {
                RemoveOutline((Outline)d);
            }
            else if (d is Room)
            {
                RemoveRoom((Room)d);
            }
            else if (d is InternalWall)
            {
                RemoveIntWall((InternalWall)d);
            }
            else if (d is ExternalWall)
            {
                RemoveExtWall((ExternalWall)d);
            }
            else if (d is Brace)
            {
                RemoveBrace((Brace)d);
            }
            else if (d is Window)
            {
                RemoveWindow((Window)d);
            }
            else if (d is Pillar)
            {
                RemovePillar((Pillar)d);
            }
        }
        /// <summary>
        /// Passes the data object itself to the child collection's Remove, which is how rows are
        /// matched to data here.
        /// </summary>
        private void RemoveOutline(Outline outline)
        {
            _outlineNode.Nodes.Remove(outline);
        }
        private void RemoveRoom(Room room)
        {
            _roomNode.Nodes.Remove(room);
        }
        private void RemoveIntWall(InternalWall wall)
        {
            _intWallNode.Nodes.Remove(wall);
        }
        /// <summary>
        /// The wall may sit under any group, so removal is tried under each one, and groups left
        /// empty are pruned afterwards.
        /// </summary>
        private void RemoveExtWall(ExternalWall wall)
        {
            foreach (TreeGridNode node in _extWallNode.Nodes)
            {
                node.Nodes.Remove(wall);
            }
            // The index only advances when a group is kept, because RemoveAt shifts later groups
            // down. For child counts [0, 2, 0]: i=0 removes to [2, 0], i=0 keeps, i=1 removes,
            // leaving [2].
            for (int i = 0; i < _extWallNode.Nodes.Count; )
            {
                if (_extWallNode.Nodes[i].Nodes.Count == 0)
                {
                    _extWallNode.Nodes.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
        /// <summary>
        /// Same two steps as RemoveExtWall, applied to the brace groups.
        /// </summary>
        private void RemoveBrace(Brace wall)
        {
            foreach (TreeGridNode node in _braceNode.Nodes)
            {
                node.Nodes.Remove(wall);
            }
            for (int i = 0; i < _braceNode.Nodes.Count; )
            {
                if (_braceNode.Nodes[i].Nodes.Count == 0)
                {
                    _braceNode.Nodes.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
        private void RemoveWindow(Window w)
        {
            _windowNode.Nodes.Remove(w);
        }
        private void RemovePillar(Pillar p)
        {
            _pillarNode.Nodes.Remove(p);
        }

        #endregion データの削除

        #region データの変更


        /// <summary>
        /// Removing and re-adding moves the wall to the group for its current spec. If it was the
        /// only member of the old group, that group is pruned and a new one with a fresh swatch is
        /// made. The loop then expands the group whose Data is == wall.Spec and selects the wall
        /// row. HandleDataChanged has HandleSelect suppressed at this point, so that selection is
        /// not copied back.
        /// </summary>
        private void ChangeExtWall(ExternalWall wall)
        {
            // パラメータ変更の場合、
            RemoveExtWall(wall);
            AddExtWall(wall);

            // 選択したノードまで展開
            foreach (TreeGridNode specNode in _extWallNode.Nodes)
            {
                if (specNode.Data as BoardSpec == wall.Spec)
                {
                    if (!specNode.Expanded())
                    {
                        specNode.Expand();
                    }
                    foreach (TreeGridNode node in specNode.Nodes)
                    {
                        if (node.Data as ExternalWall == wall)
                        {
                            if (!node.Expanded())
                            {
                                node.Expand();
                            }
                            node.Selected = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same regroup, expand and select steps as ChangeExtWall, for braces.
        /// </summary>
        private void ChangeBrace(Brace wall)
        {
            // パラメータ変更の場合、
            RemoveBrace(wall);
            AddBrace(wall);

            // 選択したノードまで展開
            foreach (TreeGridNode specNode in _braceNode.Nodes)
            {
                if (specNode.Data as BraceSpec == wall.Spec)
                {
                    if (!specNode.Expanded())
                    {
                        specNode.Expand();
                    }
                    foreach (TreeGridNode node in specNode.Nodes)
                    {
                        if (node.Data as Brace == wall)
                        {
                            if (!node.Expanded())
                            {
                                node.Expand();
                            }
                            node.Selected = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only the label text changes; the row keeps its place.
        /// </summary>
        private void ChangeWindow(Window w)
        {
            string name2 = Window.WindowTypeString(w.WindowType);
            foreach (TreeGridNode node in _windowNode.Nodes)
            {
                if (node.Data == w)
                {
                    node.Cells[0].Value = name2;
                }
            }
        }

        /// <summary>
        /// Rewrites the room row's label in place, in the format AddRoom uses.
        /// </summary>
        private void ChangeRoom(Room r)
        {
            string name2 = r.RoomName +
                "(" + Room.RoomTypeString(r.Type) + ")";
            foreach (TreeGridNode node in _roomNode.Nodes)
            {
                if (node.Data == r)
                {
                    node.Cells[0].Value = name2;
                }
            }
        }
        /// <summary>
        /// Applies edits to data already listed: rooms and windows are relabelled, exterior walls
        /// and braces are regrouped, and other types are ignored. The foreach casts each Glyph to
        /// DocumentData. Refresh repaints once after all changes.
        /// </summary>
        public void HandleDataChanged(IEnumerable<Glyph> list)
        {
            _needToNotifyHandleSelect = false;

            foreach (DocumentData d in list)
            {
                if (d is Room)
                {
                    ChangeRoom((Room)d);
                }
                else if (d is ExternalWall)
                {
                    ChangeExtWall((ExternalWall)d);
                }
                else if (d is Brace)
                {
                    ChangeBrace((Brace)d);
                }
                else if (d is Window)
                {
                    ChangeWindow((Window)d);
                }
            }

            _needToNotifyHandleSelect = true;

            Refresh();
        }

        /// <summary>
        /// Redraws every group swatch from its spec's current color, so a changed spec color shows
        /// even though no wall or brace was re-added. Each group's Data must be a BoardSpec or
        /// BraceSpec.
        /// </summary>
        public void RefreshWallSpec()
        {
            foreach (TreeGridNode node in _extWallNode.Nodes)
            {
                BoardSpec spec = node.Data as BoardSpec;
                Bitmap bm = new Bitmap(15, 15);
                Graphics gr = Graphics.FromImage(bm);
                gr.Clear(spec.Color);
                node.Image = bm;
                gr.Dispose();
            }
            foreach (TreeGridNode node in _braceNode.Nodes)
            {
                BraceSpec spec = node.Data as BraceSpec;
                Bitmap bm = new Bitmap(15, 15);
                Graphics gr = Graphics.FromImage(bm);
                gr.Clear(spec.Color);
                node.Image = bm;
                gr.Dispose();
            }

            Refresh();
        }

        #endregion データの変更

        /// <summary>
        /// Copies the data's selection into the tree: each row's Selected is set from its data, and
        /// the root, plus the spec group for walls and braces, is expanded for every selected item.
        /// HandleSelect is suppressed, so this does not raise DataSelectionChanged.
        /// </summary>
        public void HandleSelectionChanged()
        {
            _needToNotifyHandleSelect = false;

            foreach (TreeGridNode speciesNode in _treeGridView.Nodes)
            {
                foreach (TreeGridNode node in speciesNode.Nodes)
                {
                    // Rows carrying a spec are groups, so the data items are one level further
                    // down.
                    if (node.Data is BoardSpec || node.Data is BraceSpec)
                    {
                        foreach (TreeGridNode childNode in node.Nodes)
                        {
                            DocumentData glyph = (DocumentData)childNode.Data;
                            if (glyph.Selected)
                            {
                                if (!speciesNode.Expanded())
                                {
                                    speciesNode.Expand();
                                }
                                if (!node.Expanded())
                                {
                                    node.Expand();
                                }
                            }
                            childNode.Selected = glyph.Selected;
                        }
                    }
                    else
                    {
                        DocumentData glyph = (DocumentData)node.Data;
                        if (glyph.Selected)
                        {
                            if (!speciesNode.Expanded())
                            {
                                speciesNode.Expand();
                            }
                        }
                        node.Selected = glyph.Selected;
                    }
                }
            }

            _needToNotifyHandleSelect = true;
        }
        /// <summary>
        /// Copies the tree's selection into the data, but only for changes that were not made by
        /// code. Outline rows are skipped, so grid selection never changes an outline's Selected
        /// flag.
        /// </summary>
        private void HandleSelect(object sender, EventArgs e)
        {
            if (_needToNotifyHandleSelect)
            {
                foreach (TreeGridNode speciesNode in _treeGridView.Nodes)
                {
                    foreach (TreeGridNode node in speciesNode.Nodes)
                    {
                        if (node.Data is BoardSpec || node.Data is BraceSpec)
                        {
                            foreach (TreeGridNode childNode in node.Nodes)
                            {
                                (childNode.Data as DocumentData).Selected = childNode.Selected;
                            }
                        }
                        else if (!(node.Data is Outline))
                        {
                            (node.Data as DocumentData).Selected = node.Selected;
                        }
                    }
                }

                if (DataSelectionChanged != null)
                {
                    DataSelectionChanged(this, e);
                }
            }
        }
        /// <summary>
        /// Any click on a highlighted root returns all roots to Visible. A right click on another
        /// root highlights it and hides every other root, and a left click toggles Visible and
        /// InVisible. Because the Highlight test comes first, a right click on the highlighted root
        /// also ends the solo view. Non-root rows use the cell's own ChangeViewMode. Visibility is
        /// then recomputed and DataViewModeChanged is raised.
        /// </summary>
        private void HandleClicked(object sender, TreeGridNode node, MouseEventArgs e)
        {
            DataGridViewIconCell iconCell = node.Cells[1] as DataGridViewIconCell;

            // ルートノードのモードが一括モードの場合、
            // 子要素ノードを変更する事は出来ない
            if (iconCell.IsRoot)
            {
                if (iconCell.DataViewMode == DataViewModes.Highlight)
                {
                    foreach (TreeGridNode rootNode in _treeGridView.Nodes)
                    {
                        (rootNode.Cells[1] as DataGridViewIconCell).DataViewMode = DataViewModes.Visible;
                    }
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    iconCell.DataViewMode = DataViewModes.Highlight;
                    foreach (TreeGridNode rootNode in _treeGridView.Nodes)
                    {
                        if (rootNode != node)
                        {
                            (rootNode.Cells[1] as DataGridViewIconCell).DataViewMode = DataViewModes.InVisible;
                        }
                    }
                }
                else if (iconCell.DataViewMode == DataViewModes.InVisible)
                {
                    iconCell.DataViewMode = DataViewModes.Visible;
                }
                else if (iconCell.DataViewMode == DataViewModes.Visible)
                {
                    iconCell.DataViewMode = DataViewModes.InVisible;
                }
            }
            else
            {
                iconCell.ChangeViewMode();
            }

            SetDataViewMode();

            if (DataViewModeChanged != null)
            {
                DataViewModeChanged(this, new EventArgs());
            }
        }


        /// <summary>
        /// Each type's static IsVisible becomes true when its root is Visible or Highlight and
        /// false otherwise. Each item's own Visible is then resolved through InquiryVisible. Must
        /// run after any mode change so the data matches the tree.
        /// </summary>
        public void SetDataViewMode()
        {
            DataGridViewIconCell iconCell = _outlineNode.Cells[1] as DataGridViewIconCell;
            if (iconCell.DataViewMode == DataViewModes.Visible || iconCell.DataViewMode == DataViewModes.Highlight)
            {
                Outline.IsVisible = true;
            }
            else
            {
                Outline.IsVisible = false;
            }

            iconCell = _roomNode.Cells[1] as DataGridViewIconCell;
            if (iconCell.DataViewMode == DataViewModes.Visible || iconCell.DataViewMode == DataViewModes.Highlight)
            {
                Room.IsVisible = true;
            }
            else
            {
                Room.IsVisible = false;
            }

            iconCell = _intWallNode.Cells[1] as DataGridViewIconCell;
            if (iconCell.DataViewMode == DataViewModes.Visible || iconCell.DataViewMode == DataViewModes.Highlight)
            {
                InternalWall.IsVisible = true;
            }
            else
            {
                InternalWall.IsVisible = false;
            }

            iconCell = _extWallNode.Cells[1] as DataGridViewIconCell;
            if (iconCell.DataViewMode == DataViewModes.Visible || iconCell.DataViewMode == DataViewModes.Highlight)
            {
                ExternalWall.IsVisible = true;
            }
            else
            {
                ExternalWall.IsVisible = false;
            }

            iconCell = _braceNode.Cells[1] as DataGridViewIconCell;
            if (iconCell.DataViewMode == DataViewModes.Visible || iconCell.DataViewMode == DataViewModes.Highlight)
            {
                Brace.IsVisible = true;
            }
            else
            {
                Brace.IsVisible = false;
            }

            iconCell = _windowNode.Cells[1] as DataGridViewIconCell;
            if (iconCell.DataViewMode == DataViewModes.Visible || iconCell.DataViewMode == DataViewModes.Highlight)
            {
                Window.IsVisible = true;
            }
            else
            {
                Window.IsVisible = false;
            }

            iconCell = _pillarNode.Cells[1] as DataGridViewIconCell;
            if (iconCell.DataViewMode == DataViewModes.Visible || iconCell.DataViewMode == DataViewModes.Highlight)
            {
                Pillar.IsVisible = true;
            }
            else
            {
                Pillar.IsVisible = false;
            }

            foreach (TreeGridNode speciesNode in _treeGridView.Nodes)
            {
                SetDataViewMode(speciesNode);
            }
        }
        /// <summary>
        /// Recurses through rows whose Data is not a DocumentData (roots and spec groups) and stops
        /// at the first DocumentData row, so children of item rows are not visited.
        /// </summary>
        private void SetDataViewMode(TreeGridNode node)
        {
            if (node.Data is DocumentData)
            {
                (node.Data as DocumentData).Visible = InquiryVisible(node);
            }
            else
            {
                foreach (TreeGridNode childNode in node.Nodes)
                {
                    SetDataViewMode(childNode);
                }
            }
        }


        // ノードのIconCellのDataViewModeが「Follow」の場合、
        // 親ノードのDataViewModeを参照する
        private bool InquiryVisible(TreeGridNode node)
        {
            // An explicit mode on the row wins over IsRoot, and a Follow chain that reaches a root
            // with none of the three modes returns true. Example: a wall row in Follow under a
            // Follow group under an InVisible root walks up twice and returns false. Highlight
            // counts as visible.
            DataGridViewIconCell iconCell = node.Cells[1] as DataGridViewIconCell;
            if (iconCell.DataViewMode == DataViewModes.Visible)
            {
                return true;
            }
            else if (iconCell.DataViewMode == DataViewModes.Highlight)
            {
                return true;
            }
            else if (iconCell.DataViewMode == DataViewModes.InVisible)
            {
                return false;
            }
            else if (iconCell.IsRoot)
            {
                return true;
            }

            // A non-root row in Follow defers to its parent row.
            return InquiryVisible(node.Parent);
        }

        private void ChangeViewMode(TreeGridNode node, DataViewModes dvm)
        {
            DataGridViewIconCell iconCell = node.Cells[1] as DataGridViewIconCell;
            DataGridViewIconCell parentCell = node.Parent.Cells[1] as DataGridViewIconCell;

        }

        /// <summary>
        /// Disposes designer-created components, such as imageList1, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tree column created here becomes column 0. EditProgrammatically
        /// stops users editing cells in place. The image list holds seven entries whose key order
        /// matches the root ImageIndex values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataTreeView));
            this._treeGridView = new TreeGridView();
            this.ColumnTree = new TreeGridColumn();
            this.imageList1 = new ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._treeGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _treeGridView
            // 
            this._treeGridView.AllowUserToAddRows = false;
            this._treeGridView.AllowUserToDeleteRows = false;
            this._treeGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this._treeGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnTree});
            this._treeGridView.Dock = DockStyle.Fill;
            this._treeGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
            this._treeGridView.ImageList = this.imageList1;
            this._treeGridView.Location = new Point(0, 0);
            this._treeGridView.Name = "_treeGridView";
            this._treeGridView.RowHeadersVisible = false;
            this._treeGridView.Size = new Size(516, 261);
            this._treeGridView.TabIndex = 0;
            // 
            // ColumnTree
            // 
            this.ColumnTree.DefaultNodeImage = null;
            this.ColumnTree.HeaderText = "データの種類";
            this.ColumnTree.Name = "ColumnTree";
            this.ColumnTree.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new Image[] { RaltaTra.pre.LorbeVex.Properties.Resources.blank16, RaltaTra.pre.LorbeVex.Properties.Resources.blank16, RaltaTra.pre.LorbeVex.Properties.Resources.blank16, RaltaTra.pre.LorbeVex.Properties.Resources.blank16, RaltaTra.pre.LorbeVex.Properties.Resources.blank16, RaltaTra.pre.LorbeVex.Properties.Resources.blank16, RaltaTra.pre.LorbeVex.Properties.Resources.blank16 });
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "outline4.gif");
            this.imageList1.Images.SetKeyName(1, "room4.gif");
            this.imageList1.Images.SetKeyName(2, "intwall4.gif");
            this.imageList1.Images.SetKeyName(3, "window4.gif");
            this.imageList1.Images.SetKeyName(4, "extWall4.gif");
            this.imageList1.Images.SetKeyName(5, "brace4.gif");
            this.imageList1.Images.SetKeyName(6, "pillar4.gif");
            // 
            // DataTreeView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(516, 261);
            this.Controls.Add(this._treeGridView);
            this.Name = "DataTreeView";
            this.Text = "データリストビュー";
            this.Shown += new EventHandler(this.Form1_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._treeGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
