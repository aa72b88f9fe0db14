/*
 * Builds a rectangular prism between two 3D nodes and outputs it either as six quadrilateral faces
 * or as scene text. The cross-section reaches w1 and w2 to either side along E1, and h1 and h2
 * along E2. The length runs along E3 from the start node to the end node, and each end is shifted
 * along E3 by its own offset. setPosition rebuilds the frame through setCoordinate, which turns
 * the initial frame so its third axis points from start to end. povrayString reads
 * transformMatrix, which only setCoordinate assigns, so setPosition must run first.
 */
using System;
using System.Drawing;

namespace Geometry {
public class Box {

	private Point3D startNode;
	private Point3D endNode;

	/// <summary>
	/// These are the nodes shifted along E3 by sOffset and eOffset. They go stale whenever E3
	/// changes, so setPosition and getSurface recompute them.
	/// </summary>
	private Point3D startPoint;
	private Point3D endPoint;

	/// <summary>
	/// The frame passed to the constructor. setCoordinate turns copies of initialE1 and initialE2
	/// into E1 and E2, while E3 comes straight from the node direction.
	/// </summary>
	private Point3D initialE1;
	private Point3D initialE2;
	private Point3D initialE3;
	private Point3D E1;
	private Point3D E2;
	private Point3D E3;
	private Point3D Axis;

	/// <summary>
	/// Cross-section extents as getSurface uses them: w1 toward +E1, w2 toward -E1, h1 toward +E2
	/// and h2 toward -E2.
	/// </summary>
	private double w1;
	private double w2;
	private double h1;
	private double h2;

	private SquareMatrix transformMatrix;

	private System.Drawing.Color lineColor;
	private System.Drawing.Color faceColor;

	/// <summary>
	/// Cosine and sine of the turn last built by setCoordinate, kept for the trailing lines of
	/// povrayString.
	/// </summary>
	private double cosa, sina;

	private double eOffset;
	private double sOffset;

	public Box(
		double wv1,		double wv2,
		double hv1,		double hv2,
		Point3D x, 		Point3D y, 		Point3D z,
		Point3D s, 		Point3D e,
		double sOff, 	double eOff) {
		w1 = wv1; 		w2 = wv2;
		h1 = hv1; 		h2 = hv2;

		initialE1 = new Point3D(x);
		initialE2 = new Point3D(y);
		initialE3 = new Point3D(z);

		E1 = new Point3D(x);
		E2 = new Point3D(y);
		E3 = new Point3D(z);

		sOffset = sOff;
		eOffset = eOff;

		endNode = new Point3D(e);
		startNode = new Point3D(s);

		// These offsets use the E3 given here, since no rotation has been built yet.
		startPoint = startNode + sOffset * E3;
		endPoint = endNode + eOffset * E3;
	}

	public void setLineColor(Color c) { lineColor = c; }
	public void setFaceColor(Color c) { faceColor = c; }

	/// <summary>
	/// The offset points are computed with the E3 that setCoordinate has just updated.
	/// getSurface recomputes them as well.
	/// </summary>
	public void setPosition(Point3D s, Point3D e) {
		startNode = new Point3D(s);
		endNode = new Point3D(e);
		setCoordinate();
		startPoint = startNode + sOffset * E3;
		endPoint = endNode + eOffset * E3;
	}

	private void setCoordinate2() {
	double ax, ay, dist;
	double cosxy, cosxyz, sinxy;
	
		var target = endPoint - startPoint;

		dist = target.x * target.x + target.y * target.y;
		cosxyz = (dist + target.z * target.z);
		dist = Math.Sqrt(dist);
		cosxyz = Math.Sqrt(cosxyz);
		ax = target.x / dist;
		ay = target.y  / dist;
		sinxy = dist / cosxyz;
		cosxy = target.z / cosxyz;

		SquareMatrix xphi = new SquareMatrix(3);
		SquareMatrix yphi = new SquareMatrix(3);
		SquareMatrix zphi = new SquareMatrix(3);
		xphi.unit(); yphi.unit(); zphi.unit();
		xphi[0,0] = ax;	 xphi[0,1] = ay;		// x-rot
		xphi[1,0] = -ay; xphi[1,1] = ax;

		yphi[0,0] = sinxy;	yphi[0,2] = cosxy;	// y-rot
		yphi[2,0] = -cosxy; yphi[2,2] = sinxy;

		zphi[0,0] = ax;	 zphi[0,1] = -ay;		// z-rot
		zphi[1,0] = ay;  zphi[1,1] = ax;

		var tMat = SquareMatrix.multi(yphi, xphi);
		var mat = SquareMatrix.multi(zphi, tMat);

		E1 = new Point3D(initialE1);
		E2 = new Point3D(initialE2);
		E3 = new Point3D(initialE3);
		
		// original axes can be derived by converting target axis into global axis, 
		E1.leftMulti(mat);
		E2.leftMulti(mat);
		E3.leftMulti(mat);
	}

