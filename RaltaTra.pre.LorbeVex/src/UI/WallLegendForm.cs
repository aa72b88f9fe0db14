/*
 * Shows a docked legend grid of board and brace specs, one row each with a color swatch, name and
 * strength. Callers pass the lists through SetBoardSpec and SetBraceSpec, and OnLoad reads them
 * once through SetRows, so the lists must be set before the form first loads; setting them later
 * adds no rows. Both AddRow overloads write the same three columns, taking the name from the
 * DocumentData side of each spec.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.WallCharaTable.Data;
using WeifenLuo.WinFormsUI.Docking;
using DocumentData = RaltaTra.pre.WallCharaTable.Data.DocumentData;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 面材種別・筋交種別の凡例リストを表示する
    /// </summary>
    public class WallLegendForm : DockContent
    {
        /// <summary>
        /// 面材種別リスト
        /// </summary>
        private List<BoardSpec> _boardSpecs;
        /// <summary>
        /// 筋交種別リスト
        /// </summary>
        private List<BraceSpec> _braceSpecs;

        #region ウィンドウフォーム デザイナによって生成されたコード

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WallLegendForm()
        {
            // この呼び出しは、Windows フォーム デザイナで必要とされます。
            InitializeComponent();
        }
        /// <summary>
        /// 面材種別リストを登録する
        /// </summary>
        /// <param name="list">面材種別リスト</param>
        public void SetBoardSpec(List<BoardSpec> list)
        {
            // Stores the caller's list reference as is; null is allowed and leaves out the board
            // rows.
            _boardSpecs = list;
        }
        /// <summary>
        /// 筋交種別リストを登録する
        /// </summary>
        /// <param name="list">筋交種別リスト</param>
        public void SetBraceSpec(List<BraceSpec> list)
        {
            _braceSpecs = list;
        }
        #endregion

        #region メッセージ処理

        protected override void OnLoad(EventArgs e)
        {
            // Rows are built only here, so the grid shows whatever lists were set at load time.
            SetRows();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// DataGridView に行を追加する
        /// </summary>
        private void SetRows()
        {
            // Board rows are added first and brace rows after, so the legend keeps that order; a
            // null list is skipped.
            if (_boardSpecs != null)
            {
                foreach (BoardSpec bs in _boardSpecs)
                {
                    AddRow(bs);
                }
            }
            if (_braceSpecs != null)
            {
                foreach (BraceSpec bs in _braceSpecs)
                {
                    AddRow(bs);
                }
            }
        }
        /// <summary>
        /// DataGridView に面材種別データの行を追加する
        /// </summary>
        /// <param name="bs">面材種別データ</param>
        private void AddRow(BoardSpec bs)
        {
            _dataGridView.Rows.Add(
                true,
                "",
                bs.Sign,
                ((DocumentData)bs).Info,
                bs.Strength);

            // The new row is always the last one, so Count - 1 finds it; cells are then set by
            // column index so each value lands in its named column.
            DataGridViewRow row = _dataGridView.Rows[
                _dataGridView.Rows.Count - 1];
            row.Cells[_colorColumn.Index].Style.BackColor = bs.Color;
            // Matching the selection color keeps the swatch visible while the row is selected.
            row.Cells[_colorColumn.Index].Style.SelectionBackColor = bs.Color;
            // The cast reads Info as declared on DocumentData, which matters if the spec type
            // hides that member.
            row.Cells[_nameColumn.Index].Value = ((DocumentData)bs).Info;
            // Strength is shown with two decimals, so 3.5 becomes "3.50".
            row.Cells[_strengthColumn.Index].Value = bs.Strength.ToString("0.00");
        }
        /// <summary>
        /// DataGridView に筋交種別データの行を追加する
        /// </summary>
        /// <param name="bs">筋交</param>
        private void AddRow(BraceSpec bs)
        {
            _dataGridView.Rows.Add(
                true,
                "",
                bs.Sign,
                ((DocumentData)bs).Info,
                bs.Strength);

            // Same steps as the board overload, applied to brace specs.
            DataGridViewRow row = _dataGridView.Rows[
                _dataGridView.Rows.Count - 1];
            row.Cells[_colorColumn.Index].Style.BackColor = bs.Color;
            row.Cells[_colorColumn.Index].Style.SelectionBackColor = bs.Color;
            row.Cells[_nameColumn.Index].Value = ((DocumentData)bs).Info;
            row.Cells[_strengthColumn.Index].Value = bs.Strength.ToString("0.00");
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // _components is disposed only when managed resources are being released and a
            // container exists.
            if (disposing && _components != null)
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this._dataGridView = new DataGridView();
            this._colorColumn = new DataGridViewTextBoxColumn();
            this._nameColumn = new DataGridViewTextBoxColumn();
            this._strengthColumn = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AllowUserToResizeColumns = false;
            this._dataGridView.AllowUserToResizeRows = false;
            this._dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this._dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this._colorColumn,
                this._nameColumn,
                this._strengthColumn});
            this._dataGridView.Dock = DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.RowHeadersVisible = false;
            this._dataGridView.RowTemplate.Height = 21;
            this._dataGridView.Size = new System.Drawing.Size(376, 261);
            this._dataGridView.TabIndex = 0;
            // 
            // _colorColumn
            // 
            this._colorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this._colorColumn.HeaderText = "色";
            this._colorColumn.Name = "colorColumn";
            this._colorColumn.ReadOnly = true;
            this._colorColumn.Width = 42;
            // 
            // _nameColumn
            // 
            this._nameColumn.HeaderText = "名称";
            this._nameColumn.Name = "nameColumn";
            this._nameColumn.ReadOnly = true;
            // 
            // _strengthColumn
            // 
            this._strengthColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this._strengthColumn.HeaderText = "耐力（kN）";
            this._strengthColumn.Name = "strengthColumn";
            this._strengthColumn.ReadOnly = true;
            // 
            // WallLegendForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 261);
            this.Controls.Add(this._dataGridView);
            this.Name = "WallLegendForm";
            this.Text = "面材・筋かい凡例";
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private DataGridView _dataGridView;
        private IContainer _components;
        private DataGridViewTextBoxColumn _colorColumn;
        private DataGridViewTextBoxColumn _nameColumn;
        private DataGridViewTextBoxColumn _strengthColumn;
    }
}
