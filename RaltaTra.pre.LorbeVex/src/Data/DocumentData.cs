/*
 * Abstract base for elements placed on a story of the document. It holds the story number,
 * selection, visibility, transparency, read-only state and data class. It declares the drawing,
 * hit-testing, bounds, moving and cloning members each element must supply. It also provides
 * shared colours, the rounding precision for text output, selection handles drawn from Bounds, a
 * label for each data class and a deep copy through binary serialization.
 */
using System;
using System.IO;
using Geometry;
using System.Drawing;
using System.Drawing.Drawing2D;

using RaltaTra.pre.LorbeVex.UI;
using Cad;
using System.Runtime.Serialization.Formatters.Binary;

namespace RaltaTra.pre.LorbeVex.Data
{
	[Serializable]
	public abstract class DocumentData : Glyph
	{
		/// <summary>
		/// Number of decimal places kept when element coordinates are written to or read from text,
		/// as in Camera.ToString and Camera.Parse.
		/// </summary>
		public const int Decimals = 1;

		public static readonly Color SelectionLineColor = Color.Orange;
		public static readonly Color HighLightLineColor = Color.FromArgb(200, Color.Orange);
		public static readonly Color HighLightFaceColor = Color.FromArgb(100, Color.Orange);
		public static readonly Color SelectionFaceColor = Color.FromArgb(200, Color.Orange);
		public static readonly Color BoundFaceColor = Color.FromArgb(255, Color.Cyan);

		public static int TransparentAlpha = 255;

		private int story;
		private bool select;
		protected bool _transparent;
		protected GlyphListener _listener;
		private DataClasses _dataClass;
		private bool _readOnly;

		/// <summary>
		/// The explicit values keep the numbers fixed; Camera writes the names, which Enum.Parse
		/// maps back.
		/// </summary>
		public enum DataClasses
		{
			Existing = 0, Removed = 1, Modified = 2, Reinforce = 3
		}


		public abstract void Draw(Graphics g, CadView view);
		public abstract bool At(PointF2D p);

		public abstract void Draw(Graphics g, double scale, int ox, int oy);
		public abstract void Print(Graphics g, double scale, int ox, int oy);
		public abstract void DrawMarker(Graphics g, double scale, int ox, int oy);
		public abstract void DrawHighlight(Graphics g, double scale, int ox, int oy);
		public abstract void Draw(Graphics g, double scale, int ox, int oy, int key);

		public abstract Geometry.IncludeProperty Intersects(Geometry.Point2D p);
		/// <summary>
		/// By default an element meets a rectangle as its bounds do.
		/// </summary>
		public virtual Geometry.IncludeProperty Intersects(Geometry.Rectangle2D bounds)
		{
			return bounds.intersects(Bounds());
		}
		public abstract Geometry.Rectangle2D Bounds();

		public abstract void Move(Geometry.Point2D dp);
		public abstract DocumentData Clone();

		protected String name = "DocumentData";
		protected bool _visible = true;

		public DocumentData() { }

		public DocumentData(int story)
		{
			this.story = story;
		}

		public int Story
		{
			get { return this.story; }
			set { this.story = value; }
		}

		public bool Selected
		{
			get { return select; }
			set { select = value; }
		}

		public virtual String Name
		{
			get { return name; }
			set { name = value; }
		}

		public GlyphListener Listener
		{
			set
			{
				_listener = value;
			}
		}

		public bool Visible
		{
			get { return _visible; }
			set { _visible = value; }
		}

		public bool Transparent
		{
			get { return _transparent; }
			set { _transparent = value; }
		}

		/// <summary>
		/// Draws a 6 by 6 pixel handle centred on each corner of the screen bounds. Example: a
		/// top-left corner at (100, 50) gives a handle from (97, 47) to (103, 53).
		/// </summary>
		public virtual void DrawBound(Graphics g, double scale, int ox, int oy)
		{
			int length = 3;
			RectangleF rect = Bounds().rectangleF(scale, ox, oy);
			RectangleF[] rects = new RectangleF[4];
			rects[0] = new RectangleF(rect.Left - length, rect.Top - length
					, length * 2, length * 2);
			rects[1] = new RectangleF(rect.Right - length, rect.Top - length
					, length * 2, length * 2);
			rects[2] = new RectangleF(rect.Right - length, rect.Bottom - length
					, length * 2, length * 2);
			rects[3] = new RectangleF(rect.Left - length, rect.Bottom - length
					, length * 2, length * 2);
			
			g.FillRectangles(new SolidBrush(BoundFaceColor), rects);
			g.DrawRectangles(Pens.Black, rects);
		}

		public DataClasses DataClass
		{
			get { return _dataClass; }
			set { _dataClass = value; }
		}

		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}

		/// <summary>
		/// Existing, Modified and Removed have their own labels; Reinforce and any value outside
		/// the enum fall through to the final label.
		/// </summary>
		public static string DataClassString(DataClasses dc)
		{
			switch (dc)
			{
				case DataClasses.Existing:
					return "既存";
				case DataClasses.Modified:
					return "既存（補強予定）";
				case DataClasses.Removed:
					return "既存（除却予定）";
			}
			return "補強";
		}


		/// <summary>
		/// Copies by serializing target into memory and reading it back, so target and every object
		/// it reaches must be serializable or Serialize throws. The stream is closed even then, and
		/// the exception propagates to the caller.
		/// </summary>
		public static T DeepCopy<T>(T target)
		{
			T result;
			BinaryFormatter b = new BinaryFormatter();

			MemoryStream mem = new MemoryStream();

			try
			{
				b.Serialize(mem, target);
				mem.Position = 0;
				result = (T)b.Deserialize(mem);
			}
			finally
			{
				mem.Close();
			}

			return result;
		}
	}
}
