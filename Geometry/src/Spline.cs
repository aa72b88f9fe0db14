/*
 * Fits a natural cubic spline through the points (x[i], y[i]) and evaluates it. The constructor
 * keeps the caller's arrays and sizes the coefficient arrays. calc must run before F or B, C and
 * D; otherwise those coefficients are still zero and F returns just the left y value. Piece i is
 * y[i] + b[i]dx + c[i]dx² + d[i]dx³, with dx = x - x[i].
 */
using System;

namespace Geometry
{
    public class Spline
    {
        public double[] _x;
        public double[] _y;
        public double[] _b;
        public double[] _c;
        public double[] _d;
        public int _n;
        public Spline(double[] xorig, double[] yorig)
        {
            _x = xorig;
            _y = yorig;
            _n = xorig.Length - 1;
            _b = new double[_n + 1];
            _c = new double[_n + 1];
            _d = new double[_n + 1];
        }

        /// <summary>
        /// Solves the tridiagonal system for c with c[0] and c[_n] held at zero, then derives b and
        /// d for each interval. x must be strictly increasing because h is used as a divisor, and
        /// empty arrays throw at l[0].
        /// </summary>
        public void calc()
        {
            int i;
            double[] h, p, u, l, nu;
            h = new double[_n + 1];
            p = new double[_n + 1];
            u = new double[_n + 1];
            l = new double[_n + 1];
            nu = new double[_n + 1];
            for (i = 0; i < _n; i++)
            {
                h[i] = _x[i + 1] - _x[i];
            }
            for (i = 1; i < _n; i++)
            {
                p[i] = 3 * (_y[i + 1] - _y[i]) / h[i] - 3 * (_y[i] - _y[i - 1]) / h[i - 1];
            }
            l[0] = 1;
            nu[0] = 0;
            u[0] = 0;
            for (i = 1; i < _n; i++)
            {
                l[i] = 2 * (_x[i + 1] - _x[i - 1]) - h[i - 1] * nu[i - 1];
                nu[i] = h[i] / l[i];
                u[i] = (p[i] - h[i - 1] * u[i - 1]) / l[i];
            }
            l[_n] = 1;
            u[_n] = 0;
            _c[_n] = 0;

            for (i = _n - 1; i >= 0; i--)
            {
                _c[i] = u[i] - nu[i] * _c[i + 1];
                _b[i] = (_y[i + 1] - _y[i]) / h[i] - h[i] * (_c[i + 1] + 2 * _c[i]) / 3;
                _d[i] = (_c[i + 1] - _c[i]) / (3 * h[i]);
            }
        }
        public double A(int index)
        {
            return _y[index];
        }
        public double B(int index)
        {
            return _b[index];
        }
        public double C(int index)
        {
            return _c[index];
        }
        public double D(int index)
        {
            return _d[index];
        }
        /// <summary>
        /// Outside x[0]..x[_n] this returns 0 rather than extrapolating. For x {0,1,2} and y
        /// {0,1,0}, calc gives b[0]=1.5, c[0]=0 and d[0]=-0.5, so F(0.5)=0.75-0.0625=0.6875 and
        /// F(1)=1.
        /// </summary>
        public double F(double x)
        {
            double ans = 0;
            bool find = false;
            if (x < _x[0])
            {
                ans = 0;
            }
            else
            {
                for (int i = 1; i < _x.Length; i++)
                {
                    if (x <= _x[i])
                    {
                        ans = _y[i - 1];
                        ans += _b[i - 1] * (x - _x[i - 1]);
                        ans += _c[i - 1] * Math.Pow((x - _x[i - 1]), 2);
                        ans += _d[i - 1] * Math.Pow((x - _x[i - 1]), 3);
                        find = true;
                        break;
                    }
                }
            }
            if (!find)
            {
                ans = 0;
            }

            return ans;
        }
    }

}
