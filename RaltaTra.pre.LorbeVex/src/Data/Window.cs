///////////////////////////////////////////////////////////////////////////////
// 各線分クラスのベースデータ型の定義
///////////////////////////////////////////////////////////////////////////////
using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using Geometry;
using Cad;
using RaltaTra.pre.LorbeVex.UI;

namespace RaltaTra.pre.LorbeVex.Data {
	///////////////////////////////////////////////////////////////////////////
	// Window
	[Serializable]
	public class Window : SegmentData {
		#region 変数
		private WindowType type;            // 扉・窓・掃き出し窓・全開口
		private DoorHingeSides _doorHingeSide = DoorHingeSides.Right;       // 扉のヒンジ位置
		/// <summary>
		/// Shared by the white opening band's pen width, the tick half-length (100 on each side in
		/// Draw(CadView), half of it in draw_default) and LineWidth, so changing it resizes the
		/// whole symbol.
		/// </summary>
		const float windowWidth = 200;        // 窓幅
		/// <summary>
		/// Used only by draw_default, and only when the type is Full: it narrows the white band and
		/// the end ticks (half-length 75 instead of 100).
		/// </summary>
		const float fullOpenWidth = 150.0f;     // 全開口の窓幅
		/// <summary>
		/// Each end is pulled inward by this much before drawing. A segment from (0,0) to (1000,0)
		/// is drawn as (150,0) to (850,0), leaving a drawn length of 700.
		/// </summary>
		const float edgeOffset = 150.0f;    // 窓の始終端に対する内向きオフセット
		private WallComposition _walls;
		protected int _deteriorationGrade;	// 劣化低減係数選択値
		protected int _foundationGrade;		// 基礎仕様等低減係数選択値（一般診断法に適用）
		/// <summary>
		/// Static, so it hides or shows every Window at once. Draw(scale) needs both this and the
		/// instance Visible flag to be true.
		/// </summary>
		public static bool IsVisible = true;
		public string Sign;	// 開き戸での記載符号
		#endregion
		#region プロパティ関連
		/// <summary>
		/// Hinge side starts at Right, both grades at 0 and _walls at null until Walls, ClearWalls
		/// or AddWall creates it.
		/// </summary>
		public Window( int story, Geometry.PointF2D p1, Geometry.PointF2D p2, WindowType type )
			: base( story, p1, p2 ) {
			this.type = type;
		}
		public Window( Geometry.PointF2D p1, Geometry.PointF2D p2, WindowType type )
			: base( p1, p2 ) {
			this.type = type;
		}
		public WindowType WindowType {	// 図形の種類
			get { return this.type; }
			set { this.type = value; }
		}
		// 線幅プロパティ
		public override float LineWidth {
			// Returns 200 for every WindowType, including Full, even though draw_default draws
			// Full openings only 150 wide.
			get { return Window.windowWidth; }		// 窓幅のみ返す
		}
		#endregion
		// view依存Drawメソッド
		public override void Draw( Graphics g, CadView view ) {
			// 始点、終点の取得
			Geometry.PointF2D startP = new Geometry.PointF2D( GetPoint( 0 ) );
			Geometry.PointF2D endP = new Geometry.PointF2D( GetPoint( 1 ) );

			// ベクトルの計算と正規化
			float dx = endP.x - startP.x;
			float dy = endP.y - startP.y;
			// This is the full segment length, taken before normalising. It is reused further down
			// as the door leaf length, after the two edge offsets are removed.
			float length = (float)Math.Sqrt( dx * dx + dy * dy );
			dx /= length;
			dy /= length;

			// ベクトルを90度回転させたベクトルの計算（窓厚さ描画用）
			float cx = -dy;
			float cy = dx;

			// 両端を内向きにオフセットする
			startP.x += Window.edgeOffset * dx;
			startP.y += Window.edgeOffset * dy;
			endP.x -= Window.edgeOffset * dx;
			endP.y -= Window.edgeOffset * dy;

			// 窓厚さの終端描画用の配列を作成する
			Geometry.PointF2D[] points = new Geometry.PointF2D[] { startP, endP };

			// オフセットした線の長さを再計算する
			length = Math.Max( length - 2 * Window.edgeOffset, 0.0f );

			// 窓矩形の描画
			Pen pen = new Pen( Color.White, view.RealToClientLength( Window.windowWidth ) );
			Point cStart = view.RealToClient( startP );
			Point cEnd = view.RealToClient( endP );
			g.DrawLine( pen, cStart, cEnd );

			// 窓厚さの描画
			pen = new Pen( Selected ? DocumentData.SelectionLineColor : Color.Black );
			float cHalfV = 100;
			pen.Width = 3;
			foreach( Geometry.PointF2D p in points ) {
				Point c1 = view.RealToClient( new Geometry.PointF2D( p.x + cx * cHalfV, p.y + cy * cHalfV ) );
				Point c2 = view.RealToClient( new Geometry.PointF2D( p.x - cx * cHalfV, p.y - cy * cHalfV ) );
				g.DrawLine( pen, c1, c2 );
			}

			// 追加図形の描画
			float addY = Window.windowWidth * ( ( type == WindowType.Door ) ? 0f : 0.2f );
			float cHalfH = 80;
			Geometry.PointF2D center = new Geometry.PointF2D( ( startP.x + endP.x ) / 2, ( startP.y + endP.y ) / 2 );
			pen.Width = 1;
			Point c3 = view.RealToClient( new Geometry.PointF2D( center.x + cx * cHalfH, center.y + cy * cHalfH ) );
			Point c4 = view.RealToClient( new Geometry.PointF2D( center.x - cx * cHalfH, center.y - cy * cHalfH ) );
			g.DrawLine( pen, c3, c4 );
			pen.Width = 1;
			for( int i = 0; i < 2; i++ ) {
				Geometry.PointF2D p = points[ i ];
				float v = ( i == 0 ) ? addY : ( -addY );
				c3 = view.RealToClient( new Geometry.PointF2D( p.x + cx * v, p.y + cy * v ) );
				c4 = view.RealToClient( new Geometry.PointF2D( center.x + cx * v, center.y + cy * v ) );
				g.DrawLine( pen, c3, c4 );
			}

			// ドアの場合には、開き方を描く
			if( type == WindowType.Door ) {
				Point c5 = view.RealToClient( endP );
				int offset = (int)view.RealToClientLength( length );
				if( offset > 0 ) {
					Rectangle r = new Rectangle( c5.X - offset, c5.Y - offset, 2 * offset, 2 * offset );	// 内接する矩形を作る
					// For a direction of (1,0), Atan2(0,-1) gives 180°. The 90° sweep then runs
					// from the wall line to the leaf.
					float angle = (float)( Math.Atan2( dy, -dx ) * 180.0 / Math.PI );       // 弧を描く開始角を求める
					pen.Width = 1;
					g.DrawArc( pen, r, angle, 90.0f );

					// 扉の線を書く
					Geometry.PointF2D p1 = new Geometry.PointF2D( endP.x - ( length * dy ), endP.y + ( length * dx ) );                 // 回転した扉の先端
					g.DrawLine( pen, view.RealToClient( endP ), view.RealToClient( p1 ) );
				}
			}
		}

