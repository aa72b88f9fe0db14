/*
 * Grid column whose new cells are copies of a DataGridViewIconCell template.
 */
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class DataGridViewIconColumn : DataGridViewImageColumn
    {
        public DataGridViewIconColumn() : base()
        {
            this.CellTemplate = new DataGridViewIconCell();
        }
    }
}
