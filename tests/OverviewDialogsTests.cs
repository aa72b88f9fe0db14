/*
 * UI tests that drive the building-overview window through its non-public menu handlers by
 * reflection, answering the modal dialogs those handlers raise from a WinForms timer.
 * DialogsFixture creates one HouseOverviewForm per test class, gives it a fresh temporary work
 * folder and shows it once. OverviewTests hands subclasses that form, the folder and helpers to
 * call handlers, read fields and save. The tests check the degradation factor dK from the check
 * lists, its reset on a new project or a failed open, the Ai weight settings, storeys on open, and
 * that dialog inputs survive save and load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RaltaTra.pre;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using Xunit;

namespace Tests
{
    /// <summary>A building-overview window for a licensed user, as Program.Main makes it, shown once with a work folder.</summary>
    public class DialogsFixture
    {
        public readonly HouseOverviewForm Form = new HouseOverviewForm("", Program.LicenseType.Customer, false, true);
        /// <summary>
        /// A GUID in the name gives each fixture its own folder under the temp path.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "RaltaTrapreDialogs_" + Guid.NewGuid().ToString("N"));

        public DialogsFixture()
        {
            Program.userTypeNo = 0;   // as the licence check sets it for a customer
            Directory.CreateDirectory(Dir);
            // SetWorkURL is non-public, so it is found by name together with its single string
            // parameter and invoked on the form before it is first shown.
            typeof(HouseOverviewForm).GetMethod("SetWorkURL", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null).Invoke(Form, new object[] { Dir });
            // the first show (Load) asks for a work folder: cancelling keeps the one set
            OverviewDialogsTests.WhileModal<Form>(d => { }, () => Form.Show());
        }
    }

    /// <summary>The fixture's overview window, with its handlers called as its menus call them.</summary>
    public abstract class OverviewTests : IClassFixture<DialogsFixture>
    {
        /// <summary>
        /// Binding flags covering public and non-public instance members, used by every reflection
        /// helper below.
        /// </summary>
        protected const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        protected readonly HouseOverviewForm f;
        protected readonly string dir;

        protected OverviewTests(DialogsFixture fixture) { f = fixture.Form; dir = fixture.Dir; }

        protected void Call(string name, params object[] args)
        {
            // Parameter types come from the arguments' runtime types, with null mapped to object.
            // A handler called with a null sender therefore needs an object first parameter, and a
            // call with no arguments finds the parameterless overload.
            typeof(HouseOverviewForm).GetMethod(name, Any, null, args.Select(a => a == null ? typeof(object) : a.GetType()).ToArray(), null).Invoke(f, args);
        }

        /// <summary>
        /// Reads a public or non-public instance field of the object's runtime type; a misspelt
        /// name ends in an exception, because GetField then returns null.
        /// </summary>
        protected static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        /// <summary>上書き保存 under <paramref name="path"/>.</summary>
        protected void SaveAs(string path)
        {
            // Setting workFilePath first makes the overwrite-save handler write to the given path.
            typeof(HouseOverviewForm).GetField("workFilePath", Any).SetValue(f, path);
            Call("上書き保存ToolStripMenuItem_Click", null, EventArgs.Empty);
        }
    }

    /// <summary>001: the overview's dialogs (degradation, Ai weights, precise findings) and what they hand on.</summary>
    [Collection("LorbeVexDocument")]
    public class OverviewDialogsTests : OverviewTests
    {
        public OverviewDialogsTests(DialogsFixture fixture) : base(fixture) { }

        /// <summary>
        /// The tests read index 0 after the 現況診断用 handler and index 1 after the 補強診断用 handler.
        /// </summary>
        SpoiledCheckForm Spoiled(int no) { return Field<SpoiledCheckForm[]>(f, "spoiledForm")[no]; }

        /// <summary>Opens a dialog through the overview's handler, does <paramref name="input"/> in the first one, and closes it (and any later one).</summary>
        internal static void WhileModal<T>(Action<T> input, Action open) where T : Form
        {
            // The timer ticks every 100 ms while open() runs the dialog's modal loop, which lets
            // the lambda find the dialog once it is shown. input runs only for the first dialog
            // found, and every dialog found, including later ones, is closed. The timer is
            // disposed once open returns.
            using (var t = new Timer { Interval = 100 })
            {
                bool done = false;
                t.Tick += (s, e) =>
                {
                    // Requiring Modal skips the overview window itself, which is shown modeless.
                    var d = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && x.Modal);
                    if (d == null) return;
                    if (!done) input(d);
                    done = true;
                    d.Close();
                };
                t.Start();
                open();
            }
        }

        static void Tick(SpoiledCheckForm d, string column, bool on, params int[] rows)
        {
            // Looks up the dialog's CheckBox array by field name and sets Checked on the given
            // rows.
            foreach (int i in rows) Field<CheckBox[]>(d, column)[i].Checked = on;
        }

        [Fact]
        public void DegradationCheckListGivesTheFactorTheCheckersUse()
        {
            var dm = HouseOverviewForm.e_cad._documentManager;
            // every item but the exposed frame exists, the outer-wall finish is degraded: 1 - 4/22
            WhileModal<SpoiledCheckForm>(d => { Tick(d, "cb_Existence", true, 0, 1, 2, 3, 5, 6, 7, 8, 9, 10, 11, 12); Tick(d, "cb_Spoiled", true, 3); },
                () => Call("現況診断用ToolStripMenuItem_Click", null, EventArgs.Empty));
            // The ticked rows give their item weights and the unticked row 4 gives 0, so the total
            // is 22. The spoiled row 3 weighs 4, giving dK = 1 - 4/22, about 0.818.
            Assert.Equal(new[] { 2, 2, 2, 4, 0, 1, 1, 1, 2, 2, 2, 1, 2 }, Spoiled(0).ExistenceScore);
            Assert.Equal(4, Spoiled(0).SpoiledScore.Sum());
            Assert.Equal(1 - 4 / 22.0, dm.ExistingChecker.dK, 6);

            // the reinforcement list starts from the existing one; with the wall mended its own dK is 1.0,
            // which the checker caps at 0.9 while the existing one is under 0.9
            WhileModal<SpoiledCheckForm>(d => { Assert.Equal(4, d.SpoiledScore.Sum()); Tick(d, "cb_Spoiled", false, 3); },
                () => Call("補強診断用ToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.Equal(22, Spoiled(1).ExistenceScore.Sum());
            Assert.Equal(0, Spoiled(1).SpoiledScore.Sum());
            Assert.Equal(0.9, dm.ReinforceChecker.dK, 6);

            // everything degraded: dK stops at its lower bound 0.7
            WhileModal<SpoiledCheckForm>(d => Tick(d, "cb_Spoiled", true, Enumerable.Range(0, 13).ToArray()),
                () => Call("現況診断用ToolStripMenuItem_Click", null, EventArgs.Empty));
            // With row 4 still not present, all degraded rows sum to the full 22, and 1 - 22/22 =
            // 0 is raised to 0.7.
            Assert.Equal(0.7, dm.ExistingChecker.dK, 6);
        }

        /// <summary>Runs <paramref name="open"/>, answering each modal window it shows with <paramref name="answer"/>; returns the texts of the message boxes.</summary>
        static List<string> Answering(Action open, Action<Form> answer)
        {
            var seen = new List<string>();
            var answered = new HashSet<Form>();
            using (var t = new Timer { Interval = 100 })
            {
                t.Tick += (s, e) =>
                {
                    // LastOrDefault takes the most recently opened modal. The answered set makes
                    // each dialog handled once, even though the timer keeps ticking while it
                    // closes.
                    var d = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && x.Modal);
                    if (d == null || !answered.Add(d)) return;
                    // Forms that have a msgbox_text field are taken as message boxes, and their
                    // text is collected for the caller.
                    var text = d.GetType().GetField("msgbox_text", Any);
                    if (text != null) seen.Add((string)text.GetValue(d));
                    answer(d);
                };
                t.Start();
                open();
            }
            return seen;
        }

        /// <summary>開く: confirms, chooses <paramref name="path"/> in the file dialog and cancels any other question; returns the message texts.</summary>
        List<string> Open(string path)
        {
            return Answering(() => Call("開くOToolStripMenuItem_Click", null, EventArgs.Empty), d =>
            {
                // A form with an editable combo box is treated as the file dialog: the path is
                // typed in and its accept button pressed. Among other forms, only a message
                // starting with 既存ファイル開きますか gets OK; everything else is cancelled, and setting
                // DialogResult closes the modal form.
                var name = d.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name != null) { name.Text = path; ((Button)d.AcceptButton).PerformClick(); return; }
                var text = (string)d.GetType().GetField("msgbox_text", Any)?.GetValue(d);
                d.DialogResult = text != null && text.StartsWith("既存ファイル開きますか") ? DialogResult.OK : DialogResult.Cancel;
            });
        }

        [Fact]
        public void NewProjectAndAFailedOpenDropThePreviousDegradationFactor()
        {
            var dm = HouseOverviewForm.e_cad._documentManager;
            // Only rows 0 and 3 exist, weighing 2 + 4 = 6, and the degraded row 3 weighs 4. 1 -
            // 4/6 is about 0.33, which stays at the lower bound 0.7.
            Action degrade = () => WhileModal<SpoiledCheckForm>(d => { Tick(d, "cb_Existence", true, 0, 3); Tick(d, "cb_Spoiled", true, 3); },
                () => Call("現況診断用ToolStripMenuItem_Click", null, EventArgs.Empty));
            string previous = Path.Combine(dir, "前の作業.txml");
            // The earlier project is saved and opened, so the window title carries its name.
            SaveAs(previous);
            Open(previous);
            degrade();
            Assert.Equal(0.7, dm.ExistingChecker.dK, 6);
            // 開く of a file that another program holds: the read fails with an I/O error
            string locked = Path.Combine(dir, "使用中.txml");
            // File.Create keeps the file open without sharing for the whole using block, so the
            // open handler's read fails inside it.
            using (File.Create(locked))
            {
                Assert.Contains(Open(locked), m => m.StartsWith("ファイルオープンに失敗しました"));
            }
            // The failed open leaves both checkers back at 1.0.
            Assert.Equal(1.0, dm.ExistingChecker.dK, 6);
            Assert.Equal(1.0, dm.ReinforceChecker.dK, 6);

            degrade();
            // The title still ends with the earlier file's name, so that project is the one 新規作成
            // below replaces.
            Assert.EndsWith("前の作業.txml]", HouseOverviewForm.e_cad.Text);
            // 新規作成, not saving the open project
            Answering(() => Call("新規作成ToolStripMenuItem_Click", null, EventArgs.Empty), d => d.DialogResult = DialogResult.No);
            Assert.Equal(1.0, dm.ExistingChecker.dK, 6);
            Assert.Equal(1.0, dm.ReinforceChecker.dK, 6);
            // After 新規作成 the title shows empty brackets, with no file name.
            Assert.EndsWith("-[]", HouseOverviewForm.e_cad.Text);
        }

        [Fact]
        public void OpeningAOneStoreyProjectAsksNothingAndKeepsItsStoreys()
        {
            Call("NewData_NoCheck");
            // Selecting storey index 0 can raise a question. Confirming it leaves a one-storey
            // plan to save.
            Answering(() => f.cb_Story.SelectedIndex = 0, d => d.DialogResult = DialogResult.OK);
            string path = Path.Combine(dir, "平屋.txml");
            SaveAs(path);
            Call("NewData_NoCheck");

            var asked = Open(path);
            // Opening the saved one-storey file must raise no question containing 削除します.
            Assert.DoesNotContain(asked, m => m.Contains("削除します"));
            Assert.Equal(0, f.cb_Story.SelectedIndex);
            Assert.Equal(1, Document.Instance.StoryCount);
        }

        [Fact]
        public void AiWeightsReachDocumentManagerAndAnEmptyOneIsListed()
        {
            DocumentManager.DefaultDeteriorationGrade = 0;   // no grade question when the method changes
            f.navigation.cb_CalcMethod.SelectedIndex = 2;
            WhileModal<PrecisionWeightForm>(d =>
            {
                d.tb_StoryHeight_1F.Text = "2.90";
                Field<TextBox>(d, "tb_Roof_2F").Text = "1.10";
                // An empty building height is expected to give a HouseHeight of 0 rather than an
                // error.
                Field<TextBox>(d, "tb_BuildingHeight").Text = "";
            }, () => Call("精密診断Ai法重量と高さの設定ToolStripMenuItem_Click", null, EventArgs.Empty));
            Assert.Equal(2.90, DocumentManager.StoryHeight[0], 6);
            Assert.Equal(1.10, DocumentManager.RoofLoad[1], 6);
            Assert.Equal(0.0, DocumentManager.HouseHeight);
            // The Ai button's caption marks the settings as set.
            Assert.Equal("Ai法:荷重等の設定(設定中)", Field<Button>(f.navigation, "bt_Ai").Text);
        }

        [Fact]
        public void DialogInputsSurviveProjectSaveAndLoad()
        {
            Call("NewData_NoCheck");
            f.cb_Story.SelectedIndex = 1;
            // Ticking rows on the form's own dialog object, without showing it, still reaches the
            // saved project. Rows 0, 3 and 12 weigh 2 + 4 + 2 = 8, and the degraded row 12 weighs
            // 2, so the reload gives 1 - 2/8 = 0.75.
            Tick(Spoiled(0), "cb_Existence", true, 0, 3, 12);
            Tick(Spoiled(0), "cb_Spoiled", true, 12);
            var w = Field<PrecisionWeightForm>(f, "preWForm");
            w.tb_StoryHeight_2F.Text = "2.65";
            var c = Field<PrecisionCommentForm>(f, "preCommentForm");
            c.tb_pBase.Text = "布基礎\r\nひび割れなし";
            c.cb_pBase22.Checked = true;

            string path = Path.Combine(dir, "試験.txml");
            typeof(HouseOverviewForm).GetField("workFilePath", Any).SetValue(f, path);
            Call("上書き保存ToolStripMenuItem_Click", null, EventArgs.Empty);
            Call("NewData_NoCheck");
            // NewData_NoCheck clears both the check list and the comment text, so the values
            // asserted after LoadFile can only come from the file.
            Assert.Equal(0, Spoiled(0).ExistenceScore.Sum());
            Assert.Equal("", c.tb_pBase.Text);
            // an older file holds outer and inner wall in one combined text
            var xml = System.Xml.Linq.XDocument.Load(new MemoryStream(ChangeMyFile.ChangeMyFile.DecryptFile2(path, "")));
            xml.Root.Element("Overview").Add(new System.Xml.Linq.XElement("combx_WallSpec", "サイディング外壁＋ボード内壁"));
            xml.Save(path + ".xml");
            ChangeMyFile.ChangeMyFile.EncryptFile(path + ".xml", path, "");

            Call("FileDataInit");
            // FileDataInit runs before LoadFile, and the file is loaded by path without a dialog.
            Call("LoadFile", path);
            Assert.Equal(new[] { 2, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0, 0, 2 }, Spoiled(0).ExistenceScore);
            Assert.Equal(1 - 2 / 8.0, HouseOverviewForm.e_cad._documentManager.ExistingChecker.dK, 6);
            Assert.Equal("2.65", w.tb_StoryHeight_2F.Text);
            Assert.Equal(2.65, DocumentManager.StoryHeight[1], 6);
            Assert.Equal("布基礎\r\nひび割れなし", c.tb_pBase.Text);
            Assert.True(c.cb_pBase22.Checked);
            Assert.DoesNotContain("基礎の破損・亀裂等", c.NonEffective_elem);
            // The combined wall text is expected to load as サイディング壁 in the outer-wall box and ボード壁
            // in the inner-wall box.
            Assert.Equal("サイディング壁", Field<TextBox>(f, "tb_OWallSpec").Text);
            Assert.Equal("ボード壁", Field<TextBox>(f, "tb_IWallSpec").Text);
        }
    }

    /// <summary>001: the trial keeps the report menu off.</summary>
    [Collection("LorbeVexDocument")]
    public class TrialReportTests
    {
        [Fact]
        public void TheTrialCannotCreateReports()
        {
            // The report menu item is a non-public field. It is read on a Demo and a Customer
            // form, each disposed by its using block.
            var item = typeof(HouseOverviewForm).GetField("診断書作成ToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic);
            using (var demo = new HouseOverviewForm("", Program.LicenseType.Demo, false, true))
                Assert.False(((ToolStripMenuItem)item.GetValue(demo)).Enabled);
            using (var customer = new HouseOverviewForm("", Program.LicenseType.Customer, false, true))
                Assert.True(((ToolStripMenuItem)item.GetValue(customer)).Enabled);
        }
    }
}
