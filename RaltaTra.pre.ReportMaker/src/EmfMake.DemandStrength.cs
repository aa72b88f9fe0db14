/*
 * Adds to hangar the drawing items for the required-strength section of a report. It always draws
 * a heading. In the normal case it then draws a legend of abbreviations with their units and a
 * per-story floor-area table, and both cases end with a per-story table that spells out A × (Qy +
 * Qs) × Z × α × β × γ = Qr using values read from wm_. bp_y is a vertical cursor passed by
 * reference: every position is derived from it, and on return it sits on the bottom line of the
 * last table so the caller can keep drawing below. Story rows run from the top story down. When
 * wm_.IsMixedStructure is set, story 1 is skipped in every row loop, and these loops must skip
 * alike because row indices advance only for drawn stories.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
	public partial class EmfMake
	{
		//(新ルール)
		/// <summary> 
		/// 必要耐力の算出
		/// </summary>
		private void DemandStrength(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow)
		{
			// Row pitch shared by the legend and both tables; each row step is Mm(TablePicH).
			float TablePicH = 6.0f; //表の行の高さ
			// The heavy-snow variant gets an unnumbered title, and its heading is not flagged as
			// contents text, so only the normal run appears in the table of contents.
			string strTt = (IsHeavySnow == false) ? "3. 必要耐力の算出" : "必要耐力の算出(多雪)";
			//見出し
			hangar.Add(new WriteLineText()
			{
				text = strTt,
				IsContentsText = !IsHeavySnow,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 12.0f),
				IsOuttoEnd = false,
				pos = new PointF(0, bp_y + Mm(3)),
			});
			//目次追加
			if (!IsHeavySnow)
			{
				// Registered only in the normal run, so the section appears once in the contents
				// even when the method is also called for heavy snow.
				contents.Add(new Contents() { Rank = 0, SectionNo = 3, Text = "3. 必要耐力の算出" });
			}
			/*===============見出し表==============*/
			float left = Mm(6);
			// Legend labels go at left and their explanations at right; right is later reused for
			// the table edge.
			float right = Mm(36);
			// h is the legend's first row position, 12 steps below the cursor; ty_ is the offset
			// of the current row from h.
			float h = bp_y + Mm(12);
			float ty_ = Mm(0);

			//項目タイトル //略語定義表
			List<Tuple<string, string>> A = new List<Tuple<string, string>>();
			A.Add(new Tuple<string, string>("床", ": 2階建て1階部分の面積"));
			A.Add(new Tuple<string, string>("屋根又は下屋", ": 屋根部分又は下屋部分の面積"));
			A.Add(new Tuple<string, string>("バルコニー×0.4", ": 跳ね出しバルコニー部分の面積×0.4"));
			A.Add(new Tuple<string, string>("小屋裏収納", ": 小屋裏収納の面積×内法高さの平均値 ÷ 2.1"));
			A.Add(new Tuple<string, string>("A", ": 必要耐力算定用床面積"));
			A.Add(new Tuple<string, string>("Qy", ": 床面積当たり必要耐力"));
			A.Add(new Tuple<string, string>("Qs", ": 積雪用必要耐力"));
			A.Add(new Tuple<string, string>("Z", ": 地域係数"));
			A.Add(new Tuple<string, string>("α", ": 地盤による割増係数"));
			A.Add(new Tuple<string, string>("β", ": 形状割増係数"));
			A.Add(new Tuple<string, string>("γ", ": 混構造割増係数"));
			A.Add(new Tuple<string, string>("Qr", ": 必要耐力"));

			// The legend, units and area table are drawn only in the normal run; the heavy-snow
			// run goes straight to the formula table.
			if (!IsHeavySnow)
			{
				foreach (var ia in A.Select((da, no) => new { no, da }))
				{
					// Advances one row per entry except the first. With 12 entries the last label
					// lands 11 rows below h.
					if (ia.no > 0) { ty_ += Mm(TablePicH); }
					foreach (var i in Enumerable.Range(0, 2))
					{
						if (i == 0)
						{
							// Entries from index 4 onward (A, Qy, Qs, Z, α, β, γ, Qr) are symbols
							// and use the Latin font; the first four are Japanese words.
							if (ia.no > 3)
							{
								hangar.Add(new WriteLineText()
								{
									text = ia.da.Item1,
									stringPoint = StringPoint.CenterLeft,
									font = new Tuple<string, float>("Times New Roman", 10.5f),
									IsOuttoEnd = false,
									pos = new PointF(left, ty_ + h),
								});
							}
							else
							{
								hangar.Add(new WriteLineText()
								{
									text = ia.da.Item1,
									stringPoint = StringPoint.CenterLeft,
									font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
									IsOuttoEnd = false,
									pos = new PointF(left, ty_ + h),
								});
							}
						}
						else
						{
							hangar.Add(new WriteLineText()
							{
								text = ia.da.Item2,
								stringPoint = StringPoint.CenterLeft,
								font = new Tuple<string, float>("ＭＳ 明朝", 10.5f),
								IsOuttoEnd = false,
								pos = new PointF(right, ty_ + h),
							});
						}
					}
				}

				//単位(左)
				List<Tuple<string, int, float, float>> tan1 = new List<Tuple<string, int, float, float>>();
				// Unit positions are absolute row positions starting at h, not offsets like ty_
				// above. Each x offset is hand-placed after the length of its legend text.
				ty_ = h;
				// Each unit is a base text with a gap plus a separate "2" in the small font (type
				// 2), raised 3 units higher to read as a superscript.
				tan1.Add(new Tuple<string, int, float, float>("[m ]", 1, right + Mm(41), ty_ - 1));
				tan1.Add(new Tuple<string, int, float, float>("2", 2, right + Mm(45.2f), ty_ - 4));
				ty_ += Mm(TablePicH);
				tan1.Add(new Tuple<string, int, float, float>("[m ]", 1, right + Mm(52), ty_ - 1));
				tan1.Add(new Tuple<string, int, float, float>("2", 2, right + Mm(56.2f), ty_ - 4));
				ty_ += Mm(TablePicH);
				tan1.Add(new Tuple<string, int, float, float>("[m ]", 1, right + Mm(64), ty_ - 1));
				tan1.Add(new Tuple<string, int, float, float>("2", 2, right + Mm(68.2f), ty_ - 4));
				ty_ += Mm(TablePicH);
				tan1.Add(new Tuple<string, int, float, float>("[m ]", 1, right + Mm(78), ty_ - 1));
				tan1.Add(new Tuple<string, int, float, float>("2", 2, right + Mm(82.2f), ty_ - 4));
				ty_ += Mm(TablePicH);
				tan1.Add(new Tuple<string, int, float, float>("[m ]", 1, right + Mm(40), ty_ - 1));
				tan1.Add(new Tuple<string, int, float, float>("2", 2, right + Mm(44.2f), ty_ - 4));
				ty_ += Mm(TablePicH);
				tan1.Add(new Tuple<string, int, float, float>("[kN/m ]", 1, right + Mm(40), ty_ - 1));
				tan1.Add(new Tuple<string, int, float, float>("2", 2, right + Mm(49.5f), ty_ - 4));
				ty_ += Mm(TablePicH);
				tan1.Add(new Tuple<string, int, float, float>("[kN/m ]", 1, right + Mm(29), ty_ - 1));
				tan1.Add(new Tuple<string, int, float, float>("2", 2, right + Mm(38.5f), ty_ - 4));
				// Skips from row 6 (Qs) to row 11 (Qr), because rows 7–10 (Z, α, β, γ) carry no
				// unit.
				ty_ += Mm(TablePicH * 5);
				tan1.Add(new Tuple<string, int, float, float>("[kN]", 1, right + Mm(18), ty_ - 1));

				foreach (var i in tan1)
				{
					// Font selection by type code: 0 Japanese serif, 1 Latin, 2 small Latin. Any
					// other code would leave the font null.
					Tuple<string, float> fontset = null;
					switch (i.Item2)
					{
						case 0:
							fontset = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
							break;
						case 1:
							fontset = new Tuple<string, float>("Times New Roman", 10.5f);
							break;
						case 2:
							fontset = new Tuple<string, float>("Times New Roman", 6.0f);
							break;
					}
					hangar.Add(new WriteLineText()
					{
						text = i.Item1,
						stringPoint = StringPoint.CenterLeft,
						font = fontset,
						IsOuttoEnd = false,
						pos = new PointF(i.Item3, i.Item4),
					});
				}
				/*========================必要壁量計算表==============================*/
				WriteTable hi_ho = new WriteTable();
				{
					// Column boundaries: a narrow story column, then five equal value columns up
					// to the right edge of the drawing area, giving seven positions and six
					// columns.
					List<float> pw = new List<float>();
					left = 2; //1列目の左端
					pw.Add(left);
					left += Mm(10); //2列目の左端
					pw.Add(left);
					float hmax = 2 + DrawAria.Width; //用紙の水平方向目盛り
					// Five equal widths are computed, but only four are added in the loop; the
					// fifth column ends at hmax itself, which avoids rounding drift at the edge.
					float addP = (hmax - left) / 5;
					foreach (var w in Enumerable.Range(0, 4))
					{
						left += addP;
						pw.Add(left);
					}
					pw.Add(hmax);
					hi_ho.ColLinePos = pw;
					/*縦罫線*/
					List<float> ph = new List<float>();
					List<Tuple<bool, int, int, int>> uelm = new List<Tuple<bool, int, int, int>>();
					int pos = 0;
					right = pw.Last();
					// The table starts 84 below the original cursor. The legend's last row sits at
					// 12 + 11 × 6 = 78 in the same units, so this leaves one row pitch of space.
					bp_y = bp_y + Mm(84);  //縦罫線一覧
					ph.Add(bp_y);
					// Each true entry appears to be a row line given as (row index, first column,
					// last column) and spans all columns. Lines are added for the header top and
					// bottom, then one per drawn story.
					uelm.Add(new Tuple<bool, int, int, int>(true, pos++, 0, pw.Count - 1));
					bp_y = bp_y + Mm(TablePicH);
					ph.Add(bp_y);
					uelm.Add(new Tuple<bool, int, int, int>(true, pos++, 0, pw.Count - 1));
					// Reversed range lists the top story first; for example, Story = 2 gives rows
					// for 2 then 1, or only 2 in a mixed structure.
					foreach (var i in Enumerable.Reverse(Enumerable.Range(1, Story)))
					{
						if (wm_.IsMixedStructure && i == 1) { continue; }
						bp_y = bp_y + Mm(TablePicH);
						ph.Add(bp_y);
						uelm.Add(new Tuple<bool, int, int, int>(true, pos++, 0, pw.Count - 1));
					}
					hi_ho.RowLinePos = ph;
					hi_ho.Lines = uelm;
					//横罫線が一覧
					pos = hi_ho.RowLinePos.Count - 1;
					foreach (var i in Enumerable.Range(0, pw.Count()))
					{
						int xtype = 0;
						// Boundaries 2–5 start at row 1 instead of 0, leaving the header row open
						// where the "+" and "=" signs are written on those boundaries.
						if (i > 1 && i < 6) { xtype = 1; }
						hi_ho.Lines.Add(new Tuple<bool, int, int, int>(false, i, xtype, pos));
					}
					//テキスト一覧
					List<Tuple<string, int, float, float>> txt = new List<Tuple<string, int, float, float>>();
					// Header texts are centred in the header row, shifted 2 to the left of each
					// cell centre, as is every cell text here.
					h = (ph[0] + ph[1]) / 2.0f;
					foreach (var i in Enumerable.Range(0, 6))
					{
						hmax = (pw[i] + pw[i + 1]) / 2.0f - 2.0f;
						if (i == 0)
						{
							txt.Add(new Tuple<string, int, float, float>("階", 0, hmax, h));
						}
						else
						{
							// The header for column i is legend entry i − 1. Only the fifth ("A")
							// uses the Latin font.
							txt.Add(new Tuple<string, int, float, float>(A[i - 1].Item1, (i < 5) ? 0 : 1, hmax, h));
						}
					}
					// Places "+" on boundaries 2, 3 and 4 and "=" on boundary 5, so the header
					// reads as floor + roof + balcony + attic = A.
					foreach (var i in Enumerable.Range(0, 3))
					{
						hmax = pw[i + 2] - 2.0f;
						txt.Add(new Tuple<string, int, float, float>("+", 1, hmax, h));
					}
					hmax = pw[5] - 2.0f;
					txt.Add(new Tuple<string, int, float, float>("=", 1, hmax, h));
					foreach (var i in txt)
					{
						Tuple<string, float> fontset = null;
						switch (i.Item2)
						{
							case 0:
								fontset = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
								break;
							case 1:
								fontset = new Tuple<string, float>("Times New Roman", 10.5f);
								break;
							case 2:
								fontset = new Tuple<string, float>("Times New Roman", 6.0f);
								break;
						}
						hi_ho.text.Add(new WriteLineText()
						{
							text = i.Item1,
							stringPoint = StringPoint.CenterCenter,
							font = fontset,
							IsOuttoEnd = false,
							pos = new PointF(i.Item3, i.Item4),
						});
						pos++;
					}

					//階数
					hmax = (pw[0] + pw[1]) / 2.0f - 2.0f;
					pos = 1;
					// Story labels; pos restarts at 1 so that row pos lies between lines pos and
					// pos + 1, just below the header.
					foreach (var i in Enumerable.Reverse(Enumerable.Range(1, Story)))
					{
						if (wm_.IsMixedStructure && i == 1) { continue; }
						h = (ph[pos] + ph[pos + 1]) / 2.0f;
						hi_ho.text.Add(new WriteLineText()
						{
							text = i.ToString(),
							stringPoint = StringPoint.CenterCenter,
							font = new Tuple<string, float>("Times New Roman", 10.5f),
							IsOuttoEnd = false,
							pos = new PointF(hmax, h),
						});
						pos++;
					}
					// Value rows must walk the stories in the same order and with the same skip as
					// the line and label loops, or values would land in the wrong rows.
					pos = 1;
					foreach (var i in Enumerable.Reverse(Enumerable.Range(1, Story)))
					{
						if (wm_.IsMixedStructure && i == 1) { continue; }
						h = (ph[pos] + ph[pos + 1]) / 2.0f;
						// Looks up the per-story list of area values by story number.
						double[] df = wm_.demandStInfo_.area0.FirstOrDefault(d => d.Item1 == i).Item2.ToArray();
						// The index order is not the column order: columns show index 1, 2, 4, 3,
						// then index 0 under A.
						double pe = df[0];
						double ps = df[1];
						double sp = df[2];
						double st = df[4];
						double wm = df[3];
						// The five value columns are 1–5, each centred in its cell; values are
						// written with two decimals.
						foreach (var ia in Enumerable.Range(0, 5))
						{
							hmax = (pw[ia + 1] + pw[ia + 2]) / 2.0f - 2.0f;
							string daq = String.Empty;
							switch (ia)
							{
								case 0:
									daq = ps.ToString("f2");
									break;
								case 1:
									daq = sp.ToString("f2");
									break;
								case 2:
									daq = st.ToString("f2");
									break;
								case 3:
									daq = wm.ToString("f2");
									break;
								case 4:
									daq = pe.ToString("f2");
									break;
							}

							hi_ho.text.Add(new WriteLineText()
							{
								text = daq,
								stringPoint = StringPoint.CenterCenter,
								font = new Tuple<string, float>("Times New Roman", 10),
								IsOuttoEnd = false,
								pos = new PointF(hmax, h),
							});
						}
						pos++;
					}
					//左端同寸
					bp_y = ph.Last();
					hangar.Add(hi_ho);
				} //壁量計算表一式終了
			}

			//地震時に必要な耐力
			WriteTable hhi_ho = new WriteTable();
			{
				// Column boundaries for 16 columns: odd columns (1, 3, …, 15) hold numbers and
				// even columns 2–14 hold the operators between them; the last column runs to the
				// drawing edge.
				List<float> hpw = new List<float>();
				float hleft = 2; //1列目の左端
				hpw.Add(hleft);
				hleft += Mm(13); //2列目の左端
				hpw.Add(hleft);
				hleft += Mm(13); //3列目の左端
				hpw.Add(hleft);
				hleft += Mm(8); //4列目の左端
				hpw.Add(hleft);
				hleft += Mm(13); //5列目の左端
				hpw.Add(hleft);
				hleft += Mm(6); //6列目の左端
				hpw.Add(hleft);
				hleft += Mm(13); //7列目の左端
				hpw.Add(hleft);
				hleft += Mm(8); //8列目の左端
				hpw.Add(hleft);
				hleft += Mm(13); //9列目の左端
				hpw.Add(hleft);
				hleft += Mm(8); //10列目の左端
				hpw.Add(hleft);
				hleft += Mm(10); //11列目の左端
				hpw.Add(hleft);
				hleft += Mm(6); //12列目の左端
				hpw.Add(hleft);
				hleft += Mm(10); //13列目の左端
				hpw.Add(hleft);
				hleft += Mm(6); //14列目の左端
				hpw.Add(hleft);
				hleft += Mm(10); //15列目の左端
				hpw.Add(hleft);
				hleft += Mm(6); //16列目の左端
				hpw.Add(hleft);
				// Closes the last column at the right edge of the drawing area, the same edge used
				// by the area table.
				float hmax = 2 + DrawAria.Width; //用紙の水平方向目盛り
				hpw.Add(hmax);
				hhi_ho.ColLinePos = hpw;

				/*縦罫線*/
				List<float> hph = new List<float>();
				List<Tuple<bool, int, int, int>> huelm = new List<Tuple<bool, int, int, int>>();
				int hpos = 0;
				right = hpw.Last();
				// In the heavy-snow run the cursor is still where the caller left it, so this
				// table starts 6 below it, just under the heading drawn at 3.
				bp_y = bp_y + Mm(6);  //縦罫線一覧
				hph.Add(bp_y);
				huelm.Add(new Tuple<bool, int, int, int>(true, hpos++, 0, hpw.Count - 1));
				bp_y = bp_y + Mm(TablePicH);
				hph.Add(bp_y);
				huelm.Add(new Tuple<bool, int, int, int>(true, hpos++, 0, hpw.Count - 1));
				foreach (var i in Enumerable.Reverse(Enumerable.Range(1, Story)))
				{
					if (wm_.IsMixedStructure && i == 1) { continue; }
					bp_y = bp_y + Mm(TablePicH);
					hph.Add(bp_y);
					huelm.Add(new Tuple<bool, int, int, int>(true, hpos++, 0, hpw.Count - 1));
				}
				hhi_ho.RowLinePos = hph;
				hhi_ho.Lines = huelm;
				//横罫線が一覧
				hpos = hhi_ho.RowLinePos.Count - 1;
				foreach (var i in Enumerable.Range(0, hpw.Count()))
				{
					hhi_ho.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, hpos));
				}
				//テキスト一覧
				List<Tuple<string, int, float, float>> htxt = new List<Tuple<string, int, float, float>>();
				// Headers are placed only over the numeric columns (odd indices); operator columns
				// have no header.
				h = (hph[0] + hph[1]) / 2.0f; hmax = (hpw[0] + hpw[1]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("階", 0, hmax, h));   //↓はタイトル部
				hmax = (hpw[1] + hpw[2]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("A", 1, hmax, h));
				hmax = (hpw[3] + hpw[4]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("Qy", 1, hmax, h));
				hmax = (hpw[5] + hpw[6]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("Qs", 1, hmax, h));
				hmax = (hpw[7] + hpw[8]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("Z", 1, hmax, h));
				hmax = (hpw[9] + hpw[10]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("α", 1, hmax, h));
				hmax = (hpw[11] + hpw[12]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("β", 1, hmax, h));
				hmax = (hpw[13] + hpw[14]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("γ", 1, hmax, h));
				hmax = (hpw[15] + hpw[16]) / 2.0f - 2.0f; htxt.Add(new Tuple<string, int, float, float>("Qr", 1, hmax, h));
				foreach (var i in htxt)
				{
					Tuple<string, float> fontset = null;
					switch (i.Item2)
					{
						case 0:
							fontset = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
							break;
						case 1:
							fontset = new Tuple<string, float>("Times New Roman", 10.5f);
							break;
						case 2:
							fontset = new Tuple<string, float>("Times New Roman", 6.0f);
							break;
					}
					hhi_ho.text.Add(new WriteLineText()
					{
						text = i.Item1,
						stringPoint = StringPoint.CenterCenter,
						font = fontset,
						IsOuttoEnd = false,
						pos = new PointF(i.Item3, i.Item4),
					});
					hpos++;
				}

				//階数
				hmax = (hpw[0] + hpw[1]) / 2.0f - 2.0f;
				hpos = 1;
				foreach (var i in Enumerable.Reverse(Enumerable.Range(1, Story)))
				{
					if (wm_.IsMixedStructure && i == 1) { continue; }
					h = (hph[hpos] + hph[hpos + 1]) / 2.0f;
					hhi_ho.text.Add(new WriteLineText()
					{
						text = i.ToString(),
						stringPoint = StringPoint.CenterCenter,
						font = new Tuple<string, float>("Times New Roman", 10.5f),
						IsOuttoEnd = false,
						pos = new PointF(hmax, h),
					});
					hpos++;
				}
				hpos = 1;

				//壁量計算
				var kalm = !IsHeavySnow ? wm_.demandStInfo_ : wm_.demandStInfo_heavySnow;
				foreach (var i in Enumerable.Reverse(Enumerable.Range(1, Story)))
				{
					if (wm_.IsMixedStructure && i == 1) { continue; }
					h = (hph[hpos] + hph[hpos + 1]) / 2.0f;

					// The 15 cells map to columns w + 1. Even w gives a per-story value formatted
					// with two decimals, and odd w gives the operator text, building the row "A ×
					// ( Qy + Qs ) × Z × α × β × γ = Qr".
					foreach (var w in Enumerable.Range(0, 15))
					{
						hmax = (hpw[w + 1] + hpw[w + 2]) / 2.0f - 2.0f;
						string taro = string.Empty;
						switch (w)  //文書書き出し毎の条件
						{
							case 0:
								taro = kalm.a_p1.FirstOrDefault(d => d.Item1 == i).Item2.ToString("f2");
								break;
							case 1:
								taro = "× (";
								break;
							case 2:
								taro = kalm.qy_p1.FirstOrDefault(d => d.Item1 == i).Item2.ToString("f2");
								break;
							case 3:
								taro = "+";
								break;
							case 4:
								taro = kalm.qs_p1.FirstOrDefault(d => d.Item1 == i).Item2.ToString("f2");
								break;
							case 5:
								taro = ") ×";
								break;
							case 6:
								taro = kalm.z_p1.FirstOrDefault(d => d.Item1 == i).Item2.ToString("f2");
								break;
							case 7:
								taro = "×";
								break;
							case 8:
								taro = kalm.alp_p1.FirstOrDefault(d => d.Item1 == i).Item2.ToString("f2");
								break;
							case 9:
								taro = "×";
								break;
							case 10:
								taro = kalm.bet_p1.FirstOrDefault(d => d.Item1 == i).Item2.ToString("f2");
								break;
							case 11:
								taro = "×";
								break;
							case 12:
								taro = kalm.gam_p1.FirstOrDefault(d => d.Item1 == i).Item2.ToString("f2");
								break;
							case 13:
								taro = "=";
								break;
							case 14:
								taro = kalm.qr_p1.FirstOrDefault(d => d.Item1 == i).Item2.ToString("f2");
								break;

						}

						hhi_ho.text.Add(new WriteLineText()
						{
							text = taro,
							stringPoint = StringPoint.CenterCenter,
							font = new Tuple<string, float>("Times New Roman", 10),
							IsOuttoEnd = false,
							pos = new PointF(hmax, h),
						});
					}
					hpos++;
				}
				//左端同寸
				bp_y = hph.Last();
				hangar.Add(hhi_ho);
			} //壁量計算表一式終了
		}
	}
}
