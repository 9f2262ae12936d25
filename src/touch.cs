/*
 * Tracks up to four simultaneous touches from the platform Touch API in a shared static slot
 * table, and answers hit-test, drag and flick queries against it. Each frame, touchUpdate fetches
 * the raw touch list, appends any one-shot injected entry, then runs Update on libdef.g_Touch.
 * Update frees slots released last frame and then matches each raw entry to a slot by touch ID, or
 * assigns a free slot. Slot positions are kept in the raw normalized coordinates, centred on zero,
 * and the pixel overloads convert to and from them. A touch instance must be constructed before
 * Update runs, since only the constructor allocates each slot's position arrays.
 */
using System.Security.Cryptography;

using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
	/// <summary>
	/// タッチ制御
	/// </summary>
	public class touch
	{
		/// <summary>
		/// スワイプ方向
		/// </summary>
		public enum DragDirect
		{
			BOTH,
			VERTICAL,
			HORIZONTAL,
		};

		/// <summary>
		/// フリック方向
		/// </summary>
		public enum FlickDirect
		{
			NONE,	// なし
			UP,		// 上
			DOWN,	// 下
			LEFT,	// 左
			RIGHT	// 右
		};

		private const int screenWidth  = 854;
		private const int screenHeight = 480;
		
		/// <summary>
		/// Minimum flick length in millimetres, compared against the ToMMX and ToMMY results.
		/// </summary>
		private const float kFlickThresholdX = 5.0f;
		private const float kFlickThresholdY = 5.0f;
		public enum DragState
		{
			NONE,
			BEGIN,
			DRAG,
			DROP,
		}
		
		protected DragState			dragStatus = DragState.NONE;
		protected List<Vector2>		flickSample = new List<Vector2>();
		protected int				flickCount = 0;
		protected int				flickidx = -1;
		protected int				swipeCount = 0;
		protected int				swipeNum = 0;
		protected List<Vector2>		swipeSample = new List<Vector2>();
		protected Vector2			swipeVec = new Vector2(0.0f, 0.0f);
		
		public const int touchMax = 4;
		/// <summary>
		/// Filled by touchUpdate; Update iterates it without a null check, so touchUpdate must run
		/// before any direct Update call.
		/// </summary>
		public static List<TouchData> touch_data = null;
		
		/// <summary>
		/// One tracking slot: index 0 of abs holds this frame's position and index 1 the previous
		/// frame's, while rel[0] is the per-frame movement.
		/// </summary>
		public struct touchVec
		{
			public int				id;				// ID
			public TouchStatus		touchState;		// 状態
			public DragState 		dragState;		// ドラッグ状態
			public Vector2[]		abs;			// 絶対値
			public Vector2[]		rel;			// 相対値
			public Vector2			start;
			
			/// <summary>
			/// Writes into abs and rel, so both arrays must already exist. Both frames get the same
			/// point, so the first delta is zero.
			/// </summary>
			public static void	Init( ref touchVec vec, int nId = -1, float x = 0.0f, float y = 0.0f )
			{
				vec.id = nId;

				vec.touchState = TouchStatus.None;
				vec.dragState = DragState.NONE;
				vec.start.X = x;
				vec.start.Y = y;
				vec.abs[0].X = vec.abs[1].X = x;
				vec.abs[0].Y = vec.abs[1].Y = y;
				vec.rel[0].X = vec.rel[1].X = 0.0f;
				vec.rel[0].Y = vec.rel[1].Y = 0.0f;
			}
		}
		
		/// <summary>
		/// Static, so every instance shares these slots; an id of -1 marks a free slot.
		/// </summary>
		public static touchVec[]		report = new touchVec[touchMax];
		public static int				touchCount = 0;
		
		/// <summary>
		/// Because report is static, each new instance reallocates and resets all slots, dropping
		/// any touch in progress.
		/// </summary>
		public touch()
		{
			for( int i = 0; i < touchMax; i++ )
			{
				report[i].id           = -1;

				report[i].abs          = new Vector2[2];
				report[i].rel          = new Vector2[2];

				report[i].touchState   = TouchStatus.None;
				report[i].dragState    = DragState.NONE;
			}
		}

		public void	Update()
		{
			// A slot left at Up by the previous Update is freed here, so a release stays visible
			// for exactly one frame.
			for( int i = 0; i < touchMax; i++ )
			{
				if( report[i].touchState == TouchStatus.Up )
				{
					report[i].id = -1;
					report[i].touchState = TouchStatus.None;
					touchCount--;
				}
			}

			foreach( var data in touch_data ) {

				Vector2 old = new Vector2( 0.0f, 0.0f );
				Vector2 dif = new Vector2( 0.0f, 0.0f );
				int ntouchid = -1;

				for( int i = 0; i < touchMax; i++ )
				{
					if( report[i].id == data.ID )
					{
						ntouchid = i;
						break;
					}
				}

				// An unknown ID takes the lowest free slot; when all four are busy, it is ignored.
				// A Canceled entry with no slot is also ignored.
				if( ntouchid < 0 && ( data.Status == TouchStatus.Down || data.Status == TouchStatus.Move || data.Status == TouchStatus.Up ) )
				{
					for( int i = 0; i < touchMax; i++ )
					{

						if( report[i].id < 0 )
						{
							touchVec.Init( ref report[i], data.ID, data.X, data.Y );

							// An Up arriving for an ID never seen before is recorded as Up so that
							// the next Update frees it.
							if( data.Status == TouchStatus.Up )
							{
								report[i].touchState = TouchStatus.Up;
							}
							else
							{
								report[i].touchState = TouchStatus.Down;
							}

							touchCount++;

							break;
						}
					}
				}
				else if( ntouchid >= 0 )
				{
					// A repeated Down keeps the slot's current state, so a touch reads Down until
					// its first Move or Up.
					if( data.Status != TouchStatus.Down )
					{
						report[ntouchid].touchState = TouchStatus.Move;
					}

					// Shifts the current point into the previous one before storing the new point.
					// For example, (0.10, 0.20) followed by (0.13, 0.18) gives rel[0] = (0.03,
					// -0.02).
					report[ntouchid].abs[1].X = report[ntouchid].abs[0].X;
					report[ntouchid].abs[1].Y = report[ntouchid].abs[0].Y;
					report[ntouchid].abs[0].X = data.X;
					report[ntouchid].abs[0].Y = data.Y;

					report[ntouchid].rel[1] = report[ntouchid].rel[0];
					report[ntouchid].rel[0].X = report[ntouchid].abs[0].X - report[ntouchid].abs[1].X;
					report[ntouchid].rel[0].Y = report[ntouchid].abs[0].Y - report[ntouchid].abs[1].Y;

					// Drag steps once per matched frame: NONE becomes BEGIN, then DRAG, then DROP
					// on release. A release while in BEGIN passes through DRAG here and so still
					// ends as DROP.
					if( report[ntouchid].dragState == DragState.BEGIN )
					{
						report[ntouchid].dragState = DragState.DRAG;
					}

					// A Canceled entry ends the touch in the same way as Up.
					if( data.Status == TouchStatus.Up || data.Status == TouchStatus.Canceled )
					{
						report[ntouchid].touchState = TouchStatus.Up;
						if( report[ntouchid].dragState == DragState.DRAG )
						{
							report[ntouchid].dragState = DragState.DROP;
						}
					}
					else
					{
						if( report[ntouchid].dragState == DragState.NONE )
						{
							report[ntouchid].dragState = DragState.BEGIN;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// 右指定矩形にタッチされているか調べる
		/// </summary>
		/// <param name="tchx"></param>
		/// <param name="tchy"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="w"></param>
		/// <param name="h"></param>
		/// <returns></returns>
		public bool touchRect( float tchx, float tchy, float x, float y, float w, float h )
		{	
			// 矩形の中に入っているか調べる
			if( tchx >= x && tchx <= x+w && tchy >= y && tchy <= y+h )
			{
				// Edges are inclusive, so a point exactly on x+w or y+h counts as inside.
				return	true;
			}
			return	false;
		}
        
		public bool touchRect( float x, float y, float w, float h, TouchStatus stat = TouchStatus.Down )
		{
			// 現在のタッチ情報を調べる
			for( int i = 0; i < touchMax; i++ )
			{
				// Unused 判定
				if( report[i].id < 0 ) {
					continue;
				}

				// A stat of None or Canceled has no case here, so any occupied slot passes the
				// filter.
				switch( stat )
				{
					case TouchStatus.Down:
						if( report[i].touchState != TouchStatus.Down )	continue;
						break;
					case TouchStatus.Up:
						if( report[i].touchState != TouchStatus.Up )	continue;
						break;
					case TouchStatus.Move:
						if( report[i].touchState != TouchStatus.Move )	continue;
						break;
				}
				
				// 矩形の中に入っているか調べる
				if( report[i].abs[0].X >= x && report[i].abs[0].X <= x+w && report[i].abs[0].Y >= y && report[i].abs[0].Y <= y+h )
				{
					return	true;
				}
			}
			return	false;
		}
		
		public static float WorldXToTouchX(float inX)
		{
			// Maps a pixel X to the normalized range; for example, half of Display.Width2D maps to
			// 0.
			return inX / Display.Width2D - 0.5f;
		}
		
		public static float WorldYToTouchY(float inY)
		{
			return inY / Display.Height2D - 0.5f;
		}
		
		/// <summary>
		/// 指定矩形にタッチされたか調べる
		/// </summary>
		/// <param name="stat"></param>
		/// <returns></returns>
		public bool	touchRect( int x, int y, int w, int h, TouchStatus stat = TouchStatus.Down )
		{
			// Converts a pixel rectangle into normalized coordinates; for example, x = 0 and w =
			// Display.Width2D give rectX = -0.5 and rectW = 1.
			if( touch_data == null ) return false;
		
			// 現在の解像度を取得する
			float wWidth = 1.0f/Display.Width2D;
			float wHeight = 1.0f/Display.Height2D;
		
			// 現在の解像度から高価矩形を取得する
			float rectX = ( x * wWidth  ) - 0.5f;
			float rectY = ( y * wHeight ) - 0.5f;
			float rectW = w * wWidth;
			float rectH = h * wHeight;
		
			return	touchRect( rectX, rectY, rectW, rectH, stat );
		}
        
		/// <summary>
		/// Holds a single entry that touchUpdate appends to the next frame's data, then clears.
		/// </summary>
		public static TouchData AdditionalTouchData {
			set {
				AdditionalTouchDataList = new TouchData[1];
				AdditionalTouchDataList[0] = value;
			}
		}
		public static TouchData[] AdditionalTouchDataList = null;

		public static void touchUpdate()
		{
			touch_data = Touch.GetData(0);
			if( AdditionalTouchDataList != null ) {
				// Appending before Update lets the injected entry take part in slot matching like
				// a real touch.
				touch_data.AddRange( AdditionalTouchDataList );
				AdditionalTouchDataList = null;
			}
			libdef.g_Touch.Update();
		}

		// 指定のタッチがスワイプなどしているか調べる
		private int FindTouchInfo( TouchStatus stat )
		{
			// Returns the lowest slot whose state equals stat exactly, or -1 when none does.
			int ntouchid = -1;
			for( int i = 0; i < touchMax; i++ )
			{
				if( report[i].touchState == stat )
				{
					ntouchid = i;
					break;
				}
			}

			return ntouchid;
		}

		// いずれかのタッチがスワイプなどしているかどうか
		public bool touchScreen( TouchStatus stat, ref float outTouchX, ref float outTouchY )
		{
			int ntouchid = FindTouchInfo( stat );
			if( ntouchid >= 0 )
			{
				outTouchX = report[ntouchid].abs[0].X;
				outTouchY = report[ntouchid].abs[0].Y;
				return	true;
			}
			return	false;
		}

		public bool touchScreen( TouchStatus stat, ref int outTouchX, ref int outTouchY )
		{
			int ntouchid = FindTouchInfo( stat );
			if( ntouchid >= 0 )
			{
				// Converts back to pixels and truncates; a normalized X of 0 gives half of
				// Display.Width2D.
				outTouchX = (int)( ( report[ntouchid].abs[0].X + 0.5f ) * Display.Width2D );
				outTouchY = (int)( ( report[ntouchid].abs[0].Y + 0.5f ) * Display.Height2D );
				return	true;
			}
			return	false;
		}

		public bool touchScreen( TouchStatus stat = TouchStatus.Down )
		{
			int ntouchid = FindTouchInfo( stat );
			return ( ntouchid >= 0 );
		}

		/// <summary>
		/// The id here is a slot index into report, not a touch ID. x and y are written only when
		/// the result is not NONE.
		/// </summary>
		public DragState isDrag( int id, ref float x, ref float y )
		{
			if( id < 0 || id >= touchMax ) return DragState.NONE;

			DragState ret = report[id].dragState;

			// タッチが無いならドラッグ状態でもない
			if( report[id].touchState == TouchStatus.None )
			{
				ret = DragState.NONE;
			}
			if( ret != DragState.NONE )
			{
				x = report[id].abs[0].X;
				y = report[id].abs[0].Y;
			}

			return ret;
		}

		private float	ToMMX( float touchx )
		{
			// Normalized distance times the physical width gives pixels, and pixels divided by
			// dpi, times 25.4, gives millimetres. For example, 0.05 × 960 = 48 pixels at 220 dpi
			// is about 5.5 mm.
			return ( ( touchx * Display.PhysicalScreenWidth ) * 25.4f ) / SystemParameters.DisplayDpiX;
		}
		
		private float	ToMMY( float touchy )
		{
			return ( ( touchy * Display.PhysicalScreenHeight ) * 25.4f ) / SystemParameters.DisplayDpiY;
		}
		
		/// <summary>
		/// 指定のフリックされているか調べる
		/// </summary>
		/// <returns></returns>
		public FlickDirect	isFlick()
		{
			for( int i = 0; i < touchMax; i++ )
			{
				// Unused 判定
				if( report[i].id < 0 ) {
					continue;
				}

				// Only a slot in its release frame is tested, using its last per-frame movement.
				if( report[i].touchState != TouchStatus.Up )	continue;
				Vector2 v = report[i].rel[0];
				Vector2 a = Vector2.Abs(v);

				// The larger axis decides the direction, and a tie goes to the vertical test.
				if( a.X > a.Y )
				{
					if( ToMMX(a.X) >= kFlickThresholdX )
					{
						if( v.X > 0.0f )
						{
							return FlickDirect.RIGHT;
						}
						return FlickDirect.LEFT;
					}
				}
				else
				{
					if( ToMMY(a.Y) >= kFlickThresholdY )
					{
						// A positive Y delta reports DOWN, so Y grows downward.
						if( v.Y > 0.0f )
						{
							return FlickDirect.DOWN;
						}
						return FlickDirect.UP;
					}
				}
			}

			return FlickDirect.NONE;
		}
	};
}
