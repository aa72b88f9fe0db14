/*
 * Extends the wall brace record with a display colour, a sign and a system flag, and adds
 * span-dependent strength and rigidity lookups for four named offset variants. A spec counts as
 * one of those variants only when its Name exactly matches an entry in _AiwanNames. For such a
 * spec, AiwanStrength and AiwanRigidity map a span to a column of the shared static tables and
 * pick the row by variant. Other specs fall back to WallStrengthRatio or Ks. Save and Load extend
 * the base serialization with two extra keys, and Match compares specs field by field.
 */
using System;
using System.Drawing;
using System.Xml.Linq;

using RaltaTra.pre.WallCharaTable.Data;
using RaltaTra.pre.WallCharaTable.IO;

namespace RaltaTra.pre.LorbeVex.Data
{
	public class BraceSpec : RaltaTra.pre.WallCharaTable.Data.Brace
	{
		/// <summary>
		/// Rows 0 to 3 of the strength and rigidity tables follow the first four values; NotAiwan
		/// has no row and sends both lookups to their default branch.
		/// </summary>
		public enum AiwanTypes
		{
			OffsetSmall = 0,
			OffsetModerate = 1,
			OffsetLarge = 2,
			OffsetHuge = 3,
			NotAiwan = 4,
		}

		public BraceSpec()
		{
		}

		/// <summary>
		/// Copies the base record's fields from another document entry; Sign stays null and
		/// ColorARGB stays 0, which Color turns into fully transparent black, so callers set them
		/// afterwards.
		/// </summary>
		public BraceSpec(RaltaTra.pre.WallCharaTable.Data.DocumentData org)
		{
			this.Hysteresis = org.Hysteresis;
			this.Info = org.Info;
			this.Ks = org.Ks;
			this.Name = org.Name;
			this.No = org.No;
			this.EbisuwallType = org.EbisuwallType;
			this.WallListNo = org.WallListNo;
			this.WallRatio = org.WallRatio;
			this.WallStrengthRatio = org.WallStrengthRatio;
			this.UseType = org.UseType;
			this.EffectiveState = org.EffectiveState;
			this.SoilWallType = org.SoilWallType;
			this.UnitPrice = org.UnitPrice;
		}

		/// <summary>
		/// Copies the same fields plus Sign and ColorARGB; IsSystemSpec and InValid are not copied
		/// and start false.
		/// </summary>
		public BraceSpec(BraceSpec org)
		{
			this.Hysteresis = org.Hysteresis;
			this.Info = org.Info;
			this.Ks = org.Ks;
			this.Name = org.Name;
			this.No = org.No;
			this.EbisuwallType = org.EbisuwallType;
			this.WallListNo = org.WallListNo;
			this.WallRatio = org.WallRatio;
			this.WallStrengthRatio = org.WallStrengthRatio;
			this.UseType = org.UseType;
			this.EffectiveState = org.EffectiveState;
			this.SoilWallType = org.SoilWallType;
			this.UnitPrice = org.UnitPrice;
			this.Sign = org.Sign;
			this.ColorARGB = org.ColorARGB;
		}

		/// <summary>
		/// Builds a spec from explicit values: rigidity goes to Ks, strength to WallStrengthRatio
		/// and ratio to WallRatio, WallListNo is emptied and EbisuwallType is fixed to AszCaffis,
		/// while Hysteresis and SoilWallType keep their defaults.
		/// </summary>
		public BraceSpec(string name, string info, int number, string sign, Color c, double strength, double rigidity, double ratio, int use, int effectiveState, int unitPrice)
		{
			this.Name = name;
			this.Info = info;
			this.No = number;
			this.WallListNo = "";
			this.Sign = sign;
			this.Color = c;
			this.WallStrengthRatio = strength;
			this.WallRatio = ratio;
			this.Ks = rigidity;
			this.UseType = use;
			this.EffectiveState = effectiveState;
			this.EbisuwallType = ZaltarexWallType.AszCaffis;
			this.UnitPrice = unitPrice;
		}

		/// <summary>
		/// Stored as the packed ARGB integer in ColorARGB so that Save and Load can write and read
		/// it as a plain number.
		/// </summary>
		public Color Color
		{
			get
			{
				return Color.FromArgb(this.ColorARGB);
			}
			set
			{
				this.ColorARGB = value.ToArgb();
			}
		}

		public int ColorARGB { get; set; }

		public string Sign { get; set; }

		public bool IsSystemSpec { get; set; }

		public double Strength
		{
			get { return this.WallStrengthRatio; }
		}

