/*
 * Holds a fixed list of three tree species with a sign, a name and a number. Callers look species
 * up by name and get the shared list instance.
 */
using System.Collections.Generic;

namespace RaltaTra.pre.LorbeVex.Data
{
    public class TreeType
    {
        private static List<TreeType> _defaultList;

        private string _sign;
        private string _name;
        private int _number;

        static TreeType()
        {
            _defaultList = new List<TreeType>();
            // Each number equals the entry's position in the list (0, 1, 2).
            _defaultList.Add(new TreeType("A", "ヒノキ", 0));
            _defaultList.Add(new TreeType("B", "ケヤキ", 1));
            _defaultList.Add(new TreeType("C", "スギ", 2));
        }

        private TreeType(string sign, string name, int number)
        {
            _sign = sign;
            _name = name;
            _number = number;
        }

        /// <summary>
        /// An instance property that returns the size of the shared static list, so it is the same
        /// on every instance.
        /// </summary>
        public int Count
        {
            get
            {
                return _defaultList.Count;
            }
        }

        /// <summary>
        /// The setter changes the shared entry, because callers receive the list objects
        /// themselves.
        /// </summary>
        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Sign
        {
            get
            {
                return _sign;
            }
        }

        public static List<TreeType> PreDefinedList
        {
            get
            {
                return _defaultList;
            }
        }

        /// <summary>
        /// Exact name match only. Returns the shared object, or null when no entry matches.
        /// </summary>
        public static TreeType FindByName(string name)
        {
            foreach (TreeType type in _defaultList)
            {
                if (type.Name == name)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
