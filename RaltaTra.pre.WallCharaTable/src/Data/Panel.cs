/*
 * Defines the panel kind of wall record, which the document sorts after braces. Its fields and XML
 * handling come entirely from the shared base; this type only supplies its own label.
 */
using RaltaTra.pre.WallCharaTable.IO;

namespace RaltaTra.pre.WallCharaTable.Data
{
    public class Panel:DocumentData
    {
        public Panel():base(){ }
        /// <summary>
        /// Copies each argument into the matching base property. The wall kind is passed in rather
        /// than fixed by the class.
        /// </summary>
        public Panel(int _no,string _name, string _info, double _WallStrengthRatio,
                    double _WallRatio, string _WallListNo, double _Ks, ZaltarexWallType _EbisuwallType,
                    int _UseType, int _EffectiveState, int _SoilWallType, int _UnitPrice)
        {
            No = _no;
            Name = _name;
            Info = _info;
            WallStrengthRatio = _WallStrengthRatio;
            WallRatio = _WallRatio;
            WallListNo = _WallListNo;
            Ks = _Ks;
            EbisuwallType = _EbisuwallType;
            UseType = _UseType;
            EffectiveState = _EffectiveState;
            SoilWallType = _SoilWallType;
            UnitPrice = _UnitPrice;
        }
        public override string TypeText { get { return "面材"; } }


        public override void Save(ObjectSerializer ser)
        {
            base.Save(ser);

            
        }

        public override void Load(ObjectDeserializer ser)
        {
            base.Load(ser);

            
        }
    }
}
