using Geometry;
using System.Drawing;

namespace Cad
{
	public interface Street
	{
		string Name { get; }
		/// <summary>
		/// Horizontal and Vertical mark lines parallel to an axis.
		/// </summary>
		SlopeTypes SlopeType { get; }	// 가로 세로선 확인용
		Point2D Point(int index);	//인덱스로 포인트 확인

		bool OverLap(SegmentGlyph sg);	//세그먼트의 점이 가로세로선에 올라가 있는지 확인
		bool OverLap(Point2D point);	// 점이 가로세로선에 올라가 있는지 확인

		/// <summary>
		/// Offset of the line along its perpendicular axis.
		/// </summary>
		double Position { get; set; }
	}
}
