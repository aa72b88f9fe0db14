/*
 * Dense real matrix with row and column counts and a text form for a 3×3 transform.
 */
namespace Geometry {
	public class Matrix {
		protected double[,] elem;
		private int r;
		private int c;

		public Matrix(int rv, int cv) {
			init(rv, cv);
		}

		private void init(int rv, int cv) {
			r = rv;
			c = cv;
			elem = new double[r,c];
		}

		/// <summary>
		/// Setting row or col does not resize elem; indexing still follows the array's size.
		/// </summary>
		public int row { get { return r; } set { r = value; } }
		public int col { get { return c; } set { c = value; } }

		public double this[int i, int j] {
			get { return elem[i,j]; }
			set { elem[i,j] = value; }
		}

		/// <summary>
		/// Writes the upper-left 3×3 block column by column, then three zeros as the translation,
		/// twelve values in all; smaller matrices throw.
		/// </summary>
		public string povrayString() {
			return ("<" + elem[0,0].ToString()) + "," +
				elem[1,0].ToString()+ "," +
				elem[2,0].ToString()+ "," +
				elem[0,1].ToString()+ "," +
				elem[1,1].ToString()+ "," +
				elem[2,1].ToString()+ "," +
				elem[0,2].ToString()+ "," +
				elem[1,2].ToString()+ "," +
				elem[2,2].ToString() + ",0,0,0>";
		}
	}
}