		/// <summary>
		/// Shared lookup tables: _AiwanSpans holds 18 ascending span limits, and each row of
		/// _AiwanStrength and _AiwanRigidity must hold one value per limit so that the column found
		/// for a span is valid in every row.
		/// </summary>
		private static double[][] _AiwanStrength;
		private static double[][] _AiwanRigidity;
		private static string[] _AiwanNames;
		private static double[] _AiwanSpans;
		static BraceSpec()
		{
			// アイワンの名前
			_AiwanNames = new string[] { "W-013.4_Offset_small", "W-013.4_Offset_moderate", "W-013.4_Offset_large", "W-013.4_Offset_huge" };

			// アイワンの支内寸（各支内寸の上限値を設定する。支内2段目だけは2100なので注意）
			_AiwanSpans = new double[]{
				800.00, 910.00, 1000.00, 1100.00, 1200.00, 1300.00, 1400.00, 1500.00, 1600.00,
				1700.00, 1800.00, 2100.00, 2200.00, 2300.00, 2400.00, 2500.00, 2600.00, 2730.00};

			// アイワンの条件
			_AiwanStrength = new Double[4][];
			_AiwanStrength[0] = new double[] {
				2.30, 2.30, 2.50, 2.70, 2.80, 3.00, 3.20, 3.30, 3.40,
				3.60, 3.80, 4.10, 4.00, 3.90, 3.80, 3.70, 3.60, 3.50
			};
			_AiwanStrength[1] = new double[] {
				 2.185,  2.185,  2.375,  2.565,  2.660,  2.850,  3.040,  3.135,  3.230,
				 3.420,  3.610,  3.895,  3.800,  3.705,  3.610,  3.515,  3.420,  3.325
			};
			// The large and huge rows start with two zeros, so a span up to 910 yields 0.0 for
			// those variants.
			_AiwanStrength[2] = new double[] {
				0.00, 0.00, 2.30, 2.30, 2.30, 2.30, 2.40, 2.40, 2.50,
				2.50, 2.60, 2.70, 2.70, 2.70, 2.70, 2.70, 2.70, 2.70
			};
			_AiwanStrength[3] = new double[] {
				0.000,  0.000,  2.185,  2.185,  2.185,  2.185,  2.280,  2.280,  2.375,
				2.375,  2.470,  2.565,  2.565,  2.565,  2.565,  2.565,  2.565,  2.565
			};

			// アイワンの剛性
			_AiwanRigidity = new Double[4][];
			_AiwanRigidity[0] = new double[] {
				150, 170, 190, 210, 230, 250, 270, 290, 310,
				330, 350, 350, 350, 340, 330, 320, 310, 300
			};
			_AiwanRigidity[1] = new double[] {
				135, 153, 171, 189, 207, 225, 243, 261, 279,
				297, 315, 315, 315, 306, 297, 288, 279, 270
			};
			_AiwanRigidity[2] = new double[] {
				0, 0, 150, 150, 150, 160, 160, 160, 170,
				170, 170, 180, 180, 180, 180, 180, 180, 180
			};
			_AiwanRigidity[3] = new double[] {
				0, 0, 135, 135, 135, 144, 144, 144, 153,
				153, 153, 162, 162, 162, 162, 162, 162, 162
			};
		}

		/// <summary>
		/// 支内寸からここを参照するようにしないと、アイワンのストローク変化による変化を無視し続けることになる。
		/// </summary>
		/// <param name="span">支内寸</param>
		/// <returns></returns>
		public double AiwanStrength(double span)
		{
			// Spans below 700 or above 2730 return 0.0 before the variant is checked, so a spec
			// that is not an offset variant also gets 0.0 there rather than its Strength. Spans
			// from 700 to 800 fall in column 0.
			int i = 0;

			if (span < 700) return 0.0;
			if (2730 < span) return 0.0;

			// 制限を検索する
			for (i = 0; i < _AiwanSpans.Length; i++)
			{
				// Picks the first column whose upper limit the span does not exceed. A span of
				// 850 picks column 1 (limit 910), which gives 2.30 for OffsetSmall. A span of
				// exactly 800 picks column 0.
				if (span <= _AiwanSpans[i]) break;
			}
			// At 2730 the loop stops on the last column. This pins the index there as well.
			if (span == 2730)
			{
				i = _AiwanSpans.Length - 1;
			}

			// 型に応じて
			switch (this.AiwanType)
			{
			case AiwanTypes.OffsetSmall:
				// For OffsetSmall a span of 2000 lands in column 11 (limit 2100) and gives 4.10,
				// while 2200 lands in column 12 and gives 4.00.
				return _AiwanStrength[0][i];
			case AiwanTypes.OffsetModerate:
				return _AiwanStrength[1][i];
			case AiwanTypes.OffsetLarge:
				return _AiwanStrength[2][i];
			case AiwanTypes.OffsetHuge:
				return _AiwanStrength[3][i];
			default:
				// A non-variant spec returns its own WallStrengthRatio for any span from 700 to
				// 2730.
				return this.Strength;
			}
		}

