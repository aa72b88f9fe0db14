/*
 * Holds the data records behind the report and turns comma-separated text rows into per-story,
 * per-direction element lists. BearingWallLine, DiagonalWallInfo, OpeningInfo_precise,
 * WallList_Precise and WallStrength_precise each read cells by fixed column position, so any
 * change to the source column order must be mirrored in their constructors. DiagonalWallInfo.Data
 * goes the other way and formats one element as display strings, and BuildingOverview flattens its
 * fields into ordered string lists. The other classes are plain holders with, at most, a reset
 * method.
 */
using System.Collections.Generic;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
	public class Contents
	{
		public string Text { get; set; }
		public int    Rank { get; set; }

		public int SectionNo { get; set; }
		public int PageNo    { get; set; }
	}

	/// <summary>
	/// Holder for weight-table style results, each row tagged with an int key. Init creates empty
	/// lists for four of the collections but leaves VibCharactor unset, so that array stays null
	/// until a caller assigns it.
	/// </summary>
	public class AiMethod_WeightInfo
	{
		public List<System.Tuple<int, double[]>> WeightTable    { get; set; }
		public List<System.Tuple<int, double[]>> SupportW_info  { get; set; }
		public double[]                          VibCharactor   { get; set; }
		public List<System.Tuple<int, double[]>> Calc_Ai        { get; set; }
		public List<System.Tuple<int, double[]>> DemandStrength { get; set; }


		/// <summary> 
		/// 初期化
		/// </summary>
		public void Init()
		{
			this.WeightTable    = new List<System.Tuple<int, double[]>>();
			this.SupportW_info  = new List<System.Tuple<int, double[]>>();
			this.Calc_Ai        = new List<System.Tuple<int, double[]>>();
			this.DemandStrength = new List<System.Tuple<int, double[]>>();
		}
	}

	/// <summary>
	/// One direction's cost record. Only the fields are shown here, so Cost is whatever a caller
	/// assigns and is not computed from Qw or UnitCost in this class.
	/// </summary>
	public class ApproximateCost
	{
		public string Name { get; set; }     // 方向名

		public double Qw0        { get; set; }
		public double WallLength { get; set; } // 壁長さ
		public double Qw         { get; set; } // 耐力

		public double UnitCost { get; set; } // 単価
		public double Cost     { get; set; } // 予算額（補強の採算性検討用：Qwの増加比例）
	}

	public class BearingWallLine
	{
		public List<WallLine> WallLineInfo { get; set; } // 階・倍率
		/// <summary>
		/// Reads the rows in order and carries the current story forward, so every wall-line row
		/// belongs to the story set by the last story row above it. Rows containing "記号" are
		/// skipped, and rows containing "斜め" are ignored here, so diagonal data must be handled
		/// elsewhere.
		/// </summary>
		public BearingWallLine(List<string> da_)
		{
			WallLineInfo = new List<WallLine>();
			int story = 0;
			foreach (var d in da_)
			{
				// カンマ区切りの場合
				var sp = d.Split(',');

				// タイトル部分を除去
				if (d.Contains("記号")) continue;

				// 階数のみの配列情報の場合
				if (d.Contains("階"))
				{
					// Only the first character is parsed, so the story number must be a single
					// digit: "2階" gives 2. A non-digit first character makes int.Parse throw.
					story = int.Parse(d.Substring(0, 1));
				}
				// 階数情報ではなく、斜めではない情報
				else if (!d.Contains("斜め"))
				{
					// A usable row needs a symbol, a grid-line position and at least one cell
					// after them. Shorter rows are skipped silently rather than failing.
					if (sp.Length < 3) continue;

					// 柱の位置
					var point = new List<System.Drawing.PointF>();
					// 通り芯位置
					double pos = double.Parse(sp[1]);

					// 耐震要素の柱位置配列
					var pillar = sp.Skip(2).Where(s =>
					{ return !string.IsNullOrEmpty(s) && !string.IsNullOrWhiteSpace(s); })
						.Select(s => double.Parse(s)).ToArray();

					// 柱位置の算出
					foreach (var p in pillar)
					{
						// X方向の場合
						if (sp[0].Contains("X"))
							point.Add(new System.Drawing.PointF((float)pos, (float)p));
						// Y方向の場合                         
						else
							point.Add(new System.Drawing.PointF((float)p, (float)pos));
					}
					// 記号 
					var name = sp[0].Trim();

					// リストに格納
					WallLineInfo.Add(new WallLine
					{
						Story   = story,
						Name    = name,
						LinePos = pos,
						Pillar  = point
					});
				}

			}
		}
	}

	/// <summary>
	/// One grid line of seismic elements on one story. Pillar holds the column points built by the
	/// BearingWallLine constructor.
	/// </summary>
	public class WallLine
	{
		public int Story { get; set; } // 階
		public string Name { get; set; } // 耐震要素名称
		public double LinePos { get; set; } // 通り芯位置
		public List<System.Drawing.PointF> Pillar { get; set; } // 支点1

		/// <summary>
		/// The constructor in this file never sets this flag, so it stays false unless a caller
		/// sets it.
		/// </summary>
		public bool IsFig_Nvalue { get; set; }
	}

	public class BuildingOverview
	{
		public string Name { get; set; } // 物件名
		public string Address { get; set; } // 建物所在地
		public string UseType { get; set; } // 建物用途
		public string CompletionYear { get; set; } // 建物竣工年
		public string ReserchDay { get; set; } // 調査実施日
		public string Requester { get; set; } // 依頼元

		// 建物の情報
		public string[] BuildingSpec { get; set; }

		// Ai法:地盤指標
		public string Z { get; set; }

		// 調査仕様
		public string SoftSoil_f { get; set; } // 軟弱地盤
		public string Shape_f { get; set; } // 偏心率
		public string MixedStructure_f { get; set; } // 異種構造
		public string SnowDepth { get; set; } // 積雪深さ

		// 基礎の情報
		public string   BaseType   { get; set; } // 基礎の種類
		public int      BaseTypeNo { get; set; } // 基礎の種類 No

		// 床の情報
		public string[] FloorSpec { get; set; }

		// 部材の情報
		public string MainPillarSize { get; set; }

		// 接合部情報
		public string JointSpec { get; set; } // 金物

		public string IsN_Value { get; set; }

		// Qe算定方法
		public string Qe_method { get; set; }

		// 釣合い検討
		public string WallArrangementBalance { get; set; }

		// 所要耐力算定方法
		public string DemandStrength_CalcType { get; set; }

		// 階高
		public string StoryHight { get; set; }

		/// <summary>
		/// Builds the detailed-survey list in a fixed positional order, so consumers must index by
		/// the same order. Compared with ToList, it inserts StoryHight right after BuildingSpec and
		/// leaves out DemandStrength_CalcType and WallArrangementBalance. BuildingSpec and
		/// FloorSpec must be non-null, because List.AddRange throws on null. Null string fields are
		/// added as null entries.
		/// </summary>
		public List<string> ToList_Precise()
		{
			var list = new List<string>()
			{
				Name,
				Address,
				UseType,
				CompletionYear,
				ReserchDay
			};

			list.AddRange(this.BuildingSpec);

			list.Add(this.StoryHight);

			list.Add(this.Z);

			list.Add(this.SoftSoil_f);
			list.Add(this.Shape_f);
			list.Add(this.MixedStructure_f);
			list.Add(this.SnowDepth);

			list.Add(this.BaseType);

			list.AddRange(this.FloorSpec);

			list.Add(this.JointSpec);

			list.Add(this.Qe_method);

			return list;
		}

		/// <summary>
		/// Uses the same leading order as ToList_Precise but has no StoryHight entry and ends with
		/// DemandStrength_CalcType and then WallArrangementBalance. With a 3-item BuildingSpec and
		/// a 2-item FloorSpec, the list holds 5 + 3 + 6 + 2 + 3 = 19 entries.
		/// </summary>
		public List<string> ToList()
		{
			var list = new List<string>()
			{
				Name,
				Address,
				UseType,
				CompletionYear,
				ReserchDay
			};

			list.AddRange(this.BuildingSpec);

			list.Add(this.Z);

			list.Add(this.SoftSoil_f);
			list.Add(this.Shape_f);
			list.Add(this.MixedStructure_f);
			list.Add(this.SnowDepth);

			list.Add(this.BaseType);

			list.AddRange(this.FloorSpec);

			list.Add(this.JointSpec);

			list.Add(this.Qe_method);

			list.Add(this.DemandStrength_CalcType);
			list.Add(this.WallArrangementBalance);

			return list;
		}
	}

	/// <summary>
	/// Per-story (p1) and finer-keyed (p2) result tables. The p1 lists hold an int key with a
	/// value, and the p2 lists hold three int keys with a value. The constructor creates every
	/// list, so none starts out null.
	/// </summary>
	public class DemandStrengthInfo
	{
		public DemandStrengthInfo()
		{
			this.area0 = new List<System.Tuple<int, double[]>>();

			this.a_p1 = new List<System.Tuple<int, double>>();
			this.qy_p1 = new List<System.Tuple<int, double>>();
			this.qs_p1 = new List<System.Tuple<int, double>>();
			this.z_p1 = new List<System.Tuple<int, double>>();
			this.alp_p1 = new List<System.Tuple<int, double>>();
			this.bet_p1 = new List<System.Tuple<int, double>>();
			this.gam_p1 = new List<System.Tuple<int, double>>();
			this.qr_p1 = new List<System.Tuple<int, double>>();

			this.a_p2 = new List<System.Tuple<int, int, int, double>>();
			this.qy_p2 = new List<System.Tuple<int, int, int, double>>();
			this.qs_p2 = new List<System.Tuple<int, int, int, double>>();
			this.z_p2 = new List<System.Tuple<int, int, int, double>>();
			this.alp_p2 = new List<System.Tuple<int, int, int, double>>();
			this.bet_p2 = new List<System.Tuple<int, int, int, double>>();
			this.gam_p2 = new List<System.Tuple<int, int, int, double>>();
			this.qr_p2 = new List<System.Tuple<int, int, int, double>>();
		}

		public List<System.Tuple<int, double[]>> area0 { get; set; }

		/// <summary>
		/// 代表面積
		/// </summary>
		public List<System.Tuple<int, double>> a_p1 { get; set; }

		public List<System.Tuple<int, double>> qy_p1 { get; set; }
		public List<System.Tuple<int, double>> qs_p1 { get; set; }
		public List<System.Tuple<int, double>> z_p1 { get; set; }
		public List<System.Tuple<int, double>> alp_p1 { get; set; }
		public List<System.Tuple<int, double>> bet_p1 { get; set; }
		public List<System.Tuple<int, double>> gam_p1 { get; set; }
		public List<System.Tuple<int, double>> qr_p1 { get; set; }

		/// <summary>
		/// 代表面積
		/// </summary>
		public List<System.Tuple<int, int, int, double>> a_p2 { get; set; }

		public List<System.Tuple<int, int, int, double>> qy_p2 { get; set; }
		public List<System.Tuple<int, int, int, double>> qs_p2 { get; set; }
		public List<System.Tuple<int, int, int, double>> z_p2 { get; set; }
		public List<System.Tuple<int, int, int, double>> alp_p2 { get; set; }
		public List<System.Tuple<int, int, int, double>> bet_p2 { get; set; }
		public List<System.Tuple<int, int, int, double>> gam_p2 { get; set; }
		public List<System.Tuple<int, int, int, double>> qr_p2 { get; set; }

		/// <summary> 
		/// 全部クリア
		/// </summary>
		public void AllClear()
		{
			a_p1.Clear();
			qy_p1.Clear();
			qs_p1.Clear();
			z_p1.Clear();
			alp_p1.Clear();
			bet_p1.Clear();
			gam_p1.Clear();
			qr_p1.Clear();

			a_p2.Clear();
			qy_p2.Clear();
			qs_p2.Clear();
			z_p2.Clear();
			alp_p2.Clear();
			bet_p2.Clear();
			gam_p2.Clear();
			qr_p2.Clear();
		}
	}

	/// <summary>
	/// One diagonal element on one story. It is filled either by the parsing constructor or field
	/// by field through the empty constructor.
	/// </summary>
	public class DiagonalWallInfo
	{
		public int    Story  { get; set; }
		public string Direct { get; set; }

		// 要素番号
		public int No { get; set; }

		// 要素名称
		public string Comp { get; set; }

		// 始点位置
		public System.Drawing.PointF PosS { get; set; }

		// 終点位置
		public System.Drawing.PointF PosE { get; set; }

		public int[] PillarNo { get; set; }

		// 剛性
		public string BaseType { get; set; }

		// 割り増し耐力 [kN]

		public double Fw { get; set; } // 正
		public double Fw2 { get; set; } // 負

		// せん断耐力 [kN/m]
		public double Sw { get; set; }
		public double Sw2 { get; set; }

		// 接合部特性 [kN/m]
		public double[] Kj { get; set; }
		public double[] Kj2 { get; set; }

		// 筋交い長さ [m]
		public double[] L { get; set; }

		// 支点間距離 [m]
		public double[] Ls { get; set; }

		// 角度
		public double angle  { get; set; }

		/// <summary>
		/// Expects at least 19 cells in this order: No, name, start X, start Y, end X, end Y, two
		/// pillar numbers, base type, Fw, Sw, Kj pair, L pair, Ls pair, direction, angle. Fw2, Sw2
		/// and Kj2 are not read here, so they stay 0 or null. Any non-numeric cell in a numeric
		/// slot makes Parse throw.
		/// </summary>
		public DiagonalWallInfo(int story_, string[] sp)
		{
			this.Story = story_;
			int i  = 0;
			this.No = int.Parse(sp[i++]);

			// 要素名称
			this.Comp = sp[i++].Trim();

			// 始点位置
			this.PosS = new System.Drawing.PointF(float.Parse(sp[i++]), float.Parse(sp[i++]));

			// 終点位置
			this.PosE = new System.Drawing.PointF(float.Parse(sp[i++]), float.Parse(sp[i++]));

			// Each i++ moves one cell, so both pillar numbers come from two consecutive cells,
			// left to right.
			this.PillarNo = new int[2] { int.Parse(sp[i++]), int.Parse(sp[i++]) };

			// 剛性
			this.BaseType = sp[i++].Trim();

			// 割り増し耐力 [kN]
			this.Fw = double.Parse(sp[i++]);

			// せん断耐力 [kN/m]
			this.Sw = double.Parse(sp[i++]);

			// 接合部特性 [kN/m]
			this.Kj = new double[2] { double.Parse(sp[i++]), double.Parse(sp[i++]) };

			// 筋交い長さ [m]
			this.L = new double[2] { double.Parse(sp[i++]), double.Parse(sp[i++]) };

			// 支点間距離 [m]
			this.Ls = new double[2] { double.Parse(sp[i++]), double.Parse(sp[i++]) };

			// 向き
			this.Direct = sp[i++].Trim();
			// 角度
			this.angle = double.Parse(sp[i]);
		}

		public DiagonalWallInfo()
		{
		}

		/// <summary>
		/// 斜め壁リストの表示文字列：壁, SX, SY, EX, EY[m], 柱1, 柱2, 基礎, Fw, Sw, Kj, 方向, L, Ls（長辺方向の値）
		/// </summary>
		public IList<string> Data()
		{
			// Picks the array slot for the element's main direction: "Y" uses index 1 and anything
			// else, including null, uses index 0. The same k selects Kj, L and Ls, so the three
			// shown values always come from the same direction.
			int k = this.Direct == "Y" ? 1 : 0;
			// Coordinates are divided by 1000 and shown with two decimals, so a start X of 1820
			// appears as "1.82". BaseType must hold an integer string for EmfMake.FoundationName.
			return new List<string>
			{
				$"{this.No}({this.Comp})",
				(this.PosS.X / 1000).ToString("f2"), (this.PosS.Y / 1000).ToString("f2"),
				(this.PosE.X / 1000).ToString("f2"), (this.PosE.Y / 1000).ToString("f2"),
				this.PillarNo[0].ToString(), this.PillarNo[1].ToString(),
				EmfMake.FoundationName(int.Parse(this.BaseType)),
				this.Fw.ToString("f2"), this.Sw.ToString("f2"), this.Kj[k].ToString("f2"),
				this.Direct,
				this.L[k].ToString("f2"), this.Ls[k].ToString("f2")
			};
		}
	}

	public class OpeningInfo_precise
	{
		/// <summary>
		/// Story and direction come from the arguments. Every row in da_ becomes one opening
		/// element and needs at least 12 comma-separated cells.
		/// </summary>
		public OpeningInfo_precise(int story_, string dir_, List<string> da_)
		{
			this.Story = story_;
			this.Direct = dir_;
			this.Info = new List<OpeningElem_Info>();
			da_.ForEach(d =>
			{
				var sp = d.Split(',');

				var elem = new OpeningElem_Info();
				
				elem.No	= int.Parse(sp[0]);
				elem.Name	= sp[1].Trim();
				elem.Sx = double.Parse(sp[2]);
				elem.Sy= double.Parse(sp[3]);
				elem.Ex = double.Parse(sp[4]);
				elem.Ey = double.Parse(sp[5]);
				elem.PillarNo = new int[2] { int.Parse(sp[6]), int.Parse(sp[7]) };
				elem.BaseSpec				= int.Parse(sp[8]);
				elem.Fw = double.Parse(sp[9]);
				elem.Sw= double.Parse(sp[10]);
				// The enable flag is true for any non-empty twelfth cell and is not trimmed first,
				// so a cell holding only a space also counts as enabled.
				elem.IsEnable = sp[11] != "";



				Info.Add(elem);
			});
		}

		public int Story { get; set; }

		public string Direct { get; set; }

		public List<OpeningElem_Info> Info { get; set; }
	}

	/// <summary>
	/// One opening row as parsed by OpeningInfo_precise, with coordinates kept as read and not
	/// scaled.
	/// </summary>
	public class OpeningElem_Info
	{
		public int No { get; set; }

		// 要素名称
		public string Name { get; set; }

		// 始点位置
		public double Sx { get; set; }

		// 始点位置
		public double Sy { get; set; }

		// 終点位置
		public double Ex { get; set; }

		// 終点位置
		public double Ey { get; set; }

		public int[] PillarNo { get; set; }

		public int BaseSpec { get; set; }

		public double Fw { get; set; }

		public double Sw { get; set; }

		/// <summary>
		/// 判定値可否
		/// </summary>
		public bool IsEnable { get; set; }
	}

	/// <summary>
	/// Form state for the detailed-survey comments: a free-text field plus checkbox flags for each
	/// topic. Init sets every text to empty and every flag to false.
	/// </summary>
	public class PrecisionComment
	{
		public string geo_Text;

		public bool cb_pGeo1;
		public bool cb_pGeo2;
		public bool cb_pGeo3;
		public bool cb_pGeo4;
		public bool cb_pGeo5;
		public bool cb_pGeo6;

		public string base_Text;

		public bool cb_pBase11;
		public bool cb_pBase12;
		public bool cb_pBase13;

		public bool cb_pBase21;
		public bool cb_pBase22;
		public bool cb_pBase23;

		public bool cb_pBase31;
		public bool cb_pBase32;
		public bool cb_pBase33;

		public bool cb_pBaseB0;
		public bool cb_pBaseB1;
		public bool cb_pBaseB2;

		public string pHP_Text;

		public bool cb_pHP1;
		public bool cb_pHP2;
		public bool cb_pHP3;
		public bool cb_pHP4;
		public bool cb_pHP5;

		public string pJoint_Text;

		public bool cb_pJoint1;
		public bool cb_pJoint2;
		public bool cb_pJoint3;

		public string pRoof_Text;

		public bool cb_pRoof1;
		public bool cb_pRoof2;
		public bool cb_pRoof3;
		public bool cb_pRoof4;
		public bool cb_pRoof5;
		public bool cb_pRoof6;

		public string pOther_Text;

		/// <summary> 
		/// 初期化する
		/// </summary>
		public void Init()
		{             
			geo_Text = string.Empty;
			this.cb_pGeo1 = false; 
			this.cb_pGeo2 = false; 
			this.cb_pGeo3 = false; 
			this.cb_pGeo4 = false; 
			this.cb_pGeo5 = false; 
			this.cb_pGeo6 = false;
			
			base_Text = string.Empty;
			this.cb_pBase11 = false;
			this.cb_pBase12 = false;
			this.cb_pBase13 = false;

			this.cb_pBase21 = false;
			this.cb_pBase22 = false;
			this.cb_pBase23 = false;

			this.cb_pBase31 = false;
			this.cb_pBase32 = false;
			this.cb_pBase33 = false;

			this.cb_pBaseB0 = false;
			this.cb_pBaseB1 = false;
			this.cb_pBaseB2 = false;

			pHP_Text = string.Empty;
			this.cb_pHP1 = false;
			this.cb_pHP2 = false;
			this.cb_pHP3 = false;
			this.cb_pHP4 = false;
			this.cb_pHP5 = false;

			pJoint_Text = string.Empty;
			this.cb_pJoint1 = false;
			this.cb_pJoint2 = false;
			this.cb_pJoint3 = false;

			pRoof_Text = string.Empty;
			this.cb_pRoof1 = false;
			this.cb_pRoof2 = false;
			this.cb_pRoof3 = false;
			this.cb_pRoof4 = false;
			this.cb_pRoof5 = false;
			this.cb_pRoof6 = false;

			pOther_Text = string.Empty;
		}
	}

	/// <summary>
	/// Per-direction table of int-keyed value arrays plus an average. This class only stores them.
	/// </summary>
	public class StiffnessDistribution
	{
		public bool IsDirectX { get; set; }
		public List<System.Tuple<int, double[]>> data { get; set; }
		public double Average { get; set; }
	}

	public class WallList_Precise
	{             
		/// <summary>
		/// Takes Story and Direct from the first tuple only and ignores them on the rest, so all
		/// tuples are expected to share one story and direction. An empty da_ makes First throw.
		/// Each row's cell list must hold 31 cells in the column order read below.
		/// </summary>
		public WallList_Precise(List<System.Tuple<int, string, List<string>>> da_)
		{
			this.Story = da_.First().Item1;
			this.Direct = da_.First().Item2;
			this.Info = new List<WallList_Info_Precise>();
			foreach (var d in da_.Select(d_ => d_.Item3).ToArray())
			{
				int i = 0;

				var elem = new WallList_Info_Precise();
				elem.No = d[i++].Trim();
				elem.Name = d[i++].Trim();
				elem.Sx = double.Parse(d[i++]);
				elem.Sy = double.Parse(d[i++]);
				elem.Ex = double.Parse(d[i++]);
				elem.Ey = double.Parse(d[i++]);
				elem.PillarNo = new int[2] { int.Parse(d[i++]), int.Parse(d[i++]) };
				elem.OpenNo = d[i++].Trim();
				elem.BaseSpec = int.Parse(d[i++]);
				elem.Fw = double.Parse(d[i++]);
				elem.Sw = double.Parse(d[i++]);
				elem.Kj = new double[2] { double.Parse(d[i++]), double.Parse(d[i++]) };
				elem.dKw = double.Parse(d[i++]);
				elem.Ko = double.Parse(d[i++]);

				// The four modified-value cells use TryParse, so a blank or non-numeric cell
				// becomes 0 instead of throwing. f1 and f2 are reused safely because TryParse
				// overwrites them with 0 when it fails.
				double f1 = 0.0, f2 = 0.0;
				double.TryParse(    d[i++], out f1);
				double.TryParse(d[i++], out f2);
				elem.Modify_Fw = new double[] { f1, f2 };
				double.TryParse(    d[i++], out f1);
				double.TryParse(d[i++], out f2);
				elem.Modify_Sw = new double[] { f1, f2 };

				elem.Lx = double.Parse(d[i++]);
				elem.Ly = double.Parse(d[i++]);
				elem.Lsx = double.Parse(d[i++]);
				elem.Lsy = double.Parse(d[i++]);

				// 主方向
				elem.MainDirection = d[i++].Trim();

				// 角度
				elem.Angle = double.Parse(d[i++]);

				// 開口有無判定可否
				elem.IsEnableOpen = d[i++].Trim() == "1";

				// 付加特性
				elem.Fw2	= double.Parse(d[i++]);
				elem.Sw2	= double.Parse(d[i++]);
				elem.Kj2 = new double[2] { double.Parse(d[i++]), double.Parse(d[i++]) };

				this.Info.Add(elem);
			}

		}
		/// <summary>
		/// These three properties are get-only and set only in the constructor. Info can still be
		/// changed through its list methods.
		/// </summary>
		public int Story { get; }
		public string Direct { get; }
		public List<WallList_Info_Precise> Info { get; }
	}

	/// <summary>
	/// One row of the detailed wall list. Kj and Kj2 are two-element arrays here, unlike the single
	/// values in Wall_Info_Precise.
	/// </summary>
	public class WallList_Info_Precise
	{
		public double Sx { get; set; }
		public double Sy { get; set; }
		public double Ex { get; set; }
		public double Ey { get; set; }
		public string No { get; set; }
		public string Name { get; set; }

		public int BaseSpec { get; set; }

		// 鉄骨柱
		public int[] PillarNo { get; set; }

		// 開口番号
		public string OpenNo { get; set; }

		// 耐力 [kN]
		public double Fw { get; set; } // 正
		public double Fw2 { get; set; } // 負

		// 壁基準耐力 [kN]
		public double Sw { get; set; }
		public double Sw2 { get; set; }

		// 接合部特性 [kN/m]
		public double[] Kj { get; set; }
		public double[] Kj2 { get; set; }

		// 落差長さ [m]
		public double dKw { get; set; }

		// 側柱の出寸法 [m]
		public double Ko { get; set; }

		/// <summary>
		/// せん断耐力 [kN]：荷重増分法,荷重増分法2
		/// </summary>
		public double[] Modify_Fw { get; set; }

		/// <summary>
		/// 壁基準耐力 [kN/m] : 荷重増分法,荷重増分法2
		/// </summary>
		public double[] Modify_Sw { get; set; }

		// 実寸法
		public double Lx { get; set; }
		public double Ly { get; set; }

		// 設計用地震力検討用
		public double Lsx { get; set; }
		public double Lsy { get; set; }

		/// <summary>
		/// 角度
		/// </summary>
		public double Angle { get; set; }

		/// <summary>
		/// 主方向
		/// </summary>
		public string MainDirection { get; set; }

		/// <summary>
		/// 開口有無判定可否
		/// </summary>
		public bool IsEnableOpen { get; set; }

	}

	public class WallStrength_precise
	{
		/// <summary>
		/// Walks the rows in order. A row whose first cell contains "合計" supplies the story total
		/// from its last cell. A row with exactly one cell is skipped. Every other row must hold 22
		/// cells and becomes one Wall_Info_Precise.
		/// </summary>
		public WallStrength_precise(List<System.Tuple<int, string, List<string>>> da_)
		{
			double sig_Qw = 0.0;

			this.Story = da_.First().Item1;
			this.Direct = da_.First().Item2;
			this.Info = new List<Wall_Info_Precise>();

			double bufQw = 0.0;
			// 配列部分
			foreach (var d in da_.Select(d_ => d_.Item3).ToArray())
			{
				// 小計部分
				if (d[0].Contains("合計"))
				{
					// この階の合計はいくらになったか  
					double.TryParse(d.Last(), out sig_Qw);
					bufQw = sig_Qw;
					this.Sig_Qw = bufQw;
					continue;
				}

				// 通常部分
				bufQw = sig_Qw;
				#region if
				if (d.Count() != 1)
				{
					var elem = new Wall_Info_Precise();

					int i = 0;
					elem.Pos		= double.Parse(d[i++]);
					elem.No		= d[i++].Trim();
					elem.Name		= d[i++].Trim();
					elem.PillarNo = new int[2] { int.Parse(d[i++]), int.Parse(d[i++]) };
					elem.BaseSpec	= int.Parse(d[i++]);
					elem.Fw		= double.Parse(d[i++]);
					elem.Sw		= double.Parse(d[i++]);
					elem.Kj		= double.Parse(d[i++]);
					elem.dKw		= double.Parse(d[i++]);
					elem.Ko		= double.Parse(d[i++]);
					elem.L		= double.Parse(d[i++]);
					elem.sw_		= double.Parse(d[i++]);
					elem.Qw		= double.Parse(d[i++]);
					// Both flags are substring tests: any cell containing "補強" marks the wall as
					// reinforced, and any cell containing "反転" marks it as reversed.
					elem.IsReinforce = d[i++].Contains("補強");
					elem.IsReverse	= d[i++].Contains("反転");
					elem.OpenType = d[i++].Trim();
					// The word "接合部" is removed from the two joint cells, leaving only the rest of
					// their text.
					elem.JointSpec = new string[]{
						d[i++].Replace("接合部", ""),
						d[i++].Replace("接合部", "")
					};
					elem.Fw2 = double.Parse(d[i++]);
					elem.Sw2 = double.Parse(d[i++]);
					elem.Kj2 = double.Parse(d[i++]);

					this.Info.Add(elem);
				}
				#endregion

			}



		}


		public int Story { get; }
		public string Direct { get; }

		public List<Wall_Info_Precise> Info { get; }

		/// <summary>
		/// Story total read from the "合計" row. It is not summed from the Qw values in Info.
		/// </summary>
		public double Sig_Qw { get; }
	}

	/// <summary>
	/// One parsed wall-strength row. Kj and Kj2 are single values here, and Qw is taken directly
	/// from its cell.
	/// </summary>
	public class Wall_Info_Precise
	{
		public double Pos { get; set; }
		public string No { get; set; }
		public string Name { get; set; }
		public int BaseSpec { get; set; }

		// 鉄骨柱
		public int[] PillarNo { get; set; }


		// 耐力 [kN]
		public double Fw { get; set; }
		public double Sw { get; set; }
		public double Kj { get; set; }
		public double Fw2 { get; set; }
		public double Sw2 { get; set; }
		public double Kj2 { get; set; }
		public double dKw { get; set; }
		public double Ko { get; set; }

		public double L { get; set; }
		public double sw_ { get; set; }

		// 壁のQw
		public double Qw { get; set; }

		// 補強の有無
		public bool IsReinforce { get; set; }

		// 反転の有無
		public bool IsReverse { get; set; }

		// 告示
		public string OpenType { get; set; }

		// 側列の仕様
		public string[] JointSpec { get; set; }
	}

}
