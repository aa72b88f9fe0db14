/*
 * Defines the wall record fields shared by the brace and panel kinds, and how each record turns
 * into named child elements and back. Save writes the fields through ObjectSerializer. Load reads
 * them back through ObjectDeserializer and falls back to per-field defaults when an element is
 * missing. Parallel overloads do the same against an XElement. Two static comparisons order
 * records by WallListNo group, then by No.
 */
using System;

using RaltaTra.pre.WallCharaTable.IO;
using System.Xml.Linq;

namespace RaltaTra.pre.WallCharaTable.Data
{
    public abstract class DocumentData
    {

        /// <summary>
        /// Label for the record kind; each concrete subclass returns its own fixed text.
        /// </summary>
        public abstract string TypeText { get; }

        //プロパティ
        public int No { get; set; }
        public string Name { get; set; }
        public string Info { get; set; }
        public double WallStrengthRatio{ get; set; }
        public double WallRatio { get; set; }
        public string WallListNo { get; set; }
        public double Ks { get; set; }
        public ZaltarexWallType EbisuwallType { get; set; }
        public string Hysteresis { get; set; }
        public int UseType { get; set; }
        public int EffectiveState { get; set; }
        public int SoilWallType { get; set; }
        public int UnitPrice { get; set; }

        public DocumentData()
        {
        }

        /// <summary>
        /// データが削除可能かを決めれるようにする やらないと思うけど
        /// </summary>
        /// <param name="reason">削除できない理由</param>
        /// <returns>削除できるならtrueを、できないならfalseを返す</returns>
        public virtual bool IsRemovable(out string reason)
        {
            reason = string.Empty;
            return true;
        }

        

        /// <summary>
        /// Each field becomes a child element whose tag is the property name and whose text is its
        /// ToString value. Because of that, a null Name, Info or WallListNo throws here.
        /// </summary>
        public virtual void Save(ObjectSerializer ser)
        { 
            ser.Write("No", No);
            ser.Write("Name", Name);
            ser.Write("Info", Info);
            ser.Write("WallStrengthRatio", WallStrengthRatio);
            ser.Write("WallRatio", WallRatio);
            ser.Write("WallListNo", WallListNo);
            ser.Write("Ks", Ks);
            ser.Write("EbisuwallType", EbisuwallType);
            ser.Write("UseType", UseType);
            ser.Write("EffectiveState", EffectiveState);
            ser.Write("SoilWallType", SoilWallType);
            ser.Write("UnitPrice", UnitPrice);
        }

        public virtual void Save(XElement xel, ObjectSerializer ser)
        {
            ser.Write(xel, "No", No);
            ser.Write(xel, "Name", Name);
            ser.Write(xel, "Info", Info);
            ser.Write(xel, "WallStrengthRatio", WallStrengthRatio);
            ser.Write(xel, "WallRatio", WallRatio);
            ser.Write(xel, "WallListNo", WallListNo);
            ser.Write(xel, "Ks", Ks);
            ser.Write(xel, "EbisuwallType", EbisuwallType);
            ser.Write(xel, "UseType", UseType);
            ser.Write(xel, "EffectiveState", EffectiveState);
            ser.Write(xel, "SoilWallType", SoilWallType);
            ser.Write(xel, "UnitPrice", UnitPrice);
        }

        public virtual void Load(ObjectDeserializer ser)
        {
            // No and EbisuwallType have no explicit default, so a missing element gives 0 and
            // Panel. UseType and EffectiveState default to 1, the other numbers to 0, and the
            // strings to empty.
            No = ser.Read<int>("No");
            Name = ser.Read<string>("Name",string.Empty);
            Info = ser.Read<string>("Info", string.Empty);
            WallStrengthRatio = ser.Read<double>("WallStrengthRatio", 0);
            WallRatio = ser.Read<double>("WallRatio", 0);
            WallListNo = ser.Read<string>("WallListNo", string.Empty);
            Ks = ser.Read<double>("Ks", 0);
            EbisuwallType = ser.Read<ZaltarexWallType>("EbisuwallType");
            UseType = ser.Read<int>("UseType",1);
            EffectiveState = ser.Read<int>("EffectiveState", 1);
            SoilWallType = ser.Read<int>("SoilWallType", 0);
            UnitPrice = ser.Read<int>("UnitPrice", 0);
        }

        public virtual void Load(XElement xel, ObjectDeserializer ser)
        {
            No = ser.Read<int>(xel, "No");
            Name = ser.Read<string>(xel,"Name", string.Empty);
            Info = ser.Read<string>(xel, "Info", string.Empty);
            WallStrengthRatio = ser.Read<double>(xel, "WallStrengthRatio", 0);
            WallRatio = ser.Read<double>(xel, "WallRatio", 0);
            WallListNo = ser.Read<string>(xel, "WallListNo", string.Empty);
            Ks = ser.Read<double>(xel, "Ks", 0);
            EbisuwallType = ser.Read<ZaltarexWallType>(xel, "EbisuwallType");
            UseType = ser.Read<int>(xel, "UseType", 1);
            EffectiveState = ser.Read<int>(xel, "EffectiveState", 1);
            SoilWallType = ser.Read<int>(xel, "SoilWallType", 0);
            UnitPrice = ser.Read<int>(xel, "UnitPrice", 0);
        }

        public string DisplayName
        {
            get
            {
                // For example, Info "A" with WallStrengthRatio 2.5 shows as "A [2.50]"; the ratio
                // always prints with two decimals.
                return  Info+" [" +WallStrengthRatio.ToString("0.00")+"]";
            }
        }

        public static int Compare(DocumentData x, DocumentData y)
        {
            string[] ebisuwallListNo = new string[]
            {
                "減災協","建防協",""
            };

            // 引数のデータのWallListNoが何番目かを取得
            int ax = Array.IndexOf(ebisuwallListNo, x.WallListNo);
            // A WallListNo outside the table gives -1, so it sorts before the first listed group.
            int bx = Array.IndexOf(ebisuwallListNo, y.WallListNo);

            // Records in the same group, including two unlisted ones, fall back to No. For
            // example, both in the first group with No 3 and 5 give -2, so No 3 comes first.
            if (ax == bx)
            {
                ax = x.No;
                bx = y.No;
            }

            return ax - bx;
        }
        public static int Compare2(DocumentData x, DocumentData y)
        {
            string[] ebisuwallListNo = new string[]
            {
                "建防協","減災協",""
            };

            // 引数のデータのWallListNoが何番目かを取得
            int ax = Array.IndexOf(ebisuwallListNo, x.WallListNo);
            // Same rule as Compare, but with the first two groups swapped, so the other listed
            // group leads.
            int bx = Array.IndexOf(ebisuwallListNo, y.WallListNo);

            if (ax == bx)
            {
                ax = x.No;
                bx = y.No;
            }

            return ax - bx;
        }
    }

    public enum ZaltarexWallType
    {
        /// <summary>
        /// Brace is 1, and KScreen and AszCaffis are aliases with that same value, so reading any
        /// of the three names yields the same member.
        /// </summary>
        Panel,
        Brace,
        // 003 で筋交いを表す名前
        KScreen = Brace,
        AszCaffis = Brace
    }
}
