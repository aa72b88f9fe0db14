/*
 * Collects consecutive virtual walls that the detailed diagnosis treats as one run, sums their
 * effective lengths, and spreads opening validity across the run.
 */
using System.Collections.Generic;
using Geometry;

namespace RaltaTra.pre.LorbeVex.Data
{
    /// <summary>
    /// 精密診断法で一続きに扱う見なし壁の組（たれ壁の連なり）
    /// </summary>
    public class VirtualWallSet
    {
        private List<VirtualWall> _walls = new List<VirtualWall>();

        public VirtualWallSet(VirtualWall wall)
        {
            _walls.Add(wall);
        }

        public void AddVirtualWall(VirtualWall wall)
        {
            _walls.Add(wall);
        }

        public List<VirtualWall> VirtualWalls
        {
            get { return _walls; }
        }

        public Point2D EffectiveLength()
        {
            Point2D length = new Point2D(0, 0);
            foreach (VirtualWall wall in _walls)
            {
                // Adds the X and Y components separately; an empty set cannot occur, because the
                // constructor adds one wall.
                length = length + wall.EffectiveLength();
            }
            return length;
        }

        /// <summary>
        /// 組の中に耐力のある壁か、隣の壁で有効になった開口があるときだけ、組の開口の耐力を有効にする
        /// </summary>
        public void SetOpeningsValid()
        {
            // The first pass looks for a solid wall with positive Fw_standard or a non-solid wall
            // already marked valid. Fw_standard of a solid wall does not read the opening flag, so
            // the second pass cannot change this result.
            bool valid = false;
            foreach (VirtualWall wall in _walls)
            {
                if ((wall.IsSolidWall && wall.Fw_standard() > 0) || (!wall.IsSolidWall && wall.IsOpeningStregthValid))
                {
                    valid = true;
                    break;
                }
            }
            // Writes only to non-solid walls. Any non-solid wall that is already valid makes valid
            // true, so this pass can only turn flags on, never off.
            foreach (VirtualWall wall in _walls)
            {
                if (!wall.IsSolidWall)
                {
                    wall.IsOpeningStregthValid = valid;
                }
            }
        }
    }
}