	private void setCoordinate() {
		E3 = endNode - startNode;
		E3.normalize();
		Axis = Point3D.outerProduct(initialE3, E3);
		// An opposite direction is reached by a half-turn about initialE1.
		if (Axis.norm() == 0 && Point3D.innerProduct(initialE3, E3) < 0) Axis = new Point3D(initialE1);
		// A zero cross product here means E3 is parallel to initialE3. Then all axes fall back
		// to their initial values with an identity matrix.
		if (Axis.norm() == 0) {
			E3 = new Point3D(initialE3);
			E1 = new Point3D(initialE1);
			E2 = new Point3D(initialE2);
			transformMatrix = new SquareMatrix(3);
			transformMatrix.unit();
			return;
		}
		// With a unit initialE3, these are the sine and cosine of the angle from initialE3 to E3.
		// In the opposite-direction case sina is 0 and cosa is -1, so the matrix below becomes
		// 2aa^T - I, a half-turn about the axis a.
		sina = Point3D.outerProduct(initialE3, E3).norm();
		cosa = Point3D.innerProduct(initialE3, E3);
		Axis.normalize();
		double x = Axis.x;
		double y = Axis.y;
		double z = Axis.z;
		transformMatrix = new SquareMatrix(3);
		// This is the axis-angle rotation matrix. For example, axis (1,0,0) with cosa 0 and sina 1
		// gives rows (1,0,0), (0,0,-1) and (0,1,0), a quarter turn about x.
		transformMatrix[0,0] = x*x*(1-cosa) + cosa;
		transformMatrix[0,1] = x*y*(1-cosa) - z*sina;
		transformMatrix[0,2] = x*z*(1-cosa) + y*sina;
		transformMatrix[1,0] = x*y*(1-cosa) + z*sina;
		transformMatrix[1,1] = y*y*(1-cosa) + cosa;
		transformMatrix[1,2] = y*z*(1-cosa) - x*sina;
		transformMatrix[2,0] = x*z*(1-cosa) - y*sina;
		transformMatrix[2,1] = y*z*(1-cosa) + x*sina;
		transformMatrix[2,2] = z*z*(1-cosa) + cosa;
		
		//E1,E2 can be derived by converting initial axis using transformation matrix
		E1 = new Point3D(initialE1);
		E2 = new Point3D(initialE2);
		E1.leftMulti(transformMatrix);
		E2.leftMulti(transformMatrix);
	}

	private void setCoordinate3() {

		E3 = endPoint - startPoint;
		E3.normalize();
		Axis = Point3D.outerProduct(initialE3, E3);
		if (Axis.norm() == 0) {
			E3 = new Point3D(initialE3);
			E1 = new Point3D(initialE1);
			E2 = new Point3D(initialE2);
			transformMatrix = new SquareMatrix(3);
			transformMatrix.unit();
			return;
		}
		sina = Axis.norm() / 2;
		cosa = Point3D.innerProduct(initialE3, E3);
		Axis.normalize();
		double x = Axis.x;
		double y = Axis.y;
		double z = Axis.z;
		double xa, ya, za, dist, denom;
		SquareMatrix rotationalMatrix;

		var rotMat = new SquareMatrix(3);
		rotMat.unit();
		rotMat[0,0] = cosa; 	rotMat[0,1] = sina;
		rotMat[1,0] = -sina; 	rotMat[1,1] = cosa;

		denom = x * x + y * y;
		if (denom == 0.0) {
			xa = 1.0; ya = 0.0;
		} else {
			xa = x / denom;		 ya = y / denom;
		}

		var phiMat = new SquareMatrix(3);
		phiMat.unit();
		phiMat[0,0] = xa;		phiMat[0,1] = ya;
		phiMat[1,0] = -ya;		phiMat[1,1] = xa;

		dist = Math.Sqrt(x * x + y * y);		za = z;

		var thetaMat = new SquareMatrix(3);
		thetaMat.unit();
		thetaMat[0,0] = dist;		thetaMat[0,2] = -za;
		thetaMat[2,0] = za;			thetaMat[2,2] = dist;

		rotationalMatrix = SquareMatrix.multi(thetaMat, phiMat);

		var mat = SquareMatrix.multi(rotMat, rotationalMatrix);
		rotationalMatrix.trans();
		transformMatrix = SquareMatrix.multi(rotationalMatrix, mat);

		//E1,E2 can be derived by converting initial axis using transformation matrix
		E1 = new Point3D(initialE1);
		E2 = new Point3D(initialE2);
		E1.leftMulti(transformMatrix);
		E2.leftMulti(transformMatrix);
	}

