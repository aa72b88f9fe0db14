/*
 * Stores a 3D segment as two Point3D endpoints and turns it into a Segment2D by projecting each
 * endpoint with Point3D.projection, with or without the extra Point3D t. ToString lists the start
 * coordinates, then the end coordinates, separated by tabs.
 */
namespace Geometry
{
    public class Segment3D
    {
        protected Point3D _start;
        protected Point3D _end;
        public Segment3D(Point3D s, Point3D e)
        {
            _start = new Point3D(s);
            _end = new Point3D(e);
        }
        public Point3D startPoint {
            get { return _start; }
        }
        public Point3D endPoint
        {
            get { return _end; }
        }
        public Segment2D projection(SquareMatrix m, Point3D t)
        {
            Point2D p = _start.projection(m, t);
            Point2D q = _end.projection(m, t);
            return new Segment2D(p, q);
        }
        public Segment2D projection(SquareMatrix m)
        {
            Point2D p = _start.projection(m);
            Point2D q = _end.projection(m);
            return new Segment2D(p, q);
        }
        public string ToString()
        {
            string s;
            s = _start.x.ToString() + "\t" + _start.y.ToString() + "\t" + _start.z.ToString()+"\t";
            s += _end.x.ToString() + "\t" + _end.y.ToString() + "\t" + _end.z.ToString();
            return s;
        }

    }

}
