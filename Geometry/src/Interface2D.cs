/*
 * Declares the drawing contract for 2D figures, the projection contract that turns a 3D figure
 * into a Figure2D, and the IncludeProperty codes that containment and intersection tests return.
 */
using System.Drawing;

namespace Geometry
{
    public interface Figure2D
    {
        void draw(Graphics g, double scale, int ox,int oy);
        void setLineColor(Color c);
        void setForeColor(Color c);
        void setBackColor(Color c);
        void setBackBrush(Brush b);
    }

    public interface Figure3D
    {
        Figure2D projection(SquareMatrix m, Point3D t);
        void setLineColor(Color c);

    }
    public enum IncludeProperty
    {
        Included, 
        IncludingOrBoundary,
        IncludingNotBoundary, 
        Intersects ,
        DoNotIntersects,
        Boundary,
        // Names used by the CAD data: True is the hit that Polygon2D.Intersects returns.
        True = IncludingOrBoundary,
        Exclude = DoNotIntersects,
        Intersect = Intersects,
        /// <summary>
        /// Equal is given an explicit value so it and the members after it get fresh values (6, 7,
        /// 8) rather than continuing from an alias; True, Exclude and Intersect equal 1, 4 and 3
        /// and compare equal to the names they alias.
        /// </summary>
        Equal = Boundary + 1,
        Covered,
        Coverd
        
    }
}
