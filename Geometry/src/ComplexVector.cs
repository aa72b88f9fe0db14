/*
 * Vector of complex values for the FFT code, with a matrix product, real scaling and a CSV dump of
 * the real parts.
 */
namespace Geometry {
	public class ComplexVector {
	/*only for FFT routine, do not use it anywhere else*/
		private int _dimension;
		private Complex[] _elements;

		public ComplexVector(int d) {
			_dimension = d;
			_elements = new Complex[d];
			for(int i = 0; i < d; i++) {
				_elements[i] = new Complex(0, 0);
			}
		}

		/// <summary>
		/// The setter stores a copy, but the getter returns the stored object, so changing Re or Im
		/// on it changes the vector; the scalar product relies on this.
		/// </summary>
		public Complex this[int index] {
			get { return _elements[index]; } 
			set { _elements[index] = new Complex(value); }
		}

		/// <summary>
		/// Entry i is the sum over j of mat[i,j]·v[j]. The loop bound is v's size, so mat must be
		/// at least that large.
		/// </summary>
		public static ComplexVector operator *(ComplexSquareMatrix mat, ComplexVector v) {
		var temp = new ComplexVector(v._dimension);
			for(int i = 0; i < v._dimension; ++i) {
			var tempComplex = new Complex(0, 0);
				for(int j = 0; j < v._dimension; j++) {
					tempComplex += mat[i,j] * v[j];
				}
				temp[i] = tempComplex;
			}
			return temp;
		}

		public static ComplexVector operator *(double l, ComplexVector v) {
			var temp = new ComplexVector(v._dimension);
				for(int j = 0; j < v._dimension; j++) {
					temp[j].Re = v[j].Re * l;
					temp[j].Im = v[j].Im * l;
				}
			return temp;
		}

		/// <summary>
		/// Writes only the real parts, each followed by a comma, then ends the line.
		/// </summary>
		public void writeCSV(System.IO.StreamWriter sw) {
			for(int i = 0; i < _dimension; i++) {
				sw.Write(_elements[i].Re);
				sw.Write(",");
			}
			sw.WriteLine();
		}
	}
}
