/*
 * Builds report pages as EMF files, one per call, each named from the shared PageNo counter in
 * outDir. Every method first calls Init_GFile and sets up a Draw2D_BMP helper over the upper half
 * of DrawAria with 2-unit margins. It then draws an external figure image and a caption through
 * the shared emfg graphics. Finally it disposes emfg, then meta, and increments PageNo so the next
 * call writes the next file. WallFigPage can also add a small area table built from
 * wm_.demandStInfo_ for the given story.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;


namespace RaltaTra.pre.ReportMaker {
	public partial class EmfMake {
		/// <summary>
		/// 壁リスト
		/// </summary>
		/// <param name="IsSimple">簡易版か、特建か</param>
		private void WallFigPage(bool Is1st, int story_, string path_, bool IsSimple) {
			// PageNo is zero-padded to three digits, so PageNo 7 gives P007.emf in outDir.
			string fname = $@"{outDir}\P{PageNo:000}.emf";
			Init_GFile(fname);
			Draw2D_BMP Dw2d = new Draw2D_BMP();
			float[] mergn_ = { 2, 2, 2, 2 };
			RectangleF rect_ = new RectangleF(
				origin.X, origin.Y,
				DrawAria.Width, DrawAria.Height / 2f);
			using (Font font_ = new Font("ＭＳ ゴシック", 12)) {
				Dw2d.Init(emfg,
					  rect_,
					  new PointF() { X = 100, Y = 100 },
					  new PointF() { X = 0, Y = 0 },
					  mergn_,
					  font_);
			}
			// libgdiplus (Mono) records no metafile: an empty figure file is not embedded
			if (new System.IO.FileInfo(path_).Length > 0) {
			Image FigImg = new Metafile(path_);
			emfg.DrawImage(FigImg, new RectangleF(2, 60, FigImg.Width * 1f, FigImg.Height * 1f));
			FigImg.Dispose();
			}
			using (Font font_ = new Font("ＭＳ ゴシック", 10.5f)) {
				// The module size from wm_ is printed with no decimals, and the caption sits
				// Mm(10) above the drawing origin.
				Dw2d.DrawString($@"{story_}階略伏図 (1モジュール{wm_.Module:0}mm)",
					font_, Color.Black,
					new PointF(0, Mm(-10)), StringPoint.CenterLeft,
					origin.X, origin.Y,
					1, 1);
			}

			#region 簡易壁量
			if (IsSimple) {
				Pen bpen_ = new Pen(Color.Black, 0.5f);
				//横方向位置
				List<float> posx_ = new List<float>();
				float px = 2;
				posx_.Add(px);
				// posx_ holds the table's three vertical line positions: the left edge 2, a
				// divider, and the right edge 2 + Width/2.5. For Width 250 these are 2, 54 and
				// 102.
				float wx = (4 + DrawAria.Width / 2.5f) / 2;
				px += wx;
				posx_.Add(px);
				posx_.Add(2 + DrawAria.Width / 2.5f);
				//縦方向位置							
				float py = Mm(212 - 7);
				List<float> posy_ = new List<float>();
				// The first row line is stored before the loop, so iteration j = 0 only draws it.
				// Later iterations step down Mm(6) each, leaving seven entries in posy_ that bound
				// six rows.
				posy_.Add(py);
				foreach (int j in Enumerable.Range(0, 7)) {
					if (j != 0) {
						py += Mm(6);
						posy_.Add(py);
					}
					emfg.DrawLine(bpen_, new PointF(posx_.First(), py), new PointF(posx_.Last(), py));
				}
				py = Mm(14);
				// Each vertical line runs from the first row line to the last.
				foreach (float ddx in posx_) {
					emfg.DrawLine(bpen_, new PointF(ddx, posy_[0]), new PointF(ddx, posy_.Last()));
				}
				// The tuple fields are text, font name, font size, anchor flag (0 for LeftCenter,
				// otherwise CenterLeft), x and y. The title row uses flag 0 and sits Mm(3) above
				// the grid.
				List<Tuple<string, string, float, int, float, float>> strs_ = new List<Tuple<string, string, float, int, float, float>>{
				  new Tuple<string, string, float, int, float, float>($"{story_}階領域の面積", "ＭＳ 明朝", 10.5f, 0, 2, posy_.First() - Mm(3))
				};
				// Row labels are centred in the left column, shifted 2 units left, at the vertical
				// middle of their row.
				px = (posx_[0] + posx_[1]) / 2 - 2;
				float pyy = (posy_[0] + posy_[1]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>("領域", "ＭＳ 明朝", 10.5f, 1, px, pyy));

				px = (posx_[0] + posx_[1]) / 2 - 2;
				pyy = (posy_[1] + posy_[2]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>("a", "Times New Roman", 10.5f, 1, px, pyy));
				px = (posx_[0] + posx_[1]) / 2 - 2;
				pyy = (posy_[2] + posy_[3]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>("b", "Times New Roman", 10.5f, 1, px, pyy));
				px = (posx_[0] + posx_[1]) / 2 - 2;
				pyy = (posy_[3] + posy_[4]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>("イ", "ＭＳ 明朝", 10.5f, 1, px, pyy));
				px = (posx_[0] + posx_[1]) / 2 - 2;
				pyy = (posy_[4] + posy_[5]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>("ロ", "ＭＳ 明朝", 10.5f, 1, px, pyy));
				px = (posx_[0] + posx_[1]) / 2 - 2;
				pyy = (posy_[5] + posy_[6]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>("全体", "ＭＳ 明朝", 10.5f, 1, px, pyy));
				px = (posx_[1] + posx_[2]) / 2 - Mm(3.7f);
				pyy = (posy_[0] + posy_[1]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>("面積", "ＭＳ 明朝", 10.5f, 1, px, pyy));

				// "[m ]" and a 5.5-point "2" raised by Mm(1.55) and shifted right together form a
				// squared-metre unit label in the header row.
				px = (posx_[1] + posx_[2]) / 2 + Mm(3.7f);
				pyy = (posy_[0] + posy_[1]) / 2 - 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>("[m ]", "Times New Roman", 10.5f, 1, px, pyy));

				px = (posx_[1] + posx_[2]) / 2 + Mm(4.9f);
				pyy = (posy_[0] + posy_[1]) / 2 - Mm(1.55f);
				strs_.Add(new Tuple<string, string, float, int, float, float>("2", "Times New Roman", 5.5f, 1, px, pyy));
				// Only entries for this story are kept. Item2 picks the x (0) or y (1) direction,
				// Item3 picks the first or second row, and Item4 is the printed value. All four
				// combinations must exist, because FirstOrDefault would otherwise yield null
				// before Item4 is read.
				List<Tuple<int, int, int, double>> DemandStandard = wm_.demandStInfo_.a_p2.Where(d => d.Item1 == story_).ToList();
				// The story must have an area0 entry whose Item2 sequence is non-empty, and its
				// first element is the total area.
				double area_ = wm_.demandStInfo_.area0.FirstOrDefault(d => d.Item1 == story_).Item2.First();

				//x
				px = (posx_[1] + posx_[2]) / 2 - 2;
				pyy = (posy_[1] + posy_[2]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>(DemandStandard.FirstOrDefault(d => d.Item2 == 0 && d.Item3 == 0).Item4.ToString("f2"), "Times New Roman", 9.5f, 1, px, pyy));
				pyy = (posy_[2] + posy_[3]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>(DemandStandard.FirstOrDefault(d => d.Item2 == 0 && d.Item3 == 1).Item4.ToString("f2"), "Times New Roman", 9.5f, 1, px, pyy));
				//y
				pyy = (posy_[3] + posy_[4]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>(DemandStandard.FirstOrDefault(d => d.Item2 == 1 && d.Item3 == 0).Item4.ToString("f2"), "Times New Roman", 9.5f, 1, px, pyy));
				pyy = (posy_[4] + posy_[5]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>(DemandStandard.FirstOrDefault(d => d.Item2 == 1 && d.Item3 == 1).Item4.ToString("f2"), "Times New Roman", 9.5f, 1, px, pyy));
				//total
				pyy = (posy_[5] + posy_[6]) / 2;
				strs_.Add(new Tuple<string, string, float, int, float, float>(area_.ToString("f2"), "Times New Roman", 9.5f, 1, px, pyy));

				//出力
				strs_.ForEach(ss_ => {
					// Flag 0 is used only for the title row.
					StringPoint ssp_ = ss_.Item4 == 0 ? StringPoint.LeftCenter : StringPoint.CenterLeft;
					using (Font font_ = new Font(ss_.Item2, ss_.Item3)) {
						Dw2d.DrawString(
							ss_.Item1,
							font_, Color.Black,
							new PointF(ss_.Item5, -1 * ss_.Item6), ssp_,
							origin.X, origin.Y,
							1, 1);
					}
				});
				bpen_.Dispose();
			}
			#endregion		


			// The graphics is disposed before the metafile so its recorded drawing is finished
			// before the file is closed.
			emfg.Dispose();
			meta.Dispose();
			PageNo++;
		}
		private void PlanFigPage(string path_, int story_ = 1) {
			#region 作図			
			string fname = $@"{outDir}\P{PageNo:000}.emf";
			Init_GFile(fname);
			
			Draw2D_BMP Dw2d = new Draw2D_BMP();

			float[] mergn_ = { 2, 2, 2, 2 };
			RectangleF rect_ = new RectangleF(
				origin.X,
				origin.Y,
				DrawAria.Width, DrawAria.Height / 2f);
			using (Font font_ = new Font("ＭＳ ゴシック", 12)) {
				Dw2d.Init(
					emfg,
					rect_,
					new PointF() {
						X = 100,
						Y = 100
					},
					new PointF() {
						X = 0,
						Y = 0
					},
					mergn_,
					font_
				);
			}
			// Backslashes are swapped for the platform separator so Windows-style paths also open
			// on other systems.
			Image FigImg = Image.FromFile(path_.Replace('\\', System.IO.Path.DirectorySeparatorChar));
			// The image is scaled to a width of 635 with its aspect ratio kept. A 1270-wide image
			// gets scale 0.5, and its height halves too.
			float wscale = 635f / FigImg.Width;
			emfg.DrawImage(FigImg, new RectangleF(2, 15, FigImg.Width * wscale, FigImg.Height * wscale));
			FigImg.Dispose();
			// The structure note is added only on story 1 of a mixed-structure model.
			string mStr_ = wm_.IsMixedStructure && story_ == 1 ? "(RC又はS造)" : "";
			using (Font font_ = new Font("ＭＳ ゴシック", 10.5f)) {
				Dw2d.DrawString($"{story_}階平面図{mStr_}",
					font_, Color.Black,
					new PointF(0, 0), StringPoint.TopLeft,
					origin.X,
					origin.Y,
					1, 1);
			}
			
			emfg.Dispose();
			meta.Dispose();
			PageNo++;
			#endregion
		}
		/// <summary>
		/// Produces the same page layout as PlanFigPage, with a caption that marks the plan as a
		/// reference showing hardware required by the N-value calculation.
		/// </summary>
		private void PlanFigPage_RecommendedJoint(string path_, int story_ = 1) {
			#region 作図			
			string fname = $@"{outDir}\P{PageNo:000}.emf";
			Init_GFile(fname);

			Draw2D_BMP Dw2d = new Draw2D_BMP();

			float[] mergn_ = { 2, 2, 2, 2 };
			RectangleF rect_ = new RectangleF(
				origin.X,
				origin.Y,
				DrawAria.Width, DrawAria.Height / 2f);
			using (Font font_ = new Font("ＭＳ ゴシック", 12)) {
				Dw2d.Init(
					emfg,
					rect_,
					new PointF() {
						X = 100,
						Y = 100
					},
					new PointF() {
						X = 0,
						Y = 0
					},
					mergn_,
					font_
				);
			}
			Image FigImg = Image.FromFile(path_.Replace('\\', System.IO.Path.DirectorySeparatorChar));
			float wsclae = 635f / FigImg.Width;
			emfg.DrawImage(FigImg, new RectangleF(2, 15, FigImg.Width * wsclae, FigImg.Height * wsclae));
			FigImg.Dispose();
			string mStr_ = wm_.IsMixedStructure && story_ == 1 ? "(RC又はS造)" : "";
			using (Font font_ = new Font("ＭＳ ゴシック", 10.5f)) {
				Dw2d.DrawString($"(参考){story_}階平面図{mStr_}(N値計算による必要金物)",
					font_, Color.Black,
					new PointF(0, 0), StringPoint.TopLeft,
					origin.X,
					origin.Y,
					1, 1);
			}
			emfg.Dispose();
			meta.Dispose();
			PageNo++;
			#endregion
		}

	}
}
