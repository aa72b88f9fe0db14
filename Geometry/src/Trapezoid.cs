/*
 * A plain record of public int and Point2D fields with no behavior; the code that fills and reads
 * it gives the fields their meaning.
 */
namespace Geometry
{
    public class Trapezoid
    {
        public int lseg;
        public int rseg;
        public Point2D hi;
        public Point2D lo;
        public int u0;
        public int u1;
        public int d0;
        public int d1;
        public int sink;
        public int usave;
        public int uside;
        public int state;
    }

}
