using System;
using System.Drawing;
using System.Xml.Linq;

using RaltaTra.pre.WallCharaTable.Data;
using RaltaTra.pre.WallCharaTable.IO;

namespace RaltaTra.pre.LorbeVex.Data
{
	/// <summary>
	/// Board (panel) spec: the base panel plus a display colour and sign, as BraceSpec is for braces.
	/// SoilWallType 1 marks a mud wall, 2 a log wall.
	/// </summary>
	public class BoardSpec : RaltaTra.pre.WallCharaTable.Data.Panel
	{
		public BoardSpec()
		{
		}

		/// <summary>
		/// Builds a spec from base data. Sign and colour stay at their defaults.
		/// </summary>
		public BoardSpec(RaltaTra.pre.WallCharaTable.Data.DocumentData org)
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

		public BoardSpec(BoardSpec org) : this((RaltaTra.pre.WallCharaTable.Data.DocumentData)org)
		{
			this.Sign = org.Sign;
			this.ColorARGB = org.ColorARGB;
		}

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

		public bool InValid { get; set; }

		public double Strength
		{
			get { return this.WallStrengthRatio; }
		}

		public double Rigidity
		{
			get { return this.Ks; }
		}

		/// <summary>
		/// 土塗り壁
		/// </summary>
		public bool IsMudWall
		{
			get { return this.SoilWallType == 1; }
		}

		/// <summary>
		/// ログ壁
		/// </summary>
		public bool IsLogWall
		{
			get { return this.SoilWallType == 2; }
		}

		/// <summary>
		/// Compares the persisted content fields and the sign; colour is not compared.
		/// </summary>
		public bool Match(BoardSpec another)
		{
			if (another == null) return false;
			if (this.Hysteresis != another.Hysteresis) return false;
			if (this.Info != another.Info) return false;
			if (this.Ks != another.Ks) return false;
			if (this.Name != another.Name) return false;
			if (this.No != another.No) return false;
			if (this.EbisuwallType != another.EbisuwallType) return false;
			if (this.WallListNo != another.WallListNo) return false;
			if (this.WallRatio != another.WallRatio) return false;
			if (this.WallStrengthRatio != another.WallStrengthRatio) return false;
			if (this.UseType != another.UseType) return false;
			if (this.EffectiveState != another.EffectiveState) return false;
			if (this.SoilWallType != another.SoilWallType) return false;
			if (this.UnitPrice != another.UnitPrice) return false;
			if (this.Sign != another.Sign) return false;
			return true;
		}

		/// <summary>
		/// Marks user specs with a leading "U" on the sign, once.
		/// </summary>
		public void RestoreSign()
		{
			if (this.IsSystemSpec == false && !this.Sign.StartsWith("U", StringComparison.Ordinal))
			{
				this.Sign = "U" + this.Sign;
			}
		}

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
	}
}