		/// <summary>
		/// Writes one comma-separated record: tag, rounded start and end coordinates, enum names
		/// for type, hinge and DataClass, both grades, the wall count and then one WallName per
		/// wall. Parse reads the fields back in the same order.
		/// </summary>
		public override string ToString() {
			Geometry.PointF2D startP = GetPoint( 0 );
			Geometry.PointF2D endP = GetPoint( 1 );
			int wallCount = 0;
			if( _walls != null ) {
				wallCount = _walls.Count;
			}
			string str = string.Format(CultureInfo.InvariantCulture,
				"WINDOW,{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
				(float)Math.Round( startP.x, Decimals ),
				(float)Math.Round( startP.y, Decimals ),
				(float)Math.Round( endP.x, Decimals ),
				(float)Math.Round( endP.y, Decimals ),
				type,
				this.DoorHingeSide,
				this.DataClass,
				this.FoundationGrade,
				this.DeteriorationGrade,
				wallCount
			);
			for( int i = 0; i < wallCount; i++ ) {
				str += "," + _walls[ i ].WallName;
			}
			return str;
		}
		// 文字列からのパーサ
		public static Window Parse( string s, int story ) {
			// tokens[0] holds the WINDOW tag and is not checked. Coordinates are parsed with the
			// invariant culture to match ToString. Enum.Parse throws on a name that does not
			// match.
			string[] tokens = s.Split( ',' );
			PointF2D p1 = new PointF2D( (float)Math.Round( float.Parse( tokens[ 1 ], CultureInfo.InvariantCulture ), Decimals ),
										(float)Math.Round( float.Parse( tokens[ 2 ], CultureInfo.InvariantCulture ), Decimals ) );
			PointF2D p2 = new PointF2D( (float)Math.Round( float.Parse( tokens[ 3 ], CultureInfo.InvariantCulture ), Decimals ),
										(float)Math.Round( float.Parse( tokens[ 4 ], CultureInfo.InvariantCulture ), Decimals ) );
			WindowType type = (WindowType)Enum.Parse( typeof( WindowType ), tokens[ 5 ] );
			Window window = new Window( story, p1, p2, type );
			window.DoorHingeSide = (DoorHingeSides)Enum.Parse( typeof( DoorHingeSides ), tokens[ 6 ] );
			window.DataClass = (DataClasses)Enum.Parse( typeof( DataClasses ), tokens[ 7 ] );
			// On this branch, tokens 8, 9 and 10 are read, followed by wallCount names starting at
			// index 11. Records with fewer fields fall back to the defaults in the else branch.
			if( tokens.Length >= 9 ) { // とりあえず9項目以上あれば読み込めるようにしておく
				window.FoundationGrade = int.Parse( tokens[ 8 ] );
				window.DeteriorationGrade = int.Parse( tokens[ 9 ] );
				int wallCount = int.Parse( tokens[ 10 ] );
				WallComposition walls = new WallComposition();
				for( int i = 0; i < wallCount; i++ ) {
					string wallName = tokens[ 11 + i ];
					// Each wall is rebuilt from its name alone, spanning the window's own end
					// points. AddWall below instead clones a full wall and passes true rather than
					// false.
					ExternalWall wall = new ExternalWall( p1, p2, wallName );
					walls.AddWall( wall, false );
				}
				window.Walls = walls;
			} else {
				// Records without grade fields get a deterioration grade of 2, the document-wide
				// foundation grade, and an empty wall list.
				window.DeteriorationGrade = 2;
				window.FoundationGrade = DocumentManager.FoundationGrade;
				window.Walls = new WallComposition();
			}
			return window;
		}
		public override void Draw( Graphics g, double scale, int ox, int oy ) {
			if( Visible && IsVisible ) {
				Pen pen = new Pen( Color.Black );
				// The transparent pen keeps black but takes its alpha from
				// DocumentData.TransparentAlpha.
				if( Transparent ) {
					pen = new Pen( Color.FromArgb( DocumentData.TransparentAlpha, Color.Black ) );
				}
				draw_default( g, scale, ox, oy, pen );
			}
		}
		public override void Print( Graphics g, double scale, int ox, int oy ) {
		} //---
		public override void DrawMarker( Graphics g, double scale, int ox, int oy ) {
		} //---
		public override void DrawHighlight( Graphics g, double scale, int ox, int oy ) {
			// draw_default changes this pen's Width as it draws, so the 3-pixel width set here
			// only lasts until the first reassignment.
			Pen pen = new Pen( DocumentData.HighLightLineColor, 3 );
			draw_default( g, scale, ox, oy, pen );
		}
		public override void Draw( Graphics g, double scale, int ox, int oy, int key ) {
		} //---
		/// <summary>
		/// Draws the same symbol as Draw(CadView), but with scale and origin offsets. It also
		/// narrows Full openings, skips their sash lines, and honours the hinge side. The pen
		/// passed in has its Width changed along the way.
		/// </summary>
		private void draw_default( Graphics g, double scale, int ox, int oy, Pen pen ) {
			// 始点、終点の取得
			Geometry.PointF2D startP = new Geometry.PointF2D( GetPoint( 0 ) );
			Geometry.PointF2D endP = new Geometry.PointF2D( GetPoint( 1 ) );

			// ベクトルの計算と正規化
			float dx = endP.x - startP.x;
			float dy = endP.y - startP.y;
			float length = (float)Math.Sqrt( dx * dx + dy * dy );
			dx /= length;
			dy /= length;

			// ベクトルを90度回転させたベクトルの計算（窓厚さ描画用）
			float cx = -dy;
			float cy = dx;

			// 両端を内向きにオフセットする
			startP.x += Window.edgeOffset * dx;
			startP.y += Window.edgeOffset * dy;
			endP.x -= Window.edgeOffset * dx;
			endP.y -= Window.edgeOffset * dy;

			// 窓厚さの終端描画用の配列を作成する
			Geometry.PointF2D[] points = new Geometry.PointF2D[] { startP, endP };

			// オフセットした線の長さを再計算する
			length = Math.Max( length - 2 * Window.edgeOffset, 0.0f );

			// 窓矩形の描画
			float w = windowWidth;
			// Full openings are drawn 150 wide. Every other type is drawn 200 wide.
			if( type == WindowType.Full ) { w = fullOpenWidth; }
			Pen pen1 = new Pen( Color.White, (float)( scale * ( w ) ) );
			PointF cStart = startP.pointF( scale, ox, oy );
			PointF cEnd = endP.pointF( scale, ox, oy );
			g.DrawLine( pen1, cStart, cEnd );

			// 窓厚さの描画
			w = windowWidth;
			if( type == WindowType.Full ) { w = fullOpenWidth; }
			float cHalfV = w * 0.5f;
			pen.Width = 3;
			foreach( Geometry.PointF2D p in points ) {
				PointF c3 = new Geometry.PointF2D( p.x + cx * cHalfV, p.y + cy * cHalfV ).pointF( scale, ox, oy );
				PointF c4 = new Geometry.PointF2D( p.x - cx * cHalfV, p.y - cy * cHalfV ).pointF( scale, ox, oy );
				g.DrawLine( pen, c3, c4 );
			}

			// Full openings get only the white band and the end ticks, with no centre tick or sash
			// lines.
			if( type != WindowType.Full ) {
				// 追加図形の描画
				float addY = Window.windowWidth * ( ( type == WindowType.Door ) ? 0f : 0.2f );
				float cHalfH = 80;
				Geometry.PointF2D center = new Geometry.PointF2D( ( startP.x + endP.x ) / 2, ( startP.y + endP.y ) / 2 );
				pen.Width = 1;
				PointF c1 = new Geometry.PointF2D( center.x + cx * cHalfH, center.y + cy * cHalfH ).pointF( scale, ox, oy );
				PointF c2 = new Geometry.PointF2D( center.x - cx * cHalfH, center.y - cy * cHalfH ).pointF( scale, ox, oy );
				g.DrawLine( pen, c1, c2 );
				pen.Width = 1;
				for( int i = 0; i < 2; i++ ) {
					Geometry.PointF2D p = points[ i ];
					float v = ( i == 0 ) ? addY : ( -addY );
					c1 = new Geometry.PointF2D( p.x + cx * v, p.y + cy * v ).pointF( scale, ox, oy );
					c2 = new Geometry.PointF2D( center.x + cx * v, center.y + cy * v ).pointF( scale, ox, oy );
					g.DrawLine( pen, c1, c2 );
				}
			}

			// ドアの場合には、開き方を描く
			if( type == WindowType.Door ) {
				int offset = (int)( scale * length );
				if( offset > 0 ) {
					// A right hinge swings about the inset end point. Any other value, Left or
					// Null, swings about the inset start point.
					if( DoorHingeSide == DoorHingeSides.Right ) {
						PointF c5 = endP.pointF( scale, ox, oy );
						RectangleF r = new RectangleF( c5.X - offset, c5.Y - offset, 2 * offset, 2 * offset );	// 内接する矩形を作る
						float angle = (float)( Math.Atan2( dy, -dx ) * 180.0 / Math.PI );       // 弧を描く開始角を求める
						pen.Width = 1;
						g.DrawArc( pen, r, angle, 90.0f );

						// 扉の線を書く
						Geometry.PointF2D p1 = new Geometry.PointF2D( endP.x - ( length * dy ), endP.y + ( length * dx ) );                 // 回転した扉の先端
						g.DrawLine( pen, c5, p1.pointF( scale, ox, oy ) );
					} else {
						PointF c5 = startP.pointF( scale, ox, oy );
						RectangleF r = new RectangleF( c5.X - offset, c5.Y - offset, 2 * offset, 2 * offset );	// 内接する矩形を作る
						// For a direction of (1,0), Atan2(-1,0) gives -90°. When dx is 0, 180° is
						// added: a direction of (0,1) turns Atan2(0,1)=0° into 180°, and (0,-1)
						// gives 360°.
						float angle = (float)( Math.Atan2( -dx, dy ) * 180.0 / Math.PI );       // 弧を描く開始角を求める
						if( dx == 0 ) {
							angle += 180;
						}
						pen.Width = 1;
						g.DrawArc( pen, r, angle, 90.0f );

						// 扉の線を書く
						Geometry.PointF2D p1 = new Geometry.PointF2D( startP.x - ( length * dy ), startP.y + ( length * dx ) );                 // 回転した扉の先端
						g.DrawLine( pen, c5, p1.pointF( scale, ox, oy ) );
					}
				}
			}
			// 壁芯カバー情報が反映されていない場合は、薄い線で描画する
			if( !HasWall() ) {
				pen = Pens.LightGray;
			}
			draw_sign( g, scale, ox, oy, pen );
		}
		private void draw_sign( Graphics g, double scale, int ox, int oy, Pen pen ) {
			// Only KoshiMado gets "M", and HakidashiMado and Door get "H". Full, Null and any
			// other value return without drawing a box.
			string sign = "M";

			switch( WindowType ) {
				case WindowType.KoshiMado:
					sign = "M";
					break;
				case WindowType.HakidashiMado:
				case WindowType.Door:
					sign = "H";
					break;
				default:
					return;
			}

			// Uses the raw end points rather than the inset ones, so the box is centred on the
			// whole segment.
			PointF cSPointF = StartPoint.pointF( scale, ox, oy );
			PointF cEPointF = EndPoint.pointF( scale, ox, oy );
			PointF cCenter = new PointF( ( cSPointF.X + cEPointF.X ) / 2, ( cSPointF.Y + cEPointF.Y ) / 2 );

			float dx = cEPointF.X - cSPointF.X;
			float dy = cEPointF.Y - cSPointF.Y;
			float length = (float)Math.Sqrt( dx * dx + dy * dy );


			float angle = 0;
			// Handles vertical lines directly with ±90°. Every other direction goes through Atan2,
			// which works in client coordinates.
			if( dx == 0 ) {
				if( dy < 0 ) {
					angle = -90;
				} else {
					angle = 90;
				}
			} else {
				angle = (float)( 180.0 * Math.Atan2( dy, dx ) / Math.PI );
			}

			// Translating and then rotating lets the box be drawn in the line's own frame: origin
			// at the centre, x along the line.
			g.TranslateTransform( cCenter.X, cCenter.Y );
			g.RotateTransform( angle );

			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			Font font = new Font( "Arial", 7 );

			// A 12 by 12 box whose centre sits 19 units off the line on the negative-y side of the
			// rotated frame.
			Rectangle rect = new Rectangle( -6, -25, 12, 12 );
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;

			g.DrawString( sign, font, new SolidBrush( pen.Color ), rect, stringFormat );
			g.DrawRectangle( pen, rect );

			// Sets the transform back to identity so later drawing is not rotated.
			g.ResetTransform();
		}
		/// <summary>
		/// Maps each type to its Japanese display label. Null and any unlisted value get the
		/// "unknown window" label.
		/// </summary>
		public static string WindowTypeString( WindowType type ) {
			switch( type ) {
				case WindowType.Door:
					return "ドア";
				case WindowType.HakidashiMado:
					return "掃き出し開口";
				case WindowType.KoshiMado:
					return "窓型開口";
				case WindowType.Full:
					return "全開口";
				default:
					return "不明な窓";
			}
		}
		/// <summary>
		/// 同じ高さの窓図形であれば、結合する
		/// 外周線として結合できない場合は、nullを返す
		/// </summary>
		public static Window Union( Window a, Window b ) {
			// The four match cases are: a's end meets b's start, giving a.start to b.end; b's end
			// meets a's start, giving b.start to a.end; the two ends meet, giving a.start to
			// b.start; or the two starts meet, giving a.end to b.end.
			bool isUnioned = false;
			Geometry.PointF2D newStart = new PointF2D();
			Geometry.PointF2D newEnd = new PointF2D();
			// Horizontal pairs are matched on x only. Other pairs must share a slope type and are
			// matched on y. Mixed slope types, or no matching coordinate, return null.
			if( a.SlopeType() == SlopeTypes.Horizontal ) {
				if( b.SlopeType() == SlopeTypes.Horizontal ) {
					// Example: a from (0,0) to (1000,0) and b from (1000,0) to (1800,0) give (0,0)
					// to (1800,0).
					if( a.EndPoint.x == b.StartPoint.x ) {
						newStart = a.StartPoint;
						newEnd = b.EndPoint;
						isUnioned = true;
					} else if( b.EndPoint.x == a.StartPoint.x ) {
						newStart = b.StartPoint;
						newEnd = a.EndPoint;
						isUnioned = true;
					} else if( b.EndPoint.x == a.EndPoint.x ) {
						newStart = a.StartPoint;
						newEnd = b.StartPoint;
						isUnioned = true;
					} else if( b.StartPoint.x == a.StartPoint.x ) {
						newStart = a.EndPoint;
						newEnd = b.EndPoint;
						isUnioned = true;
					}
				}
			} else if( a.SlopeType() == b.SlopeType() ) {
				if( a.EndPoint.y == b.StartPoint.y ) {
					newStart = a.StartPoint;
					newEnd = b.EndPoint;
					isUnioned = true;
				} else if( b.EndPoint.y == a.StartPoint.y ) {
					newStart = b.StartPoint;
					newEnd = a.EndPoint;
					isUnioned = true;
				} else if( b.EndPoint.y == a.EndPoint.y ) {
					newStart = a.StartPoint;
					newEnd = b.StartPoint;
					isUnioned = true;
				} else if( b.StartPoint.y == a.StartPoint.y ) {
					newStart = a.EndPoint;
					newEnd = b.EndPoint;
					isUnioned = true;
				}
			}
			if( isUnioned ) {
				WindowType type1 = a.WindowType;
				int type2 = (int)b.WindowType;
				// The larger enum value wins, in declaration order KoshiMado < HakidashiMado <
				// Door < Full < Null. KoshiMado joined with Door yields Door.
				int type = Math.Max( (int)type1, type2 );
				// The result takes a's story and the higher foundation grade. Its hinge side,
				// deterioration grade and walls start at the constructor defaults.
				return new Window( a.Story, newStart, newEnd, (WindowType)type ) {
					FoundationGrade = Math.Max( a.FoundationGrade, b.FoundationGrade ) //結合した図形は、二つの図形のグレードの高い方を採用する
				};
			}
			return null;
		}
		/// <summary>
		/// 現在の内容のコピーを返す.
		/// </summary>
		public override DocumentData Clone() {
			// After DeepCopy, the pillar references are reassigned, and each wall's Spec is copied
			// onto the wall at the same index in the copy. This relies on the copy having at least
			// as many walls.
			Window window = DeepCopy( this );
			window.SPillar = this.SPillar;
			window.EPillar = this.EPillar;
			if( _walls != null ) {
				for( int i = 0; i < _walls.Count; i++ ) {
					ExternalWall _wall = _walls[ i ] as ExternalWall;
					ExternalWall wall = window.Walls[ i ] as ExternalWall;
					wall.Spec = _wall.Spec;
				}
			}
			return window;
		}
		#region プロパティ
		public DoorHingeSides DoorHingeSide {
			get {
				return this._doorHingeSide;
			}
			set {
				this._doorHingeSide = value;
			}
		}
		public WallComposition Walls {
			get {
				// Creates the composition on first access, so this getter never returns null.
				// HasWall therefore depends only on the count.
				if( this._walls == null ) {
					this._walls = new WallComposition();
				}
				return this._walls;
			}
			set {
				this._walls = value;
			}
		}
		/// <summary>
		/// 壁芯オフセット情報を削除する
		/// </summary>
		public void ClearWalls() {
			// Leaves an empty, non-null composition in either case.
			if( this._walls == null ) {
				this._walls = new WallComposition();
			} else {
				this._walls.Clear();
			}
		}
		public void AddWall( ExternalWall wall ) {
			if( this._walls == null ) {
				this._walls = new WallComposition();
			}
			// The stored wall is a clone, re-spanned to this window's current end points with
			// InvalidateShortWall cleared. Later edits to the caller's wall do not reach it.
			ExternalWall newWall = (ExternalWall)wall.Clone();
			newWall.StartPoint = this.StartPoint;
			newWall.EndPoint = this.EndPoint;
			newWall.InvalidateShortWall = false;
			this._walls.AddWall( newWall, true );
		}
		public int DeteriorationGrade {
			get { return _deteriorationGrade; }
			set { _deteriorationGrade = value; }
 		}
		public int FoundationGrade {
			get { return _foundationGrade; }
			set { _foundationGrade = value; }
		}

