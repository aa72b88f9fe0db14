/*
 * Builds the report tables for average floor ratios and for the reduction factor from eccentricity
 * and floor specification, as EmfMake methods that append drawable items to a list the caller
 * passes in. Each method reads either the normal or the heavy-snow eccentricity data, chosen by a
 * flag. It lays out column and row line positions between 2 and 2 + DrawAria.Width, records lines
 * as index-and-span tuples, and places centred texts between those positions. The two section
 * methods also add a heading and, outside heavy-snow mode, a contents entry, while the Sigma
 * method adds only a table. Each method moves the caller's bp_y to its table's bottom line, so
 * consecutive calls stack downward, and in mixed structures storey 1 is skipped in every row loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace RaltaTra.pre.ReportMaker
{
	public partial class EmfMake
	{
		#region 6.4 平均床倍率の算定

		/// <summary>
		/// Appends a heading and then a per-room table with these columns: storey, room name, area,
		/// three floor-ratio sub-columns (床/屋根, 火打, 合計) and area times total. Each room in
		/// target.data supplies its storey (Item1), its name (Item2) and a value list (Item3).
		/// </summary>
		private void AverageFloorRatio(ref float bp_y, List<WriteGroup> hangar, bool IsHeavysnow, int secNo = 6)
		{
			// The heavy-snow heading carries no section number, while secname always does because
			// only the numbered form goes into the contents list.
			string waku_name = IsHeavysnow ? "平均床倍率の算定(多雪)" : $"{secNo}.4 平均床倍率の算定";
			string secname = $"{secNo}.4 平均床倍率の算定";

			// The heading sits Mm(3) below the incoming bp_y and is flagged as contents text only
			// in normal mode, matching the contents entry added next.
			hangar.Add(new WriteLineText()
			{
				text = waku_name,
				IsContentsText = !IsHeavysnow,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(0, bp_y + Mm(3)),
			});

			if (!IsHeavysnow)
			{
				// SectionNo folds the chapter into the tens digit, so secNo 6 gives 64.
				contents.Add(new Contents()
				{
					Rank = 1,
					SectionNo = secNo * 10 + 4,	//章で表す10の位の番号を含めて使用
					Text = secname  //本文テキスト中の章名テキスト
				});
			}

			var target = IsHeavysnow
				? wm_.eccentricity_heavySnow.fStiffR_ave
				: wm_.eccentricity.fStiffR_ave;

			WriteTable WT = new WriteTable();
			{
				float start = 0;
				float flow = 0;
				float h_uwaku_h = 6;

				// Gives eight column positions, indices 0 to 7: storey Mm(8) wide, then with r =
				// the remaining width, room name 0.35r, four sub-columns of 0.125r each, and a
				// last column of 0.15r.
				List<float> ColLine = new List<float>();
				start = 2;
				ColLine.Add(start);
				start += Mm(8);
				ColLine.Add(start);
				float pureamari = 2 + DrawAria.Width - start;
				start += pureamari * 0.35f;
				ColLine.Add(start);
				foreach (int dummy in Enumerable.Range(0, 4))
				{
					start += pureamari * 0.5f / 4;
					ColLine.Add(start);
				}
				ColLine.Add(2 + DrawAria.Width);
				WT.ColLinePos = ColLine;

				List<float> RowLine = new List<float>();
				// Each tuple is (true for a line along a row position or false for one along a
				// column position, that position's index, first index spanned, last index
				// spanned).
				List<Tuple<bool, int, int, int>> 線情報 = new List<Tuple<bool, int, int, int>>();
				var RowCount = 0;

				float RightnowColLine = ColLine.Last();
				flow = bp_y + Mm(10);
				RowLine.Add(flow);
				// RowCount advances with every row line added, so it always equals the index of
				// the line just appended.
				線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 0, ColLine.Count - 1));

				flow += Mm(h_uwaku_h);
				RowLine.Add(flow);
				// The second header line spans only columns 3 to 6, under the 床倍率 group, so the
				// other header cells stay merged over both header rows.
				線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 3, 6));

				flow += Mm(h_uwaku_h);
				RowLine.Add(flow);
				線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 0, ColLine.Count - 1));

				// Holds pairs of (storey, row-line index where that storey's rows end), which
				// later decide which separators run through the storey column.
				List<Tuple<int, int>> 階と行位置 = new List<Tuple<int, int>>();
				// The data rows start at row index 2. Each storey's starting row is its first data
				// row plus its room count, or one row if it has no rooms, so it marks where the
				// next storey begins.
				var 起点位置 = 2;

				foreach (var i in Enumerable.Range(1, Story))
				{
					if (wm_.IsMixedStructure && i == 1) { continue; }
					// Example: storey 1 with two rooms and storey 2 with none moves 起点位置 from 2 to
					// 4 and then to 5.
					起点位置 += Math.Max(1, target.data.Count(d => d.Item1 == i));

					// A start that is already listed is not added again.
					if (!階と行位置.Exists(d => d.Item2 == 起点位置))
					{
						階と行位置.Add(new Tuple<int, int>(i, 起点位置));
					}
				}

				// The data row count must match the rows drawn in the loop below: one per room and
				// one for each drawn storey with no rooms. In mixed structures the rooms of storey
				// 1 are left out of the count.
				var DataCount = wm_.IsMixedStructure
					? target.data.Count(d => d.Item1 != 1)
					: 	target.data.Count;
				DataCount += Enumerable.Range(1, Story).Count(s => !(wm_.IsMixedStructure && s == 1) && !target.data.Any(d => d.Item1 == s));

				// The data row i gets its bottom line at RowLine index i + 3. That line spans from
				// column 0 only when it closes a storey, so within a storey the storey cell stays
				// merged; with two rooms on storey 1, i = 0 starts at column 1 and i = 1 starts at
				// column 0.
				foreach (var i in Enumerable.Range(0, DataCount))
				{
					flow += Mm(h_uwaku_h);
					RowLine.Add(flow);

					var i2 = (階と行位置.Exists(d => d.Item2 == (i + 3))) ? true : false;
					線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, i2 ? 0 : 1, ColLine.Count - 1));
				}

				WT.RowLinePos = RowLine;
				WT.Lines = 線情報;

				// RowCount now marks the last row line and serves as the end of every vertical
				// line.
				RowCount = WT.RowLinePos.Count - 1;

				//縦線
				foreach (var j_ in Enumerable.Range(0, ColLine.Count()))
				{
					var pos = 0;
					if (j_ == 4 || j_ == 5)
					{
						pos = 1;
					}

					WT.Lines.Add(new Tuple<bool, int, int, int>(
						false,
						j_,
						pos,
						RowCount));
				}

				//文字系

				List<Tuple<string, int, float, float>> mList = new List<Tuple<string, int, float, float>>();

				//階列
				start = (ColLine[0] + ColLine[1]) / 2 - 2;
				flow = (RowLine[0] + RowLine[2]) / 2;
				mList.Add(new Tuple<string, int, float, float>
				("階", 0, start, flow));

				//室名列
				start = (ColLine[1] + ColLine[2]) / 2 - 2;
				flow = (RowLine[0] + RowLine[2]) / 2;
				mList.Add(new Tuple<string, int, float, float>
				("室 名", 0, start, flow));

				//面積列
				start = (ColLine[2] + ColLine[3]) / 2 - 2;
				flow = (RowLine[0] + RowLine[1]) / 2 + 2;
				mList.Add(new Tuple<string, int, float, float>
				("面積", 0, start, flow));

				// m² is built from "[m ]" with a gap and a small "2" of font kind 2, set 6 to the
				// right and slightly higher.
				start = (ColLine[2] + ColLine[3]) / 2;
				flow = (RowLine[1] + RowLine[2]) / 2 - 2;
				mList.Add(new Tuple<string, int, float, float>
				("[m ]", 1, start, flow));


				start = (ColLine[2] + ColLine[3]) / 2 + 6;
				flow = (RowLine[1] + RowLine[2]) / 2 - 3;
				mList.Add(new Tuple<string, int, float, float>
				("2", 2, start, flow));// 単位sub用

				//床倍率列
				start = (ColLine[3] + ColLine[6]) / 2 - 2;
				flow = (RowLine[0] + RowLine[1]) / 2 + 2;
				mList.Add(new Tuple<string, int, float, float>
				("床倍率", 0, start, flow));

				start = (ColLine[3] + ColLine[4]) / 2 - 2;
				flow = (RowLine[1] + RowLine[2]) / 2;
				mList.Add(new Tuple<string, int, float, float>
				("床/屋根", 0, start, flow));

				start = (ColLine[4] + ColLine[5]) / 2 - 2;
				flow = (RowLine[1] + RowLine[2]) / 2;
				mList.Add(new Tuple<string, int, float, float>
				("火打", 0, start, flow));

				start = (ColLine[5] + ColLine[6]) / 2 - 2;
				flow = (RowLine[1] + RowLine[2]) / 2;
				mList.Add(new Tuple<string, int, float, float>
				("合計", 0, start, flow));

				//面積×合計床倍率列
				start = (ColLine[6] + ColLine[7]) / 2 - 2;
				flow = (RowLine[0] + RowLine[1]) / 2 + 2;
				mList.Add(new Tuple<string, int, float, float>
				("面積×合計", 0, start, flow));

				start = (ColLine[6] + ColLine[7]) / 2 - 15;
				flow = (RowLine[1] + RowLine[2]) / 2 - 2;
				mList.Add(new Tuple<string, int, float, float>
				("床倍率", 0, start, flow));

				start = (ColLine[6] + ColLine[7]) / 2 + 20;
				flow = (RowLine[1] + RowLine[2]) / 2 - 3;
				mList.Add(new Tuple<string, int, float, float>
				("[m ]", 1, start, flow));

				start = (ColLine[6] + ColLine[7]) / 2 + 25;
				flow = (RowLine[1] + RowLine[2]) / 2 - 5;
				mList.Add(new Tuple<string, int, float, float>
				("2", 2, start, flow));// 単位sub用

				// Font kinds are 0 for Mincho 10.5, 1 for Times New Roman 10.5 and 2 for Times New
				// Roman 6, used for the superscript.
				foreach (var data in mList)
				{
					Tuple<string, float> フォント種類 = null;
					switch (data.Item2)
					{
						case 0:
							フォント種類 = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
							break;
						case 1:
							フォント種類 = new Tuple<string, float>
							("Times New Roman", 10.5f);
							break;
						case 2:
							フォント種類 = new Tuple<string, float>("Times New Roman", 6);
							break;
						default:
							break;
					}
					WT.text.Add(new WriteLineText()
					{
						text = data.Item1,
						stringPoint = StringPoint.CenterCenter,
						font = フォント種類,
						IsOuttoEnd = false,
						pos = new PointF(data.Item3, data.Item4)
					});
					RowCount++;
				}

				//階情報処理

				RowCount = 2;
				foreach (var stairs in Enumerable.Range(1, Story))
				{
					if (wm_.IsMixedStructure && stairs == 1)
					{ continue; }

					bool 最初の行 = true;
					var dataculumns = target.data.Where(d => d.Item1 == stairs).ToList();
					// A storey with no rooms still needs its number written. It takes one row,
					// which the row-count loop above allocates for it.
					if (dataculumns.Count == 0)
					{
						// With no rooms, only the storey number is written, in the single row
						// reserved for that storey.
						flow = (RowLine[RowCount] + RowLine[RowCount + 1]) / 2;
						start = (ColLine[0] + ColLine[1]) / 2 - 2;
						WT.text.Add(new WriteLineText()
						{
							text = stairs.ToString(),
							stringPoint = StringPoint.CenterCenter,
							font = new Tuple<string, float>("Times New Roman", 9.5f),
							IsOuttoEnd = false,
							pos = new PointF(start, flow),
						});
						RowCount++;
					}
					else
					{
						foreach (var dataculumn in dataculumns)
						{
							flow = (RowLine[RowCount] + RowLine[RowCount + 1]) / 2;
							start = (ColLine[0] + ColLine[1]) / 2 - 2;
							if (最初の行)//階の文字は最初の行のみ
							{
								WT.text.Add(new WriteLineText()
								{
									text = stairs.ToString(),
									stringPoint = StringPoint.CenterCenter,
									font = new Tuple<string, float>("Times New Roman", 9.5f),
									IsOuttoEnd = false,
									pos = new PointF(start, flow),
								});
								最初の行 = false;
							}

							start = (ColLine[1] + ColLine[2]) / 2 - 2;
							WT.text.Add(new WriteLineText()
							{
								text = dataculumn.Item2,
								stringPoint = StringPoint.CenterCenter,
								font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
								IsOuttoEnd = false,
								pos = new PointF(start, flow),
							});

							// The value at index k goes between ColLine[k + 2] and ColLine[k + 3],
							// so the first value is the area and at most five values fit. Index 4
							// lands in the area-times-total column that the Sigma table sums.
							foreach (var datarowinfo in Enumerable.Range(0, dataculumn.Item3.Count()))
							{
								start = (ColLine[datarowinfo + 2] + ColLine[datarowinfo + 3]) / 2 - 2;
								// f2 gives two decimals, for example 3.5 is written as "3.50".
								var datarowdatastr = dataculumn.Item3[datarowinfo].ToString("f2");
								WT.text.Add(new WriteLineText()
								{
									text = datarowdatastr,
									stringPoint = StringPoint.CenterCenter,
									font = new Tuple<string, float>("Times New Roman", 9.5f),
									IsOuttoEnd = false,
									pos = new PointF(start, flow),
								});
							}
							RowCount++;
						}
					}
				}

				// Moves the caller's cursor to the table bottom so the next item starts below it.
				bp_y = RowLine.Last();
			}
			hangar.Add(WT);
		}
	 
	/// <summary>
	/// Appends a per-storey summary table with no heading or contents entry. Its columns are
	/// storey, the sum of area times total floor ratio, the total area and the average floor ratio,
	/// drawn from the same data as the room table.
	/// </summary>
	private void AverageFloorRatio2_Sigma(ref float bp_y, List<WriteGroup> hangar, bool IsHeavysnow, int secNo = 6)
		{
			var target = IsHeavysnow
				? wm_.eccentricity_heavySnow.fStiffR_ave
				: wm_.eccentricity.fStiffR_ave;

			WriteTable WT = new WriteTable();

			float start = 0;
			float flow = 0;
			float h_uwaku_h = 6;

			List<float> ColLine = new List<float>();
			start = 2;
			ColLine.Add(start);
			start += Mm(8);
			ColLine.Add(start);
			// The width left after the storey column is split into three equal columns.
			float pureamari = ((2 + DrawAria.Width) - start) / 3;

			foreach (int dummy in Enumerable.Range(0, 3))
			{
				start += pureamari;
				ColLine.Add(start);
			}
			ColLine.Add(2 + DrawAria.Width);
			WT.ColLinePos = ColLine;

			List<float> RowLine = new List<float>();
			List<Tuple<bool, int, int, int>> 線情報 = new List<Tuple<bool, int, int, int>>();
			var RowCount = 0;

			var RightnowColLine = ColLine.Last();

			// The table starts Mm(7) below bp_y, closer than the section tables because no heading
			// precedes it.
			flow = bp_y + Mm(7);
			RowLine.Add(flow);
			線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 0, ColLine.Count - 1));
			flow += Mm(h_uwaku_h);
			RowLine.Add(flow);
			// No line is recorded at row position 1, so every header cell spans both header rows.
			RowCount++;
			flow += Mm(h_uwaku_h);
			RowLine.Add(flow);
			線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 0, ColLine.Count - 1));
			// One row per drawn storey, each closed by a full-width line.
			foreach (var stairs in Enumerable.Range(1, Story))
			{
				if (wm_.IsMixedStructure && stairs == 1)
				{ continue; }
				flow += Mm(h_uwaku_h);
				RowLine.Add(flow);
				線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 0, ColLine.Count - 1));
			}
			WT.RowLinePos = RowLine;
			WT.Lines = 線情報;
			RowCount = WT.RowLinePos.Count - 1;

			//縦線
			foreach (var j_ in Enumerable.Range(0, ColLine.Count()))
			{
				WT.Lines.Add(new Tuple<bool, int, int, int>(
					false,
					j_,
					0,
					RowCount));
			}

			//文字系

			List<Tuple<string, int, float, float>> mList = new List<Tuple<string, int, float, float>>();

			//階列
			start = (ColLine[0] + ColLine[1]) / 2 - 2;
			// Header texts use the same (text, font kind, x, y) scheme and font kinds as the room
			// table.
			flow = (RowLine[0] + RowLine[2]) / 2;
			mList.Add(new Tuple<string, int, float, float>
			("階", 0, start, flow));

			//面積×合計床倍率の合計列
			start = (ColLine[1] + ColLine[2]) / 2 - 2;
			flow = (RowLine[0] + RowLine[1]) / 2 + 2;
			mList.Add(new Tuple<string, int, float, float>
			("面積×合計床倍率", 0, start, flow));

			start = (ColLine[1] + ColLine[2]) / 2 - 15;
			flow = (RowLine[1] + RowLine[2]) / 2 - 2;
			mList.Add(new Tuple<string, int, float, float>
			("の合計", 0, start, flow));

			start = (ColLine[1] + ColLine[2]) / 2 + 25;
			flow = (RowLine[1] + RowLine[2]) / 2 - 2;
			mList.Add(new Tuple<string, int, float, float>
			("[m ]", 1, start, flow));

			start = (ColLine[1] + ColLine[2]) / 2 + 31;
			flow = (RowLine[1] + RowLine[2]) / 2 - 3;
			mList.Add(new Tuple<string, int, float, float>
			("2", 2, start, flow));// 単位sub用

			start = (ColLine[2] + ColLine[3]) / 2 - 2;
			flow = (RowLine[0] + RowLine[1]) / 2 + 2;
			mList.Add(new Tuple<string, int, float, float>
			("面積の合計", 0, start, flow));

			start = (ColLine[2] + ColLine[3]) / 2;
			flow = (RowLine[1] + RowLine[2]) / 2 - 2;
			mList.Add(new Tuple<string, int, float, float>
			("[m ]", 1, start, flow));


			start = (ColLine[2] + ColLine[3]) / 2 + 6;
			flow = (RowLine[1] + RowLine[2]) / 2 - 3;
			mList.Add(new Tuple<string, int, float, float>
			("2", 2, start, flow));// 単位sub用

			start = (ColLine[3] + ColLine[4]) / 2 - 2;
			flow = (RowLine[0] + RowLine[2]) / 2;
			mList.Add(new Tuple<string, int, float, float>
			("平均床倍率", 0, start, flow));

			foreach (var data in mList)
			{
				Tuple<string, float> フォント種類 = null;
				switch (data.Item2)
				{
					case 0:
						フォント種類 = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
						break;
					case 1:
						フォント種類 = new Tuple<string, float>
						("Times New Roman", 10.5f);
						break;
					case 2:
						フォント種類 = new Tuple<string, float>("Times New Roman", 6);
						break;
					default:
						break;
				}
				WT.text.Add(new WriteLineText()
				{
					text = data.Item1,
					stringPoint = StringPoint.CenterCenter,
					font = フォント種類,
					IsOuttoEnd = false,
					pos = new PointF(data.Item3, data.Item4)
				});
				RowCount++;
			}

			//階情報処理

			RowCount = 2;
			// Storey numbers are written in their own pass. The value pass below resets RowCount
			// to 2 and skips the same storeys, so both passes fill the same rows.
			foreach (var stairs in Enumerable.Range(1, Story))
			{
				if (wm_.IsMixedStructure && stairs == 1)
				{ continue; }

				flow = (RowLine[RowCount] + RowLine[RowCount + 1]) / 2;
				start = (ColLine[0] + ColLine[1]) / 2 - 2;
				WT.text.Add(new WriteLineText()
				{
					text = stairs.ToString(),
					stringPoint = StringPoint.CenterCenter,
					font = new Tuple<string, float>("Times New Roman", 9.5f),
					IsOuttoEnd = false,
					pos = new PointF(start, flow),
				});
				RowCount++;
			}

			RowCount = 2;
			foreach (var stairs in Enumerable.Range(1, Story))
			{
				if (wm_.IsMixedStructure && stairs == 1)
				{ continue; }

				var dataculumn = from d in target.data where d.Item1 == stairs select d;
				// hairetu 0 to 2 fill the columns between ColLine[1] and ColLine[4]; an empty
				// string is written wherever data is missing.
				foreach (var hairetu in Enumerable.Range(0, 3))
				{
					flow = (RowLine[RowCount] + RowLine[RowCount + 1]) / 2;
					start = (ColLine[hairetu + 1] + ColLine[hairetu + 2]) / 2 - 2;

					var datasum = "";
					switch (hairetu)
					{
						case 0:
							if (dataculumn.Any())
							{
								// Sums the fifth value (Item3[4]) of every room on the storey, so
								// rooms of 10.00 and 5.50 give "15.50". Each room's list needs at
								// least five entries.
								datasum = dataculumn.Sum(d => d.Item3[4]).ToString("f2");
							}
							else
							{
								datasum = "";
							}
							break;

						case 1:
							// Uses the first Sig entry for the storey, and its Item2 fills the
							// total-area column.
							var lastdatac = target.Sig.FirstOrDefault(d => d.Item1 == stairs);
							if (lastdatac != null)
							{
								datasum = lastdatac.Item2.ToString("f2");
							}
							else
							{
								datasum = "";
							}
							break;
						case 2:
							// FloorStiffRatio_ave is indexed by storey number minus 1, even when
							// storey 1 is skipped, and a short list leaves the cell blank.
							if (stairs - 1 < target.FloorStiffRatio_ave.Count)
							{
								datasum = target.FloorStiffRatio_ave[stairs - 1].ToString("f2");
							}
							else
							{
								datasum = "";
							}

							break;
						default:
							break;
					}
					WT.text.Add(new WriteLineText()
					{
						text = datasum,
						stringPoint = StringPoint.CenterCenter,
						font = new Tuple<string, float>("Times New Roman", 9.5f),
						IsOuttoEnd = false,
						pos = new PointF(start, flow),
					});
				}
				RowCount++;
			}

			bp_y = RowLine.Last();
			hangar.Add(WT);
		}

		#endregion

		#region 6.5 偏心率と床仕様による低減係数

		/// <summary>
		/// Appends a heading and a table with an X row and a Y row per storey, highest storey
		/// first. It shows the eccentricity Re, the average floor ratio and the reduction factor
		/// Fe, and leaves a remarks column.
		/// </summary>
		private void EccentricityFloorSpecReductionFactor(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, int secNo = 6)
		{
			//名称は特殊
			string waku_name = "偏心率と床仕様による低減係数";
			// Heavy-snow mode appends a suffix, and normal mode prefixes the section number.
			waku_name = IsHeavySnow ? $"{waku_name}(多雪)" : $"{secNo}.5 {waku_name}";

			hangar.Add(new WriteLineText()
			{
				text = waku_name,
				IsContentsText = !IsHeavySnow,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(0, bp_y + Mm(3)),
			});

			if (!IsHeavySnow)
			{
				//目次作成のための情報格納
				contents.Add(new Contents()
				{
					Rank = 1,
					SectionNo = secNo * 10 + 5,	//章で表す10の位の番号を含めて使用
					Text = $"{secNo}.5 偏心率と床仕様による低減係数"  //本文テキスト中の章名テキスト
				});
			}

			WriteTable WT = new WriteTable();

			float start = 0;
			float flow = 0;
			float h_uwaku_h = 6;

			// Eight column positions: storey Mm(8), direction Mm(10), then four equal columns for
			// Re, average floor ratio, Fe and remarks.
			List<float> ColLine = new List<float>();
			start = 2;
			ColLine.Add(start);
			start += Mm(8);
			ColLine.Add(start);
			start += Mm(10);
			ColLine.Add(start);

			float pureamari = (2 + DrawAria.Width - start) / 4;
			foreach (int dummy in Enumerable.Range(0, 4))
			{
				start += pureamari;
				ColLine.Add(start);
			}
			ColLine.Add(2 + DrawAria.Width);
			WT.ColLinePos = ColLine;

			List<float> RowLine = new List<float>();
			List<Tuple<bool, int, int, int>> 線情報 = new List<Tuple<bool, int, int, int>>();
			var RowCount = 0;

			var RightnowColLine = ColLine.Last();

			//階番号用

			flow = bp_y + Mm(11);
			RowLine.Add(flow);
			線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 0, ColLine.Count - 1));

			//一番上
			flow += Mm(h_uwaku_h);
			RowLine.Add(flow);
			RowCount++;

			//上開始（一回多く回せばで省略できたけど、長くなるため省略しない）
			flow += Mm(h_uwaku_h);
			RowLine.Add(flow);
			線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 0, ColLine.Count - 1));

			// Reverse puts the highest storey at the top of the table.
			foreach (var stairs in Enumerable.Range(1, Story).Reverse())
			{
				if (wm_.IsMixedStructure && stairs == 1)
				{ continue; }
				//X
				flow += Mm(h_uwaku_h); RowLine.Add(flow);
				// The X row's bottom line skips column 0 and the column between positions 3 and 4.
				// The storey number and the average floor ratio therefore span both the X and Y
				// rows.
				線情報.Add(new Tuple<bool, int, int, int>(true, RowCount, 1, 3));
				線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 4, ColLine.Count - 1));
				//Y
				flow += Mm(h_uwaku_h); RowLine.Add(flow);
				線情報.Add(new Tuple<bool, int, int, int>(true, RowCount++, 0, ColLine.Count - 1));
			}

			WT.RowLinePos = RowLine;
			WT.Lines = 線情報;
			RowCount = WT.RowLinePos.Count - 1;

			//縦線
			foreach (var j_ in Enumerable.Range(0, ColLine.Count()))
			{
				WT.Lines.Add(new Tuple<bool, int, int, int>(
					false,
					j_,
					0,
					RowCount));
			}

			//文字系

			List<Tuple<string, int, float, float>> mList = new List<Tuple<string, int, float, float>>();

			//階列
			start = (ColLine[0] + ColLine[1]) / 2 - 2;
			flow = (RowLine[0] + RowLine[2]) / 2;
			mList.Add(new Tuple<string, int, float, float>
			("階", 0, start, flow));

			//方向列
			start = (ColLine[1] + ColLine[2]) / 2 - 2;
			flow = (RowLine[0] + RowLine[2]) / 2;
			mList.Add(new Tuple<string, int, float, float>
			("方向", 0, start, flow));

			//偏心率
			start = (ColLine[2] + ColLine[3]) / 2 - 2;
			flow = (RowLine[0] + RowLine[1]) / 2 + 3;
			mList.Add(new Tuple<string, int, float, float>
			("偏心率", 0, start, flow));

			start = (ColLine[2] + ColLine[3]) / 2 - 2;
			flow = (RowLine[1] + RowLine[2]) / 2 - 3;
			mList.Add(new Tuple<string, int, float, float>
			("Re", 1, start, flow));

			//平均床倍率
			start = (ColLine[3] + ColLine[4]) / 2 - 2;
			flow = (RowLine[0] + RowLine[2]) / 2 + 2;
			mList.Add(new Tuple<string, int, float, float>
			("平均床倍率", 0, start, flow));

			start = (ColLine[4] + ColLine[5]) / 2 - 2;
			flow = (RowLine[0] + RowLine[1]) / 2 + 3;
			mList.Add(new Tuple<string, int, float, float>
			("偏心率と床仕様", 0, start, flow));

			start = (ColLine[4] + ColLine[5]) / 2 - 2;
			flow = (RowLine[1] + RowLine[2]) / 2 - 3;
			mList.Add(new Tuple<string, int, float, float>
			("による低減係数 Fe", 0, start, flow));

			//備考
			start = (ColLine[5] + ColLine[6]) / 2 - 2;
			flow = (RowLine[0] + RowLine[2]) / 2;
			mList.Add(new Tuple<string, int, float, float>
			("備 考", 0, start, flow));


			foreach (var data in mList)
			{
				Tuple<string, float> フォント種類 = null;
				switch (data.Item2)
				{
					case 0:
						フォント種類 = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
						break;
					case 1:
						フォント種類 = new Tuple<string, float>
						("Times New Roman", 10.5f);
						break;
					case 2:
						フォント種類 = new Tuple<string, float>("Times New Roman", 6);
						break;
					default:
						break;
				}
				WT.text.Add(new WriteLineText()
				{
					text = data.Item1,
					stringPoint = StringPoint.CenterCenter,
					font = フォント種類,
					IsOuttoEnd = false,
					pos = new PointF(data.Item3, data.Item4)
				});
				RowCount++;
			}

			//階情報処理

			//階
			start = (ColLine[0] + ColLine[1]) / 2 - 2;
			RowCount = 2;
			foreach (var child_stairs in Enumerable.Range(1, Story).Reverse())
			{
				if (wm_.IsMixedStructure && child_stairs == 1)
				{ continue; }
				// The storey number is centred between RowLine[RowCount] and RowLine[RowCount +
				// 2], across its two rows, so RowCount moves by 2.
				flow = (RowLine[RowCount] + RowLine[RowCount + 2]) / 2;

				WT.text.Add(new WriteLineText()
				{
					text = child_stairs.ToString(),
					stringPoint = StringPoint.CenterCenter,
					font = new Tuple<string, float>("Times New Roman", 10.5f),
					IsOuttoEnd = false,
					pos = new PointF(start, flow),
				});
				RowCount += 2;
			}

			//方向
			start = (ColLine[1] + ColLine[2]) / 2 - 2;
			RowCount = 2;
			foreach (var child_stairs in Enumerable.Range(1, Story).Reverse())
			{
				if (wm_.IsMixedStructure && child_stairs == 1)
				{ continue; }

				foreach (var direction in new[] { "X", "Y" })
				{
					flow = (RowLine[RowCount] + RowLine[RowCount + 1]) / 2;
					WT.text.Add(new WriteLineText()
					{
						text = direction,
						stringPoint = StringPoint.CenterCenter,
						font = new Tuple<string, float>("Times New Roman", 10.5f),
						IsOuttoEnd = false,
						pos = new PointF(start, flow),
					});
					RowCount++;
				}
			}

			//中身

			Eccentricity target = IsHeavySnow
				? (Eccentricity)wm_.eccentricity_heavySnow
				: wm_.eccentricity;

			RowCount = 2;

			foreach (var child_stairs in Enumerable.Range(1, Story).Reverse())
			{
				if (wm_.IsMixedStructure && child_stairs == 1)
				{ continue; }

				// Item3 of the matching eKfl entry is Re and Item4 is Fe; a missing entry leaves
				// both cells blank.
				var other_dataculumn_x = (from d in target.eKfl where d.Item1 == child_stairs && d.Item2 == "X" select d).FirstOrDefault();
				var other_dataculumn_y = (from d in target.eKfl where d.Item1 == child_stairs && d.Item2 == "Y" select d).FirstOrDefault();

				foreach (var directionNo in Enumerable.Range(0, 2))
				{
					flow = (RowLine[RowCount] + RowLine[RowCount + 1]) / 2;
					// Only the Re, average ratio and Fe columns (positions 2 to 5) get values, and
					// the remarks column stays empty.
					foreach (var loopnoForProcessing in Enumerable.Range(0, 3))
					{
						start = (ColLine[loopnoForProcessing + 2] + ColLine[loopnoForProcessing + 3]) / 2 - 2;
						var datasum = "";
						// The average floor ratio is shared by X and Y, so nothing is written for
						// it on the Y row.
						if (loopnoForProcessing == 1 && directionNo == 1)
						{ }
						else
						{
							switch (loopnoForProcessing)
							{
								case 0:
									if (directionNo == 0)
									{
										if (other_dataculumn_x != null)
										{
											datasum = other_dataculumn_x.Item3.ToString("f2");
										}
										else
										{
											datasum = "";
										}
									}
									else
									{
										if (other_dataculumn_y != null)
										{
											datasum = other_dataculumn_y.Item3.ToString("f2");
										}
										else
										{
											datasum = "";
										}
									}
									break;

								case 1:
									// FloorStiffRatio_ave needs an entry at index storey − 1 for
									// every drawn storey, because there is no blank fallback here.
									datasum = target.fStiffR_ave.FloorStiffRatio_ave[child_stairs - 1].ToString("f2");
									break;
								case 2:
									if (directionNo == 0)
									{
										if (other_dataculumn_x != null)
										{
											datasum = other_dataculumn_x.Item4.ToString("f2");
										}
										else
										{
											datasum = "";
										}
									}
									else
									{
										if (other_dataculumn_y != null)
										{
											datasum = other_dataculumn_y.Item4.ToString("f2");
										}
										else
										{
											datasum = "";
										}
									}
									break;
								default:
									break;
							}
							// The average ratio is placed on the line between the X and Y rows, at
							// the centre of the merged cell.
							if (loopnoForProcessing == 1)
							{
								WT.text.Add(new WriteLineText()
								{
									text = datasum,
									stringPoint = StringPoint.CenterCenter,
									font = new Tuple<string, float>("Times New Roman", 9.5f),
									IsOuttoEnd = false,
									pos = new PointF(start, RowLine[RowCount + 1])
								});
							}
							else
							{
								WT.text.Add(new WriteLineText()
								{
									text = datasum,
									stringPoint = StringPoint.CenterCenter,
									font = new Tuple<string, float>("Times New Roman", 9.5f),
									IsOuttoEnd = false,
									pos = new PointF(start, flow)
								});
							}
						}
					}
					// Advancing once per direction moves RowCount two rows per storey, matching
					// the two rows recorded in the layout loop.
					RowCount++;
				}
			}
			// Moves the caller's cursor to the table bottom, and then adds the table after its
			// heading.
			bp_y = RowLine.Last();
			hangar.Add(WT);

			#endregion
		}
	}
}
