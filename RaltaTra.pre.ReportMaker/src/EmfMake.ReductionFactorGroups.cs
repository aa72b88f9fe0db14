/*
 * Builds the report sections on stiffness ratio and eccentricity reduction factors as a list of
 * WriteGroup items, then passes that list to GroupWrite. The two group methods call the section
 * builders in a fixed order. Each builder appends headings and a WriteTable to a shared hangar
 * list and moves bp_y, passed by ref, to just below what it placed. Between builders, bp_y is
 * checked against a 960-unit span: past a threshold, an empty WriteGroup is appended and bp_y
 * restarts at 0. When wm_.IsHeavySnowRegion is set, every builder runs a second time with the
 * heavy-snow data, and only the normal pass adds numbered headings to contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Drawing = System.Drawing;

namespace RaltaTra.pre.ReportMaker{
	public partial class EmfMake{
		/// <summary>
		/// Collects every block of the stiffness, eccentricity and floor-ratio judgement in report
		/// order, then writes them. IsAi shifts every section number up by one: 5/6/7 when false,
		/// 4/5/6 when true.
		/// </summary>
		private void ReductionFactors_JudgeGroup(bool IsAi) {
			var hangar = new List<WriteGroup>();
			float bp_y = 0;
			int secNo = IsAi ? 5 : 6;

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				StiffDistribution(ref bp_y, hangar, IsHeavySnow == 1, secNo);
				// Checks where bp_y falls within a 960-unit span. For example, bp_y = 1750 gives
				// 1750 % 960 = 790 and 790 / 960 ≈ 0.82 > 0.8, so an empty WriteGroup is appended
				// and bp_y restarts at 0. bp_y = 500 gives 0.52, so the next block follows
				// directly.
				if(bp_y % 960f / 960f > 0.8f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
			}
			// All stiffness-ratio tables, normal then heavy snow, come before any reduction-factor
			// table, because this loop starts only after the previous one has finished.
			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				StiffDist_ReductionFactor(ref bp_y, hangar, IsHeavySnow == 1, secNo);
				if(bp_y % 960f / 960f > 0.8f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
			}

			// The weight-centre, stiffness-centre, eccentricity and floor-ratio blocks below form
			// the next section, one number above the stiffness section.
			secNo = IsAi ? 6 : 7;

			int loopcount = wm_.IsHeavySnowRegion ? 2 : 1;
			foreach(var IsHeavySnow in Enumerable.Range(0, loopcount)) {
				CalcWeightCenter(ref bp_y, hangar, secNo, false, IsHeavySnow == 1);
				if(bp_y % 960f / 960f > 0.8f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
			}

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				// Spacing is added only when something already sits above. After a reset, bp_y is
				// 0 and the block starts at the top.
				if(bp_y > 0.1f) {
					AddVerticalSpacing(ref bp_y, 7);
				}
				CalcStiffnessCenter(ref bp_y, hangar, IsHeavySnow == 1, false, secNo);
				if(bp_y % 960f / 960f > 0.8f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
			}

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				if(bp_y > 0.1f) {
					AddVerticalSpacing(ref bp_y, 7);
				}
				EccentricityRatio(ref bp_y, hangar, IsHeavySnow == 1, secNo);
				if(bp_y % 960f / 960f > 0.8f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
			}

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				if(bp_y > 0.1f) {
					AddVerticalSpacing(ref bp_y, 7);
				}
				AverageFloorRatio(ref bp_y, hangar, IsHeavySnow == 1, secNo);
				AverageFloorRatio2_Sigma(ref bp_y, hangar, IsHeavySnow == 1, secNo);
				if(bp_y % 960f / 960f > 0.8f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
			}

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				// Here the span check runs only before the heavy-snow pass, and none runs after
				// this loop. The 0.6 check in the next loop then decides the position of the final
				// block.
				if(IsHeavySnow == 1) {
					if(bp_y % 960f / 960f > 0.8f) {
						hangar.Add(new WriteGroup());
						bp_y = 0;
					}
				}
				if(bp_y > 0.1f) {
					AddVerticalSpacing(ref bp_y, 7);
				}
				EccentricityFloorSpecReductionFactor(ref bp_y, hangar, IsHeavySnow == 1, secNo);
			}

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				// Uses a lower 0.6 threshold than the other checks, so the last block starts fresh
				// once 60% of the span is used. Otherwise it is only spaced below the previous
				// block.
				if(bp_y % 960f / 960f > 0.6f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
 else if(bp_y > 0.1f) {
					AddVerticalSpacing(ref bp_y, 7);
				}
				// Passes secNo + 1, so this block is numbered one section above the floor-ratio
				// blocks.
				JudgeSuperstructureOnly_Precise(ref bp_y, hangar, IsHeavySnow == 1, secNo + 1);
			}

			// Layout positions are no longer needed, so bp_y is reset and reused by GroupWrite for
			// output. The loop ends only once every group in hangar reports IsOuttoEnd, so each
			// GroupWrite call must advance them.
			bp_y = 0;
			while(!hangar.All(d => d.IsOuttoEnd)) {
				GroupWrite(ref bp_y, hangar);
			}
		}

		/// <summary>
		/// Builds the eccentricity reduction-factor section with a fixed section number of 6. It
		/// follows the same span-check, spacing and heavy-snow pattern as
		/// ReductionFactors_JudgeGroup, then writes hangar until all groups are done.
		/// </summary>
		private void ExcentricityReductionFactorGroup() {
			var hangar = new List<WriteGroup>();
			float bp_y = 0;

			// The weight centre runs once, with the normal data only, and with the flag that
			// ReductionFactors_JudgeGroup passes as false set to true.
			CalcWeightCenter(ref bp_y, hangar, 6, true, false);
			if(bp_y % 960f / 960f > 0.8f) {
				hangar.Add(new WriteGroup());
				bp_y = 0;
			}

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				if(bp_y > 0.1f) {
					AddVerticalSpacing(ref bp_y, 7);
				}
				CalcStiffnessCenter(ref bp_y, hangar, IsHeavySnow == 1, true, 6);
				if(bp_y % 960f / 960f > 0.8f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
			}

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				if(bp_y > 0.1f) {
					AddVerticalSpacing(ref bp_y, 7);
				}
				EccentricityRatio(ref bp_y, hangar, IsHeavySnow == 1, 6);
				if(bp_y % 960f / 960f > 0.8f) {
					hangar.Add(new WriteGroup());
					bp_y = 0;
				}
			}

			foreach(var IsHeavySnow in Enumerable.Range(0, wm_.IsHeavySnowRegion ? 2 : 1)) {
				if(IsHeavySnow == 1) {
					if(bp_y % 960f / 960f > 0.8f) {
						hangar.Add(new WriteGroup());
						bp_y = 0;
					}
				}
				if(bp_y > 0.1f) {
					AddVerticalSpacing(ref bp_y, 7);
				}
				EccentricityReductionFactor(ref bp_y, hangar, IsHeavySnow == 1, 6);
			}

			bp_y = 0;
			while(!hangar.All(d => d.IsOuttoEnd)) {
				GroupWrite(ref bp_y, hangar);
			}
		}
		/// <summary>
		/// Adds the subsection heading and a table of stiffness ratio Rs and reduction factor Fs
		/// for floors 2 and 1 in each direction. It leaves bp_y Mm(3) below the table.
		/// </summary>
		private void StiffDist_ReductionFactor(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, int secNo = 5) {
			string subject = !IsHeavySnow ? $"{secNo}.2 剛性率による低減係数" : "剛性率による低減係数(多雪)";
			hangar.Add(new WriteLineText() {
				text = subject,
				IsContentsText = !IsHeavySnow,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(0, bp_y + Mm(10)),
			});
			// Only the normal pass goes into contents. The heavy-snow heading is drawn unnumbered
			// and left out of contents.
			if(!IsHeavySnow) {
				contents.Add(new Contents() {
					Rank = 1,
					SectionNo = secNo * 10 + 1,
					Text = subject,
				});
			}

			#region 計算表作成
			var wt = new WriteTable();
			float x = 0, y = 0, TwoRow = 6;
			var wtcols = new List<float>();
			// 列指定
			x = 2;
			wtcols.Add(x);
			x += Mm(15);        // 方向
			wtcols.Add(x);
			x += Mm(8);         // 階
			wtcols.Add(x);
			// The direction and floor columns take Mm(15) and Mm(8). The space left up to 2 +
			// DrawAria.Width is split evenly into three columns: Rs, Fs and remarks.
			var everywidth = (2 + DrawAria.Width - x) / 3;
			foreach(var loop in Enumerable.Range(0, 3)) {
				x += everywidth;
				wtcols.Add(x);
			}
			wtcols.Add(2 + DrawAria.Width);
			wt.ColLinePos = wtcols;

			var wtrows = new List<float>();
			var wtLines = new List<Tuple<bool,int,int,int>>();
			int index = 0;
			// ここから書き込み
			y = bp_y + Mm(17);  // 17 = (10) + 2行(3.5) + 1行(6)
			wtrows.Add(y);
			wtLines.Add(new Tuple<bool, int, int, int>(true, index++, 0, wtcols.Count - 1));
			// 1列目
			y = y + Mm(TwoRow);
			wtrows.Add(y);
			index++;
			y = y + Mm(TwoRow);
			wtrows.Add(y);
			wtLines.Add(new Tuple<bool, int, int, int>(true, index++, 0, wtcols.Count - 1));
			// Adds four data rows, floors 2 then 1, for X then Y, as rows 3 to 6. The line under
			// each floor-2 row starts at column 1, which leaves the direction cell merged across
			// both floors.
			foreach(var i in Enumerable.Range(0, 2)) {
				foreach(var floor in Enumerable.Range(1, 2).Reverse()) {
					y = y + Mm(TwoRow);
					wtrows.Add(y);
					int firstCol = floor == 2 ? 1 : 0;
					wtLines.Add(new Tuple<bool, int, int, int>(true, index++, firstCol, wtcols.Count - 1));
				}
			}

			wt.RowLinePos = wtrows;
			wt.Lines = wtLines;
			// index now holds the last row, so every vertical line runs from the top row line to
			// the bottom one.
			index = wt.RowLinePos.Count - 1;

			foreach(var i in Enumerable.Range(0, wtcols.Count())) {
				wt.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, index));
			}
			// Each header tuple holds the text, a font selector (0, 1 or 2), and the x and y
			// position.
			var rowHeaders = new List<Tuple<string, int, float, float>>();
			x = (wtcols[0] + wtcols[1]) / 2 - 2;
			y = (wtrows[0] + wtrows[2]) / 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("方向", 0, x, y));
			x = (wtcols[1] + wtcols[2]) / 2 - 2;
			y = (wtrows[0] + wtrows[2]) / 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("階", 0, x, y));
			x = (wtcols[2] + wtcols[3]) / 2 - 2;
			y = (wtrows[0] + wtrows[1]) / 2 + 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("剛性率", 0, x, y));

			x = (wtcols[2] + wtcols[3]) / 2 - 2;
			y = (wtrows[1] + wtrows[2]) / 2 - 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("Rs", 1, x, y));
			x = (wtcols[3] + wtcols[4]) / 2 - 2;
			y = (wtrows[0] + wtrows[1]) / 2 + 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("剛性率による", 0, x, y));
			x = (wtcols[3] + wtcols[4]) / 2 - 2;
			y = (wtrows[1] + wtrows[2]) / 2 - 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("低減係数 Fs", 0, x, y));
			x = (wtcols[4] + wtcols[5]) / 2 - 2;
			y = (wtrows[0] + wtrows[2]) / 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("備 考", 0, x, y));

			foreach(var v in rowHeaders) {
				Tuple<string, float> drawmode = null;
				switch(v.Item2) {
					case 0:
						drawmode = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
						break;
					case 1:
						drawmode = new Tuple<string, float>("Times New Roman", 10.5f);
						break;
					case 2:
						drawmode = new Tuple<string, float>("Times New Roman", 6); //ルート数字
						break;
				}
				wt.text.Add(
							new WriteLineText() {
								text = v.Item1,
								stringPoint = StringPoint.CenterCenter,
								font = drawmode,
								IsOuttoEnd = false,
								pos = new PointF(v.Item3, v.Item4),
							}
						);
				index++;
			}

			// 階
			x = (wtcols[1] + wtcols[2]) / 2 - 2;
			// Floor labels fill rows 2 to 6 in the same 2, 1, 2, 1 order as the row lines, so each
			// label is centred in its own row.
			index = 2;
			foreach(var loop in Enumerable.Range(0, 2)) {
				foreach(var floor in Enumerable.Range(1, 2).Reverse()) {
					y = (wtrows[index + 0] + wtrows[index + 1]) / 2;
					wt.text.Add(
								new WriteLineText() {
									text = floor.ToString(),
									stringPoint = StringPoint.CenterCenter,
									font = new Tuple<string, float>("Times New Roman", 10.5f),
									IsOuttoEnd = false,
									pos = new PointF(x, y),
								}
							);
					index++;
				}
			}

			// 方向
			x = (wtcols[0] + wtcols[1]) / 2 - 2;
			index = 2;
			// Each direction label is centred over two rows, from wtrows[index] to wtrows[index +
			// 2], covering both floors of that direction.
			foreach(var drc in new string[] { "X", "Y" }) {
				wt.text.Add(
							new WriteLineText() {
								text = drc,
								stringPoint = StringPoint.CenterCenter,
								font = new Tuple<string, float>("Times New Roman", 10.5f),
								IsOuttoEnd = false,
								pos = new PointF(x, (wtrows[index + 0] + wtrows[index + 2]) / 2),
							}
						);
				index += 2;
			}
			// 数字データの書き込み
			var stiffdis = !IsHeavySnow ? wm_.stiffDist : wm_.stiffDist_heavySnow;
			index = 2;
			foreach(var i in Enumerable.Range(0, 2)) {
				// 方向ごと - ここからが上下になる
				var qds = stiffdis.FirstOrDefault(d => d.IsDirectX == (i == 0));
				foreach(var floor in Enumerable.Range(1, 2).Reverse()) {
					if(qds == null || (wm_.IsMixedStructure && floor == 1) || floor > this.Story) {
						// 建物の階数が少なくて抜ける場合があるためのインデックスずれ修正
						index++;
						continue;
					}
					// In this table, element 4 of the floor's array is shown as Rs and element 5
					// as Fs, each with two decimals.
					var qs = qds.data.FirstOrDefault(d => d.Item1 == floor).Item2;
					y = (wtrows[index + 0] + wtrows[index + 1]) / 2;
					foreach(var col in Enumerable.Range(0, 2)) {
						x = (wtcols[col + 2] + wtcols[col + 3]) / 2 - 2;
						string text = string.Empty;
						switch(col) {
							case 0:
								text = qs[4].ToString("f2");
								break;
							case 1:
								text = qs[5].ToString("f2");
								break;
						}
						wt.text.Add(
									new WriteLineText() {
										text = text,
										stringPoint = StringPoint.CenterCenter,
										font = new Tuple<string, float>("Times New Roman", 9.5f),
										IsOuttoEnd = false,
										pos = new PointF(x, y),
									}
								);
					}
					index++;
				}
			}
			// The table spans Mm(17) past bp_y, then six row steps of Mm(6). The next block starts
			// Mm(3) below the last row line.
			bp_y = wtrows.Last() + Mm(3);
			hangar.Add(wt);
			#endregion
		}

		/// <summary>
		/// Adds the section heading, when called for normal data, and the stiffness-ratio table.
		/// The table lists, per direction and floor, required strength Qr, wall stiffness, storey
		/// drift angle, the average and Rs.
		/// </summary>
		private void StiffDistribution(ref float bp_y, List<WriteGroup> hangar, bool IsHeavySnow, int secNo = 5) {
			string subject = "剛性率による低減係数の算定";
			// The numbered top-level heading is added only once, on the normal pass, so the
			// heavy-snow pass shows just its subsection heading.
			if(!IsHeavySnow) {
				hangar.Add(new WriteLineText() {
					text = $"{secNo}. {subject}",
					IsContentsText = true,
					stringPoint = StringPoint.CenterLeft,
					font = new Tuple<string, float>("ＭＳ ゴシック", 12f),
					IsOuttoEnd = false,
					pos = new PointF(0, bp_y + Mm(3)),
				});

				contents.Add(new Contents() {
					Rank = 0,
					SectionNo = secNo,
					Text = $"{secNo}. {subject}"
				});
			}

			string subject2 = !IsHeavySnow ? $"{secNo}.1 剛性率の算定" : "剛性率の算定(多雪)";
			hangar.Add(new WriteLineText() {
				text = subject2,
				IsContentsText = !IsHeavySnow,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(0, bp_y + Mm(10)),
			});
			if(!IsHeavySnow) {
				contents.Add(new Contents() {
					Rank = 1,
					SectionNo = secNo * 10 + 1,     // X.1 なので X1
					Text = subject2
				});
			}

			#region 計算表作成
			var wt = new WriteTable();
			float x = 0, y = 0, TwoRow = 6;
			var wtcols = new List<float>();
			// 列指定
			x = 2;
			wtcols.Add(x);
			x += Mm(15);        // 方向
			wtcols.Add(x);
			x += Mm(8);         // 階
			wtcols.Add(x);
			// Five equal columns follow the direction and floor columns. Columns 5 to 6 hold the
			// per-direction average, and 6 to 7 hold Rs.
			var everywidth = (2 + DrawAria.Width - x) / 5;
			foreach(var loop in Enumerable.Range(0, 5)) {
				x += everywidth;
				wtcols.Add(x);
			}
			wtcols.Add(2 + DrawAria.Width);
			wt.ColLinePos = wtcols;

			var wtrows = new List<float>();
			var wtLines = new List<Tuple<bool,int,int,int>>();
			int index = 0;
			// ここから書き込み
			y = bp_y + Mm(17);  // 17 = (10) + 2行(3.5) + 1行(6)
			wtrows.Add(y);
			wtLines.Add(new Tuple<bool, int, int, int>(true, index++, 0, wtcols.Count - 1));
			// 1列目
			y = y + Mm(TwoRow);
			wtrows.Add(y);
			index++;
			y = y + Mm(TwoRow);
			wtrows.Add(y);
			wtLines.Add(new Tuple<bool, int, int, int>(true, index++, 0, wtcols.Count - 1));
			foreach(var i in Enumerable.Range(0, 2)) {
				foreach(var floor in Enumerable.Range(1, 2).Reverse()) {
					y = y + Mm(TwoRow);
					wtrows.Add(y);
					int firstCol = floor == 2 ? 1 : 0;
					// Under a floor-2 row, the line is split into two pieces, columns 1 to 5 and 6
					// to the end. The gap keeps the average cell merged across both floors of the
					// direction.
					if(floor == 2) {
						wtLines.Add(new Tuple<bool, int, int, int>(true, index, firstCol, 5));
						wtLines.Add(new Tuple<bool, int, int, int>(true, index++, 6, wtcols.Count - 1));
					}
					else {
						wtLines.Add(new Tuple<bool, int, int, int>(true, index++, firstCol, wtcols.Count - 1));
					}
				}
			}


			wt.RowLinePos = wtrows;
			wt.Lines = wtLines;
			index = wt.RowLinePos.Count - 1;

			foreach(var i in Enumerable.Range(0, wtcols.Count())) {
				wt.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, index));
			}
			var rowHeaders = new List<Tuple<string, int, float, float>>();
			x = (wtcols[0] + wtcols[1]) / 2 - 2;
			y = (wtrows[0] + wtrows[2]) / 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("方向", 0, x, y));
			x = (wtcols[1] + wtcols[2]) / 2 - 2;
			y = (wtrows[0] + wtrows[2]) / 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("階", 0, x, y));
			x = (wtcols[2] + wtcols[3]) / 2 - 2;
			y = (wtrows[0] + wtrows[1]) / 2 + 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("必要耐力", 0, x, y));

			x = (wtcols[2] + wtcols[3]) / 2 - 2;
			y = (wtrows[1] + wtrows[2]) / 2 - 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("Qr[kN]", 1, x, y));
			x = (wtcols[3] + wtcols[4]) / 2 - 2;
			y = (wtrows[0] + wtrows[1]) / 2 + 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("壁の剛性", 0, x, y));
			x = (wtcols[3] + wtcols[4]) / 2 - 2;
			y = (wtrows[1] + wtrows[2]) / 2 - 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("[kN/rad.]", 1, x, y));
			x = (wtcols[4] + wtcols[5]) / 2 - 2;
			y = (wtrows[0] + wtrows[1]) / 2 + 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("層間変形角", 0, x, y));
			x = (wtcols[4] + wtcols[5]) / 2 - 2;
			y = (wtrows[1] + wtrows[2]) / 2 - 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("1/rs [rad.]", 1, x, y));
			x = (wtcols[5] + wtcols[6]) / 2 - 2;
			y = (wtrows[0] + wtrows[2]) / 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("rsの平均", 0, x, y));
			x = (wtcols[6] + wtcols[7]) / 2 - 2;
			y = (wtrows[0] + wtrows[2]) / 2;
			rowHeaders.Add(new Tuple<string, int, float, float>("剛性率 Rs", 0, x, y));

			foreach(var v in rowHeaders) {
				Tuple<string, float> drawmode = null;
				switch(v.Item2) {
					case 0:
						drawmode = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
						break;
					case 1:
						drawmode = new Tuple<string, float>("Times New Roman", 10.5f);
						break;
					case 2:
						drawmode = new Tuple<string, float>("Times New Roman", 6); //ルート数字
						break;
				}
				wt.text.Add(
							new WriteLineText() {
								text = v.Item1,
								stringPoint = StringPoint.CenterCenter,
								font = drawmode,
								IsOuttoEnd = false,
								pos = new PointF(v.Item3, v.Item4),
							}
						);
				index++;
			}

			// 階
			x = (wtcols[1] + wtcols[2]) / 2 - 2;
			index = 2;
			foreach(var loop in Enumerable.Range(0, 2)) {
				foreach(var floor in Enumerable.Range(1, 2).Reverse()) {
					y = (wtrows[index + 0] + wtrows[index + 1]) / 2;
					wt.text.Add(
								new WriteLineText() {
									text = floor.ToString(),
									stringPoint = StringPoint.CenterCenter,
									font = new Tuple<string, float>("Times New Roman", 10.5f),
									IsOuttoEnd = false,
									pos = new PointF(x, y),
								}
							);
					index++;
				}
			}

			// 方向
			x = (wtcols[0] + wtcols[1]) / 2 - 2;
			index = 2;
			foreach(var drc in new string[] { "X", "Y" }) {
				wt.text.Add(
							new WriteLineText() {
								text = drc,
								stringPoint = StringPoint.CenterCenter,
								font = new Tuple<string, float>("Times New Roman", 10.5f),
								IsOuttoEnd = false,
								pos = new PointF(x, (wtrows[index + 0] + wtrows[index + 2]) / 2),
							}
						);
				index += 2;
			}
			// 数字データの書き込み
			var stiffdis = !IsHeavySnow ? wm_.stiffDist : wm_.stiffDist_heavySnow;
			index = 2;
			foreach(var i in Enumerable.Range(0, 2)) {
				// 平均値
				var ave = stiffdis.FirstOrDefault(d => d.IsDirectX == (i == 0));
				wt.text.Add(
							new WriteLineText() {
								text = ave.Average.ToString("f2"),
								stringPoint = StringPoint.CenterCenter,
								font = new Tuple<string, float>("Times New Roman", 9.5f),
								IsOuttoEnd = false,
								pos = new PointF((wtcols[5] + wtcols[6]) / 2 - 2, (wtrows[i == 0 ? 2 : 4] + wtrows[i == 0 ? 4 : 6]) / 2),
							}
						);

				// 方向ごと - ここからが上下になる
				var qds = stiffdis.FirstOrDefault(d => d.IsDirectX == (i == 0));
				foreach(var floor in Enumerable.Range(1, 2).Reverse()) {
					if(qds == null || (wm_.IsMixedStructure && floor == 1) || floor > this.Story) {
						// 建物の階数が少なくて抜ける場合があるためのインデックスずれ修正
						index++;
						continue;
					}
					var qs = qds.data.FirstOrDefault(d => d.Item1 == floor).Item2;
					y = (wtrows[index + 0] + wtrows[index + 1]) / 2;
					// The four values go into columns 2 to 4 and then into column 6. Column 5
					// holds the average, so col 3 moves one column to the right.
					foreach(var col in Enumerable.Range(0, 4)) {
						x = (wtcols[col + 2] + wtcols[col + 3]) / 2 - 2;
						if(col == 3) {
							x = (wtcols[col + 3] + wtcols[col + 4]) / 2 - 2;
						}
						string text = string.Empty;
						switch(col) {
							case 0:
								text = qs[0].ToString("f2");
								break;
							case 1:
								text = qs[1].ToString("f2");
								break;
							case 2:
								// The drift angle is shown as a reciprocal with no decimals. For
								// example, qs[3] = 152.6 is shown as "1 / 153".
								text = string.Format("1 / {0:0}", qs[3]);
								break;
							case 3:
								text = qs[4].ToString("f2");
								break;
						}
						wt.text.Add(
									new WriteLineText() {
										text = text,
										stringPoint = StringPoint.CenterCenter,
										font = new Tuple<string, float>("Times New Roman", 9.5f),
										IsOuttoEnd = false,
										pos = new PointF(x, y),
									}
								);
					}
					index++;
				}
			}
			// The table ends with six row steps below its top. bp_y is set just below it, so the
			// next builder or span check uses that position.
			bp_y = wtrows.Last() + Mm(3);
			hangar.Add(wt);
			#endregion
		}
	}
}
