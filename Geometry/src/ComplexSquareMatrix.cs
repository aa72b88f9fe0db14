namespace Geometry {
public class ComplexSquareMatrix {
	private int _dimension;
	private Complex[,] _elements;

	public ComplexSquareMatrix(int d) {
		_dimension = d;
		_elements = new Complex[d, d];
		for(int i = 0; i < d; i++) {
			for(int j = 0; j < d; j++) {
			_elements[i,j] = new Complex(0, 0);
			}
		}
	}

	public Complex this[int i, int j] {
		get { return _elements[i,j]; }
		// The value is copied on store, so later changes to the caller's Complex do not alias into
		// the matrix.
		set { _elements[i,j] = new Complex(value); }
	}

	//** this static member only for using it in FFT, in this case Fourier transform always associate with
	//** squared matrix  */
	public static ComplexSquareMatrix F(int n) {
		var F = new ComplexSquareMatrix(n);
		for(int i = 0; i < n; i++) {
			for(int j = 0; j < n; j++) {
				F[i,j] = Complex.W(n, i*j);
			}
		}
		return F;
	}

	public void conjugate() {for(int i = 0; i < _dimension; i++) for(int j = 0; j < _dimension; j++) _elements[i,j].conjugate();}
}
}