	/// <summary>
	/// The offsets are recomputed from the current E3 first, so the faces match the latest
	/// setPosition.
	/// </summary>
	public Polygon3D[] getSurface() {
		var s = new Polygon3D[6];
		var p = new Point3D[8];

		startPoint = startNode + sOffset * E3;
		endPoint = endNode + eOffset * E3;
		// Corners 0 to 3 go around the start cross-section and corners 4 to 7 around the end one,
		// with corner i+4 lying along E3 from corner i.
		p[0] = startPoint + w1 * E1 + h1 * E2;		//1
		p[1] = startPoint - w2 * E1 + h1 * E2;		//2
		p[2] = startPoint - w2 * E1 - h2 * E2;		//3
		p[3] = startPoint + w1 * E1 - h2 * E2;		//4
		p[4] = endPoint + w1 * E1 + h1 * E2;		//5
		p[5] = endPoint - w2 * E1 + h1 * E2;		//6
		p[6] = endPoint - w2 * E1 - h2 * E2;		//7
		p[7] = endPoint + w1 * E1 - h2 * E2;		//8
		var pa = new Point3D[4];

		// The start cap lists its corners in reverse of the end cap, so the two caps wind opposite
		// ways when viewed along E3. The four side faces join matching edges of the two caps.
		pa[0] = p[3];	pa[1] = p[2];	pa[2] = p[1];	pa[3] = p[0];
		s[0] = new Polygon3D(pa);			//1234

		pa[0] = p[4];	pa[1] = p[5];	pa[2] = p[6];	pa[3] = p[7];
		s[1] = new Polygon3D(pa);			//5678

		pa[0] = p[0];	pa[1] = p[1];	pa[2] = p[5];	pa[3] = p[4];
		s[2] = new Polygon3D(pa);			//1265

		pa[0] = p[1];	pa[1] = p[2];	pa[2] = p[6];	pa[3] = p[5];
		s[3] = new Polygon3D(pa);			//2376

		pa[0] = p[2];	pa[1] = p[3];	pa[2] = p[7];	pa[3] = p[6];
		s[4] = new Polygon3D(pa);			//3487

		pa[0] = p[3];	pa[1] = p[0];	pa[2] = p[4];	pa[3] = p[7];
		s[5] = new Polygon3D(pa);			//4158

		// Only the line colour is applied to the faces.
		for(int i = 0; i < 6; i++) { s[i].setLineColor(lineColor); }
		return s;
	}

	/// <summary>
	/// Defines the box in the initial frame, from w1·E1+h1·E2 to initialE3−w2·E1−h2·E2 using the
	/// initial axes. It then adds a scale, the stored rotation matrix and a translation to
	/// startPoint. The lines after the object block are comments that list the frame vectors and
	/// angle values.
	/// </summary>
	public string povrayString() {
		string s;
		var ba = w1 * initialE1 + h1 * initialE2;
		var bb = initialE3 - w2 * initialE1 - h2 * initialE2;
		s = "object{\r\n\t";
		s += "box{ " + ba.povrayString() + "," + bb.povrayString() + "}\r\n\t";
		s += "texture{ Tbox }\r\n\t";
		var len = endPoint - startPoint;
		s += "scale " + (len.norm() * initialE3).povrayString() + "\r\n\t";
		s += "matrix " + transformMatrix.povrayString() + "\r\n\t";
		s += "translate " + startPoint.povrayString() + "\r\n\t";
		s += "}\r\n";
		s += "\r\n\t//startPoint\t" + startPoint.povrayString() + "\r\n\t";
		s += "//endPoint\t" + endPoint.povrayString() + "\r\n\t";
		s += "//iE1\t" + initialE1.povrayString() + "\r\n\t";
		s += "//iE2\t" + initialE2.povrayString() + "\r\n\t";
		s += "//iE3\t" + initialE3.povrayString() + "\r\n\t";
		s += "//E1\t" + E1.povrayString() + "\r\n\t";
		s += "//E2\t" + E2.povrayString() + "\r\n\t";
		s += "//E3\t" + E3.povrayString() + "\r\n\t";
		s += "//Axis\t" + Axis.povrayString() + "\r\n\t";
		s += "//cos\t" + cosa.ToString() + "\r\n\t";
		s += "//sin\t" + sina.ToString();
		s += "//length\t" + len.norm().ToString();
		return s;
	}
}
}
