/*
 * Keeps a static, shared registry of brace joint types seeded with eight entries, whose entry 0,
 * "不明", is the fallback, and builds instances by copying one entry's sign, name, 1460 name,
 * strength and multiplier. Instances come from an index, a name or another instance; an unknown
 * name or too large an index falls back to entry 0. Entries can be added or removed at run time,
 * which shifts the indices that later lookups and Number see.
 */
using System.Collections.Generic;


namespace RaltaTra.pre.LorbeVex.Data {

    public class BraceJoint {

        /// <summary>
        /// Public and mutable; the index and name constructors, Number and Reset all read it, so
        /// any edit affects every later lookup.
        /// </summary>
        public static List<BraceJoint> _preDefinedList;

        private string _sign;
        private string _name;
        private string _name1460;
        private double _mag;
        private double _strength;

        /// <summary>
        /// The first three entries have zero strength and multiplier; the other five carry equal
        /// strength and multiplier values.
        /// </summary>
        static BraceJoint() {
            _preDefinedList = new List<BraceJoint>();
            _preDefinedList.Add(new BraceJoint("-", "不明", "-", 0.0, 0.0));
            _preDefinedList.Add(new BraceJoint("-", "なし", "-", 0.0, 0.0));
            _preDefinedList.Add(new BraceJoint("-", "釘打ち（2 - N75程度）以下", "-", 0.0, 0.0));
            _preDefinedList.Add(new BraceJoint("イ", "貫通ナット締め又は8 - CN90", "イ", 1.0, 1.0));
            _preDefinedList.Add(new BraceJoint("ロ", "びんた伸ばし、5 - N65同等", "ロ", 1.0, 1.0));
            _preDefinedList.Add(new BraceJoint("ハ", "BP同等品", "ハ", 1.5, 1.5));
            _preDefinedList.Add(new BraceJoint("ニ", "BP2同等品", "ニ", 2.0, 2.0));
            _preDefinedList.Add(new BraceJoint("ホ", "ボルトM12", "ホ", 3.0, 3.0));
        }

        public static void RemoveJointSpec(BraceJoint spec) {
            // Removes by reference, since Equals is not overridden here; a separate instance with
            // the same values stays in the list.
            _preDefinedList.Remove(spec);
        }

        public static void AddJointSpec(BraceJoint spec) {
            _preDefinedList.Add(spec);
        }

        /// <summary>
        /// Order matters: s is stored as strength and m as the multiplier returned by N.
        /// </summary>
        public BraceJoint(string si, string n, string n1460, double s, double m) {
            _sign = si;
            _name = n;
            _name1460 = n1460;
            _strength = s;
            _mag = m;
        }

        public BraceJoint(int n) {
            // Only an index at or past the end falls back to entry 0; a negative index reaches the
            // list indexer, which throws ArgumentOutOfRangeException.
            if(n >= _preDefinedList.Count) {
                n = 0;
            }

            var bj = _preDefinedList[n];
            _sign = bj.Sign;
            _name = bj.Name;
            _name1460 = bj.Name1460;
            _strength = bj.Strength;
            _mag = bj.N;
        } // BraceJoint

        public BraceJoint(string n) {
            bool flag = false;
            BraceJoint bj;
            // The first entry with an exactly equal name wins, so duplicate names resolve to the
            // earliest; no match copies entry 0.
            for(int i = 0; i < _preDefinedList.Count; i++) {
                bj = _preDefinedList[i];
                if(n == bj.Name) {
                    _sign = bj.Sign;
                    _name = bj.Name;
                    _name1460 = bj.Name1460;
                    _strength = bj.Strength;
                    _mag = bj.N;
                    flag = true;
                    break;
                }
            }

            if(flag == false) {
                bj = _preDefinedList[0];
                _sign = bj.Sign;
                _name = bj.Name;
                _name1460 = bj.Name1460;
                _strength = bj.Strength;
                _mag = bj.N;
            }

        } // BraceJoint

        public BraceJoint(BraceJoint spec) {
            _sign = spec.Sign;
            _name = spec.Name;
            _name1460 = spec.Name1460;
            _strength = spec.Strength;
            _mag = spec.N;
        } // BraceJoint

        public string Sign {
            get {
                return _sign;
            }

            set {
                _sign = value;
            }
        } // Sign

        public double N {
            get {
                return _mag;
            }

            set {
                _mag = value;


            }
        } // N

        public string Name {
            get {
                return _name;
            }

            set {
                _name = value;
            }
        } // Name

        public string Name1460 {
            get {
                return _name1460;
            }

            set {
                _name1460 = value;
            }
        } // Name1460

        public double Strength {
            get {
                return _strength;
            }

            set {
                _strength = value;
            }
        } // Strength

        public static int ListNumber {
            get {
                return _preDefinedList.Count;
            }
        }

        public string SpecName() {
            return _name;
        } // SpecName

        public static string SpecName(int index) {
            // No range check; the index goes straight to the list.
            return _preDefinedList[index].SpecName();
        } // SpecName

        public static void RemoveSpec(string specName) {
            // Removes only the first entry with that name and stops; nothing changes when no name
            // matches.
            for(int i = 0; i < _preDefinedList.Count; i++) {
                BraceJoint bj = _preDefinedList[i];
                if(specName == bj.Name) {
                    _preDefinedList.Remove(bj);
                    return;
                }
            } //for
        } // RemoveSpec

        public int Number {
            get {
                // Linear search by name; when the name is no longer listed, the getter itself
                // overwrites all five fields with entry 0 and returns 0, so reading Number can
                // change this instance.
                int hit = -1;
                bool flag = false;
                for(int i = 0; i < _preDefinedList.Count; i++) {
                    BraceJoint bj = _preDefinedList[i];
                    if(_name == bj.Name) {
                        hit = i;
                        flag = true;
                        break;
                    }
                } //for
                if(flag == false) {
                    BraceJoint bj = _preDefinedList[0];
                    _sign = bj.Sign;
                    _name = bj.Name;
                    _name1460 = bj.Name1460;
                    _mag = bj.N;
                    _strength = bj.Strength;
                    hit = 0;
                }
                return hit;
            }
        } // Number

        public void Reset() {
            // Reloads every field from the registry entry with this name, discarding local edits
            // to sign, strength, multiplier and 1460 name; an unlisted name resets to entry 0
            // through Number.
            BraceJoint bj = _preDefinedList[Number];
            _sign = bj.Sign;
            _name = bj.Name;
            _name1460 = bj.Name1460;
            _mag = bj.N;
            _strength = bj.Strength;
        } // Reset

        public bool Match(BraceJoint bj) {
            bool match = true;
            // All five fields must be equal; strings compare by value and the two doubles by exact
            // equality.
            if(_sign != bj.Sign) {
                match = false;
            } else if(_name != bj.Name) {
                match = false;
            } else if(_name1460 != bj.Name1460) {
                match = false;
            } else if(_mag != bj.N) {
                match = false;
            } else if(_strength != bj.Strength) {
                match = false;
            }
            return match;
        }

    }// class BraceJoint
} // namespace
