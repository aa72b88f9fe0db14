/*
 * Mutable complex number with arithmetic and the twiddle factor W(n,k) = cos(2πk/n) −
 * i·sin(2πk/n); for example, W(4,1) is about (0,−1).
 */
using System;

namespace Geometry {

	public class Complex {
	/*only for FFT routine, do not use it anywhere else*/
		private double _re;
		private double _im;

		public Complex(double re, double im) {
			_re = re;	_im = im;
		}

		public Complex(Complex original) {
			_re = original._re;	_im = original._im;
		}

		/// <summary>
		/// Product (ac−bd) + (ad+bc)i; the first constructor argument is the real part.
		/// </summary>
		public static Complex operator *(Complex l, Complex r) {
		var im = l._re*r._re - l._im*r._im; 
		var re = l._re*r._im + l._im*r._re; 
			return new Complex(im, re);
		}

		public static Complex operator + (Complex l, Complex r) {
			return new Complex(l._re+r._re, l._im+r._im);
		}

		public static Complex operator - (Complex l, Complex r) {
			return new Complex(l._re-r._re, l._im-r._im);
		}

		public double Re { get { return _re; } set { _re = value; } }
		public double Im { get { return _im; } set { _im = value; } }
		public Complex Conjugate { get {
			return new Complex(_re, -_im);
		}}
		/// <summary>
		/// Negates the imaginary part in place, unlike Conjugate, which returns a new value.
		/// </summary>
		public void conjugate() {_im = -_im; }

		public static Complex W (int n, int k) {
			var re = Math.Cos(2*k*Math.PI/n);
			var im = -Math.Sin(2*k*Math.PI/n);
			return new Complex(re, im);
		}
	}
}
