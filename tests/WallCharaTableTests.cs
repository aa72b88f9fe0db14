/*
 * Each test runs the WallCharaTable tool as a separate process in its own temporary folder,
 * feeding it a CSV, then loads the XML it writes through the shared Document.Instance and checks
 * what came through. RunTool does the setup and launch and asserts a zero exit code before the
 * test reads anything. The first test uses the CSV kept beside the tool's project; the second
 * builds a small one inline to exercise rejected rows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using RaltaTra.pre.WallCharaTable.Data;
using Xunit;

namespace Tests
{
    // The 006 tool: ./in/wallCharaList.csv (Shift_JIS) in, ./in/WallCharaList.xml out.
    public class WallCharaTableTests
    {
        // Runs WallCharaTable.exe in a fresh folder holding in/wallCharaList.csv; returns its console output.
        static string RunTool(string dir, byte[] csv)
        {
            Directory.CreateDirectory(Path.Combine(dir, "in"));
            File.WriteAllBytes(Path.Combine(dir, "in", "wallCharaList.csv"), csv);
            string exe = typeof(Document).Assembly.Location;
            // Under Mono the test assembly is not started directly: the mono runtime is launched
            // with the quoted assembly path as its argument, so paths with spaces still work.
            bool mono = Type.GetType("Mono.Runtime") != null;
            var psi = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\"" : "")
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true
            };
            using (var p = Process.Start(psi))
            {
                // Output is read to the end before WaitForExit, so a child that fills the
                // redirected stdout buffer cannot block waiting for a reader.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        static string TempDir()
        {
            return Path.Combine(Path.GetTempPath(), "wct_" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void ShippedCsvBecomesXmlThatLoadsBack()
        {
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder, one parent at a time, until a folder
            // holding the tool's project directory is reached.
            while (!Directory.Exists(Path.Combine(repo, "RaltaTra.pre.WallCharaTable")))
            {
                repo = Path.GetDirectoryName(repo.TrimEnd(Path.DirectorySeparatorChar));
            }
            string dir = TempDir();
            RunTool(dir, File.ReadAllBytes(Path.Combine(repo, "RaltaTra.pre.WallCharaTable", "in", "wallCharaList.csv")));

            var db = Document.Instance;
            db.Load(Path.Combine(dir, "in", "WallCharaList.xml"));
            Assert.Equal(5, db.ChooseData<Brace>().Count);
            Assert.Equal(4, db.ChooseData<Panel>().Count);
            Assert.IsType<Brace>(db.DataList[0]); // Load sorts braces before boards

            // WR goes to WallRatio and Ks to Ks, as the CSV header names them.
            var brace = db.DataList.First(d => d.Info.StartsWith("筋かい木材45×90"));
            Assert.Equal(3.2, brace.WallStrengthRatio);
            Assert.Equal(2.0, brace.WallRatio);
            Assert.Equal(ZaltarexWallType.Brace, brace.EbisuwallType);
            var mud = db.DataList.First(d => d.Info.StartsWith("土塗り壁"));
            Assert.Equal(1, mud.SoilWallType);
            Assert.Equal("建防協", mud.WallListNo);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UnknownKindIsReportedAndSkippedWithoutUsingANumber()
        {
            // Kinds are matched exactly, so both "Door" and lowercase "brace" are unknown and only
            // the Panel and Brace rows should survive.
            string csv = "kind,info,WSR,WR,Ks,WallListNo,hyst,use,eff,st,price\r\n"
                + "Panel,構造用合板,5.2,2.5,7,,面材,1,0,0,100\r\n"
                + "Door,扉,0.3,0,0,,開口,1,0,0,0\r\n"
                + "brace,筋かい,1.6,1.0,0,,筋かい,1,0,0,0\r\n"
                + "Brace,筋かい鉄筋,1.6,1.0,3,,筋かい,1,0,0,0\r\n";
            string dir = TempDir();
            string output = RunTool(dir, Encoding.GetEncoding("Shift_jis").GetBytes(csv));
            Assert.Contains("Door:", output);
            Assert.Contains("brace:", output);

            var db = Document.Instance;
            db.Load(Path.Combine(dir, "in", "WallCharaList.xml"));
            Assert.Equal(2, db.DataList.Count);
            var panel = db.ChooseData<Panel>().Single();
            // Numbers are handed out only to accepted rows: the panel gets 1 and the brace gets 2,
            // not 4, because the two rejected rows use none.
            Assert.Equal(1, panel.No);
            Assert.Equal("構造用合板", panel.Info);
            Assert.Equal(7, panel.Ks);
            Assert.Equal(100, panel.UnitPrice);
            Assert.Equal(2, db.ChooseData<Brace>().Single().No);
            Directory.Delete(dir, true);
        }
    }
}
