/*
 * Builds three tables for the precise diagnosis report: foundation damage by soil and footing
 * type, horizontal-diaphragm damage, and beam-joint dislodging. Each table is appended as drawing
 * objects to a list the caller supplies. Each method reads check flags from wm_.precisionComment,
 * adds a heading, and then adds one WriteTable. The table's column and row edges are absolute
 * coordinates, its Lines hold line tuples, and its text list carries labels plus a ● for each flag
 * that is set. The ref bp_y is a running vertical cursor: each method draws below it and leaves it
 * at its table's bottom edge, so the call order fixes how the sections stack.
 */
namespace RaltaTra.pre.ReportMaker
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;

	using _ = System.Linq.Enumerable;

	public partial class EmfMake
	{
		/// <summary>
		/// 精密診断書：基礎・耐力壁のタテ応力による損傷
		/// </summary>
		/// <param name="hangar"></param>
		void Judge_Precise_FootingBeam(ref float bp_y, List<WriteGroup> hangar)
		{
			// The flags in srCM only decide which ● marks appear; the table layout and labels are
			// the same whatever they hold.
			PrecisionComment srCM = wm_.precisionComment;

			// 描画のみ

			// 【基礎】
			hangar.Add(new WriteLineText {
				text = "【基礎】",
				IsContentsText = false,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(-5, bp_y + Mm(5))
			});

			//基礎の損傷例 テーブル(7行・6列)
			WriteTable table_f = new WriteTable();
			// horz_line collects the x position of every column edge, and vert_line collects the y
			// position of every row edge; table cells are addressed by indices into these two
			// lists.
			float left = 0, top = 0;
			float rh = 5.4f;
			List<float> horz_line = new List<float>();
			// Eight edges result: a 13% label column, then three pairs of a 4% mark column and a
			// text column. For DrawAria.Width = 100 the edges are 2, 15, 19, 44, 48, 73, 77, 102.
			left = 2;
			horz_line.Add(left);
			left += DrawAria.Width * 0.13f;
			horz_line.Add(left);
			foreach (int i in _.Range(0, 3))
			{
				left += DrawAria.Width * 0.04f;
				horz_line.Add(left);
				// The last text column is not given a fixed 25% but ends at 2 + Width, so it
				// absorbs whatever width is left after the other columns.
				if (i != 2)
				{
					left += DrawAria.Width * 0.25f;
					horz_line.Add(left);
				}
				else horz_line.Add(2 + DrawAria.Width);
			}
			table_f.ColLinePos = horz_line;

			List<float> vert_line = new List<float>();
			// Each tuple is (true = row line indexed into RowLinePos, or false = column line
			// indexed into ColLinePos, line index, first and last index of the crossing list it
			// spans).
			List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
			int row_num = 0;

			//行
			top = bp_y + Mm(8);
			vert_line.Add(top);
			// The top border spans every column, 0 to 7.
			lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			//上横線1
			top += Mm(rh);
			vert_line.Add(top);
			// This line spans only columns 1 to 5, splitting the footing header into the rebar and
			// no-rebar sub-headers. The soil label cell on the left and the stone-foundation
			// header on the right stay two rows tall.
			lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 1, 5));
			//上横線2
			top += Mm(rh);
			vert_line.Add(top);
			lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			//中の横線
			foreach (int i in _.Range(0, 6))
			{
				top += Mm(rh);
				vert_line.Add(top);
				// Six sub-rows make three soil categories, each two rows tall. Even i only
				// advances row_num, so the loop draws full-width lines at row edges 4, 6 and 8 and
				// none at 3, 5 or 7.
				if ((i % 2) == 0) row_num++;
				else
					lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			}
			//下
			top += Mm(rh);
			// This edge closes the full-width anchor-bolt row, leaving vert_line with 10 edges
			// (indices 0 to 9).
			vert_line.Add(top);
			table_f.RowLinePos = vert_line;

			table_f.Lines = lines;

			float lx = 0, ly = 0, _x = 0, _y = 0;
			// row_count is 10 - 2 = 8, so column lines stop at row edge 8 and the anchor-bolt row
			// below it stays one undivided cell.
			int row_count = table_f.RowLinePos.Count - 2;

			foreach (int i in _.Range(0, horz_line.Count))
			{
				if (i >= 2 && i % 2 == 0) continue;
				else
					table_f.Lines.Add(new Tuple<bool, int, int, int>(false, i, (i == 3 ? 1 : 0), row_count));
			}

			//<<文字>>
			List<Tuple<string, int, float, float, StringPoint>> mojiretsu = new List<Tuple<string, int, float, float, StringPoint>>();
			//地盤の
			lx = (horz_line[0] + horz_line[1]) / 2 - 2;
			// Two-line labels are placed 2 units below and above the midpoints of adjacent
			// sub-rows so the pair reads as one label centred in its cell; the x is also shifted 2
			// left of the column centre.
			ly = (vert_line[0] + vert_line[1]) / 2 + 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("地盤の", 0, lx, ly, StringPoint.CenterCenter));
			//種類
			lx = (horz_line[0] + horz_line[1]) / 2 - 2;
			ly = (vert_line[1] + vert_line[2]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("種類", 0, lx, ly, StringPoint.CenterCenter));
			//杭基礎、布基礎、べた基礎
			lx = (horz_line[1] + horz_line[5]) / 2 - 2;
			ly = (vert_line[0] + vert_line[1]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("杭基礎、布基礎、べた基礎", 0, lx, ly, StringPoint.CenterCenter));
			//鉄筋が入っている
			lx = (horz_line[1] + horz_line[3]) / 2 - 2;
			ly = (vert_line[1] + vert_line[2]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("鉄筋が入っている", 0, lx, ly, StringPoint.CenterCenter));
			//鉄筋が入っていない
			lx = (horz_line[3] + horz_line[5]) / 2 - 2;
			ly = (vert_line[1] + vert_line[2]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("鉄筋が入っていない", 0, lx, ly, StringPoint.CenterCenter));
			//玉石、石積、ブロック基礎等
			lx = (horz_line[5] + horz_line[7]) / 2 - 2;
			// The stone-foundation header is centred across rows 0 to 2 because no row line at
			// edge 1 crosses columns 6 and 7.
			ly = (vert_line[0] + vert_line[2]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("玉石、石積、ブロック基礎等", 0, lx, ly, StringPoint.CenterCenter));
			//良い・普
			lx = (horz_line[0] + horz_line[1]) / 2 - 2;
			ly = (vert_line[2] + vert_line[3]) / 2 + 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("良い・普", 0, lx, ly, StringPoint.CenterCenter));
			//通の地盤
			lx = (horz_line[0] + horz_line[1]) / 2 - 2;
			ly = (vert_line[3] + vert_line[4]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("通の地盤", 0, lx, ly, StringPoint.CenterCenter));
			//悪い地盤
			lx = (horz_line[0] + horz_line[1]) / 2 - 2;
			ly = (vert_line[4] + vert_line[6]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("悪い地盤", 0, lx, ly, StringPoint.CenterCenter));
			//非常に
			lx = (horz_line[0] + horz_line[1]) / 2 - 2;
			ly = (vert_line[6] + vert_line[7]) / 2 + 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("非常に", 0, lx, ly, StringPoint.CenterCenter));
			//悪い地盤
			lx = (horz_line[0] + horz_line[1]) / 2 - 2;
			ly = (vert_line[7] + vert_line[8]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("悪い地盤", 0, lx, ly, StringPoint.CenterCenter));

			//安全である。
			lx = horz_line[2] - 3;
			ly = vert_line[3] - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("安全である。", 1, lx, ly, StringPoint.CenterLeft));
			// The ● is centred in the mark column of the same cell and shares the text's y, so the
			// mark lines up with its judgement.
			if (srCM.cb_pBase11)
			{
				_x = (horz_line[1] + horz_line[2]) / 2 - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//ひび割れが入る恐れがある。
			lx = horz_line[2] - 3;
			ly = vert_line[5] - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("ひび割れが入る恐れがある。", 1, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pBase21)
			{
				_x = (horz_line[1] + horz_line[2]) / 2 - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//ひび割れが入る恐れがある。
			lx = horz_line[2] - 3;
			// The "very poor soil" category has two text lines per footing type. Its ● is placed
			// at vert_line[7] - 2, between those lines, rather than on either one.
			ly = (vert_line[6] + vert_line[7]) / 2 + 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("ひび割れが入る恐れがある。", 1, lx, ly, StringPoint.CenterLeft));
			//住宅が傾く可能性がある。
			lx = horz_line[2] - 3;
			ly = (vert_line[7] + vert_line[8]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("住宅が傾く可能性がある。", 1, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pBase31)
			{
				_x = (horz_line[1] + horz_line[2]) / 2 - 2;
				_y = vert_line[7] - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, _y, StringPoint.CenterCenter));
			}

			//ひび割れが入る恐れがある。
			lx = horz_line[4] - 3;
			ly = vert_line[3] - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("ひび割れが入る恐れがある。", 1, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pBase12)
			{
				_x = (horz_line[3] + horz_line[4]) / 2 - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//亀裂が入る恐れがある。
			lx = horz_line[4] - 3;
			ly = vert_line[5] - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("亀裂が入る恐れがある。", 1, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pBase22)
			{
				_x = (horz_line[3] + horz_line[4]) / 2 - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//大きな亀裂が入る恐れがある。
			lx = horz_line[4] - 3;
			ly = (vert_line[6] + vert_line[7]) / 2 + 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("大きな亀裂が入る恐れがある。", 1, lx, ly, StringPoint.CenterLeft));
			//住宅が傾く可能性が高い。
			lx = horz_line[4] - 3;
			ly = (vert_line[7] + vert_line[8]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("住宅が傾く可能性が高い。", 1, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pBase32)
			{
				_x = (horz_line[3] + horz_line[4]) / 2 - 2;
				_y = vert_line[7] - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, _y, StringPoint.CenterCenter));
			}

			//玉石などが移動したり、傾く
			lx = horz_line[6] - 3;
			ly = (vert_line[2] + vert_line[3]) / 2 + 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("玉石などが移動したり、傾く", 1, lx, ly, StringPoint.CenterLeft));
			//可能性がある。
			lx = horz_line[6] - 3;
			ly = (vert_line[3] + vert_line[4]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("可能性がある。", 1, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pBase13)
			{
				_x = (horz_line[5] + horz_line[6]) / 2 - 2;
				_y = vert_line[3] - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, _y, StringPoint.CenterCenter));
			}
			//玉石などが移動したり、傾く
			lx = horz_line[6] - 3;
			ly = (vert_line[4] + vert_line[5]) / 2 + 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("玉石などが移動したり、傾く", 1, lx, ly, StringPoint.CenterLeft));
			//可能性がある。
			lx = horz_line[6] - 3;
			ly = (vert_line[5] + vert_line[6]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("可能性がある。", 1, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pBase23)
			{
				_x = (horz_line[5] + horz_line[6]) / 2 - 2;
				_y = vert_line[5] - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, _y, StringPoint.CenterCenter));
			}

			//玉石などが移動したり、不陸
			lx = horz_line[6] - 3;
			ly = (vert_line[6] + vert_line[7]) / 2 - 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("玉石などが移動したり、不陸", 1, lx, ly, StringPoint.CenterLeft));
			//が生ずる。
			lx = horz_line[6] - 3;
			// The second line is placed exactly on vert_line[7] so three lines fit in the last
			// category; the ● for cb_pBase33 sits 2 above it.
			ly = vert_line[7];
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("が生ずる。", 1, lx, ly, StringPoint.CenterLeft));
			//住宅が傾く可能性が高い。
			lx = horz_line[6] - 3;
			ly = (vert_line[7] + vert_line[8]) / 2 + 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("住宅が傾く可能性が高い。", 1, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pBase33)
			{
				_x = (horz_line[5] + horz_line[6]) / 2 - 2;
				_y = vert_line[7] - 2;
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, _y, StringPoint.CenterCenter));
			}
			//耐力壁両端のアンカーボルトの有無
			string str = string.Empty;
			lx = horz_line[0] + 2;
			ly = (vert_line[8] + vert_line[9]) / 2 - 2;
			// cb_pBaseB0 is checked first, so when both flags are set the result is "あり". When
			// neither is set it falls back to "不明".
			if (srCM.cb_pBaseB0) str = "あり";
			else if (srCM.cb_pBaseB1) str = "なし";
			else str = "不明";
			// This label sits in the bottom row, left-anchored 2 units inside the table, and uses
			// the larger font code 0.
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>(string.Format("耐力壁両端のアンカーボルトの有無：{0}", str), 0, lx, ly, StringPoint.CenterLeft));

			//文字-描画
			foreach (Tuple<string, int, float, float, StringPoint> tex in mojiretsu)
			{

				// Font code 0 gives 10 pt Mincho and code 1 gives 8.5 pt; any code not listed
				// leaves the font null. This method uses only 0 and 1.
				Tuple<string, float> fong = null;
				switch (tex.Item2)
				{
					case 0: fong = new Tuple<string, float>("ＭＳ 明朝", 10.0f); break;
					case 1: fong = new Tuple<string, float>("ＭＳ 明朝", 8.5f); break;
					case 2: fong = new Tuple<string, float>("Times New Roman", 6.0f); break;
				}
				table_f.text.Add(new WriteLineText
				{
					text = tex.Item1,
					stringPoint = tex.Item5,
					font = fong,
					IsOuttoEnd = false,
					pos = new PointF(tex.Item3, tex.Item4)
				});
				row_count++;
			}

			//----------

			bp_y = vert_line.Last();
			// The table goes into hangar after its heading, so the drawing list keeps
			// heading-then-table order.
			hangar.Add(table_f);
		}
		/// <summary>
		/// 精密診断書：水平構面の損傷
		/// </summary>
		/// <param name="hangar"></param>
		private void Judge_Precise_HorizontalDiaphragm(ref float bp_y, List<WriteGroup> hangar)
		{
			// Flags cb_pHP1 to cb_pHP5 each add one ● in the selection column of their row.
			PrecisionComment srCM = wm_.precisionComment;

			// 描画のみ

			// 【水平構面の損傷】
			hangar.Add(new WriteLineText {
				text = "【水平構面の損傷】",
				IsContentsText = false,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(-5, bp_y + Mm(5))
			});

			//「水平構面の損傷例」テーブル(7行・3列)
			WriteTable table_f = new WriteTable();
			float left = 0, top = 0;
			float rh = 5.4f;
			List<float> horz_line = new List<float>();
			// Two columns result: a wide description column and a narrow selection column. For
			// Width = 100 the edges are 2, 96, 102, so the selection column is 6 units wide.
			left = 2;
			horz_line.Add(left);
			left += 2 + DrawAria.Width * 0.92f;
			horz_line.Add(left);
			horz_line.Add(2 + DrawAria.Width);
			table_f.ColLinePos = horz_line;

			List<float> vert_line = new List<float>();
			List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
			int row_num = 0;

			//行
			top = bp_y + Mm(8);
			vert_line.Add(top);
			lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			//横線
			top += Mm(rh);
			vert_line.Add(top);
			lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			//中の横線
			foreach (int i in _.Range(0, 5))
			{
				top += Mm(rh);
				vert_line.Add(top);
				lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			}
			table_f.RowLinePos = vert_line;

			table_f.Lines = lines;

			float lx = 0, ly = 0, _x = 0, _y = 0;
			// row_num is reused as the last row index, 6, so every column line runs the full table
			// height.
			row_num = table_f.RowLinePos.Count - 1;
			foreach (int i in _.Range(0, horz_line.Count))
			{
				table_f.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, row_num));
			}

			//<<文字>>
			List<Tuple<string, int, float, float, StringPoint>> mojiretsu = new List<Tuple<string, int, float, float, StringPoint>>();
			// 損傷を生じやすい形状
			lx = (horz_line[0] + horz_line[1]) / 2;
			ly = (vert_line[0] + vert_line[1]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("損傷を生じやすい形状", 0, lx, ly, StringPoint.CenterCenter));
			// 選択
			lx = (horz_line[1] + horz_line[2]) / 2;
			ly = (vert_line[0] + vert_line[1]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("選択", 0, lx, ly, StringPoint.CenterCenter));

			//平面形に凹凸が多い。
			lx = horz_line[0] + 2;
			// The ● x is computed once, 2 left of the selection column centre, and reused for
			// every item row.
			_x = (horz_line[1] + horz_line[2]) / 2 - 2;
			ly = (vert_line[1] + vert_line[2]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("平面形に凹凸が多い。", 0, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pHP1)
			{
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//2階又は3階が荒板などの床で、住宅幅の1/2以上の大きさの吹き抜けがある。
			ly = (vert_line[2] + vert_line[3]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("2階又は3階が荒板などの床で、住宅幅の1/2以上の大きさの吹き抜けがある。", 0, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pHP2)
			{
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//短辺が4mを超える大きな吹き抜けがある。
			ly = (vert_line[3] + vert_line[4]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("短辺が4mを超える大きな吹き抜けがある。", 0, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pHP3)
			{
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//2階の直下に壁がない外周壁が2面以上ある。（ただし、枠組壁工法の場合を除く）
			ly = (vert_line[4] + vert_line[5]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("2階の直下に壁がない外周壁が2面以上ある。（ただし、枠組壁工法の場合を除く）", 0, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pHP4)
			{
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//部分2階建てで、2階の直下部に壁が少ない。
			ly = (vert_line[5] + vert_line[6]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("部分2階建てで、2階の直下部に壁が少ない。", 0, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pHP5)
			{
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}

			//文字-描画
			foreach (Tuple<string, int, float, float, StringPoint> tex in mojiretsu)
			{

				Tuple<string, float> fong = null;
				switch (tex.Item2)
				{
					case 0: fong = new Tuple<string, float>("ＭＳ 明朝", 10.0f); break;
					// Font code 1 here maps to 10.5 pt Times New Roman, unlike the foundation
					// table. Only code 0 is used by this table.
					case 1: fong = new Tuple<string, float>("Times New Roman", 10.5f); break;
					case 2: fong = new Tuple<string, float>("Times New Roman", 6.0f); break;
				}
				table_f.text.Add(new WriteLineText
				{
					text = tex.Item1,
					stringPoint = tex.Item5,
					font = fong,
					IsOuttoEnd = false,
					pos = new PointF(tex.Item3, tex.Item4)
				});
				row_num++;
			}

			//----------

			bp_y = vert_line.Last();
			hangar.Add(table_f);
		}

		/// <summary>
		/// 精密診断書：横架材接合部の外れ
		/// </summary>
		/// <param name="hangar"></param>
		private void Judge_Precise_BeamJoint(ref float bp_y, List<WriteGroup> hangar)
		{
			// Flags cb_pJoint1 to cb_pJoint3 each add one ● in the selection column of their row.
			PrecisionComment srCM = wm_.precisionComment;

			// 描画のみ

			// 【横架材接合部の外れ】
			hangar.Add(new WriteLineText {
				text = "【横架材接合部の外れ】",
				IsContentsText = false,
				stringPoint = StringPoint.CenterLeft,
				font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f),
				IsOuttoEnd = false,
				pos = new PointF(-5, bp_y + Mm(5))
			});

			//「横架材接合部の外れ例」テーブル(5行・3列)
			WriteTable table_f = new WriteTable();
			float left = 0, top = 0;
			float rh = 5.4f;
			List<float> horz_line = new List<float>();
			left = 2;
			horz_line.Add(left);
			// The column layout is the same as in the diaphragm table: a description column, then
			// a narrow selection column ending at 2 + Width.
			left += 2 + DrawAria.Width * 0.92f;
			horz_line.Add(left);
			horz_line.Add(2 + DrawAria.Width);
			table_f.ColLinePos = horz_line;

			List<float> vert_line = new List<float>();
			List<Tuple<bool, int, int, int>> lines = new List<Tuple<bool, int, int, int>>();
			int row_num = 0;

			//行
			top = bp_y + Mm(8);
			vert_line.Add(top);
			lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			//横線
			top += Mm(rh);
			vert_line.Add(top);
			lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			//中の横線
			foreach (int i in _.Range(0, 3))
			{
				// Three item rows below the header give five row edges (indices 0 to 4), each with
				// a full-width line.
				top += Mm(rh);
				vert_line.Add(top);
				lines.Add(new Tuple<bool, int, int, int>(true, row_num++, 0, horz_line.Count - 1));
			}
			table_f.RowLinePos = vert_line;

			table_f.Lines = lines;

			float lx = 0, ly = 0, _x = 0, _y = 0;
			// The column lines span row edges 0 to 4, the whole table height.
			row_num = table_f.RowLinePos.Count - 1;
			foreach (int i in _.Range(0, horz_line.Count))
			{
				table_f.Lines.Add(new Tuple<bool, int, int, int>(false, i, 0, row_num));
			}

			//<<文字>>
			List<Tuple<string, int, float, float, StringPoint>> mojiretsu = new List<Tuple<string, int, float, float, StringPoint>>();
			// 横架材接合部の外れを生じやすい例
			lx = (horz_line[0] + horz_line[1]) / 2;
			ly = (vert_line[0] + vert_line[1]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("横架材接合部の外れを生じやすい例", 0, lx, ly, StringPoint.CenterCenter));
			// 選択
			lx = (horz_line[1] + horz_line[2]) / 2;
			ly = (vert_line[0] + vert_line[1]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("選択", 0, lx, ly, StringPoint.CenterCenter));

			//12畳以上の大きな部屋がある。
			lx = horz_line[0] + 2;
			// Item texts share lx, and the ● marks share _x, so only ly changes from row to row.
			_x = (horz_line[1] + horz_line[2]) / 2 - 2;
			ly = (vert_line[1] + vert_line[2]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("12畳以上の大きな部屋がある。", 0, lx, ly, StringPoint.CenterLeft));
			// A ● is added only when its flag is set; unchecked items show just their text.
			if (srCM.cb_pJoint1)
			{
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//母屋部分より、下屋部分に壁が多い。
			ly = (vert_line[2] + vert_line[3]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("母屋部分より、下屋部分に壁が多い。", 0, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pJoint2)
			{
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}
			//羽子板ボルトなどの横架材接合部に補強金物がない。
			ly = (vert_line[3] + vert_line[4]) / 2;
			mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("羽子板ボルトなどの横架材接合部に補強金物がない。", 0, lx, ly, StringPoint.CenterLeft));
			if (srCM.cb_pJoint3)
			{
				mojiretsu.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, _x, ly, StringPoint.CenterCenter));
			}

			//文字-描画
			foreach (Tuple<string, int, float, float, StringPoint> tex in mojiretsu)
			{

				Tuple<string, float> fong = null;
				switch (tex.Item2)
				{
					// The font mapping repeats the diaphragm table's. Only code 0 is used here.
					case 0: fong = new Tuple<string, float>("ＭＳ 明朝", 10.0f); break;
					case 1: fong = new Tuple<string, float>("Times New Roman", 10.5f); break;
					case 2: fong = new Tuple<string, float>("Times New Roman", 6.0f); break;
				}
				table_f.text.Add(new WriteLineText
				{
					text = tex.Item1,
					stringPoint = tex.Item5,
					font = fong,
					IsOuttoEnd = false,
					pos = new PointF(tex.Item3, tex.Item4)
				});
				row_num++;
			}

			//----------

			bp_y = vert_line.Last();
			hangar.Add(table_f);
		}
	}

}
