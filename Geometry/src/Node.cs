/*
 * Plain record of a tagged X, Y or SINK node with segment, point and integer links.
 */
namespace Geometry {
	internal class Node {
		public	enum NodeTypes {X, Y, SINK};
		public NodeTypes nodetype;
		public Segment2D segment;
		public Point2D yval;
		public int trnum;
		public int parent;
		public int left;
		public int right;

		public Node() {}
	}
}
