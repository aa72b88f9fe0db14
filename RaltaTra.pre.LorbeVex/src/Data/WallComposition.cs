/*
 * Holds the bearing walls that overlap one virtual wall or opening, and totals them for the
 * diagnosis. Walls come in one by one through AddWall, which can skip a wall that duplicates one
 * already held, or are copied from a VirtualWall's composition. Strength and Rigidity then sum
 * each wall's modified values, and Match compares two sets by pairing their walls one to one.
 */
using System;
using System.Collections.Generic;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 壁構成：一つの見なし壁（または開口）に重なる耐力壁の組。
    /// Serializable because a Window deep-copies its composition.
    /// </summary>
    [Serializable]
    public class WallComposition
    {
        /// <summary>
        /// Insertion order is kept; the indexer and ToString follow it, and Window.Clone pairs
        /// walls by index.
        /// </summary>
        private List<BearingWall> _walls = new List<BearingWall>();
        /// <summary>
        /// Stays -1 until a caller sets it through Number.
        /// </summary>
        private int _number = -1;

        public WallComposition()
        {
        }

        /// <summary>
        /// 見なし壁の壁構成を写した一覧用の構成
        /// </summary>
        public WallComposition(VirtualWall wall)
        {
            for (int i = 0; i < wall.WallComposition.Count; i++)
            {
                // The list is new but holds the same wall objects as the source, so a change to
                // one of those walls shows in both.
                _walls.Add(wall.WallComposition[i]);
            }
        }

        /// <summary>
        /// With check set, a wall matching one already held (same spec and layer) is not added again.
        /// </summary>
        public void AddWall(BearingWall wall, bool check)
        {
            if (check)
            {
                foreach (BearingWall w in _walls)
                {
                    // Layer and Match must both agree, so walls of the same spec on different
                    // layers are both kept.
                    if (w.Layer == wall.Layer && w.Match(wall))
                    {
                        return;
                    }
                }
            }
            _walls.Add(wall);
        }

        public int Count
        {
            get { return _walls.Count; }
        }

        public BearingWall this[int i]
        {
            get { return _walls[i]; }
        }

        public void Clear()
        {
            _walls.Clear();
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public bool IsNull
        {
            get { return _walls.Count == 0; }
        }

        /// <summary>
        /// 壁基準耐力(kN/m)：各壁の耐力の和を max で頭打ちにする（一般診断法の上限 10kN/m）。
        /// Invalid walls (short, not exempted) count as nothing through ModifiedStrength.
        /// </summary>
        public double Strength(int max, bool InvalidateExistingOnly)
        {
            double sum = 0;
            foreach (BearingWall wall in _walls)
            {
                sum += wall.ModifiedStrength(InvalidateExistingOnly);
            }
            // Example: walls of 6.0 and 5.5 with max 10 sum to 11.5, and 10 is returned.
            return Math.Min(max, sum);
        }

        /// <summary>
        /// 剛性：各壁の剛性(ModifiedRigidity)の和。耐力と違い頭打ちはない。
        /// </summary>
        public double Rigidity(bool InvalidateExistingOnly)
        {
            double sum = 0;
            foreach (BearingWall wall in _walls)
            {
                sum += wall.ModifiedRigidity(InvalidateExistingOnly);
            }
            return sum;
        }

        public bool Match(VirtualWall wall)
        {
            return Match(wall.WallComposition);
        }

        /// <summary>
        /// Same number of walls, and each wall matches a different wall of the other.
        /// </summary>
        public bool Match(WallComposition other)
        {
            if (other == null || other.Count != Count)
            {
                return false;
            }
            // Each found wall is removed from this copy, so every wall of other pairs with at most
            // one wall here. With {A, A} against {A, B}, the second A finds only B and the match
            // fails.
            List<BearingWall> rest = new List<BearingWall>(other._walls);
            foreach (BearingWall wall in _walls)
            {
                BearingWall found = rest.Find(w => w.Layer == wall.Layer && wall.Match(w));
                if (found == null)
                {
                    return false;
                }
                rest.Remove(found);
            }
            return true;
        }

        public override string ToString()
        {
            List<string> names = new List<string>();
            foreach (BearingWall wall in _walls)
            {
                names.Add(wall.WallName);
            }
            // An empty set gives an empty string.
            return string.Join("+", names);
        }
    }
}
