/*
 * Lays out two report sections as positioned text items and `WriteTable` grids, which are appended
 * to a caller-supplied `hangar` list. `OpenWallStrength2` builds section 5.3, which covers the
 * strength of walls with openings: a heading, a legend, and a table with one block of four rows
 * per story. `PillarList_simple` builds the pillar list, with one row per pillar, grouped by story
 * and line name. Both methods read their data from `wm_`. Both take a shared vertical cursor
 * `bp_y` by reference, advance it while placing content, and leave it at the table's last row line
 * so the next section can start below it.
 */
namespace RaltaTra.pre.ReportMaker {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;

    public partial class EmfMake{
		/// <summary>
		/// その他の耐震要素による耐力(有開口壁)
		/// </summary>
		private void OpenWallStrength2(ref float bp_y, List<WriteGroup> hangar) {
			// In a mixed structure, records whose story (Item1) is 1 are dropped, so only stories
			// above the first appear in the table.
			var om = wm_.IsMixedStructure ? wm_.openWallStrengths2.Where(d => d.Item1 > 1).ToList() : wm_.openWallStrengths2;
			hangar.Add(new WriteLineText {
				text = $"5.3 その他の耐震要素による耐力(有開口壁)",
				IsContentsText = true,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(0, bp_y + Mm(3))
			});
			// Adds the section to the contents list at rank 1 under section number 53, matching
			// the heading text.
			contents.Add(new Contents() { Rank = 1, SectionNo = 53, Text = "5.3 その他の耐震要素による耐力(有開口壁)" });
			AddVerticalSpacing(ref bp_y, 10);
			hangar.Add(new WriteLineText {
				text = $"その他の耐力の算定 : {wm_.buildingOv_.Qe_method}",
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(Mm(3), bp_y)
			});
			if (wm_.HasDiagonalWall)
            {
				AddVerticalSpacing(ref bp_y, 6);
				hangar.Add(new WriteLineText
				{
					text = "斜め壁分部は壁長には算入しない。",
					stringPoint = StringPoint.CenterLeft,
					font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
					IsOuttoEnd = false,
					pos = new PointF(Mm(6), bp_y)
				});
            }
			// Moves the cursor back up before the legend; the legend below is then placed at bp_y
			// + Mm(18).
			bp_y -= Mm(10);
			var texts = new List<Tuple<string, string>>();
			texts.Add(new Tuple<string, string>("外壁長", ": 各面の外周線の長さ [m]"));
			texts.Add(new Tuple<string, string>("有開口壁長", ": 外周長に対する有開口壁の長さの総和 [m]"));
			texts.Add(new Tuple<string, string>("Kn", ": 無開口壁率"));
			texts.Add(new Tuple<string, string>("αw", ": 0.25-0.2×min(Kn)"));
			texts.Add(new Tuple<string, string>("Qr", ": 必要耐力 [kN]"));
			texts.Add(new Tuple<string, string>("Qe", ": その他の耐震要素の耐力 [kN]"));

			float pos_x = Mm(6);
			var pos_x2 = Mm(28);
			float pos_y = bp_y + Mm(18);
			float pos_y2 = Mm(0);
			int ii = 0;
			// Prints each legend entry as a label and its meaning, each entry one Mm(6) step below
			// the previous one; `ii` counts entries so that only the first has no step.
			texts.ForEach(d => {
				if (ii > 0) {
					pos_y2 += Mm(6);
				}
				foreach (var jj in Enumerable.Range(0, 2)) {
					if (jj == 0) {
						// The first two labels are Japanese words and use a Mincho font; the
						// symbol labels from Kn onward use Times New Roman.
						var fonts = ii <= 1 ? new Tuple<string, float>("ＭＳ 明朝", 10.5f) : new Tuple<string, float>("Times New Roman", 10.5f);
						hangar.Add(new WriteLineText {
							text = d.Item1,
							stringPoint = StringPoint.CenterLeft,
							font = fonts,
							IsOuttoEnd = false,
							pos = new PointF(pos_x, pos_y2 + pos_y)
						});
					}
					else {
						hangar.Add(new WriteLineText {
							text = d.Item2,
							stringPoint = StringPoint.CenterLeft,
							font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
							IsOuttoEnd = false,
							pos = new PointF(pos_x2, pos_y2 + pos_y)
						});
					}
				}
				ii++;
			});
			WriteTable tbl = new WriteTable();
			float height = 6;
			//横線座標
			List<float> colpos = new List<float>();
			// Column edges start at a raw offset of 2 and then advance in Mm steps, giving ten
			// edges for nine columns: story, direction, face, outer wall length, open wall length,
			// Kn, αw, Qr, Qe.
			pos_x = 2;
			colpos.Add(pos_x);
			pos_x += Mm(10);
			colpos.Add(pos_x);
			pos_x += Mm(10);
			colpos.Add(pos_x);
			pos_x += Mm(10);
			colpos.Add(pos_x);
			pos_x += Mm(30);
			colpos.Add(pos_x);
			pos_x += Mm(30);
			colpos.Add(pos_x);
			pos_x += Mm(20);
			colpos.Add(pos_x);
			// The space left between the Kn column's right edge and the right border is split
			// evenly into three columns for αw, Qr and Qe.
			float pos_x2p = (2 + (float)this.DrawAria.Width - pos_x) / 3;
			pos_x += pos_x2p;
			colpos.Add(pos_x);
			pos_x += pos_x2p;
			colpos.Add(pos_x);
			colpos.Add(2 + (float)this.DrawAria.Width);

			tbl.ColLinePos = colpos;
			List<float> rowpos = new List<float>();
			List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
			pos_x2 = colpos.Last();
			// The table's top line is fixed at bp_y + Mm(55), below the legend rows placed
			// earlier.
			pos_y = bp_y + Mm(55);
			rowpos.Add(pos_y);
			// Each line tuple holds (horizontal?, line index, start column edge, end column edge).
			// The top border and the border under the header run the full width.
			lines.Add(new Tuple<bool, int, int, int>(true, 0, 0, colpos.Count - 1));

			pos_y += Mm(height);
			rowpos.Add(pos_y);
			lines.Add(new Tuple<bool, int, int, int>(true, 1, 0, colpos.Count - 1));
			int line_no = 2;
			foreach (var story in om.Select(d => d.Item1).Distinct()) {
				foreach (var n in Enumerable.Range(0, 4)) {
					pos_y += Mm(height);
					rowpos.Add(pos_y);
					int start = 0, end = 0;
					switch(n){
						case 0:
						case 2:
							start = 2;
							end = 6;
							break;
						case 1:
							start = 1;
							end = 9;
							break;
						case 3:
							start = 0;
							end = 9;
							break;
					}
					lines.Add(new Tuple<bool, int, int, int>(true, line_no++, start, end));
				}
			}
			tbl.RowLinePos = rowpos;
			tbl.Lines = lines;
			line_no = tbl.RowLinePos.Count - 1;
			// Vertical lines run from the top to the last row line. Edges 7 and 8 are skipped, so
			// αw, Qr and Qe read as one cell in the form "αw × Qr = Qe".
			foreach (var n in Enumerable.Range(0, colpos.Count)) {
				int start = 0, end = line_no;
				if (n == 7 || n == 8) continue;
				tbl.Lines.Add(new Tuple<bool, int, int, int>(false, n, start, end));
			}
			pos_y = (rowpos[0] + rowpos[1]) / 2;
			List<string> texts2 = new List<string>();
			texts2.Add("階");
			texts2.Add("方向");
			texts2.Add("面");
			texts2.Add("外壁長[m]");
			texts2.Add("有開口壁長[m]");
			texts2.Add("Kn");
			texts2.Add("αw");
			texts2.Add("Qr");
			texts2.Add("Qe");
			//項目見出し
			line_no = 0;
			// Header text is centred in each column, 2 units left of the midpoint. The first five
			// headings are Japanese and use Mincho.
			foreach (var n in texts2) {
				pos_x = (colpos[line_no] + colpos[line_no + 1]) / 2 - 2;
				var fonts = line_no < 5 ? new Tuple<string, float>("ＭＳ 明朝", 10.5f) : new Tuple<string, float>("Times New Roman", 10.5f);
				tbl.text.Add(new WriteLineText {
					text = n,
					stringPoint = StringPoint.CenterCenter,
					font = fonts,
					IsOuttoEnd = false,
					pos = new PointF(pos_x, pos_y)
				});
				line_no++;
			}
			List<string> texts3 = new List<string>();
			texts3.Add("×");
			texts3.Add("=");
			// Places × and = on the skipped edges 7 and 8 in the header row, so the header reads
			// αw × Qr = Qe.
			line_no = 7;
			foreach (var n in texts3) {
				pos_x = colpos[line_no] - 2;
				tbl.text.Add(new WriteLineText {
					text = n,
					stringPoint = StringPoint.CenterCenter,
					font = new Tuple<string, float>("Times New Roman", 9.0f),
					IsOuttoEnd = false,
					pos = new PointF(pos_x, pos_y)
				});
				line_no++;
			}
			line_no = 0;
			// Stories are sorted here, but the row-line loop above used them unsorted; both loops
			// only depend on the number of distinct stories, so the row counts match.
			foreach (var story in om.Select(d => d.Item1).Distinct().OrderBy(d => d)) {
				int start_line_no = 1 + line_no * 4;
				pos_x = (colpos[0] + colpos[1]) / 2 - 2;
				pos_y = (rowpos[start_line_no] + rowpos[start_line_no + 4]) / 2;
				tbl.text.Add(new WriteLineText {
					text = story.ToString(),
					stringPoint = StringPoint.CenterCenter,
					font = new Tuple<string, float>("Times New Roman", 10.5f),
					IsOuttoEnd = false,
					pos = new PointF(pos_x, pos_y)
				});
				pos_x = (colpos[1] + colpos[2]) / 2 - 2;
				foreach (var direct in new string[] { "X", "Y" }) {
					// X spans the first two face rows (north, south), and Y spans the last two
					// (east, west).
					int direct_line_no = start_line_no + (direct == "X" ? 0 : 2);
					pos_y = (rowpos[direct_line_no] + rowpos[direct_line_no + 2]) / 2;
					tbl.text.Add(new WriteLineText {
						text = direct,
						stringPoint = StringPoint.CenterCenter,
						font = new Tuple<string, float>("Times New Roman", 10.5f),
						IsOuttoEnd = false,
						pos = new PointF(pos_x, pos_y)
					});
				}
				pos_x = (colpos[2] + colpos[3]) / 2 - 2;
				int n = 0;
				foreach (var n2 in new string[] { "北", "南", "東", "西" }) {
					int end_line_no = start_line_no + n;
					pos_y = (rowpos[end_line_no] + rowpos[end_line_no + 1]) / 2;
					tbl.text.Add(new WriteLineText {
						text = n2,
						stringPoint = StringPoint.CenterCenter,
						font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
						IsOuttoEnd = false,
						pos = new PointF(pos_x, pos_y)
					});
					n++;
				}
				line_no++;
			}
			
			line_no = 0;
			foreach(var story in om.Select(d => d.Item1).Distinct().OrderBy(d => d)) {
				int start_line_no = 1 + line_no * 4;
				int offset = 0;
				foreach (var n in new string[] { "北", "南", "東", "西" }) {
					int sub_offset = start_line_no + offset;
					pos_y = (rowpos[sub_offset] + rowpos[sub_offset + 1]) / 2;
					// Face rows take values from the record whose Item2 is the face name.
					// Item3[0..2] go into the outer wall length, open wall length and Kn columns.
					// If no record is found, the row is left blank; if there are duplicates, the
					// first one is used.
					var add = om.FirstOrDefault(d => d.Item1 == story && d.Item2 == n);
					if (add != null) {
						foreach (var i in Enumerable.Range(0, 3)) {
							pos_x = (colpos[3 + i] + colpos[4 + i]) / 2 - 2;
							tbl.text.Add(new WriteLineText {
								text = add.Item3[i],
								stringPoint = StringPoint.CenterCenter,
								font = new Tuple<string, float>("Times New Roman", 10.5f),
								IsOuttoEnd = false,
								pos = new PointF(pos_x, pos_y)
							});
						}
					}
					offset++;
				}
				foreach (var d in new string[] { "X", "Y" }) {
					int sub_offset = start_line_no + (d == "X" ? 0 : 2);
					pos_y = (rowpos[sub_offset] + rowpos[sub_offset + 2]) / 2;
					// Direction rows take values from the record whose Item2 is "X" or "Y".
					// Item3[0], [1] and [2] are written as αw × Qr = Qe, centred over that
					// direction's two face rows.
					var add = om.FirstOrDefault(n => n.Item1 == story && n.Item2 == d);
					if (add != null) {
						foreach (var n in Enumerable.Range(0, 5)) {
							string text = string.Empty;
							switch (n) {
								case 0:
									pos_x = (colpos[6] + colpos[7]) / 2 - 2;
									text = add.Item3[0];
									break;
								case 1:
									pos_x = colpos[7] - 2;
									text = "×";
									break;
								case 2:
									pos_x = (colpos[7] + colpos[8]) / 2 - 2;
									text = add.Item3[1];
									break;
								case 3:
									pos_x = colpos[8] - 2;
									text = "=";
									break;
								case 4:
									pos_x = (colpos[8] + colpos[9]) / 2 - 2;
									text = add.Item3[2];
									break;
							}
							tbl.text.Add(new WriteLineText {
								text = text,
								stringPoint = StringPoint.CenterCenter,
								font = new Tuple<string, float>("Times New Roman", 10.5f),
								IsOuttoEnd = false,
								pos = new PointF(pos_x, pos_y)
							});
						}
					}
				}
				line_no++;
			}
			// Leaves the cursor at the table's bottom line for the next section.
			bp_y = rowpos.Last();
			hangar.Add(tbl);
		}