		public bool HasWall() {
			if( Walls != null && Walls.Count > 0 ) {
				return true;
			}
			return false;
		}
		#endregion
	} //--- Window
	/// <summary>
	/// The member names are written by ToString and read back by Parse, so renaming one breaks
	/// saved records. The declaration order decides which type wins in Union.
	/// </summary>
	public enum WindowType {
		KoshiMado,
		HakidashiMado,
		Door,
		Full,
		Null,
	} //--- WindowType
	/// <summary>
	/// Right is the default. draw_default treats Left and Null alike, hinging on the start point.
	/// </summary>
	public enum DoorHingeSides {
		Right,
		Left,
		Null,
	}//--- ウィンドウヒンジ左右判別Enum
	///////////////////////////////////////////////////////////////////////////
	public enum PillarJointGrade {
		First,      // 筋交いと柱をボルト等
		Second,     // 筋交いと柱を釘打ち
		Third,      // 筋交いと柱を筋かい金物で緊結
		Forth,      // 鉄筋コンクリート造の柱
	} //--- PillarJointGrade
	public enum RoomType {
		Western,        // 洋間
		Japanese,       // 和室
		Veranda,        // 縁側
		Geya,           // 化粧室
		Void,           // 吹抜け
		Entrance,       // 玄関
		Stair,          // 階段
		Storeroom,      // 納戸
		Corridor,       // 廊下
		Kitchen,        // 台所
		Bathroom,       // 浴室
		Restroom,       // トイレ
		Pouch,          // 下足入れ
		Hole,           // 穴
		Livingroom,     // 居間
		LD,             // 居間＋食事室
		DK,             // 台所＋食事室
		LDK,            // 居間＋食事室＋台所
		Diningroom,     // 食事室
		Washroom,       // 洗面所
		Bedroom,        // 寝室
		Studyroom,      // 書斎
		Childroom,      // 子供室
		Closet,         // 収納室
		Null
	} //--- RoomType
	public enum Azimuth {
		North,
		NorthEast,
		East,
		SouthEast,
		South,
		SouthWest,
		West,
		NorthWest
	} //--- Azimuth
}
