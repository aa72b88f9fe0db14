/*
 * Converts a Shift_JIS CSV list of wall records into the document's XML file. Each row after the
 * header becomes a Panel or Brace in the shared document, which is then saved as
 * ./in/WallCharaList.xml.
 */
using RaltaTra.pre.WallCharaTable.Data;
using System;
using System.IO;
using System.Text;

namespace RaltaTra.pre.WallCharaTable
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("DBの作成");

            var db = Document.Instance;

            CSVtoXML("./in/wallCharaList.csv");
        }

        static void CSVtoXML(string filePath)
        {
            var db = Document.Instance;
            // Pre-incremented per accepted row, so numbering starts at 1 and skipped rows leave no
            // gap.
            int id = 0;
            db.Init();

            using (var sr = new StreamReader(filePath, Encoding.GetEncoding("Shift_jis")))
            {
                //最初の一行目はタイトルラインなので読み飛ばし
                sr.ReadLine();
                while (sr.EndOfStream == false)
                {
                    // Splits on every comma, with no quote handling. Columns are: 0 kind, 1 Info,
                    // 2 to 4 WallStrengthRatio, WallRatio and Ks, 5 WallListNo, 6 the text stored
                    // as Name, and 7 to 10 the integer fields. A short row or an unparsable number
                    // throws and stops the conversion.
                    var line = sr.ReadLine().Split(',');

                    var info = line[1];
                    double WSR = double.Parse(line[2]);
                    double WR = double.Parse(line[3]);
                    double Ks = double.Parse(line[4]);
                    var WallListNo = line[5];
                    var hyst = line[6];
                    int use = int.Parse(line[7]);
                    int eff = int.Parse(line[8]);
                    int st = int.Parse(line[9]);
                    int price = int.Parse(line[10]);

                    if (line[0] == "Panel")
                    {
                        db.Add(new Panel(++id, hyst, info, WSR, WR, WallListNo, Ks, ZaltarexWallType.Panel, use, eff, st, price));
                    }
                    else if (line[0] == "Brace")
                    {
                        db.Add(new Brace(++id, hyst, info, WSR, WR, WallListNo, Ks, ZaltarexWallType.Brace, use, eff, st, price));
                    }
                    else
                    {
                        // Rows whose kind is neither Panel nor Brace are reported and skipped,
                        // though their numbers were already parsed.
                        Console.WriteLine("{0}:は部材として認識できません.", line[0]);
                    }
                }

                if (!Directory.Exists("./in"))
                {
                    Directory.CreateDirectory("./in");
                }
            }

            db.Save("./in/WallCharaList.xml");
        }
    }
}