        void PillarList_simple(ref float bp_y, List<WriteGroup> hangar, bool IsSimple, bool IsHeavySnow) {
			var fonts = new Tuple<string, float>("ＭＳ ゴシック", 12.0f);
			hangar.Add(new WriteLineText {
				text = IsHeavySnow ?  "【柱リスト】 (多雪)" : "【柱リスト】",
				stringPoint = StringPoint.CenterLeft,
				font = fonts,
				IsOuttoEnd = false,
				pos = new PointF(0, bp_y + Mm(2))
			});
			AddVerticalSpacing(ref bp_y, 6);
			fonts = new Tuple<string, float>("ＭＳ 明朝", 10.0f);
			hangar.Add(new WriteLineText {
				text = "接合部仕様の\"告示\"は、平成12建告第1460号に適合する仕様であることを示す。",
				stringPoint = StringPoint.TopLeft,
				font = fonts,
				IsOuttoEnd = false,
				pos = new PointF(Mm(4), bp_y)
			});
			if (wm_.HasDiagonalWall) {
				AddVerticalSpacing(ref bp_y, 6);
				hangar.Add(new WriteLineText {
					text = "斜め壁の相当壁倍率はその長辺方向に見込む。",
					stringPoint = StringPoint.CenterLeft,
					font = fonts,
					IsOuttoEnd = false,
					pos = new PointF(Mm(4), bp_y)
				});
			}
			AddVerticalSpacing(ref bp_y, 6);
			hangar.Add(new WriteLineText {
				text = "注) 接合部仕様が\"告示\"の柱に対しては、別途根拠を示すこと。",
				stringPoint = StringPoint.TopLeft,
				font = fonts,
				IsOuttoEnd = false,
				pos = new PointF(Mm(4), bp_y)
			});
			WriteTable tbl = new WriteTable();
			float pos_x = 0;
			float pos_y = 0;
			float height = 6.5f;
			//横線座標
			List<float> colpos = new List<float>();
			// Eleven raw column edges give ten columns: line name, number, coordinate, corner, top
			// floor, through-column, column head, column base, joint, remarks.
			pos_x = 2;			colpos.Add(pos_x);
			pos_x += 50 - 2;		colpos.Add(pos_x);
			pos_x += 35 + 2;			colpos.Add(pos_x);
			pos_x += 43 + 2;		colpos.Add(pos_x);
			pos_x += 20 + 2;			colpos.Add(pos_x);
			pos_x += 20 + 2;		colpos.Add(pos_x);
			pos_x += 20 + 2;		colpos.Add(pos_x);
			pos_x += 35 + 0;		colpos.Add(pos_x);
			pos_x += 35 + 0;		colpos.Add(pos_x);
			pos_x += 35 + 0;		colpos.Add(pos_x);
			colpos.Add(2 + (float)this.DrawAria.Width);

			tbl.ColLinePos = colpos;
			// Uses the same rule as the open-wall table: in a mixed structure, only pillars above
			// story 1 are listed.
			var pillars = IsHeavySnow
				? (wm_.IsMixedStructure ? wm_.pillarInfos_heavySnow.Where(d => d.Story > 1).ToList() : wm_.pillarInfos_heavySnow)
				: (wm_.IsMixedStructure ? wm_.pillarInfos.Where(d => d.Story > 1).ToList() : wm_.pillarInfos);
			List<float> rowpos = new List<float>();
			List<Tuple<bool,int,int,int>> lines = new List<Tuple<bool, int, int, int>>();//(横/縦,位置,開始,終端)
			pos_y = bp_y + Mm(6);
			rowpos.Add(pos_y);
			lines.Add(new Tuple<bool, int, int, int>(true, 0, 0, colpos.Count - 1));
			// The two header rows are each height − 1.5 tall. The line between them spans only
			// edges 6–9, splitting the joint-specification caption from its three sub-columns.
			pos_y += Mm(height - 1.5f);
			rowpos.Add(pos_y);
			lines.Add(new Tuple<bool, int, int, int>(true, 1, 6, 9));
			pos_y += Mm(height - 1.5f);
			rowpos.Add(pos_y);
			lines.Add(new Tuple<bool, int, int, int>(true, 2, 0, colpos.Count - 1));
			int line_no = 3;
			// Each no_group entry records a story, a line name, and the row line at the top of the
			// first pillar of that pair. At least one pillar is required because First() is
			// called. A pair that reappears after other pairs is not recorded again.
			List<Tuple<int, string, int>> no_group = new List<Tuple<int, string, int>>();
			no_group.Add(new Tuple<int, string, int>(pillars.First().Story, pillars.First().LineName, 2));
			foreach (var d in pillars.Skip(1)) {
				int story = d.Story;
				string name_ = d.LineName;
				if (!no_group.Exists(n => n.Item1 == story && n.Item2 == name_)) {
					no_group.Add(new Tuple<int, string, int>(story, name_, line_no));
				}
				line_no++;
			}

			line_no = 3;
			int n_max = pillars.Count() + 2;
			foreach (var d in pillars) {
				pos_x = colpos[0];
				pos_y += Mm(height);
				rowpos.Add(pos_y);
				bool isOmit = false;
				if (no_group.Exists(n => n.Item3 == line_no) || line_no == n_max) {
					isOmit = true;
				}
				lines.Add(new Tuple<bool, int, int, int>(true, line_no, isOmit ? 0 : 1, colpos.Count - 1));
				line_no++;
			}
			tbl.RowLinePos = rowpos;
			tbl.Lines = lines;
			line_no = tbl.RowLinePos.Count - 1;
			foreach (var n in Enumerable.Range(0, colpos.Count)) {
				int start = 0, end = line_no;
				if (n == 4 || n == 5) {
					end = 2;
				}
				else if(n >= 7 && n <= 8 || n>=13 && n <= 15) {
					start = 1;
				}
				tbl.Lines.Add(new Tuple<bool, int, int, int>(false, n, start, end));
			}
			// Each header tuple holds text, font name, size, and x and y positions. They are all
			// written to the table in one pass below.
			var texts2 = new List<Tuple<string, string, float, float, float>>();
			//項目見出し
			pos_y = (rowpos[0] + rowpos[1]) / 2;
			pos_x = (colpos[6] + colpos[9]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("接合部仕様", "ＭＳ 明朝", 10, pos_x, pos_y));

			pos_y = (rowpos[0] + rowpos[1]) / 2 + 2;
			pos_x = (colpos[0] + colpos[1]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("階", "ＭＳ 明朝", 10, pos_x, pos_y));
			pos_x = (colpos[1] + colpos[2]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("柱", "ＭＳ 明朝", 10, pos_x, pos_y));
			pos_x = (colpos[2] + colpos[3]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("座標", "ＭＳ 明朝", 10, pos_x, pos_y));
			pos_y = rowpos[1];
			pos_x = (colpos[9] + colpos[10]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("備 考", "ＭＳ 明朝", 10, pos_x - 1, pos_y));
			pos_y = (rowpos[1] + rowpos[2]) / 2 - 2;
			pos_x = (colpos[0] + colpos[1]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("通り", "ＭＳ 明朝", 10, pos_x, pos_y));
			pos_x = (colpos[1] + colpos[2]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("番号", "ＭＳ 明朝", 10, pos_x, pos_y));
			pos_x = (colpos[2] + colpos[3]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("[mm]", "Times New Roman", 9.5f, pos_x, pos_y));
			pos_y = (rowpos[1] + rowpos[2]) / 2;
			pos_x = (colpos[6] + colpos[7]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("柱頭", "ＭＳ 明朝", 8.5f, pos_x, pos_y));
			pos_x = (colpos[7] + colpos[8]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("柱脚", "ＭＳ 明朝", 8.5f, pos_x, pos_y));
			pos_x = (colpos[8] + colpos[9]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("接合部", "ＭＳ 明朝", 8, pos_x, pos_y));

			pos_y = (rowpos[0] + rowpos[1]) / 2;
			pos_x = (colpos[3] + colpos[4]) / 2 - 2;
			// Narrow columns get their headings stacked one character per line. The y positions
			// step by 3 around the header rows so that two or three characters fit.
			texts2.Add(new Tuple<string, string, float, float, float>("出", "ＭＳ 明朝", 8, pos_x, pos_y));
			pos_y = (rowpos[1] + rowpos[2]) / 2;
			pos_x = (colpos[3] + colpos[4]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("隅", "ＭＳ 明朝", 8, pos_x, pos_y));

			pos_y = (rowpos[0] + rowpos[1]) / 2 - 3;
			pos_x = (colpos[4] + colpos[5]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("最", "ＭＳ 明朝", 8, pos_x, pos_y));
			pos_y = rowpos[1];
			texts2.Add(new Tuple<string, string, float, float, float>("上", "ＭＳ 明朝", 8, pos_x, pos_y));
			pos_y = (rowpos[1] + rowpos[2]) / 2 + 3;
			texts2.Add(new Tuple<string, string, float, float, float>("階", "ＭＳ 明朝", 8, pos_x, pos_y));
			pos_y = (rowpos[0] + rowpos[1]) / 2 - 3;
			pos_x = (colpos[5] + colpos[6]) / 2 - 2;
			texts2.Add(new Tuple<string, string, float, float, float>("通", "ＭＳ 明朝", 8, pos_x, pos_y));
			pos_y = rowpos[1];
			texts2.Add(new Tuple<string, string, float, float, float>("し", "ＭＳ 明朝", 8, pos_x, pos_y));
			pos_y = (rowpos[1] + rowpos[2]) / 2 + 3;
			texts2.Add(new Tuple<string, string, float, float, float>("柱", "ＭＳ 明朝", 8, pos_x, pos_y));
			
			foreach (var d in texts2) {
				tbl.text.Add(new WriteLineText {
					text = d.Item1,
					stringPoint = StringPoint.CenterCenter,
					font = new Tuple<string, float>(d.Item2,d.Item3),
					IsOuttoEnd = false,
					pos = new PointF(d.Item4, d.Item5)
				});
			}
			line_no = 2;
			foreach (var d in pillars) {
				var n = line_no + 1;
				// The story-and-line label (for example "2FA") is written only on the row where a
				// group starts.
				if (no_group.Exists(x => x.Item3 == line_no)) {
					pos_x = (colpos[0] + colpos[1]) / 2 - 2;
					pos_y = (rowpos[line_no] + rowpos[n]) / 2;
					tbl.text.Add(new WriteLineText {
						text = $"{d.Story}F{d.LineName}",
						stringPoint = StringPoint.CenterCenter,
						font = new Tuple<string, float>("Times New Roman", 9.5f),
						IsOuttoEnd = false,
						pos = new PointF(pos_x, pos_y)
					});
				}
				// Columns 1 through 9 are filled from the pillar's data. Column 9 (remarks) has no
				// case and so is left blank.
				foreach (var n2 in Enumerable.Range(0, colpos.Count - 1).Skip(1)) {
					pos_x = (colpos[n2] + colpos[n2 + 1]) / 2 - 2;
					pos_y = (rowpos[line_no] + rowpos[line_no + 1]) / 2;
					string text = string.Empty;
					switch (n2) {
						case 1:
							text = $"{d.No}";
							break;
						case 2:
							// The coordinate shown depends on Direct: X prints Pos.X, and any
							// other value prints Pos.Y.
							text = $"{(d.Direct == "X" ? d.Pos.X : d.Pos.Y)}";
							break;
						case 3:
							text = d.IsCorner ? "〇" : "";
							break;
						case 4:
							text = d.IsTop ? "〇" : "";
							break;
						case 5:
							text = d.IsBallon ? "〇" : "";
							break;
						case 6: //柱頭
								text = d.Joint[0];//柱頭
							// A non-empty head or base joint is replaced by "告示" when IsAdapt is
							// set, matching the note printed above the table.
							if (d.IsAdapt && text != "") text = "告示";
							break;
						case 7://柱脚
							text = d.Joint[1];//柱脚
							if (d.IsAdapt && text != "") text = "告示";
							break;
						case 8://接合部
							// The simple method uses JointRank[2]; otherwise the entry is chosen
							// by direction, with Y using index 1 and anything else index 0. The
							// word "接合部" is removed to fit the column.
							int joint_no = (IsSimple) ? 2 : (d.Direct == "Y" ? 1 : 0);
							text = d.JointRank[joint_no].Replace("接合部", "");
							break;
					}
					var fonts2 = new Tuple<string, float>("Times New Roman", 9.5f);
					StringPoint p = StringPoint.CenterCenter;
					tbl.text.Add(new WriteLineText {
						text = text,
						stringPoint = p,
						font = fonts2,
						IsOuttoEnd = false,
						pos = new PointF(pos_x, pos_y)
					});
				}
				line_no++;
			}
			// Leaves the cursor at the table's bottom line for the next section.
			bp_y = rowpos.Last();
			hangar.Add(tbl);
		}
	}
}
