/*
 * Drives a MainForm2 window end to end through xUnit. The constructor makes a throwaway work
 * folder and makes it the current directory. It then writes a system spec list through the form's
 * own SaveSpec, loads it, opens a new file, shows the form and finds its single InputPanel canvas.
 * Each test switches tools with named palette buttons, sets options on the hint panels and clicks
 * world coordinates on the canvas, then reads the results back from Document.Instance per storey
 * and from the data-list TreeGridView. A 50 ms timer answers every modal dialog it has not seen
 * yet and records it, so tests can assert which alerts appeared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AdvancedDataGridView;
using Cad;
using Geometry;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using Xunit;
using Document = RaltaTra.pre.LorbeVex.Data.Document;
using DocumentData = RaltaTra.pre.LorbeVex.Data.DocumentData;

namespace Tests
{
    // MainForm2 opened as 001 opens it (work folder, spec lists, new file), driven through its palette,
    // toolbar and CAD canvas with mouse clicks. Modal dialogs are answered by a timer.
    [Collection("LorbeVexDocument")]
    public class MainForm2Tests : IDisposable
    {
        /// <summary>
        /// Unique per test because xUnit builds a new instance for every test; "N" formats the Guid
        /// as 32 hex digits without hyphens.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "mf2_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so Dispose can put back the process-wide current directory that the constructor
        /// changes.
        /// </summary>
        readonly string oldDir = Environment.CurrentDirectory;
        readonly MainForm2 form;
        readonly InputPanel canvas;
        /// <summary>
        /// Every modal form the timer has already answered, in the order found; tests inspect it
        /// afterwards, and the timer skips these forms so each one is handled once.
        /// </summary>
        readonly List<Form> dialogs = new List<Form>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread only while messages are pumped, that is
        /// inside a modal dialog's own loop or during Application.DoEvents.
        /// </summary>
        readonly Timer dialogTimer = new Timer { Interval = 50 };

        // System list: one board and one Aiwan brace, written by MainForm2's own spec writer.
        public MainForm2Tests()
        {
            // The lib subfolder must exist before SaveSpec writes DefaultWallSpecs.xml into it.
            Directory.CreateDirectory(Path.Combine(dir, "lib"));
            // While the test runs, relative paths resolve against the temporary folder.
            Environment.CurrentDirectory = dir;
            dialogTimer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, so adding to dialogs and closing forms inside the
                // loop does not change the sequence being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !dialogs.Contains(f)).ToList())
                {
                    dialogs.Add(f);
                    // The spec manager dialog is filled in before it is accepted: a board named
                    // ユーザー面材 is typed, added and confirmed, which is the user spec
                    // SpecListsLoadAndUserSpecRoundTrips looks for.
                    if (f is WallSpecManager)
                    {
                        Named<TextBox>("infoTextBox", f).Text = "ユーザー面材";
                        Named<Button>("addButton", f).PerformClick();
                        Named<Button>("okButton", f).PerformClick();
                    }
                    // Setting DialogResult on a modal form ends its loop, so every dialog, alerts
                    // included, closes as if OK were pressed.
                    f.DialogResult = DialogResult.OK;
                }
            };
            dialogTimer.Start();
            // DocumentManager state is static and is changed by tests such as the reinforce-mode
            // test, so it is reset before each form is built.
            DocumentManager.DataClass = DocumentData.DataClasses.Existing;
            DocumentManager.ShownStory = 0;
            form = new MainForm2();
            form.WorkURL = dir;
            var board = new BoardSpec { Name = "構造用合板", Info = "構造用合板", WallStrengthRatio = 5.2, Sign = "W1", WallListNo = "", EffectiveState = 0 };
            var brace = new BraceSpec { Name = "W-013.4_Offset_small", Info = "アイワン", WallStrengthRatio = 3, Sign = "Br1", WallListNo = "", EffectiveState = 0 };
            // The spec list is written before InitializeWallSpecs runs; the round-trip test later
            // finds the board as the single system board and the brace as the single entry of
            // HintBracePanel.braceSpecs.
            form.SaveSpec(new List<RaltaTra.pre.WallCharaTable.Data.DocumentData> { board, brace }, Path.Combine(dir, "lib", "DefaultWallSpecs.xml"));
            form.InitializeWallSpecs();
            form.AccessNewFile();
            form.Show();
            // Pumps pending messages so the shown form finishes layout before its controls are
            // searched.
            Application.DoEvents();
            // Single throws unless the form holds exactly one InputPanel.
            canvas = Find<InputPanel>(form).Single();
        }

        public void Dispose()
        {
            // Stopped first so a late tick cannot touch a form that is being disposed.
            dialogTimer.Stop();
            form.Owner = null;
            form.Dispose();
            Environment.CurrentDirectory = oldDir;
            // Deleted only after the current directory has moved back out of the folder.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Lazy, depth-first search that yields each matching child before any of its descendants.
        /// </summary>
        static IEnumerable<T> Find<T>(Control c) where T : Control
        {
            foreach (Control child in c.Controls)
            {
                if (child is T) yield return (T)child;
                foreach (var d in Find<T>(child)) yield return d;
            }
        }

        /// <summary>
        /// The name must belong to exactly one control of type T under parent, which defaults to
        /// the whole form; otherwise Single throws.
        /// </summary>
        T Named<T>(string name, Control parent = null) where T : Control
        {
            return Find<T>(parent ?? form).Single(c => c.Name == name);
        }

        /// <summary>
        /// OnMouseDown and OnMouseUp are protected, so they are reached by reflection to raise the
        /// canvas's mouse events without real input.
        /// </summary>
        static readonly MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo onMouseUp = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);

        // A left click on the canvas at a world point.
        void Click(double x, double y)
        {
            // World coordinates become view pixels rounded to the nearest integer; Math.Round
            // rounds halves to even, so a view X of 12.5 gives pixel 12.
            var v = canvas.WorldToView(new Point2D(x, y));
            var e = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(v.X), (int)Math.Round(v.Y), 0);
            // A move to the same pixel arrives first, as a real pointer would, before the button
            // goes down.
            canvas.HandleMouseMove(canvas, new MouseEventArgs(MouseButtons.None, 0, e.X, e.Y, 0));
            onMouseDown.Invoke(canvas, new object[] { e });
            onMouseUp.Invoke(canvas, new object[] { e });
            // If the click opened a modal dialog, the Invoke calls above stay blocked until the
            // timer answers it; this call then runs whatever the click posted.
            Application.DoEvents();
        }

        void Tool(string button)
        {
            Named<RadioButton2>(button).PerformClick();
            Application.DoEvents();
        }

        void Check(string name, Control parent = null)
        {
            // Setting Checked directly raises CheckedChanged without a real click.
            Named<RadioButton>(name, parent).Checked = true;
            Application.DoEvents();
        }

        void Outline()
        {
            Tool("outline");
            // Five clicks trace the 7280 × 5460 rectangle, the last one returning to the first
            // corner to close it.
            Click(0, 0); Click(7280, 0); Click(7280, 5460); Click(0, 5460); Click(0, 0);
        }

        static List<T> Data<T>(int story) where T : DocumentData
        {
            return Document.Instance.GetDataOnStory<T>(story);
        }

        TreeGridView Tree { get { return Find<TreeGridView>(form).Single(); } }

        // Mono ignores the auto-hide strip's Region: it must lie behind the docked windows of each panel.
        [Fact]
        public void DockedWindowsLieAboveTheAutoHideStrip()
        {
            // In Windows Forms z-order, index 0 is the top; the strip's index must equal Count −
            // 1, the bottom, in each of the three dock panels.
            var panels = Find<WeifenLuo.WinFormsUI.Docking.DockPanel>(form).ToList();
            Assert.Equal(3, panels.Count);
            foreach (var panel in panels)
            {
                var strip = panel.Controls.OfType<WeifenLuo.WinFormsUI.Docking.AutoHideStripBase>().Single();
                Assert.Equal(panel.Controls.Count - 1, panel.Controls.GetChildIndex(strip));
            }
        }

        [Fact]
        public void EachToolShowsItsHintPanelAndDrawsIntoDocumentAndDataList()
        {
            Outline();
            Assert.True(Find<HintOutlinePanel>(form).Single().Visible);
            Tool("room");
            Assert.True(Find<HintRoomPanel>(form).Single().Visible);
            // The enum value is used as the list index, so the list order must match the RoomType
            // values.
            Named<ListBox>("roomTypeListBox").SelectedIndex = (int)RoomType.Japanese;
            Click(0, 0); Click(3640, 2730);
            Tool("intwall");
            Click(3640, 0); Click(3640, 5460);
            Tool("window");
            Check("koshiMadoRadioButton");
            Click(910, 5460); Click(2730, 5460);
            Tool("extwall");
            Named<WallSpecComboBox>("specComboBox", Find<HintExternalWallPanel>(form).Single()).SelectedIndex = 0;
            Click(0, 0); Click(0, 1820);
            Tool("brace");
            Find<HintBracePanel>(form).Single().Controls.OfType<WallSpecComboBox>().Single().SelectedIndex = 0;
            Check("rightRadioButton", Find<HintBracePanel>(form).Single());
            Click(7280, 0); Click(7280, 910);
            Tool("pillar");
            Click(3640, 2730);
            Tool("street");
            Click(0, 2730);

            Assert.Single(Data<Outline>(0));
            Assert.Equal(RoomType.Japanese, Data<Room>(0).Single().Type);
            Assert.Single(Data<InternalWall>(0));
            Assert.Equal(WindowType.KoshiMado, Data<Window>(0).Single().WindowType);
            Assert.Equal("構造用合板", Data<ExternalWall>(0).Single().Spec.Info);
            Assert.Equal(Brace.BraceShapes.Right, Data<Brace>(0).Single().BraceShape);
            Assert.Single(Data<Pillar>(0));
            Assert.Single(Data<StreetData>(0));
            // Each category row of the data list holds its element.
            Assert.All(Tree.Nodes.Cast<TreeGridNode>(), n => Assert.NotEqual(0, n.Nodes.Count));
        }

        [Fact]
        public void StoreySwitchShowsAndDrawsTheOtherStorey()
        {
            Outline();
            // The storey count is raised before the storey-2 radio button is checked; the first
            // category row of the data list is then empty for that storey.
            Named<ComboBox>("storyCountComboBox").SelectedIndex = 1;
            Check("story2RadioButton");
            Assert.Equal(1, DocumentManager.ShownStory);
            Assert.Equal(0, Tree.Nodes[0].Nodes.Count);
            // The outline drawn on storey index 1 leaves storey 0's own outline in place, as both
            // assertions below check.
            Outline();
            Assert.Single(Data<Outline>(1));
            Assert.Single(Data<Outline>(0));
            Check("story1RadioButton");
            Assert.Equal(0, DocumentManager.ShownStory);
            Assert.Single(Tree.Nodes[0].Nodes);
        }

        [Fact]
        public void ModeSwitchToReinforceAlertsAndMarksNewData()
        {
            Outline();
            // The switch raises an alert, which the timer answers and records, and it changes the
            // static DataClass.
            Check("reinforceRadioButton");
            Assert.Contains(dialogs, d => d is AlertExsitToReinforce);
            Assert.Equal(DocumentData.DataClasses.Reinforce, DocumentManager.DataClass);
            Tool("pillar");
            Click(910, 910);
            // Only data drawn after the switch is marked Reinforce; the outline drawn earlier
            // keeps Existing.
            Assert.Equal(DocumentData.DataClasses.Reinforce, Data<Pillar>(0).Single().DataClass);
            Assert.Equal(DocumentData.DataClasses.Existing, Data<Outline>(0).Single().DataClass);
        }

        [Fact]
        public void DataTreeFollowsSelectionAndInfoPanelEditIsUndoable()
        {
            Outline();
            Tool("pillar");
            Click(910, 910);
            form.Focus();
            // Escape goes straight to the form's key handler; the following click on the same
            // point must select the pillar, and Single would throw if a second one had been
            // placed.
            SendEscape();
            Click(910, 910);
            var pillar = Data<Pillar>(0).Single();
            Assert.True(pillar.Selected);
            Assert.Contains(Tree.SelectedRows.Cast<DataGridViewRow>(), r => ((TreeGridNode)r).Data == pillar);

            var panel = Find<PillarInfoPanel>(form).Single();
            Assert.True(panel.Visible);
            // Grade index 2 gives DeteriorationGrade 3; Undo then restores the value of 2 held
            // before the edit.
            panel.Controls.OfType<ComboBox>().Single(c => c.Name == "gradeComboBox").SelectedIndex = 2;
            Assert.Equal(3, Data<Pillar>(0).Single().DeteriorationGrade);
            form._documentManager.Undo();
            Assert.Equal(2, Data<Pillar>(0).Single().DeteriorationGrade);
        }

        // One left click on the eye icon of the data list's 柱 row hides the pillars, the next shows them.
        [Fact]
        public void ALeftClickOnAVisibilityIconChangesItOnce()
        {
            var pillars = Tree.Nodes.Cast<TreeGridNode>().Single(n => (string)n.Cells[0].Value == "柱");
            var icon = (DataGridViewIconCell)pillars.Cells[1];
            // With cutOverflow false the rectangle covers the whole cell, and its centre is used
            // as the click point.
            var r = Tree.GetCellDisplayRectangle(1, pillars.Index, false);
            var e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            // Two rounds, hide then show: down, up and click are all raised in each round, so a
            // handler that reacted to more than one of them would toggle twice and fail.
            foreach (var expected in new[] { DataViewModes.InVisible, DataViewModes.Visible })
            {
                onMouseDown.Invoke(Tree, new object[] { e });
                onMouseUp.Invoke(Tree, new object[] { e });
                // Invoking OnMouseDown and OnMouseUp does not raise MouseClick, so the click is
                // raised on its own.
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tree, new object[] { e });
                Assert.Equal(expected, icon.DataViewMode);
                Assert.Equal(expected == DataViewModes.Visible, Pillar.IsVisible);
            }
        }

        // The advisor closed with its × shows again at one click of 表示 → アドバイザーの表示.
        [Fact]
        public void TheAdvisorClosedWithItsCrossShowsAgainAtOneMenuClick()
        {
            var item = (ToolStripMenuItem)typeof(MainForm2).GetField("AdvisorToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            var advisor = (Form)typeof(MainForm2).GetField("_advisor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            // The first click shows the advisor; Close acts like its × button, and the second
            // click must show it again in one step.
            item.PerformClick();
            Application.DoEvents();
            advisor.Close();
            Application.DoEvents();
            Assert.False(advisor.Visible);
            item.PerformClick();
            Application.DoEvents();
            Assert.True(advisor.Visible);
        }

        void SendEscape()
        {
            typeof(MainForm2).GetMethod("MainForm2_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form, new KeyEventArgs(Keys.Escape) });
        }

        [Fact]
        public void SpecListsLoadAndUserSpecRoundTrips()
        {
            var manager = (WallSpecManager)typeof(MainForm2).GetField("_wallSpecManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.True(manager.SystemBoardSpecList.Single().IsSystemSpec);
            Assert.Equal("アイワン", HintBracePanel.braceSpecs.Single().Info);

            // 表示 > 面材・筋かい仕様リスト: the dialog adds a user board and the list is saved.
            typeof(MainForm2).GetMethod("WallSpecSelectMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
            // Clearing the lists and loading them again proves that the user board came from the
            // saved file and not from memory.
            manager.ClearSpecLists();
            form.InitializeWallSpecs();
            var user = manager.UserBoardSpecList.Single();
            Assert.Equal("UW1", user.Sign);
            Assert.False(user.IsSystemSpec);
            // External-wall specs list the system board first, then the user board.
            Assert.Equal(new[] { "構造用合板", "ユーザー面材" }, HintExternalWallPanel.wallSpecs.Select(s => s.Info));
        }

        [Fact]
        public void AiwanBraceOutsideItsLengthLimitsIsRefusedWithItsAlert()
        {
            Outline();
            // FoundationGrade is static, so its value is saved here and restored in finally, along
            // with the brace tool's alert flag.
            int grade = DocumentManager.FoundationGrade;
            DocumentManager.FoundationGrade = 2;
            try
            {
                Tool("brace");
                Find<HintBracePanel>(form).Single().Controls.OfType<WallSpecComboBox>().Single().SelectedIndex = 0;
                Check("rightRadioButton", Find<HintBracePanel>(form).Single());
                // A 455-long brace is refused with an alert and nothing is added; the 910-long
                // brace drawn next is accepted.
                Click(0, 0); Click(0, 455);
                Assert.Contains(dialogs, d => d is AiwanAlertForm);
                Assert.Empty(Data<Brace>(0));
                Click(0, 0); Click(0, 910);
                Assert.Single(Data<Brace>(0));
                // 910 lies in the span column up to 910
                Assert.Equal(2.30, Data<Brace>(0).Single().Strength(), 6);
                Assert.Equal(170, Data<Brace>(0).Single().Rigidity(), 6);
            }
            finally
            {
                DocumentManager.FoundationGrade = grade;
                BraceTool.NeedAiwanAlert = true;
            }
        }

        [Fact]
        public void SaveWritesAProjectThatLoadsBack()
        {
            Outline();
            // Sets the form's inspection elements and a save path directly, bypassing the save
            // dialog.
            form.spoilInfo_ = new[] { new System.Xml.Linq.XElement("A"), new System.Xml.Linq.XElement("B") };
            form.userworkPath_ = Path.Combine(dir, "work.xml");
            typeof(MainForm2).GetMethod("データの上書き保存ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
            // The saved file is decrypted into bytes and parsed as XML; the text of its CAD
            // element is the plan.
            var xml = System.Xml.Linq.XDocument.Load(new MemoryStream(ChangeMyFile.ChangeMyFile.DecryptFile2(form.userworkPath_, "")));
            var cad = xml.Root.Element("CAD").Value;
            form.AccessNewFile();
            // The plan is split on CRLF or LF, dropping empty lines, and loaded into a freshly
            // created file.
            form.LoadTatujin(null, 1, cad.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Single(Data<Outline>(0));

            // a save that cannot be written says so
            form.userworkPath_ = Path.Combine(dir, "無い", "work.xml");
            typeof(MainForm2).GetMethod("データの上書き保存ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.Contains(dialogs, d => d.Text == "エラー");
        }
    }
}
