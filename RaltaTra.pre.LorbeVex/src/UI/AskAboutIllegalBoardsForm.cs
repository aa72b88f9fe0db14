/*
 * Finds external-wall boards that have a pillar strictly inside their span, asks the user to
 * confirm, and splits those boards at the pillars. Existing and reinforcement data are kept in two
 * separate slots. The calls follow the data flow: SetIllegalBoards fills _illegalBoards,
 * SetNewBoards turns each entry into divided boards, SetListBox shows them, and DivideWalls writes
 * them into the document. DivideWalls also builds the text that the two GetIllegalBoardList
 * methods return.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI
{
    /// <summary>
    /// 途中に柱がある面材（柱をまたぐ面材）を柱の位置で分割するかをユーザーに確認する
    /// 配列の添字 0:既存 1:補強
    /// </summary>
    public class AskAboutIllegalBoardsForm : Form
    {
        /// <summary>
        /// For each slot, maps every offending board to the pillar positions that lie inside it.
        /// </summary>
        private Dictionary<ExternalWall, List<PointF2D>>[] _illegalBoards = { new Dictionary<ExternalWall, List<PointF2D>>(), new Dictionary<ExternalWall, List<PointF2D>>() };
        /// <summary>
        /// For each slot, maps every offending board to the pieces produced by dividing it at those
        /// positions.
        /// </summary>
        private Dictionary<ExternalWall, List<ExternalWall>>[] _newBoards = { new Dictionary<ExternalWall, List<ExternalWall>>(), new Dictionary<ExternalWall, List<ExternalWall>>() };
        private string[] _boardLists = { string.Empty, string.Empty };

        public AskAboutIllegalBoardsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only Reinforce goes to slot 1; every other class, including Modified, goes to slot 0.
        /// </summary>
        private static int Index(DocumentData.DataClasses dataClass)
        {
            return dataClass == DocumentData.DataClasses.Reinforce ? 1 : 0;
        }

        public void SetIllegalBoards(List<List<BearingWall>>[][] exWalls, List<List<BearingWall>>[][] reWalls, List<List<Pillar>>[][] exPillars, List<List<Pillar>>[][] rePillars)
        {
            SetIllegalBoards(exWalls, exPillars, DocumentData.DataClasses.Existing);
            SetIllegalBoards(reWalls, rePillars, DocumentData.DataClasses.Reinforce);
        }

        /// <summary>
        /// 通りごとの面材と柱から、端点以外に柱がある面材を探す ([軸][階][通り])
        /// </summary>
        public void SetIllegalBoards(List<List<BearingWall>>[][] walls, List<List<Pillar>>[][] pillars, DocumentData.DataClasses dataClass)
        {
            // Replaces the slot's dictionary, so repeated calls do not accumulate entries.
            var boards = _illegalBoards[Index(dataClass)] = new Dictionary<ExternalWall, List<PointF2D>>();
            for (int axis = 0; axis < walls.Length; axis++)
            {
                for (int story = 0; story < walls[axis].Length; story++)
                {
                    // Skips a story that has no walls or no pillars, and pairs only the lines
                    // present in both lists.
                    if (walls[axis][story] == null || pillars[axis][story] == null) continue;
                    for (int line = 0; line < walls[axis][story].Count && line < pillars[axis][story].Count; line++)
                    {
                        // Tests only ExternalWall boards.
                        foreach (var wall in walls[axis][story][line].OfType<ExternalWall>())
                        {
                            var points = pillars[axis][story][line].Select(p => p.Position).Where(p => IsInside(wall, p)).ToList();
                            // If the same board is met again, it keeps the points from its first
                            // match.
                            if (points.Count > 0 && !boards.ContainsKey(wall)) boards.Add(wall, points);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 点が面材の上にあり、端点から1mm以上離れていれば真
        /// </summary>
        private static bool IsInside(ExternalWall wall, PointF2D p)
        {
            // Projects p onto the board: along is the distance from StartPoint measured along the
            // board, and off is the distance from the board's line. For a board from (0,0) to
            // (910,0), a pillar at (455,0.5) gives along 455 and off 0.5, so it returns true. A
            // pillar at (0.5,0) gives along 0.5, which counts as an end point, so it returns
            // false. A zero-length board makes both values NaN, so the method returns false.
            double dx = wall.EndPoint.x - wall.StartPoint.x, dy = wall.EndPoint.y - wall.StartPoint.y;
            double length = System.Math.Sqrt(dx * dx + dy * dy);
            double px = p.x - wall.StartPoint.x, py = p.y - wall.StartPoint.y;
            double along = (px * dx + py * dy) / length;
            double off = System.Math.Abs(px * dy - py * dx) / length;
            return off < 1.0 && along > 1.0 && along < length - 1.0;
        }

        public void SetNewBoards()
        {
            SetNewBoards(DocumentData.DataClasses.Existing);
            SetNewBoards(DocumentData.DataClasses.Reinforce);
        }

        /// <summary>
        /// 柱の位置で分割した面材を作る
        /// </summary>
        public void SetNewBoards(DocumentData.DataClasses dataClass)
        {
            int i = Index(dataClass);
            // Passes Divide the inner pillar positions and the class. This call must come after
            // SetIllegalBoards for the same slot.
            _newBoards[i] = _illegalBoards[i].ToDictionary(kv => kv.Key, kv => kv.Key.Divide(kv.Value, dataClass));
        }

        public void SetListBox()
        {
            boardListBox.Items.Clear();
            for (int i = 0; i < 2; i++)
            {
                foreach (var kv in _newBoards[i])
                {
                    // Lists existing entries before reinforcement ones, each with the number of
                    // pieces it will be split into.
                    boardListBox.Items.Add((i == 0 ? "既存 " : "補強 ") + BoardText(kv.Key, kv.Value.Count));
                }
            }
        }

        private static string BoardText(ExternalWall wall, int count)
        {
            return string.Format("{0}階 {1} 長さ{2:0}mm → {3}枚に分割", wall.Story + 1, wall.Type, wall.Width, count);
        }

        public int IllegalBoardsCount()
        {
            return _illegalBoards[0].Count + _illegalBoards[1].Count;
        }

        /// <summary>
        /// 面材を分割した面材に置き換える。補強で既存の面材を分割するときは既存を「変更」とし、分割した面材を補強として加える
        /// </summary>
        public void DivideWalls(DocumentData.DataClasses dataClass)
        {
            int i = Index(dataClass);
            // Rebuilds the text list on every call, with one line for each board handled.
            _boardLists[i] = string.Empty;
            foreach (var kv in _newBoards[i])
            {
                // The class test is made per board, so one slot can mix replacements and inserts.
                if (kv.Key.DataClass == dataClass)
                {
                    Document.Instance.Replace(kv.Key, kv.Value);
                }
                else
                {
                    kv.Key.DataClass = DocumentData.DataClasses.Modified;
                    Document.Instance.InsertExternalWall(kv.Key, kv.Value);
                }
                _boardLists[i] += BoardText(kv.Key, kv.Value.Count) + "\r\n";
            }
        }

        public string GetIllegalBoardListExisting()
        {
            return _boardLists[0];
        }

        public string GetIllegalBoardListReinforce()
        {
            return _boardLists[1];
        }

        private Label messageLabel;
        private ListBox boardListBox;
        private Button okButton;
        private Button cancelButton;

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.boardListBox = new System.Windows.Forms.ListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(400, 30);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "途中に柱がある面材があります。柱の位置で面材を分割しますか？";
            // 
            // boardListBox
            // 
            this.boardListBox.ItemHeight = 12;
            this.boardListBox.Location = new System.Drawing.Point(12, 46);
            this.boardListBox.Name = "boardListBox";
            this.boardListBox.Size = new System.Drawing.Size(400, 160);
            this.boardListBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(256, 214);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "分割する";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(337, 214);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "キャンセル";
            // 
            // AskAboutIllegalBoardsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(424, 249);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.boardListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskAboutIllegalBoardsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "面材の分割";
            this.ResumeLayout(false);
        }
    }
}
