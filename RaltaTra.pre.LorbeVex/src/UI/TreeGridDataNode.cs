/*
 * A tree grid node that holds a DocumentData reference in a private property, which only the node
 * itself can reach.
 */
using RaltaTra.pre.LorbeVex.Data;
using AdvancedDataGridView;

namespace RaltaTra.pre.LorbeVex.UI
{
    class TreeGridDataNode : TreeGridNode
    {
        #region Plumbing
        private DocumentData _data;
        public TreeGridDataNode() : base() { }
        private DocumentData DocumentData
        {
            get { return _data; }
            set { _data = value; }
        }
        #endregion
    }
}
