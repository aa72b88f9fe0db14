/*
 * Shows a per-row visibility state as a 16×16 icon in a grid image column and lets a click step
 * through the states. The DataViewMode setter and ChangeViewMode both keep the stored mode and the
 * cell Value in step, and IsRoot decides where the cycle goes from InVisible. When the cell is
 * painted, GetFormattedValue turns the Icon value into a cached Bitmap.
 */
using System.Windows.Forms;
using System.Drawing;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    public class DataGridViewIconCell : DataGridViewImageCell
    {
        /// <summary>
        /// Shared by every cell; these same Icon objects become the keys of the bitmap cache below.
        /// </summary>
        public static Icon _visibleIcon = new Icon(Properties.Resources.visible, 16, 16);
        public static Icon _inVisibleIcon = new Icon(Properties.Resources.inVisible, 16, 16);
        public static Icon _halfVisibleIcon = new Icon(Properties.Resources.halfVisible, 16, 16);
        public static Icon _highlightIcon = new Icon(Properties.Resources.highlight, 16, 16);

        private Cad.GlyphViewMode _viewMode;

        private DataViewModes _dataViewMode;

        private bool _isRoot;

        public DataGridViewIconCell() : base()
        {
            _viewMode = Cad.GlyphViewMode.Wireframe;
            // Selected cells keep a white background rather than the grid's selection colour.
            this.Style.SelectionBackColor = Color.White;
        }

        /// <summary>
        /// Advances the mode one step and sets the matching icon: Visible goes to InVisible, Follow
        /// goes to Visible, and InVisible goes to Follow with the half icon, or straight back to
        /// Visible for a root row. Highlight and any other mode are left unchanged.
        /// </summary>
        public void ChangeViewMode()
        {
            switch (_dataViewMode)
            {
                case DataViewModes.Visible:
                    _dataViewMode = DataViewModes.InVisible;
                    Value = _inVisibleIcon;
                    break;
                case DataViewModes.Follow:
                    _dataViewMode = DataViewModes.Visible;
                    Value = _visibleIcon;
                    break;
                case DataViewModes.InVisible:
                    if (_isRoot)
                    {
                        _dataViewMode = DataViewModes.Visible;
                        Value = _visibleIcon;
                    }
                    else
                    {
                        _dataViewMode = DataViewModes.Follow;
                        Value = _halfVisibleIcon;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The bitmap of each icon, made once: cells are formatted on every paint.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<Icon, Bitmap> _iconBitmaps = new System.Collections.Generic.Dictionary<Icon, Bitmap>();

        /// <summary>
        /// アイコンはビットマップにして描く (Mono の画像セルはアイコンを描けないため)
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (value is Icon)
            {
                Icon icon = (Icon)value;
                Bitmap bitmap;
                // The cache is keyed by the Icon object, so each distinct Icon is converted once
                // and its Bitmap is kept for the life of the process.
                if (!_iconBitmaps.TryGetValue(icon, out bitmap))
                {
                    bitmap = icon.ToBitmap();
                    _iconBitmaps.Add(icon, bitmap);
                }
                return bitmap;
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        /// <summary>
        /// The base click handling is not called; each click advances the mode by exactly one step.
        /// </summary>
        protected override void OnClick(DataGridViewCellEventArgs e)
        {
            ChangeViewMode();
        }

        public override object DefaultNewRowValue
        {
            get
            {
                // Sets only the displayed value; the mode field is not changed here.
                return _visibleIcon;
            }
        }

        public DataViewModes DataViewMode {
            get { return _dataViewMode; }
            set { 
                _dataViewMode = value;
                switch (_dataViewMode)
                {
                    case DataViewModes.Visible:
                        Value = _visibleIcon;
                        break;
                    case DataViewModes.InVisible:
                        Value = _inVisibleIcon;
                        break;
                    case DataViewModes.Highlight:
                        Value = _highlightIcon;
                        break;
                    // Follow and any mode not listed show the half-visible icon.
                    default:
                        Value = _halfVisibleIcon;
                        break;
                }
                
            }
        }
        public Cad.GlyphViewMode ViewMode
        {
            get
            {
                return _viewMode;
            }
            set
            {
                _viewMode = value;
            }
        }

        /// <summary>
        /// Read only by ChangeViewMode, where a root row skips Follow.
        /// </summary>
        public bool IsRoot
        {
            get { return _isRoot; }
            set { _isRoot = value; }
        }
    }
}