		/// <summary>
		/// 支内寸からここを参照するようにしないと、アイワンのストローク変化による変化を無視し続けることになる。
		/// </summary>
		/// <param name="span">支内寸</param>
		/// <returns></returns>
		public double AiwanRigidity(double span)
		{
			// Uses the same span-to-column search and range limits as AiwanStrength but reads the
			// rigidity rows, so spans outside 700 to 2730 give 0.0 for every spec.
			int i = 0;

			if (span < 700) return 0.0;
			if (2730 < span) return 0.0;

			// 制限を検索する
			for (i = 0; i < _AiwanSpans.Length; i++)
			{
				// Example: a span of 1250 stops at column 5 (limit 1300), giving 250 for
				// OffsetSmall and 160 for OffsetLarge.
				if (span <= _AiwanSpans[i]) break;
			}
			if (span == 2730)
			{
				i = _AiwanSpans.Length - 1;
			}

			// 型に応じて
			switch (this.AiwanType)
			{
			case AiwanTypes.OffsetSmall:
				return _AiwanRigidity[0][i];
			case AiwanTypes.OffsetModerate:
				return _AiwanRigidity[1][i];
			case AiwanTypes.OffsetLarge:
				return _AiwanRigidity[2][i];
			case AiwanTypes.OffsetHuge:
				return _AiwanRigidity[3][i];
			default:
				return this.Rigidity;
			}
		}

		public double Rigidity
		{
			get { return this.Ks; }
		}

		public bool InValid { get; set; }

		/// <summary>
		/// Compares every field the copy constructors carry, plus Sign, and stops at the first
		/// difference. ColorARGB, IsSystemSpec and InValid take no part, and doubles are compared
		/// exactly.
		/// </summary>
		public bool Match(BraceSpec another)
		{
			bool rc = true;
			
			if(this.Hysteresis != another.Hysteresis) return false;
			if(this.Info != another.Info) return false;
			if(this.Ks != another.Ks) return false;
			if(this.Name != another.Name) return false;
			if(this.No != another.No) return false;
			if(this.EbisuwallType != another.EbisuwallType) return false;
			if(this.WallListNo != another.WallListNo) return false;
			if(this.WallRatio != another.WallRatio) return false;
			if(this.WallStrengthRatio != another.WallStrengthRatio) return false;
			if(this.UseType != another.UseType) return false;
			if(this.EffectiveState != another.EffectiveState) return false;
			if(this.SoilWallType != another.SoilWallType) return false;
			if(this.UnitPrice != another.UnitPrice) return false;
			if(this.Sign != another.Sign) return false;

			return rc;
		}

		/// <summary>
		/// Writes the base fields first, then the two extra keys, using the same key names that
		/// Load reads.
		/// </summary>
		public override void Save(ObjectSerializer ser)
		{
			base.Save(ser);

			ser.Write("ColorARGB", this.ColorARGB);
			ser.Write("Sign", this.Sign);
		}

		public override void Load(ObjectDeserializer ser)
		{
			base.Load(ser);

			this.ColorARGB = ser.Read("ColorARGB", 0);
			this.Sign = ser.Read("Sign", string.Empty);
		}

		/// <summary>
		/// Marks a user spec by prefixing its Sign with U, and leaves a sign that already starts
		/// with U alone, so repeated calls add the prefix once: K2 becomes UK2, and UK2 stays UK2.
		/// System specs are left unchanged.
		/// </summary>
		public void RestoreSign()
		{
			if (this.IsSystemSpec == false && this.Sign.Substring(0, 1) != "U")
			{
				this.Sign = "U" + this.Sign;
			}
		}

		/// <summary>
		/// XML counterpart of Save: the same two keys are written into the given element after the
		/// base fields.
		/// </summary>
		public override void Save(XElement xel, ObjectSerializer ser)
		{
			base.Save(xel, ser);

			ser.Write(xel, "ColorARGB", this.ColorARGB);
			ser.Write(xel, "Sign", this.Sign);
		}

		public override void Load(XElement xel, ObjectDeserializer ser)
		{
			base.Load(xel, ser);

			this.ColorARGB = ser.Read(xel, "ColorARGB", 0);
			this.Sign = ser.Read(xel, "Sign", string.Empty);
		}

		/// <summary>
		/// Only system specs qualify; for them the Info text decides, matching either a leading A
		/// or the four-character prefix shown.
		/// </summary>
		public bool IsTypeA
		{
			get
			{
				if (IsSystemSpec == false) return false;

				if (this.Info.Substring(0, 1) == "A") return true;
				if (this.Info.Substring(0, 4) == "アイワン") return true;
				return false; ;
			}
		}

		public bool IsAiwan
		{
			get
			{
				if (this.AiwanType == AiwanTypes.NotAiwan) return false;
				return true;
			}
		}

		/// <summary>
		/// Exact, case-sensitive match of Name against the four entries of _AiwanNames; any other
		/// name, including a near match, is NotAiwan.
		/// </summary>
		public AiwanTypes AiwanType
		{
			get
			{
				if (this.Name == _AiwanNames[0]) { return AiwanTypes.OffsetSmall; }
				if (this.Name == _AiwanNames[1]) { return AiwanTypes.OffsetModerate; }
				if (this.Name == _AiwanNames[2]) { return AiwanTypes.OffsetLarge; }
				if (this.Name == _AiwanNames[3]) { return AiwanTypes.OffsetHuge; }
				return AiwanTypes.NotAiwan;
			}
		}
	}
}
