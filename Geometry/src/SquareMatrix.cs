/*
 * Adds square-specific operations to Matrix, using its elem storage and indexer: unit resets the
 * matrix to the identity, trans transposes it in place, multi and operator* compute the same
 * product a·b, and write prints it as tab-separated rows. All loops run to dim, the size recorded
 * at construction or set through dimension.
 */
using System.IO;

namespace Geometry
{
    public class SquareMatrix:Matrix
    {
        private int dim;
        public SquareMatrix(int d):base(d,d)
        {
            dim = d;
        }
        public void unit()
        {
            int i, j;
            for (i = 0; i < dim; i++)
            {
                for (j = 0; j < dim; j++)
                {
                    elem[i, j] = 0.0;
                }
            }
            for (i = 0; i < dim; i++)
            {
                elem[i, i] = 1.0;
            }

        }
        public int dimension
        {
            get
            {
                return dim;
            }
            // Setting dimension changes only the loop bound this class uses; the storage allocated
            // by base(d,d) keeps its size.
            set
            {
                dim = value;
            }
        }

        public void trans()
        {
            int i, j;
            double t;
            for (i = 0; i < dim; i++)
            {
                // Starting j at i+1 swaps each off-diagonal pair once; covering the whole row
                // would swap every pair twice and leave the matrix unchanged.
                for (j = i + 1; j < dim; j++)
                {
                    t = elem[i, j];
                    elem[i, j] = elem[j, i];
                    elem[j, i] = t;
                }
            }

        }
        /// <summary>
        /// z[i,j] is row i of a times column j of b, sized by a's dimension, so b must be at least
        /// that large. Order matters: a = [[1,2],[3,4]] times b = [[0,1],[1,0]] gives
        /// [[2,1],[4,3]], while b times a gives [[3,4],[1,2]].
        /// </summary>
        public static SquareMatrix multi(SquareMatrix a,SquareMatrix b)
        {
            SquareMatrix z = new SquareMatrix(a.dimension);
            int i, j, k;
            double x;
            for (i = 0; i < a.dimension; i++)
            {
                for (j = 0; j < a.dimension; j++)
                {
                    x = 0;
                    for (k = 0; k < a.dimension; k++)
                    {
                        x += a[i, k] * b[k, j];
                    }
                    z[i, j] = x;

                }
            }
            return z;
        }
        public static SquareMatrix operator *(SquareMatrix a, SquareMatrix b)
        {
            SquareMatrix z = new SquareMatrix(a.dimension);
            int i, j, k;
            double x;
            for (i = 0; i < a.dimension; i++)
            {
                for (j = 0; j < a.dimension; j++)
                {
                    x = 0;
                    for (k = 0; k < a.dimension; k++)
                    {
                        x += a[i, k] * b[k, j];
                    }
                    z[i, j] = x;

                }
            }
            return z;
        }
        public void write(StreamWriter sw)
        {
            for (int i = 0; i < dimension; i++)
            {
                for (int j = 0; j < dimension; j++)
                {
                    sw.Write(this[i, j]);
                    sw.Write("\t");
                }
                sw.WriteLine();
            }
        }

    }
}
