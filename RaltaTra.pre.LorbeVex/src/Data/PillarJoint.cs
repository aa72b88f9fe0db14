/*
 * Defines a catalog of pillar joint specifications, each with a sign, a name, a Name1460 label, a
 * strength and a value returned by GetN. The static constructor fills a shared list, and all
 * static lookups read that list: lookup by index, by name and by grade. Instances found by name
 * are the catalog entries themselves, so setting their properties changes the catalog. The
 * through-column joint is never in the list and is built fresh on demand. FindByName also turns
 * two "(両端通し)" names into their plain names and shows a dialog about it once per run.
 */
using System.Collections.Generic;
using RaltaTra.pre.LorbeVex.Data;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data
{
    public class PillarJoint
    {
        /// <summary>
        /// Shared catalog read by every static lookup. Its order matters: Number returns a position
        /// in it, and both the unmatched-name fallback and FindByRank fall back to entry 0.
        /// </summary>
        private static List<PillarJoint> _specList;

        private string _sign;
        private string _name;
        private string _name1460;
        private double _mag;
        private double _strength;
        private bool _bothEndsIsThroughColumn;
        /// <summary>
        /// Each entry passes sign, name, Name1460, strength, then mag. For "E" this makes Strength
        /// 3.8 and GetN 0.65. Entries rise in strength, so a first-match scan in FindByRank finds
        /// the weakest joint that qualifies.
        /// </summary>
        static PillarJoint()
        {
            _specList = new List<PillarJoint>();
            _specList.Add(new PillarJoint("A", "短ほぞ差し", "い", 0.0, 0.0));
            _specList.Add(new PillarJoint("C", "かすがい打", "い", 1.1, 0.0));
            _specList.Add(new PillarJoint("E", "長ほぞ差し込み栓打ち", "ろ", 3.8, 0.65));
            _specList.Add(new PillarJoint("F", "Ｌ字型かど金物（CN65×5本打ち）", "ろ", 3.4, 0.65));
            _specList.Add(new PillarJoint("G", "T字型かど金物（CN65×5本打ち）", "は", 5.1, 1.0));
            _specList.Add(new PillarJoint("H", "山型プレート金物（CN90×8本打ち）", "は", 5.9, 1.0));
            _specList.Add(new PillarJoint("I", "羽子板ボルトφ12mm、短冊金物", "に", 7.5, 1.4));
            _specList.Add(new PillarJoint("J", "羽子板ボルトφ12mmに長さ50mm径4.5mmスクリュー釘", "ほ", 8.5, 1.6));
            _specList.Add(new PillarJoint("K", "10kN引き寄せ金物", "へ", 10.0, 1.8));
            _specList.Add(new PillarJoint("L", "15kN引き寄せ金物", "と", 15.0, 2.8));
            _specList.Add(new PillarJoint("M", "20kN引き寄せ金物", "ち", 20.0, 3.7));
            _specList.Add(new PillarJoint("N", "25kN引き寄せ金物", "り", 25.0, 4.7));
            _specList.Add(new PillarJoint("O", "15kN引き寄せ金物×2枚", "ぬ", 30.0, 5.6));
            _specList.Add(new PillarJoint("P", "20kN引き寄せ金物×2枚", "る", 40.0, 7.5));
        }

        /// <summary>
        /// Returns a new object on every call and never adds it to the list. Both numbers are
        /// double.MaxValue, so it is stronger than any catalog entry. IsThroughColumn recognises it
        /// only by its name.
        /// </summary>
        public static PillarJoint ThroughColumn()
        {
            return new PillarJoint("", "通し柱", "通し柱", double.MaxValue, double.MaxValue);
        }

        /// <summary>
        /// PillarJoint does not override Equals, so this removes the list entry only if it is this
        /// very object. A copy with the same values is not removed.
        /// </summary>
        public static void removeSpec(PillarJoint spec)
        {
            _specList.Remove(spec);
        }

        /// <summary>
        /// Appends to the shared list, so every static lookup and index-based call sees the new
        /// entry from now on.
        /// </summary>
        public static void addSpec(PillarJoint spec)
        {
            _specList.Add(spec);
        }
        /// <summary>
        /// The fourth argument is stored as strength and the fifth as mag.
        /// </summary>
        private PillarJoint(string si, string n, string n1460, double s, double m, bool bothEndsIsrunningHead = false)
        {
            _sign = si;
            _name = n;
            _name1460 = n1460;
            _strength = s;
            _mag = m;
            _bothEndsIsThroughColumn = bothEndsIsrunningHead;
        }

        /// <summary>
        /// Copies every field except the both-ends flag, which keeps its current value.
        /// </summary>
        private void copy(PillarJoint spec)
        {
            _sign = spec._sign;
            _name = spec._name;
            _name1460 = spec._name1460;
            _strength = spec._strength;
            _mag = spec._mag;
        }

        public string Sign
        {
            get
            {
                return _sign;
            }
            set
            {
                _sign = value;
            }
        }

        /// <summary>
        /// Returns the fifth constructor argument (mag), not the strength.
        /// </summary>
        public double GetN()
        {
            return _mag;
        }

        public void SetN(double mag)
        {
            _mag = mag;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// For an entry whose Name1460 is "い" and whose name is "X", this gives "(い):X".
        /// </summary>
        public string DisplayName()
        {
            return "(" + _name1460 + "):" + _name;
        }

        public string Name1460
        {
            get
            {
                return _name1460;
            }
            set
            {
                _name1460 = value;
            }
        }

        public double Strength
        {
            get
            {
                return _strength;
            }
            set
            {
                _strength = value;
            }
        }

        public static int ListNumber
        {
            get
            {
                return _specList.Count;
            }
        }

        public string JointName()
        {
            return _name;
        }

        /// <summary>
        /// The index must lie between 0 and ListNumber - 1. The same applies to DisplayName(int).
        /// </summary>
        public static string JointName(int index)
        {
            return _specList[index].JointName();
        }

        public static string DisplayName(int index)
        {
            return _specList[index].DisplayName();
        }
        /// <summary>
        /// Removes only the first entry with an equal name, then stops. Nothing happens if no entry
        /// matches.
        /// </summary>
        public static void removeSpec(string specName)
        {
            for (int i = 0; i < _specList.Count; i++)
            {
                PillarJoint spec = _specList[i];
                if (specName == spec.Name)
                {
                    _specList.Remove(spec);
                    return;
                }
            }
        }

        /// <summary>
        /// Matches this object to a catalog entry by name. If no name matches, it overwrites this
        /// object's fields with entry 0 and returns 0, so a read can change the object. An empty
        /// list throws.
        /// </summary>
        public int Number
        {
            get
            {
                int index = -1;
                bool isMatched = false;
                for (int i = 0; i < _specList.Count; i++)
                {
                    PillarJoint spec = _specList[i];
                    if (_name == spec.Name)
                    {
                        index = i;
                        isMatched = true;
                        break;
                    }
                }
                if (!isMatched)
                {
                    PillarJoint p = _specList[0];
                    copy(p);
                    index = 0;
                }
                return index;
            }
        }

        /// <summary>
        /// Reloads the values from the entry with the same name. An unmatched name ends up with
        /// entry 0, because Number has already copied it.
        /// </summary>
        public void Reset()
        {
            PillarJoint st = _specList[Number];
            copy(st);
        }

        /// <summary>
        /// Returns the live list, not a copy. Changes made through it affect every static lookup.
        /// </summary>
        public static List<PillarJoint> PreDefinedList
        {
            get
            {
                return _specList;
            }
        }

        /// <summary>
        /// Static, so the dialog in FindByName appears at most once per process, whichever name
        /// triggered it.
        /// </summary>
        private static bool _dontShowMessageRank3 = false;

        /// <summary>
        /// Returns the shared catalog object, a fresh through-column object, or null for an unknown
        /// name. Callers must handle null.
        /// </summary>
        public static PillarJoint FindByName(string name)
        {
            bool isThurough = false;
            if (name == "短ほぞ差し（両端通し）")
            {
                name = "短ほぞ差し";
                isThurough = true;

            }
            else if (name == "かすがい打（両端通し）")
            {
                name = "かすがい打";
                isThurough = true;

            }
            // Uses the non-short-circuit & operator, so both flags are always evaluated. The
            // dialog only shows when a name was rewritten and it has not been shown yet.
            if (!_dontShowMessageRank3 & isThurough)
            {
                string title = "柱接合部の（両端通し）の取扱いについて";
                string message = name + "(両端通し)の柱接合部が確認されました。\n\n" +
                    "本プログラムの仕様変更に伴い、" + name + "(両端通し)は、" + name + "に変更されます。";
                AlertForm alert = new AlertForm(title, message, false, false);
                alert.ShowDialog();
                _dontShowMessageRank3 = true;

            }
            foreach (PillarJoint j in _specList)
            {
                if (j.Name == name)
                {
                    return j;
                }
            }

            if (name == "通し柱")
            {
                return ThroughColumn();
            }

            return null;
        }

        /// <summary>
        /// Second returns the first entry with Strength at least 3.0. With the built-in order that
        /// is "E" (A is 0.0, C is 1.1, E is 3.8). Third returns the first entry with the both-ends
        /// flag set. No constructor call in this class sets that flag, so with these entries Third
        /// falls back to entry 0, as do all other grades.
        /// </summary>
        public static PillarJoint FindByRank(PillarJointGrade grade)
        {
            if (grade == PillarJointGrade.Second)
            {
                foreach (PillarJoint j in _specList)
                {
                    if (j.Strength >= 3.0)
                    {
                        return j;
                    }
                }
            }
            else if (grade == PillarJointGrade.Third)
            {
                foreach (PillarJoint j in _specList)
                {
                    if (j.BothEndsIsThroughColumn)
                    {
                        return j;
                    }
                }
            }
            return _specList[0];
        }

        public bool BothEndsIsThroughColumn
        {
            get
            {
                return _bothEndsIsThroughColumn;
            }
        }

        /// <summary>
        /// Compares by the enum's underlying values, so the later-declared grade wins. On a tie it
        /// returns pjg1.
        /// </summary>
        public static PillarJointGrade Max(PillarJointGrade pjg1, PillarJointGrade pjg2)
        {
            if (pjg1 < pjg2)
            {
                return pjg2;
            }
            return pjg1;
        }
        /// <summary>
        /// True only for the exact through-column name. Strength is not checked.
        /// </summary>
        public bool IsThroughColumn
        {
            get
            {
                if (_name == "通し柱")
                {
                    return true;
                }
                return false;
            }
        }
    }
}
