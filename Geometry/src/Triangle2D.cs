/*
 * Holds three corner points; the array constructor keeps the caller's array itself and checks
 * neither its length nor nulls.
 */
namespace Geometry
{
    public class Triangle2D
    {
        private Point2D[] _points;
        public Triangle2D(Point2D[] points)
        {
            _points = points;
        }
        public Triangle2D(Point2D p1,Point2D p2,Point2D p3)
        {
            _points = new Point2D[3];
            _points[0] = p1;
            _points[1] = p2;
            _points[2] = p3;

        }
        
    }

    
}
