/*
 * Covers the start-up licence check, the project file round trip and the building-overview rules,
 * on one HouseOverviewForm that OverviewFixture creates once and every test in the class shares,
 * so state left by one test stays visible to the next. Private handlers are reached through Call,
 * which looks a method up by name and the runtime types of its arguments. Static flags such as
 * Program.userTypeNo and HouseOverviewForm.IsJBDP are changed inside tests and set back before
 * each test ends. The licence test starts a stub licence server under mono and reads its standard
 * output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Geometry;
using Microsoft.Win32;
using RaltaTra.pre;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;
using Xunit;

namespace Tests
{
    /// <summary>One building-overview window, made as Program.Main makes it (single program), for the 001 tests.</summary>
    public class OverviewFixture
    {
        public readonly HouseOverviewForm Form = new HouseOverviewForm("", Program.LicenseType.Customer, false, true);
    }

    /// <summary>001: the start (licence check), the project file round trip and the overview rules.</summary>
    [Collection("LorbeVexDocument")]
    public class ProgramTests : IClassFixture<OverviewFixture>
    {
        /// <summary>
        /// Covers public and non-public instance members, but not static ones.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly HouseOverviewForm f;

        public ProgramTests(OverviewFixture fixture) { f = fixture.Form; }

        object Call(string name, params object[] args)
        {
            // A null argument is matched as object; for example, Call("X", null, EventArgs.Empty)
            // looks for X(object, EventArgs), the signature of an event handler.
            return typeof(HouseOverviewForm).GetMethod(name, Any, null, args.Select(a => a == null ? typeof(object) : a.GetType()).ToArray(), null).Invoke(f, args);
        }

        static string RepoRoot()
        {
            // Climbs from the test binaries toward the folder that holds the solution file; if no
            // ancestor holds it, Parent eventually becomes null and the loop throws.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "RaltaTrapre.slnx"))) dir = dir.Parent;
            return dir.FullName;
        }

        [Fact]
        public void NoCodeOrACodeTheServerRefusesStartsTheTrial()
        {
            const string key = "SOFTWARE\\RaltaTrapreTests";
            string serial;
            // With no key and no stored code, Certify must return Demo.
            Program.RegistoryDelete(key);
            Assert.Equal(Program.LicenseType.Demo, Program.Certify(key, out serial));

            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key)) k.SetValue("LicenseCode", "TEST-0001");
            // UseShellExecute must be false for standard output to be redirected; the path is
            // quoted in case it contains spaces.
            var server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(RepoRoot(), "stubs", "LicenceServer", "bin", "Debug", "LicenceServer.exe") + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Blocks until the server prints its first line, so Certify cannot run before the
                // server is listening.
                server.StandardOutput.ReadLine();   // listening
                // Starts at 0 so that the value of 1 asserted after the refusal is known to come
                // from Certify.
                Program.userTypeNo = 0;
                Assert.Equal(Program.LicenseType.Demo, Program.Certify(key, out serial));
                Assert.Contains("refused", server.StandardOutput.ReadLine());
            }
            finally { server.Kill(); Program.RegistoryDelete(key); }
            Assert.Equal(1, Program.userTypeNo);
            Assert.Equal("", serial);
            Assert.Equal("", Program.OutLimitDate);
            Assert.Null(Registry.CurrentUser.OpenSubKey(key));
        }

        [Fact]
        public void OverviewValuesAndThePlanSurviveSaveAndLoad()
        {
            string dir = Path.Combine(Path.GetTempPath(), "RaltaTrapreTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Program.userTypeNo = 0;
            Call("SetWorkURL", dir);
            // the backup file as the open/save dialogs name it, so that they recognise it
            Assert.Equal(Path.Combine(dir, "達人Backup.txml"), typeof(HouseOverviewForm).GetField("backupPath", Any).GetValue(f));
            Call("NewData_NoCheck");
            f.navigation.cb_CalcMethod.SelectedIndex = 0;
            f.tbx_ArchName.Text = "試験邸";
            f.cb_Story.SelectedIndex = 1;
            f.cb_ArchType.SelectedIndex = 2;
            f.combx_EraName.SelectedItem = "平成";
            f.combx_YearBuilded.SelectedItem = "5";
            f.combx_SnowDepth.SelectedIndex = 3;
            f.tb_OtherMemo.Text = "一行目\r\n二行目";
            var rect = new List<PointF2D> { new PointF2D(0, 0), new PointF2D(7280, 0), new PointF2D(7280, 5460), new PointF2D(0, 5460) };
            HouseOverviewForm.e_cad.document.Add(new Outline(0, rect));
            HouseOverviewForm.e_cad.document.Add(new InternalWall(0, new PointF2D(3640, 0), new PointF2D(3640, 5460)));
            // A snapshot of the plan text, compared with the plan after loading.
            string plan = HouseOverviewForm.e_cad.SaveInfo();
            Assert.Contains("3640", plan);

            string path = Path.Combine(dir, "試験.txml");
            typeof(HouseOverviewForm).GetField("workFilePath", Any).SetValue(f, path);
            Call("上書き保存ToolStripMenuItem_Click", null, EventArgs.Empty);
            // The test's building name must not appear as plain text in the saved file.
            Assert.DoesNotContain("試験邸", File.ReadAllText(path));   // encrypted
            Call("NewData_NoCheck");
            Assert.Equal("", f.tbx_ArchName.Text);

            // FileDataInit runs before LoadFile, both here and in the trial load below.
            Call("FileDataInit");
            Call("LoadFile", path);
            Assert.Equal("試験邸", f.tbx_ArchName.Text);
            Assert.Equal(0, f.navigation.cb_CalcMethod.SelectedIndex);
            Assert.Equal(1, f.cb_Story.SelectedIndex);
            Assert.Equal(2, f.cb_ArchType.SelectedIndex);
            Assert.Equal("5", f.combx_YearBuilded.Text);
            Assert.Equal(3, f.combx_SnowDepth.SelectedIndex);
            Assert.Equal("一行目\r\n二行目", f.tb_OtherMemo.Text);
            Assert.Equal(plan, HouseOverviewForm.e_cad.SaveInfo());

            // the R1 edition saves over a .txml file
            HouseOverviewForm.IsJBDP = true;
            try { Call("上書き保存ToolStripMenuItem_Click", null, EventArgs.Empty); }
            finally { HouseOverviewForm.IsJBDP = false; }
            Assert.True(File.Exists(path));
            // the trial opens it: its .fxml work file takes the first free numbered name
            File.WriteAllText(Path.Combine(dir, "試験.fxml"), "");
            File.WriteAllText(Path.Combine(dir, "試験_00001.fxml"), "");
            Program.userTypeNo = 1;
            Call("FileDataInit");
            Call("LoadFile", path);
            Program.userTypeNo = 0;
            Assert.Equal(Path.Combine(dir, "試験_00002.fxml"), typeof(HouseOverviewForm).GetField("workFilePath", Any).GetValue(f));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void TheEraChoosesTheYearListAndClearsTheYear()
        {
            f.combx_EraName.SelectedItem = "昭和";
            f.combx_YearBuilded.SelectedItem = "50";
            f.combx_EraName.SelectedItem = "西暦";
            // Switching to 西暦 clears the selected year and rebuilds the list, which runs from 1900
            // to the current year.
            Assert.Equal(-1, f.combx_YearBuilded.SelectedIndex);
            Assert.Equal("1900", f.combx_YearBuilded.Items[0]);
            Assert.Equal(DateTime.Today.Year.ToString(), f.combx_YearBuilded.Items[f.combx_YearBuilded.Items.Count - 1]);
            f.combx_EraName.SelectedItem = "昭和";
            Assert.Equal(63, f.combx_YearBuilded.Items.Count);
            f.combx_EraName.SelectedItem = "不明";
            Assert.Equal(new object[] { "不明" }, f.combx_YearBuilded.Items.Cast<object>().ToArray());
            Assert.True(f.ovElemCheck[6].Setting);
            Assert.False(f.ovElemCheck[7].Setting);
        }

        [Fact]
        public void AreaCoefficientAndSnowDepthReachDocumentManager()
        {
            f.combx_AreaCoefficientZ.SelectedItem = "0.8";
            // The combo box's value is copied into static DocumentManager settings that other code
            // reads.
            Assert.Equal(0.8f, DocumentManager.FactorZ);
            f.combx_SnowDepth.SelectedIndex = 0;
            Assert.False(DocumentManager.IsSnowRegion);
            Assert.Equal(0f, DocumentManager.SnowDepth);
            // Observed mapping: index 0 turns the snow region off with depth 0, index 1 gives 1.0,
            // and index 11 gives 2.0, shown as "2.0".
            f.combx_SnowDepth.SelectedIndex = 1;
            Assert.True(DocumentManager.IsSnowRegion);
            Assert.Equal(1.0f, DocumentManager.SnowDepth, 3);
            f.combx_SnowDepth.SelectedIndex = 11;
            Assert.Equal(2.0f, DocumentManager.SnowDepth, 3);
            Assert.Equal("2.0", f.combx_SnowDepth.Text);
        }
    }
}
