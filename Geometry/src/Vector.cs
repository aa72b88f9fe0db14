/*
 * A fixed-length vector of doubles with an indexer, matrix-vector products and a tab-separated
 * writer. multi accepts any Matrix and operator* accepts a SquareMatrix; both return a new vector
 * of length m.row whose entry i is row i of m dotted with v.
 */
using System.IO;

namespace Geometry
{
    public class Vector
    {
        private int dim;
        private double[] elem;
        public Vector(int d)
        {
            dim = d;
            elem = new double[dim];
        }
        public double this[int i]
        {
            get
            {
                return elem[i];
            }
            set
            {
                elem[i] = value;
            }
        }
        public int dimension
        {
            get
            {
                return dim;
            }
        }
        public static Vector multi(Matrix m , Vector v)
        {
            // A column count that differs from the vector's length returns null rather than
            // throwing, so callers must test the result; a 2x3 matrix times a 3-vector gives a
            // 2-vector.
            if(m.col!=v.dimension) return null;
            Vector x = new Vector(m.row);
            int i,j;
            double y;
            for (i = 0; i < m.row; i++)
            {
                y = 0;
                for (j = 0; j < m.col; j++)
                {
                    y += m[i,j] * v[j];

                }
                x[i] = y;
            }
            return x;
        }
        public static Vector operator *(SquareMatrix m,Vector v)
        {
            if (m.col != v.dimension) return null;
            Vector x = new Vector(m.row);
            int i, j;
            double y;
            for (i = 0; i < m.row; i++)
            {
                y = 0;
                for (j = 0; j < m.col; j++)
                {
                    y += m[i, j] * v[j];

                }
                x[i] = y;
            }
            return x;
        }
        public void write(StreamWriter sw)
        {
            // Writes a tab after every element, the last one included, then a newline, matching
            // the row layout of SquareMatrix.write.
            for(int i=0;i<dimension;i++)
            {
                sw.Write(this[i]);
                sw.Write("\t");
            }
            sw.WriteLine();
        }
    }

}
