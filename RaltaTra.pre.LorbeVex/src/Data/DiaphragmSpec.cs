/*
 * Holds a fixed catalog of diaphragm ratings, each with a sign, a descriptive name and a
 * multiplier. The ratings are split into floor, roof and angle-brace lists and joined into one
 * combined list in that order. Every lookup identifies a spec by name. Number gives a spec's
 * position in the combined list and SubNumber its position inside its own category, while
 * GetFloorSpec, GetRoofSpec and GetAngleBraceSpec turn a category position back into a spec.
 * NullDiaphragm stands for no rating and goes first in each combo box filled here, so a combo
 * index is the category position plus one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RaltaTra.pre.LorbeVex.Data
{
	[Serializable]
	public class DiaphragmSpec
	{
		/// <summary>
		/// Combined list of all 25 entries: floor at 0 to 11, roof at 12 to 15 and angle brace at
		/// 16 to 24. Number returns positions in this list.
		/// </summary>
		private static readonly List<DiaphragmSpec> _specList;
		private static readonly List<DiaphragmSpec> _floorSpecList;
		private static readonly List<DiaphragmSpec> _roofSpecList;
		private static readonly List<DiaphragmSpec> _angleBraceSpecList;

		private string _name;
		private string _sign;
		private Double _mag;

		/// <summary>
		/// Builds every list once before first use. Names must stay unique across all three lists
		/// because every lookup matches on name.
		/// </summary>
		static DiaphragmSpec()
		{
//---床倍率--------------------------------------
			_floorSpecList = new List<DiaphragmSpec>();
			_floorSpecList.Add(new DiaphragmSpec("1", "構造用合板12mm以上又は構造用パネル1・2級以上、根太@340以下落し込み、N50@150以下", 2.00));
			_floorSpecList.Add(new DiaphragmSpec("2", "構造用合板12mm以上又は構造用パネル1・2級以上、根太@340以下半欠き、N50@150以下", 1.60));
			_floorSpecList.Add(new DiaphragmSpec("3", "構造用合板12mm以上又は構造用パネル1・2級以上、根太@340以下転ばし、N50@150以下", 1.00));
			_floorSpecList.Add(new DiaphragmSpec("4", "構造用合板12mm以上又は構造用パネル1・2級以上、根太@500以下落し込み、N50@150以下", 1.40));
			_floorSpecList.Add(new DiaphragmSpec("5", "構造用合板12mm以上又は構造用パネル1・2級以上、根太@500以下半欠き、N50@150以下", 1.12));
			_floorSpecList.Add(new DiaphragmSpec("6", "構造用合板12mm以上又は構造用パネル1・2級以上、根太@500以下転ばし、N50@150以下", 0.70));
			_floorSpecList.Add(new DiaphragmSpec("7", "構造用合板24mm以上、根太なし直張り四周釘打ち、N75@150以下", 3.00));
			_floorSpecList.Add(new DiaphragmSpec("8", "構造用合板24mm以上、根太なし直張り川の字釘打ち、N75@150以下", 1.20));
			_floorSpecList.Add(new DiaphragmSpec("9", "幅180杉板12mm以上、根太@340以下落し込み又は半欠き、N50@150以下", 0.39));
			_floorSpecList.Add(new DiaphragmSpec("10", "幅180杉板12mm以上、根太@340以下転ばし、N50@150以下", 0.30));
			_floorSpecList.Add(new DiaphragmSpec("11", "幅180杉板12mm以上、根太@500以下落し込み又は半欠き、N50@150以下", 0.26));
			_floorSpecList.Add(new DiaphragmSpec("12", "幅180杉板12mm以上、根太@500以下転ばし、N50@150以下", 0.24));
//---屋根倍率------------------------------------
			_roofSpecList = new List<DiaphragmSpec>();
			_roofSpecList.Add(new DiaphragmSpec("13", "5寸勾配以下、構造用合板9mm以上又は構造用パネル1・2・3級、垂木@500以下転ばし、N50@150以下", 0.70));
			_roofSpecList.Add(new DiaphragmSpec("14", "矩勾配以下、構造用合板9mm以上又は構造用パネル1・2・3級、垂木@500以下転ばし、N50@150以下", 0.50));
			_roofSpecList.Add(new DiaphragmSpec("15", "5寸勾配以下、幅180杉板9mm以上、垂木@500以下転ばし、N50@150以下", 0.20));
			_roofSpecList.Add(new DiaphragmSpec("16", "矩勾配以下、幅180杉板9mm以上、垂木@500以下転ばし、N50@150以下", 0.10));
//---火打倍率------------------------------------
			_angleBraceSpecList = new List<DiaphragmSpec>();
			_angleBraceSpecList.Add(new DiaphragmSpec("17", "火打ち、金物HBまたは木製90×90、平均負担面積2.5㎡以下、梁せい240以上", 0.80));
			_angleBraceSpecList.Add(new DiaphragmSpec("18", "火打ち、金物HBまたは木製90×90、平均負担面積2.5㎡以下、梁せい150以上", 0.60));
			_angleBraceSpecList.Add(new DiaphragmSpec("19", "火打ち、金物HBまたは木製90×90、平均負担面積2.5㎡以下、梁せい105以上", 0.50));
			_angleBraceSpecList.Add(new DiaphragmSpec("20", "火打ち、金物HBまたは木製90×90、平均負担面積3.3㎡以下、梁せい240以上", 0.48));
			_angleBraceSpecList.Add(new DiaphragmSpec("21", "火打ち、金物HBまたは木製90×90、平均負担面積3.3㎡以下、梁せい150以上", 0.36));
			_angleBraceSpecList.Add(new DiaphragmSpec("22", "火打ち、金物HBまたは木製90×90、平均負担面積3.3㎡以下、梁せい105以上", 0.30));
			_angleBraceSpecList.Add(new DiaphragmSpec("23", "火打ち、金物HBまたは木製90×90、平均負担面積5.0㎡以下、梁せい240以上", 0.24));
			_angleBraceSpecList.Add(new DiaphragmSpec("24", "火打ち、金物HBまたは木製90×90、平均負担面積5.0㎡以下、梁せい150以上", 0.18));
			_angleBraceSpecList.Add(new DiaphragmSpec("25", "火打ち、金物HBまたは木製90×90、平均負担面積5.0㎡以下、梁せい105以上", 0.15));

			_specList = new List<DiaphragmSpec>();
			_specList.AddRange(_floorSpecList);
			_specList.AddRange(_roofSpecList);
			_specList.AddRange(_angleBraceSpecList);
		}

		/// <summary>
		/// Private, so other code gets specs from the catalog, FindByName or NullDiaphragm rather
		/// than building its own.
		/// </summary>
		private DiaphragmSpec(string sign, string name, double mag)
		{
			_sign = sign;
			_name = name;
			_mag = mag;
		}

		/// <summary>
		/// Returns a new instance on each call, so two results are different objects; the code here
		/// compares it by Name instead.
		/// </summary>
		public static DiaphragmSpec NullDiaphragm
		{
			get { return new DiaphragmSpec("0", "倍率なし", 0.0); }
		}

		public string Sign
		{
			get { return _sign; }
		}

		public string Name
		{
			get { return _name; }
		}

		public double Mag { get { return _mag; } }

		private void copy(DiaphragmSpec spec)
		{
			_sign = spec.Sign;
			_name = spec.Name;
			_mag = spec.Mag;
		}

		/// <summary>
		/// Searches the combined list by name. When no entry matches, this instance overwrites its
		/// own sign, name and multiplier with the first floor entry and reports 0. For example,
		/// NullDiaphragm.Number turns that fresh instance into sign 1 with multiplier 2.00 and
		/// returns 0.
		/// </summary>
		public int Number
		{
			get
			{
				int number = -1;
				bool ok = false;
				for (int i = 0; i < DiaphragmSpec._specList.Count; i++)
				{
					DiaphragmSpec spec = DiaphragmSpec._specList[i];
					if (this._name == spec.Name)
					{
						number = i;
						ok = true;
						break;
					}
				}

				if (ok == false)
				{
					DiaphragmSpec spec = DiaphragmSpec._specList[0];
					copy(spec);
					number = 0;
				}

				return number;
			}
		}

		/// <summary>
		/// Returns -1 for the no-rating entry, the position inside whichever category holds the
		/// name, or -2 if none does. The result does not say which category matched: the roof entry
		/// with sign 14 and the angle-brace entry with sign 18 both give 1.
		/// </summary>
		public int SubNumber
		{
			get
			{
				if (this._name == NullDiaphragm.Name)
				{
					return -1;
				}

				for (int i = 0; i < DiaphragmSpec._floorSpecList.Count; i++)
				{
					if (this._name == DiaphragmSpec._floorSpecList[i].Name)
					{
						return i;
					}
				}

				for (int i = 0; i < DiaphragmSpec._angleBraceSpecList.Count; i++)
				{
					if (this._name == DiaphragmSpec._angleBraceSpecList[i].Name)
					{
						return i;
					}
				}

				for (int i = 0; i < DiaphragmSpec._roofSpecList.Count; i++)
				{
					if (this._name == DiaphragmSpec._roofSpecList[i].Name)
					{
						return i;
					}
				}

				return -2;
			}
		}

		public static DiaphragmSpec GetFloorSpec(int number)
		{
			// -1 maps to a fresh NullDiaphragm and any position past the end maps to null, so
			// GetFloorSpec(spec.SubNumber) gives back an equivalent floor spec. Values below -1
			// reach the list indexer and throw.
			if (number == -1)
				return NullDiaphragm;
			else if (number >= DiaphragmSpec._floorSpecList.Count)
				return null;
			else
				return DiaphragmSpec._floorSpecList[number];
		}

		public static DiaphragmSpec GetRoofSpec(int number)
		{
			// Same rules as GetFloorSpec, applied to the four roof entries.
			if (number == -1)
				return NullDiaphragm;
			else if (number >= DiaphragmSpec._roofSpecList.Count)
				return null;
			else
				return DiaphragmSpec._roofSpecList[number];
		}

		public static DiaphragmSpec GetAngleBraceSpec(int number)
		{ 
			// Same rules as GetFloorSpec, applied to the nine angle-brace entries.
			if (number == -1)
				return NullDiaphragm;
			else if (number >= DiaphragmSpec._angleBraceSpecList.Count)
				return null;
			else
				return DiaphragmSpec._angleBraceSpecList[number];
		}

		private static List<DiaphragmSpec> FloorSpecList { get { return _floorSpecList; } }

		private static List<DiaphragmSpec> RoofSpecList { get { return _roofSpecList; } }

		private static List<DiaphragmSpec> AngleBraceSpecList { get { return _angleBraceSpecList; } }

		/// <summary>
		/// Returns the shared catalog instance for a known name, a fresh NullDiaphragm for the
		/// no-rating name, and null otherwise.
		/// </summary>
		public static DiaphragmSpec FindByName(string name)
		{
			if (name == NullDiaphragm.Name)
				return NullDiaphragm;

			foreach (DiaphragmSpec spec in DiaphragmSpec._specList)
			{
				if (spec.Name == name)
					return spec;
			}

			return null;
		}
		
		/// <summary>
		/// Combo boxes display this text, e.g. [0.70] followed by the name; the decimal separator
		/// follows the current culture.
		/// </summary>
		public override string ToString()
		{
			return "[" + this._mag.ToString("0.00") + "]" + this._name;
		}

		public static void InitializeFloorSpecComboBox(ComboBox comboBox)
		{
			DiaphragmSpec.InitializeSpecComboBox(comboBox, DiaphragmSpec.FloorSpecList);
		}

		public static void InitializeRoofSpecComboBox(ComboBox comboBox)
		{
			DiaphragmSpec.InitializeSpecComboBox(comboBox, DiaphragmSpec.RoofSpecList);
		}

		public static void InitializeBraceSpecComboBox(ComboBox comboBox)
		{
			DiaphragmSpec.InitializeSpecComboBox(comboBox, DiaphragmSpec.AngleBraceSpecList);
		}

		/// <summary>
		/// Clears the box, puts the no-rating entry at index 0 and adds the list after it. The
		/// drop-down is widened to the widest item text plus 70 pixels, but never narrower than the
		/// box itself.
		/// </summary>
		private static void InitializeSpecComboBox(ComboBox comboBox, List<DiaphragmSpec> list)
		{
			comboBox.Items.Clear();

			comboBox.Items.Add(DiaphragmSpec.NullDiaphragm);

			int w = comboBox.Width;
			for (int i = 0; i < list.Count; i++)
			{
				DiaphragmSpec spec = list[i];
				comboBox.Items.Add(spec);
				int t = TextRenderer.MeasureText(spec.ToString(), comboBox.Font).Width + 70;
				if (w < t)
					w = t;
			}

			comboBox.DropDownWidth = w;
		}
	}
}
