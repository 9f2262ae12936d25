/*
 * Runs a falling-block puzzle board made of columns of blocks, with a drop list and an erase list
 * per column, pools of effects and a weighted block generator. Each frame Update runs the shake,
 * block movement, delayed erases and drops. Once blocks come to rest while the board is enabled,
 * it searches for matches through DeleteBlock. It then handles touch: a tap clashes a block and a
 * drag slides it into a neighbouring column. Draw paints the background strips, blocks and effects
 * using the shake offset that Update computes, while game-wide tuning lives in static fields and
 * events go to the parent PuzzleMain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public class PuzzleBase : IDisposable
	{
		//==============================================================
		// 定数定義
		//==============================================================
		private const Int32 SLIDEEFFECT_NUM            = 15;			// スライドエフェクトの数

		//==============================================================
		// クラス定義
		//==============================================================
		/// <summary>
		/// PuzzleBlockSort情報
		/// </summary>
		public class PuzzleBlockSortInfo
		{
			/// <summary>
			/// Pairs a block with a random key taken modulo 100 from sRandom, so a list can be
			/// shuffled by sorting on val in descending order; ProcNutrient and both ChangeBlock
			/// overloads use it.
			/// </summary>
			public PuzzleBlock	block;
			public Int32			val;

			public PuzzleBlockSortInfo( PuzzleBlock _block, Int32 _val )
			{
				block = _block;
				val	  = _val;
			}
		}
		
		//==============================================================
		// メンバ変数
		//==============================================================
		protected List<PuzzleColumn>				columnList;		    // ブロックリスト
		/// <summary>
		/// One drop list per column, index-aligned with columnList; Update steps each one and moves
		/// finished blocks into stopList.
		/// </summary>
		protected List<PuzzleBlockDropList>			dropList;			// ドロップブロックリスト
		/// <summary>
		/// Gathers blocks that have come to rest during Update; it is cleared after a match check,
		/// which only runs while Enable is true, or by Reset.
		/// </summary>
		private PuzzleBlockStopList					stopList;			// 止まったブロックリスト
		/// <summary>
		/// Scratch list that DeleteBlock refills with every block before the match search runs on
		/// it.
		/// </summary>
		private PuzzleBlockStopList					deleteList;			// 削除リスト
		/// <summary>
		/// Per-column lists of blocks whose removal is delayed; used only when deleteWait is above
		/// 0, otherwise DeleteBlock builds drop lists directly.
		/// </summary>
		private List<PuzzleBlockEraseList>			eraseList;			// 消えたブロックリスト
		/// <summary>
		/// Pool of break effects with one entry per grid cell, reused by BeginDeleteEffect.
		/// </summary>
		private List<PuzzleDeleteEffect>			deleteEffect;		// 砕けたエフェクトリスト
		private List<PuzzleSlideEffect>				slideEffect;		// スライド中エフェクトリスト
		/// <summary>
		/// Gates touch while activeTouch is false: cleared on every touch release and set again at
		/// construction or when a combo ends with nothing moving.
		/// </summary>
		private Boolean								bTouch;				// タッチ中
		protected Vector2							backPos;			// 背面画像表示位置
		protected Int32[]							blockRateTable;		// ブロック確率テーブル
		private Sprite2D							backSprite;			// 背面画像
		/// <summary>
		/// Horizontal shake displacement copied from shakeAnim each frame and added to the
		/// background and every block in Draw; 0 when no shake runs.
		/// </summary>
		private float								offsetX;			// オフセットX
		private Animation							shakeAnim;
		public static Int32							heroTurn;
		
		private PuzzleMain	parentMain;
		private Int32		touchCount;
		private Vector2		position;
		private Vector2		size;
		private float		z;
		private Int32		vertCount;
		private Int32		horzCount;
		
		// プロパティ
		public PuzzleMain Parent
		{
			get{ return parentMain; }
			set{ parentMain = value; }
		}
		public Int32 TouchCount
		{
			get{ return touchCount; }
			set{ touchCount = value; }
		}
		
		public Vector2 Position
		{
			get{ return position; }
			set{ position = value; }
		}

		public Vector2 Size
		{
			get{ return size; }
			set{ size = value; }
		}

		public float Z
		{
			get{ return z; }
			set{ z = value; }
		}
		
		public Int32 VertCount
		{
			get{ return vertCount; }
			set{ vertCount = value; }
		}
		
		public Int32 HorzCount
		{
			get{ return horzCount; }
			set{ horzCount = value; }
		}
		
		/// <summary>
		/// Setting it pushes the value to every block, so columnList must already exist; the
		/// constructor sets it only after building the columns.
		/// </summary>
		public Boolean Enable
		{
			get{
				return enable;
			}
			set{
				enable = value;
				for (Int32 i = 0; i < columnList.Count; i++) {
					List<PuzzleBlock> list = columnList[i];
					for (Int32 j = 0; j < list.Count; j++) {
						list[j].Enable = enable;
					}
				}
			}
		}

		/// <summary>
		/// The static fields below are shared by every board instance. The short constructor reads
		/// blockCountH and blockCountV, and Draw and the preview builders read blockCountH directly
		/// rather than HorzCount.
		/// </summary>
		public static Vector2 			blockSize 			= new Vector2(112, 112);		// ブロック表示サイズ
		public static Vector2 			blockImgSize 		= new Vector2(112, 112);		// ブロックの画像サイズ
		public static libdef.Random		sRandom				= new libdef.Random(1);			// ブロック用ランダム
		public static List<BlockType>	touchBlockList		= new List<BlockType>();		// タッチ可能モンスター一覧
		public static Int32				blockCountH			= 7;							// 横方向の数
		public static Int32				blockCountV			= 5;							// 縦方向の数
		public static Int32				blockTypeMax		= -1;							// 種類の最大値(-1は全種類)
		public static Int32				blockUnionMin		= 3;							// 繋がる数の最小値
		public static Boolean			activeTouch			= true;							// ドラック操作許可フラグ
		public static Int32				ojamaRate			= 0;							// クレイの率
		public static Int32				otherRate			= 0;							// コアラの率
		public static Int32				dropSpeed			= 3;							// ドロップ速度
		/// <summary>
		/// When 0, matched blocks leave at once and break effects are updated and drawn; above 0,
		/// removals are queued in eraseList and the break effect pool is neither updated nor drawn.
		/// </summary>
		public static Int32				deleteWait			= 2;							// 消える演出最大フレーム（エフェクトが纏めて出る）
		public static Boolean			deleteUnion			= false;						// 繋がった時のみ消えホールドが消える
		public static Int32				touchMonster		= 0;							// タッチ可能モンスター(0:なし 1:ドラゴンのみ 2:ドラゴン・デーモン)
		public static Boolean			delTouchMonster		= true;		
		public static Boolean			touchOnlyBlock		= false;						// モンスタータッチ時はブロックのみタッチ演出
		public static Boolean			blockDropWait		= false;						// 消えた時にブロックへドロップ指示を出す
		public static Int32				nutrientRate		= 0;							// コアラ率
		public static Boolean			slideBlock			= true;							// スライドを使用するか
		public static Boolean			ojamaDelete			= true;							// クレイを消せるか
		public static Boolean			autoSlideBlock		= false;						// 自動スライドあり
		public static Boolean			slideOjamaBlock		= true;							// クレイブロックへのスライド可能
		public static Boolean			touchDrop			= true;							// タッチ時にドロップを開始する

		/// <summary>
		/// Indexed by the BlockType value cast to Int32, so every type up to BlockType.Max has a
		/// slot.
		/// </summary>
		private Int32[] 				delCount 			= new Int32[(Int32)BlockType.Max+1];	// 各ブロックの削除カウント
		private Int32[]					chainCount			= new Int32[(Int32)BlockType.Max+1];	// 各ブロックの連鎖カウント
		private Int32        			comboCount      	= 0;									// コンボカウント
		private Int32					comboMaxCount		= 0;									// コンボ最大数
		private PuzzleBlock				touchBlock			= null;									// タッチ中ブロック
		private float					touchX				= 0;									// 最初に触れた位置
		private float					touchY				= 0;
		/// <summary>
		/// Keeps last frame's moving-block count so Update can spot the frame on which all motion
		/// stops.
		/// </summary>
		private Int32					nDropOld			= 0;									// 落下数確認用
		protected List<BlockType>		useBlockList		= new List<BlockType>();				// ブロック出現リスト
		protected Dictionary<BlockType,Int32> useBlockDic	= new Dictionary<BlockType,Int32>();	// ブロック出現テーブル
		/// <summary>
		/// Queue of upcoming block types: GetNextBlockType takes from the front and refills at the
		/// back, so it holds five entries per column of blockCountH unless the AddNextBlockType
		/// methods lengthen it.
		/// </summary>
		protected List<BlockType> 		blockTypePreview 	= new List<BlockType>();

		/// <summary>
		/// Uses the static grid counts current at the time of the call.
		/// </summary>
		public PuzzleBase( PuzzleMain parent, float _x, float _y ) : this(parent, _x, _y, blockCountH, blockCountV) {}

		private Boolean					enable				= false;				// 操作可能フラグ
		
		public PuzzleBase( PuzzleMain parent, float _x, float _y, Int32 horzCnt, Int32 vertCnt )
		{
			Parent    = parent;
			// Reseeds the shared generator each time a board is built, which affects every other
			// user of sRandom.
			sRandom.SetSeed( libdef.rand() );
			Position  = new Vector2(_x, _y);
			// Size covers only the visible rows; VertCount adds one extra row per column, whose
			// top block is flagged IsNext. With the defaults 7 by 5 this gives 784 by 560 pixels
			// and VertCount 6.
			Size	  = new Vector2(blockSize.X * horzCnt, blockSize.Y * vertCnt);
			HorzCount = horzCnt;
			VertCount = vertCnt + 1;
			
			// リスト作成
			columnList	 = new List<PuzzleColumn>();
			dropList	 = new List<PuzzleBlockDropList>();
			stopList	 = new PuzzleBlockStopList( this );
			deleteList	 = new PuzzleBlockStopList( this );
			eraseList	 = new List<PuzzleBlockEraseList>();
			deleteEffect = new List<PuzzleDeleteEffect>();
			slideEffect  = new List<PuzzleSlideEffect>();
			
			bTouch	= true;
			
			// touchBlockList is static, so it is rebuilt from touchMonster here: 1 adds Dragon, 2
			// adds Dragon and Demon, other values leave it empty; with delTouchMonster false it is
			// left as it was.
			if( delTouchMonster )
			{
				touchBlockList.Clear();
				if( touchMonster == 1 || touchMonster == 2 )
				{
					touchBlockList.Add( BlockType.Dragon );
				}
				if( touchMonster == 2 )
				{
					touchBlockList.Add( BlockType.Demon );
				}
			}
			
			// Background anchor; when not mirrored it sits 441 pixels left of the right edge of
			// the 2D display.
			backPos.X = PuzzleMain.isMirror ? 464 : Display.Width2D - 385 - 56;
			backPos.Y = 360;
			backSprite = new Sprite2D("/Application/C/puzzleData/puz_back.png", PuzzleMain.asyncLoad);
			backSprite.SetOnLoadDelegate( delegate {
            	} );
			backSprite.X = backPos.X;
			backSprite.Y = backPos.Y;
			backSprite.Width  = 400;
			// Chained assignment sets both the sprite height and its texture height to 720.
			backSprite.Height =
			backSprite.TextureUV.Height = 720;
			backSprite.CenterX = 200;
			backSprite.CenterY = 360;
			
			// ブロック出現用の確率設定
			InitUseBlock();
			
			// リスト作成
			// 等間隔にリストを作る
			for (Int32 i = 0; i < HorzCount; i++) {
				// InitUseBlock has already run, so the rate table exists before InitBlock draws
				// types. Each column gets VertCount blocks, its own drop and erase list, and one
				// break effect per block.
				PuzzleColumn column = new PuzzleColumn( this );
				column.MaxCount = VertCount;
				dropList.Add( new PuzzleBlockDropList( this ) );
				eraseList.Add( new PuzzleBlockEraseList( this ) );
				
				for (Int32 j = 0; j < VertCount; j++) {
					PuzzleBlock b = new PuzzleBlock( BlockType.Moss, GetBlockPosX(i), GetBlockPosY(j) );
					b.Index_X = i;
					b.Index_Y = j;
					column.AddBlock( b );
					b.X = GetBlockPosX(i);
					// Each block starts above its grid slot by VertCount+1 block heights while
					// Index_X and Index_Y record the slot; the last block added, the top one, is
					// flagged IsNext.
					b.Y = GetBlockPosY(j) - blockSize.Y * (VertCount+1);
					if( column.Count == column.MaxCount )
					{
						b.IsNext = true;
					}
					deleteEffect.Add( new PuzzleDeleteEffect() );
				}
				columnList.Add(column);
			}
			
			// スライドエフェクトの最大数分作る
			for (Int32 i = 0;i < SLIDEEFFECT_NUM;i++) {
				slideEffect.Add( new PuzzleSlideEffect());
			}
			
			offsetX = 0;
			// The shake animation is created suspended; BeginShake fills its frames and resumes
			// it.
			shakeAnim = new Animation( 20, true, false, 0);
			shakeAnim.Suspend();
			
			// 初期ブロック作成
			InitBlock();
			
			// Boards start disabled: Update skips match checks and touch handling until Enable is
			// set to true.
			Enable = false;
		}
		
		/// <summary>
		/// Releases blocks, effect pools and the background sprite, then nulls those lists, so
		/// Update and Draw must not run afterwards.
		/// </summary>
		public virtual void Dispose()
		{
			for (Int32 i = 0; i < columnList.Count; i++) {
				PuzzleColumn columm = columnList[i];
				for (Int32 j = 0; j < columm.Count; j++) {
					PuzzleBlock b = columm[j];
					b.Dispose();
					b = null;
				}
			}
			columnList = null;
			
			for (Int32 i = 0; i < deleteEffect.Count; i++) {
				deleteEffect[i].Dispose();
				deleteEffect[i] = null;
			}
			deleteEffect = null;
			
			for (Int32 i = 0; i < slideEffect.Count; i++) {
				slideEffect[i].Dispose();
				slideEffect[i] = null;
			}
			slideEffect = null;
			
			backSprite.Dispose();
			backSprite = null;
		}
		
		// 呼ぶ毎に交換する
	    public Boolean Update( float elapsedTime )
	    {
			// shake更新
    		Int32	count = 0;
			// count totals blocks still erasing or dropping this frame; dropWait counts blocks in
			// DropWait and gates sliding later. The method returns true only on the frame a held
			// block is released.
			Int32	dropWait = 0;
    		// While a shake runs, its current value becomes offsetX; when it ends the animation is
    		// suspended and the offset returns to 0.
    		if( !shakeAnim.IsSuspend() )
            {
                shakeAnim.Process( elapsedTime );
                offsetX = shakeAnim.GetNowValue();
                if( shakeAnim.IsEndAnimation() )
                {
                    shakeAnim.Suspend();
                    offsetX = 0;
                }
            }
			
			// ブロック更新
			PuzzleBlock.ResetShakeDelay();
			// Index 0 is the bottom of a column, since GetBlockPosY falls as the index rises, so
			// list[j-1] is the block directly below.
			for( Int32 i = 0;i < columnList.Count;i++ )
			{
				List<PuzzleBlock> list = columnList[i];
				for( Int32 j = 0;j < list.Count;j++ )
				{
					PuzzleBlock block = list[j];
					// A dropping block that would overlap a DropWait block below is clamped onto
					// its top and shakes in step with it; for example, below at Y 400 and this
					// block at Y 310 overlap (310+112 > 400), so it is set to 288.
					if( j > 0 && list[j-1].Stat == BlockStat.DropWait && block.Stat == BlockStat.Drop )
					{
						if( block.Y + blockSize.Y > list[j-1].Y )
						{
							block.Y = list[j-1].Y - blockSize.Y;
							block.BeginShake( GetBlockPosY( j ), list[j-1].GetShakeIndex(), list[j-1].GetShakeFrame() );
						}
					}
					block.Update( elapsedTime );
					if( block.Stat == BlockStat.DropWait ) dropWait++;
				}
			}
			
			// 消えるブロック演出		
			if( deleteWait > 0 )
			{
				// Delayed erase: while an erase list waits, its blocks count as moving; once
				// DoWait returns false, the column turns it into a drop list and the erase list is
				// cleared.
				for( Int32 i = 0;i < eraseList.Count;i++ )
				{
					PuzzleBlockEraseList eraseBlockList = eraseList[i];
					PuzzleBlockDropList  dropBlockList  = dropList[i];
					
					if( eraseBlockList.Count > 0 )
					{
						if( !eraseBlockList.DoWait( elapsedTime ) )
						{
							columnList[i].CreateDropList( ref eraseBlockList, ref dropBlockList );
							eraseBlockList.Clear();
							count += dropBlockList.Count;
						}
						
						count += eraseBlockList.Count;
					}
				}
			}
			
			// ブロックドロップ処理
			Int32 nStop = 0;
			// When DoDrop returns false, the column moves finished blocks into stopList and
			// rebuilds its drop list; if blocks are still falling, that list is stepped once more
			// in the same frame.
			for( Int32 i = 0;i < dropList.Count;i++ )
			{
				PuzzleBlockDropList dropBlockList = dropList[i];
				if( dropBlockList.Count > 0 )
				{
					if( !dropBlockList.DoDrop( elapsedTime ) )
					{
						stopList = columnList[i].GetBlockStopList( dropBlockList, stopList );
						columnList[i].CreateDropList( ref dropBlockList );
						if( dropBlockList.Count > 0 )
						{
							dropBlockList.DoDrop( elapsedTime );
						}
						// Only a positive excess of stopped blocks over still-dropping ones adds
						// to nStop.
						if( stopList.Count - dropBlockList.Count > 0 ) nStop += stopList.Count - dropBlockList.Count;
					}
				}
				count += dropBlockList.Count;
			}
			
			// 止まったブロックがある場合は消去判定を行う
			if( nStop > 0 && Enable )
			{
				// 最後の組み合わせを判定しブロックを消す
				DeleteBlock( ref count );
				
				// ブロックのスライドを解除
				for( Int32 i = 0;i < columnList.Count;i++ )
				{
					// DeleteBlock may have replaced count with the new erase or drop total; after
					// the check every slide flag is cleared, so bSlide only marks blocks moved
					// since the last landing.
					PuzzleColumn column = columnList[i];
					for( Int32 j = 0;j < column.Count;j++ )
					{
						column[j].bSlide = false;
					}
				}
				
				// リストをクリア
				stopList.Clear();
			}
		
			// 動いているブロックが無ければ全連鎖数リセット
			if( comboCount > 0 && count == 0 )
			{
				// Combo and chain counts reset only once nothing is erasing or dropping; this is
				// also the only place bTouch is set back to true after a release.
				ResetChainCountAll();
				ResetComboCount();
				bTouch = true;
			}
			
			// ブロック停止時の処理
			if( nDropOld > 0 && count == 0 )
			{
				// Fires once, on the first frame the board comes to rest after motion, because
				// nDropOld holds the previous frame's count.
				Parent.HandleStopBlockAll();
			}
			nDropOld = count;

			
			// 破壊エフェクト更新
			for( Int32 i = 0;deleteWait == 0 && i < deleteEffect.Count;i++ )
			{
				// Break effects advance only when deleteWait is 0, matching Draw.
				deleteEffect[i].Update( elapsedTime );
			}
			
			// スライドエフェクト更新
			for( Int32 i = 0;i < slideEffect.Count;i++ )
			{
				slideEffect[i].Update( elapsedTime );
			}
			
			// タッチ不可
			if( !Enable )						return false;
			// With activeTouch false, touch stays locked after a release until the combo-end
			// branch above sets bTouch again.
			if( !activeTouch && !bTouch )		return false;
				
			Boolean bTouchUp = false;
			Boolean bMove = false;
			
			// ブロックを交換する
	        if( touchBlock == null && libdef.g_Touch.touchScreen( Sce.PlayStation.Core.Input.TouchStatus.Down ) )
	        {
				// Takes the first block under a new touch that accepts touch and is not changing;
				// the outer loop stops once touchBlock is set. The start point becomes pixels by
				// (t + 0.5) times the display size, so -0.5 maps to 0 and 0.5 to the full width.
				for( Int32 i = 0;i < columnList.Count && touchBlock == null;i++ )
				{
					PuzzleColumn column = columnList[i];
					for( Int32 j = 0;j < column.Count && touchBlock == null;j++ )
					{
						PuzzleBlock block = column[j];
						if( block.HitTest( Sce.PlayStation.Core.Input.TouchStatus.Down ) && block.IsTouch() && !block.IsChange )
						{
							touchBlock = block;
							touchBlock.BeginTouchAnim();
							libdef.g_Touch.touchScreen( Sce.PlayStation.Core.Input.TouchStatus.Down, ref touchX, ref touchY );
							touchX = (touchX + 0.5f) * Display.Width2D;
							touchY = (touchY + 0.5f) * Display.Height2D;
							break;
						}
					}
				}
			}
			else if( touchBlock != null && libdef.g_Touch.touchScreen( Sce.PlayStation.Core.Input.TouchStatus.Up ) )
			{
				// On release the held block's column index is found; with autoSlideBlock a left
				// slide is tried first, then a right one, each needing a neighbouring column and
				// at least one DropWait block on the board.
				Int32 nX = columnList.IndexOf( touchBlock.Parent );
				
				// スライドが自動の場合はここでスライド
				if( autoSlideBlock )
				{
					// 左にスライド
					if ( slideBlock && touchBlock.IsSlide() && !bMove && dropWait > 0 && nX-1 >= 0 ) 
					{
						bMove = SlideBlock( touchBlock, nX, true );
					}
					// 右にスライド
					if ( slideBlock && touchBlock.IsSlide() && !bMove && dropWait > 0 && nX+1 < columnList.Count ) 
					{
						bMove = SlideBlock( touchBlock, nX, false );
					}
				}
				
				// ブロックの接触判定
				if( !bMove && touchBlock.IsClash() )
				{
					// ドロップ参照の場合
					if( touchDrop )
					{
						DropBlock();
					}
					
					// タッチイベント処理
					Parent.HandleTouchBlock( touchBlock );
					if( touchBlock.IsNutrient )
					{
						ProcNutrient( touchBlock );
						PuzzleSoundEffect.Play("se462_skill_heal2");
					}
					else if( touchBlock.IsTouchMonster() )
					{
						Parent.HandleDeleteBlock( touchBlock, 1 );
					}
					touchBlock.Stat = BlockStat.Delete;
					touchBlock.BeginClashEffect( true );
					
					// ドロップリストを作る
					PuzzleBlockDropList dropBlockList = dropList[nX];
					// blockDropWait selects the column's at-touch drop list builder instead of the
					// normal one.
					if( blockDropWait )
					{
						touchBlock.Parent.CreateDropListAtTouch( ref dropBlockList );
					}
					else
					{
						touchBlock.Parent.CreateDropList( ref dropBlockList );
					}
					
					// 接触回数
					TouchCount++;
					
					// 接触ノルマ処理
					Parent.SetTouchCount( TouchCount );
					
					// SE再生
					PuzzleSoundEffect.Play("se193_mtk_dig");
				}
				else
				{
					// 接触出来ない場合
					if( touchBlock.Touchable ) PuzzleSoundEffect.Play("se195_mtk_NG");
				}
				
				// touchBlock is not cleared here; the branch below lets it go once its Stat is
				// non-zero or the finger is no longer over it.
				bTouch = false;
				bTouchUp = true;
			}
			else if( touchBlock != null && touchBlock.Stat != 0 || (touchBlock != null && !touchBlock.HitTest( Sce.PlayStation.Core.Input.TouchStatus.Down ) && !touchBlock.HitTest( Sce.PlayStation.Core.Input.TouchStatus.Move )) )
			{
				// By operator precedence the condition reads: a held block with a non-zero Stat,
				// or a held block no longer hit by a Down or Move touch; either case releases it.
				touchBlock = null;
			}
			
			// ブロックの処理
			// ドラックでスライド
			float x = 0;
			float y = 0;
			// Drag sliding applies only when slides are not automatic; the drag position is turned
			// into pixels the same way as the touch start.
			if( !autoSlideBlock && touchBlock != null && libdef.g_Touch.isDrag( 0, ref x, ref y ) != touch.DragState.NONE )
			{
				// タッチ座標取得
				x = (x + 0.5f) * Display.Width2D;
				y = (y + 0.5f) * Display.Height2D;
				
				Int32 nX = columnList.IndexOf( touchBlock.Parent );
				
				Boolean bDrag = false;
				// A horizontal move of more than 1 pixel picks the direction, and touch monsters
				// never slide by drag; for example, a start at 500 and a drag at 480 tries column
				// nX-1.
				if( libdef.ABS( touchX - x ) > 1 )
				{
					if( touchX > x && touchBlock.IsSlide() && !bDrag && dropWait > 0 && nX-1 >= 0 && !touchBlock.IsTouchMonster() ) 
					{
						bDrag = SlideBlock( touchBlock, nX, true );				// 左にスライド
					}
					else if( touchX < x && touchBlock.IsSlide() && !bDrag && dropWait > 0 && nX+1 < columnList.Count && !touchBlock.IsTouchMonster() ) 
					{
						bDrag = SlideBlock( touchBlock, nX, false );			// 右にスライド
					}
				}
				
				// ドラック可能の場合はタッチは無効に
				if( bDrag )
				{
					// A successful slide releases the block so the later touch-up does not also
					// clash it.
					touchBlock = null;
				}
			}
			
			// On any frame with the screen down and no block held, a drop starts when touchDrop is
			// set.
			if( touchBlock == null && libdef.g_Touch.touchScreen( Sce.PlayStation.Core.Input.TouchStatus.Down ) )
			{
				if( touchDrop )
				{
					DropBlock();
				}
			}
			
			return bTouchUp;
	    }
		
	    /// <summary>
	    /// Draws one texture in three slices across the board, all shifted by offsetX: 144-pixel
	    /// side pieces from u 0 and u 256, and blockCountH-2 middle tiles of 112 pixels from u 144.
	    /// With blockCountH 7 the left piece sits at backPos.X-392, the right at backPos.X+312, and
	    /// middle tiles start at backPos.X-264, 112 apart.
	    /// </summary>
	    public void Draw( )
	    {
			// 背面画像を複数合成して大きい背面画像とする
			backSprite.Z = Z;
			
			// 左右背面
			backSprite.X	     = backPos.X - blockSize.X*blockCountH/2 + offsetX;
			backSprite.Width     = 144f;
			backSprite.TextureUV.X	   = 0;
			backSprite.TextureUV.Width = 144f;
			backSprite.Draw();
			backSprite.X	   = backPos.X + blockSize.X*(blockCountH-1)/2 - 24f + offsetX;
			backSprite.Width     = 144f;
			backSprite.TextureUV.X	   = 256f;
			backSprite.TextureUV.Width = 144f;
			backSprite.Draw();
			
			// 真ん中背面
			for (Int32 i = 0; i < blockCountH-2; i++) {
				backSprite.X	  = backPos.X + 72f - blockSize.X*(blockCountH-1)/2 + i*blockSize.X + offsetX;
				backSprite.Width     = 112f;
				backSprite.TextureUV.X	   = 144f;
				backSprite.TextureUV.Width = 112f;
				backSprite.Draw();
			}
			
			// ポーズ中の場合は以下を表示しない
			if( GameMain.IsPause ) return;

			// ブロックリスト描画
			for( Int32 nI = 0;nI < columnList.Count;nI++ )
			{
				List<PuzzleBlock> list = columnList[nI];
				for( Int32 j = 0;j < list.Count;j++ )
				{
					// Blocks are drawn at a fixed Z of 430 whatever the board's Z is; while paused
					// they are skipped along with both effect pools.
					list[j].Z = 430F;
					list[j].Draw( offsetX );
				}
			}
	
			// 壊れたエフェクト描画
			for (Int32 i = 0; deleteWait == 0 && i < deleteEffect.Count; i++) {
				deleteEffect[i].Draw();
			}

			// スライド画面描画
			for (Int32 i = 0; i < slideEffect.Count; i++) {
				slideEffect[i].Draw();
			}
	    }
		
		/// <summary>
		/// Loads every block into deleteList with bSearch cleared, then lets it search for
		/// connected groups against stopList. When something is removed, nDrop becomes the new
		/// per-column total: drop lists at once if deleteWait is 0, otherwise erase lists that
		/// Update converts later. When nothing matches, nDrop is left as it was.
		/// </summary>
		private void DeleteBlock( ref Int32 nDrop )
		{
			// 重複チェック
			deleteList.Clear();
			for (Int32 i = 0; i < columnList.Count; i++) {
				PuzzleColumn column = columnList[i];
				for (Int32 j = 0; j < column.Count; j++) {
					deleteList.Add( column[j] );
					column[j].bSearch = false;
				}
			}
			
			// 連結した色があれば消す
			if( deleteList.DeleteBlock( columnList, stopList ) )
			{
				// ドロップするブロックリストを作る
				nDrop = 0;
				for( Int32 i = 0;i < dropList.Count;i++ )
				{
					if( deleteWait == 0 )
					{
						PuzzleBlockDropList dropBlockList = dropList[i];
						columnList[i].CreateDropList( ref dropBlockList );
						nDrop += dropBlockList.Count;
					}
					else
					{
						PuzzleBlockEraseList eraseBlockList = eraseList[i];
						columnList[i].CreateEraseList( ref eraseBlockList, true );
						nDrop += eraseBlockList.Count;
					}
				}
			}
		}
		
		/// <summary>
		/// Form for callers that do not need the moving-block total.
		/// </summary>
		public void DeleteBlock()
		{
			Int32 nDrop = 0;
			DeleteBlock( ref nDrop );
		}
		
		// ブロックスライド
		private Boolean SlideBlock( PuzzleBlock block, Int32 x, Boolean bLeft )
		{
			// Moves block into the neighbouring column by recycling that column's top block. The
			// target must have no block overlapping block's vertical span, and block goes into the
			// first gap, counted from the bottom, that its Y falls in.
			PuzzleColumn columnOld = columnList[x];
			PuzzleColumn column    = columnList[bLeft ? x-1 : x+1];
			
			PuzzleBlock last = column[column.Count-1];			// 最後のブロック
			Int32 to = -1;										// 差し込み位置
			
			// 同じ位置が存在するか
			for (Int32 i = 0; i < column.Count; i++) {			// 同じ位置にブロックが存在
				PuzzleBlock b = column[i];
				// Rejects an equal Y and any block whose top or bottom edge lies strictly inside
				// block's 112-pixel span.
				if( b.Y == block.Y ) return false;				// 移動出来ない（同じ位置ブロック有り）
				
				// 移動可能か
				if( b.Y > block.Y && b.Y < block.Y + blockSize.Y )											return false;
				if( b.Y + blockSize.Y > block.Y && b.Y + blockSize.Y < block.Y + blockSize.Y )				return false;
			}
			
			// 差し込み位置を探す
			for (Int32 i = 0; i < column.Count; i++) {
				PuzzleBlock b = column[i];
				
				// Index 0 qualifies when the bottom block sits higher than block; otherwise block
				// must lie between neighbours i-1 and i. For target Ys 500 and 164 and block at Y
				// 300, both overlap checks pass and i 1 gives to 1.
				if( (i == 0 && b.Y < block.Y) || (i > 0 && column[i-1].Y > block.Y  && column[i].Y < block.Y) )
				{
					to = i;
					break;
				}
			}
			
			// ブロックスライド
			if( to == -1 ) return false;
			// The recycled top block takes block's place, type and nutrient flag, is reset to a
			// plain state and flagged bSlide, so the target column keeps its block count.
			column.Remove( last );
			column.Insert( to, last );
			last.Y = block.Y;
			last.Type = block.Type;
			last.IsNext = false;
			last.Stat = BlockStat.None;
			last.StopShake();
			last.IsNutrient = block.IsNutrient;
			last.bSlide = true;
			
			BeginSlideEffect(block, last);
			
			// ブロックの移動
			// 手前にブロックを持ってくる
			if( block.Stat == BlockStat.DropWait ) block.StopShake();
			// The source block is marked Delete; both columns then rebuild their drop lists with
			// the at-touch builder before DropBlock releases any waiting blocks.
			block.Stat = BlockStat.Delete;
			
			// ドロップリストを作る
			PuzzleBlockDropList dropBlockList = dropList[x];
			columnOld.CreateDropListAtTouch( ref dropBlockList );
			
			dropBlockList = dropList[bLeft ? x-1 : x+1];
			column.CreateDropListAtTouch( ref dropBlockList );
			
			DropBlock();

			return true;
		}
		
		// ドロップリスト作成
		private void DropBlock()
		{
			// 自由落下中のブロックが１つでもある場合は落下開始
			Boolean bDrop = false;
			// Looks for a block that is both in DropWait and Droppable; the inner break and the
			// outer !bDrop condition end the scan at the first one.
			for (Int32 i = 0; i < columnList.Count && !bDrop; i++) {
				PuzzleColumn column = columnList[i];
				for (Int32 j = 0; j < column.Count && !bDrop; j++) {
					PuzzleBlock block = column[j];
					if( block.Stat == BlockStat.DropWait && block.Droppable )
					{
						bDrop = true;
						break;
					}
				}
			}
			
			// ドロップブロックが無ければスライド終了
			if( !bDrop )
			{
				// With nothing waiting, the parent is told the slide has ended and no block
				// changes.
				Parent.HandleSlideStop();
			}
			else
			{
				// ドロップリストを作る(ブロックがない場合は作らない)
				for( Int32 i = 0;i < columnList.Count;i++ )
				{
					PuzzleColumn column = columnList[i];
					for (Int32 j = 0; j < column.Count; j++) {
						PuzzleBlock block = column[j];
						// Otherwise every block loses its shake and returns to BlockStat.None, the
						// top block of each column is flagged IsNext, and each column rebuilds its
						// drop list.
						block.StopShake();
						block.Stat = BlockStat.None;
						if( column.IndexOf( block ) == column.Count-1 && !block.IsNext ) block.IsNext = true;
					}
					PuzzleBlockDropList dropBlockList = dropList[columnList.IndexOf( column )];
					column.CreateDropList( ref dropBlockList );
				}
			}
		}
		
		// ブロック削除数加算
		public void AddDeleteCount( PuzzleBlock block, Int32 num )
		{
			// Every credited deletion is also forwarded to the parent.
			delCount[(Int32)block.Type] += num;
			Parent.HandleDeleteBlock( block, num );
		}
		
		// ブロック削除数取得
		public Int32 GetDeleteCount( BlockType type )
		{
			return delCount[(Int32)type];
		}
		
		// ブロック削除数リセット
		public void ResetDeleteCount( BlockType type )
		{
			delCount[(Int32)type] = 0;
		}
		
		// 全ブロック削除数リセット
		public void ResetDeleteCountAll()
		{
			for( Int32 i = 0;i < delCount.Length;i++ )
			{
				delCount[i] = 0;
			}
		}
		
		// ブロック連鎖数加算
		public void AddChainCount( BlockType type, Int32 addNum )
		{
			chainCount[(Int32)type] += addNum;
		}
		
		// ブロック連鎖数取得
		public Int32 GetChainCount( BlockType type )
		{
			return chainCount[(Int32)type];
		}
		
		// ブロック連鎖数リセット
		public void ResetChainCount( BlockType type )
		{
			chainCount[(Int32)type] = 0;
		}
		
		// 全ブロック連鎖数リセット
		public void ResetChainCountAll()
		{
			for( Int32 i = 0;i < chainCount.Length;i++ )
			{
				chainCount[i] = 0;
			}
		}
				
	    public void AddComboCount(Int32 addNum)
	    {
			// A combo message shows from the second combo on, at x 600 when mirrored and 1200
			// otherwise; the running maximum is only updated inside that branch.
			comboCount += addNum;
			
			// コンボテキスト表示
			if( comboCount > 1 )
			{
				Parent.HandleStartCombo( comboCount, PuzzleMain.isMirror ? 600 : 1200, 60f );
				
				// コンボ最大数更新
				if( comboCount > comboMaxCount )
				{
					comboMaxCount = comboCount;
					Parent.SetMaxCombo( comboMaxCount );
				}
			}
	    }
	
	    public Int32 GetComboCount()
	    {
			return comboCount;
	    }
	
	    public void ResetComboCount()
	    {
			// The parent is told the count before it is cleared, even when it is already 0, as
			// happens when Reset calls this.
			Parent.HandleStopCombo( comboCount );
			comboCount = 0;
	    }
		
		public void ResetComboMaxCount()
		{
			comboMaxCount = 0;
		}
		
		public void Reset()
		{
			// Clears counters and the queued stops, drops and erases, but leaves block positions
			// and types as they are.
			TouchCount = 0;
			ResetDeleteCountAll();
			ResetChainCountAll();
			ResetComboCount();
			ResetComboMaxCount();
			stopList.Clear();
			for( Int32 i = 0;i < dropList.Count;i++ )
			{
				dropList[i].Clear();
			}
			for( Int32 i = 0;i < eraseList.Count;i++ )
			{
				eraseList[i].Clear();
			}
		}
		
		// ブロック座標X取得
		public float GetBlockPosX( Int32 indexX )
		{
			// Columns map left to right from Position.X in 112-pixel steps.
			return Position.X + blockSize.X*indexX;
		}
		
		// ブロック座標Y取得
		public float GetBlockPosY( Int32 indexY )
		{
			// Row 0 is the bottom: with VertCount 6, index 0 lands at Position.Y+560 and index 5
			// at Position.Y.
			return Position.Y + (VertCount - 1) * blockSize.Y - blockSize.Y*indexY;
		}
		
		// 周囲のブロックをレベルアップする
		private void ProcNutrient( PuzzleBlock nutrientBlock )
		{
			// Levels up blocks around a nutrient block according to its type: val caps how many
			// neighbours are raised, flash_x and flash_y size the highlight in cells, and posE
			// shifts the highlight centre when a board edge cuts it off.
			List<PuzzleBlockSortInfo> listBlock = new List<PuzzleBlockSortInfo>();
			PuzzleColumn column = nutrientBlock.Parent;
			Int32 val	  = 1;
			Int32 levelUp = 10;
			Int32 x		  = columnList.IndexOf( column );
			Int32 y		  = column.IndexOf( nutrientBlock );
			Vector2 posS  = nutrientBlock.Pos;
			Vector2 posE  = nutrientBlock.Pos;
			float flash_x = 1;
			float flash_y = 1;
			
			switch( nutrientBlock.Type )
			{
				case BlockType.Moss:
				case BlockType.Element:
					// Moss and Element raise up to 2 of the blocks above and below; on row 0 or
					// row VertCount-2, the top visible row, the 3-cell flash shrinks to 2 and its
					// centre moves half a block inward.
					val = 2;
					flash_y = 3;
					if( y == 0 )
					{
						posE.Y -= blockSize.Y / 2;
						flash_y--;
					}
					else if( y == VertCount - 2 )
					{
						posE.Y += blockSize.Y / 2;
						flash_y--;
					}
					break;

				case BlockType.Lizard:
				case BlockType.Insect:
				case BlockType.Lady:
				case BlockType.Lilith:
					// Insect and Lilith choose up to 4 from the side neighbours, Lizard and Lady
					// up to 8 from all eight; the 3 by 3 flash loses a column or row at each board
					// edge.
					val = (nutrientBlock.Type == BlockType.Insect || nutrientBlock.Type == BlockType.Lilith) ? 4 : 8;
					flash_x = 3;
					flash_y = 3;
					if( x == 0 )
					{
						posE.X += blockSize.X / 2;
						flash_x--;
					}
					else if( x == HorzCount - 1 )
					{
						posE.X -= blockSize.X / 2;
						flash_x--;
					}
					if( y == 0 )
					{
						posE.Y -= blockSize.Y / 2;
						flash_y--;
					}
					else if( y == VertCount - 2 )
					{
						posE.Y += blockSize.Y / 2;
						flash_y--;
					}
					break;

				case BlockType.Demon:
				case BlockType.Golem:
					// Demon and Golem raise every non-IsNext block in their own and adjacent
					// columns. The flash centre moves to the middle row: VertCount 6 gives (6-1)/2
					// = 2, so a block at y 0 shifts it by -224.
					for( Int32 i = 0; i < column.Count; i++ )
					{
						if( !column[i].IsNext && column[i] != nutrientBlock ) column[i].ChangeHigherType( levelUp );
					}

					for( Int32 i = 0; x-1 >= 0 && i < columnList[x-1].Count; i++ )
					{
						if( !columnList[x-1][i].IsNext ) columnList[x-1][i].ChangeHigherType( levelUp );
					}

					for( Int32 i = 0; x+1 < columnList.Count && i < columnList[x+1].Count; i++ )
					{
						if( !columnList[x+1][i].IsNext ) columnList[x+1][i].ChangeHigherType( levelUp );
					}

					// 5本光線の演出　位置座標を合わせる
					flash_x = 3;
					flash_y = VertCount-1;
					if( x == 0 )
					{
						posE.X += blockSize.X/2;
						flash_x--;
					}
					else if( x == HorzCount-1 )
					{
						posE.X -= blockSize.X/2;
						flash_x--;
					}
					posE.Y += (y - (VertCount-1)/2)*blockSize.Y;

					break;

				case BlockType.Dragon:
					// Dragon raises every non-IsNext block on the board and centres the flash on
					// the grid; HorzCount 7 gives 7/2 = 3, so a block at x 0 shifts X by +336.
					for( Int32 i = 0; i < columnList.Count; i++ )
					{
						PuzzleColumn list = columnList[i];
						for( Int32 j = 0; j < list.Count; j++ )
						{
							if( !list[j].IsNext ) list[j].ChangeHigherType( levelUp );
						}
					}

					// ブロック全部の演出　位置座標を合わせる
					flash_x = HorzCount;
					flash_y = VertCount-1;
					posE.X -= (x - HorzCount/2)*blockSize.X;
					posE.Y += (y - (VertCount-1)/2)*blockSize.Y;
					break;
			}

			// ノルマエリアを光らせる
			if( nutrientBlock.Type != BlockType.Insect && nutrientBlock.Type != BlockType.Lilith )
			{
				nutrientBlock.BeginNutrientScaleEffect( posS, posE, flash_x, flash_y );
			}
			else
			{
				Vector2 posET = posE;
				posET.X = posS.X;
				nutrientBlock.BeginNutrientScaleEffect( posS, posET, 1, flash_y );
				posET = posE;
				posET.Y = posS.Y;
				nutrientBlock.BeginNutrientScaleEffect( posS, posET, flash_x, 1 );
			}
			
			// ドラゴン・デーモンの場合は終了
			if( nutrientBlock.Type == BlockType.Demon || nutrientBlock.Type == BlockType.Golem || nutrientBlock.Type == BlockType.Dragon ) return;

			//
			//　以下は捕食対象をレベルアップ
			//
			
			// 上下
			if( y != -1 && y-1 >= 0 )
			{
				// Each candidate gets a random key; side neighbours join only when val reaches 4
				// and diagonals when it reaches 8. column is reassigned to a side column as each
				// is read, and the later row checks use that column's Count.
				listBlock.Add( new PuzzleBlockSortInfo(column[y-1], sRandom.GetI()%100) );
			}
			if( y != -1 && y+1 < column.Count )
			{
				listBlock.Add( new PuzzleBlockSortInfo(column[y+1], sRandom.GetI()%100) );
			}
			
			// 左右
			if( val >= 4 && x != -1 && x-1 >= 0 )
			{
				column = columnList[x-1];
				listBlock.Add( new PuzzleBlockSortInfo(column[y], sRandom.GetI()%100) );
			}
			if( val >= 4 && x != -1 && x+1 < columnList.Count )
			{
				column = columnList[x+1];
				listBlock.Add( new PuzzleBlockSortInfo(column[y], sRandom.GetI()%100) );
			}

			// 周囲8個
			if( val >= 8 && x != -1 && x-1 >= 0 && y != -1 && y-1 >= 0 )
			{
				column = columnList[x-1];
				listBlock.Add( new PuzzleBlockSortInfo(column[y-1], sRandom.GetI()%100) );
			}
			if( val >= 8 && x != -1 && x-1 >= 0 && y != -1 && y+1 < column.Count )
			{
				column = columnList[x-1];
				listBlock.Add( new PuzzleBlockSortInfo(column[y+1], sRandom.GetI()%100) );
			}
			if( val >= 8 && x != -1 && x+1 < columnList.Count && y != -1 && y-1 >= 0 )
			{
				column = columnList[x+1];
				listBlock.Add( new PuzzleBlockSortInfo(column[y-1], sRandom.GetI()%100) );
			}
			if( val >= 8 && x != -1 && x+1 < columnList.Count && y != -1 && y+1 < column.Count )
			{
				column = columnList[x+1];
				listBlock.Add( new PuzzleBlockSortInfo(column[y+1], sRandom.GetI()%100) );
			}

			// The nutrient flag is spent; candidates are sorted by key in descending order and the
			// first min(count, val) that are not IsNext are raised, so 3 candidates with val 2
			// raise 2.
			nutrientBlock.IsNutrient = false;
			Int32 nMax = listBlock.Count;
			if( val != -1 && nMax > val ) nMax = val;
			listBlock.Sort( delegate(PuzzleBlockSortInfo a, PuzzleBlockSortInfo b) {
				return a.val > b.val ? -1 : 1;
            } );
			
			// ブロックレベルアップ
			for( Int32 i = 0;i < nMax;i++ )
			{
				PuzzleBlock b = listBlock[i].block;
				if( !b.IsNext )
				{
					b.ChangeHigherType( levelUp );
				}
			}
		}
		
		// 指定のブロックを違うブロックへ変更にする
		public Boolean ChangeBlock( BlockType srcType, BlockType dstType, Int32 num )
		{
			// Converts up to num idle, non-IsNext blocks of srcType to dstType in random order,
			// with num -1 meaning all. Returns whether any candidate was found, which is true even
			// when srcType equals dstType and nothing changes.
			List<PuzzleBlockSortInfo> listBlock = new List<PuzzleBlockSortInfo>();
			
			for( Int32 i = 0;i < columnList.Count;i++ )
			{
				PuzzleColumn column = columnList[i];
				for( Int32 j = 0;j < column.Count;j++ )
				{
					PuzzleBlock b = column[j];
					if( b.Type == srcType && b.Stat == 0 && !b.IsNext )
					{
						listBlock.Add( new PuzzleBlockSortInfo(b, sRandom.GetI()%100) );
					}
				}
			}
			
			Int32 nMax = listBlock.Count;
			if( num != -1 && nMax > num ) nMax = num;
			listBlock.Sort( delegate(PuzzleBlockSortInfo a, PuzzleBlockSortInfo b) {
				return a.val > b.val ? -1 : 1;
            } );
			
			for( Int32 i = 0;i < nMax;i++ )
			{
				PuzzleBlock b = listBlock[i].block;
				if( !b.IsNext && b.Type != dstType )
				{
					b.ChangeType( dstType );
					// Blocks turned into Ojama or Clay lose their nutrient flag.
					if( dstType == BlockType.Ojama || dstType == BlockType.Clay )
					{
						b.IsNutrient = false;
					}
				}
			}
			
			return listBlock.Count > 0;
		}
		
		// 指定のブロックを違うブロックへ変更する（全部）
		public Int32 ChangeBlock( BlockType dstType, Int32 num )
		{
			// Same random conversion over every idle, non-IsNext block not already dstType; it
			// returns how many were selected, so 10 candidates with num 4 return 4.
			List<PuzzleBlockSortInfo> listBlock = new List<PuzzleBlockSortInfo>();
			
			for( Int32 i = 0;i < columnList.Count;i++ )
			{
				PuzzleColumn column = columnList[i];
				for( Int32 j = 0;j < column.Count;j++ )
				{
					PuzzleBlock b = column[j];
					if( b.Stat == 0 && b.Type != dstType && !b.IsNext )
					{
						listBlock.Add( new PuzzleBlockSortInfo(b, sRandom.GetI()%100) );
					}
				}
			}
			
			Int32 nMax = listBlock.Count;
			if( num != -1 && nMax > num ) nMax = num;
			listBlock.Sort( delegate(PuzzleBlockSortInfo a, PuzzleBlockSortInfo b) {
				return a.val > b.val ? -1 : 1;
			});
			
			for( Int32 i = 0;i < nMax;i++ )
			{
				PuzzleBlock b = listBlock[i].block;
				if( !b.IsNext && b.Type != dstType )
				{
					b.ChangeType( dstType );
					if( dstType == BlockType.Ojama || dstType == BlockType.Clay )
					{
						b.IsNutrient = false;
					}
				}
			}
			
			return nMax;
		}
		
		public Int32 ChangeColumn( PuzzleColumn col, BlockType dstType )
		{
			// Converts every non-IsNext block in the column that differs from dstType and returns
			// that count.
			Int32 nCnt = 0;
			for( Int32 i = 0;i < col.Count;i++ )
			{
				PuzzleBlock b = col[i];
				if( !b.IsNext && b.Type != dstType )
				{
					b.ChangeType( dstType );
					if( dstType == BlockType.Ojama || dstType == BlockType.Clay )
					{
						b.IsNutrient = false;
					}
					nCnt++;
				}
			}
			return nCnt;
		}
		
		public Int32 ChangeColumn( Int32 x, BlockType dstType )
		{
			// An out-of-range column index converts nothing and returns 0.
			if( x < 0 || x >= columnList.Count )	return 0;
			
			return ChangeColumn( columnList[x], dstType );
		}
		
		// ブロック出現テーブル設定
		private void InitUseBlock()
		{
			// Runs the overridable setup, copies each type's cumulative threshold from useBlockDic
			// into blockRateTable in list order, then fills the preview queue with five types per
			// column of blockCountH.
			SetupUseBlock();
			
			// 出現ブロック確率テーブルを作成
			blockRateTable = null;
			blockRateTable = new Int32[useBlockList.Count];
			for( Int32 i = 0; i < useBlockList.Count; i++ )
			{
				blockRateTable[i] = useBlockDic[useBlockList[i]];
			}
			
			// プレビュー作成
			blockTypePreview.Clear();
			for( Int32 i = 0;i < blockCountH;i++ )
			{
				blockTypePreview.Add( _GetNextBlockType() );
				blockTypePreview.Add( _GetNextBlockType() );
				blockTypePreview.Add( _GetNextBlockType() );
				blockTypePreview.Add( _GetNextBlockType() );
				blockTypePreview.Add( _GetNextBlockType() );
			}
		}
		
		// 継承先で使用ブロックの設定をする場合はこちら
		protected virtual void SetupUseBlock()
		{
			// 使用ブロック群を設定
			useBlockList.Add( BlockType.Element );
			useBlockList.Add( BlockType.Moss );
			useBlockList.Add( BlockType.Insect );
			useBlockList.Add( BlockType.Lizard );

			// それらの出現率を設定
			useBlockDic.Add( BlockType.Element,		40 );
			useBlockDic.Add( BlockType.Moss,		70 );
			useBlockDic.Add( BlockType.Insect,		90 );
			useBlockDic.Add( BlockType.Lizard,		100);
		}
		
		// ブロック出現テーブルをリセット
		public virtual void ResetUseBlockList()
		{
			// Start of the rebuild sequence: ResetUseBlockList, then AddUseBlock for each type,
			// then SetupUseBlockDic, then ReInitUseBlock.
			useBlockList.Clear();
			useBlockDic.Clear();
		}
		
		// ブロック出現テーブル追加
		public virtual void AddUseBlock( BlockType type )
		{
			libdef.assert( type != BlockType.Ojama );
			useBlockList.Add( type );
		}
		
		// ブロック出現テーブル追加した場合はこちらをコールすること
		public virtual void SetupUseBlockDic()
		{
			// Splits 100 minus ojamaRate evenly over the list as cumulative thresholds, the
			// remainder of the integer step going to the first type. With ojamaRate above 0 the
			// last list entry is skipped and Clay gets 100, so that entry must be Clay for
			// ReInitUseBlock to find its value. For example, ojamaRate 10 with list A, B, C, Clay
			// gives step 30 and thresholds 30, 60, 90, 100.
			Int32 nNum = 100 - PuzzleBase.ojamaRate;
			if( PuzzleBase.ojamaRate > 0 ) useBlockDic.Add( BlockType.Clay, 100 );
			Int32 nMax = PuzzleBase.ojamaRate > 0 ? useBlockList.Count - 2 : useBlockList.Count - 1;
			
			// ブロック出現率設定
			for( Int32 i = nMax; i >= 0; i-- )
			{
				useBlockDic.Add( useBlockList[i], nNum - ((nMax-i)*(nNum/(nMax+1))) );
			}
		}
		
		/// <summary>
		/// Rebuilds blockRateTable and replaces the whole preview with draws from the new rates;
		/// every list entry needs a useBlockDic value.
		/// </summary>
		public void ReInitUseBlock()
		{
			// 出現ブロック確率テーブルを作成
			blockRateTable = null;
			blockRateTable = new Int32[useBlockList.Count];
			for( Int32 i = 0; i < useBlockList.Count; i++ ){
				blockRateTable[i] = useBlockDic[useBlockList[i]];
			}
			
			// プレビュー作成
			blockTypePreview.Clear();
			for( Int32 i = 0;i < blockCountH;i++ )
			{
				blockTypePreview.Add( _GetNextBlockType() );
				blockTypePreview.Add( _GetNextBlockType() );
				blockTypePreview.Add( _GetNextBlockType() );
				blockTypePreview.Add( _GetNextBlockType() );
				blockTypePreview.Add( _GetNextBlockType() );
			}
		}
		
		public BlockType GetWeakestBlock()
		{
			// Moss if it is in the list, otherwise Element, whether or not Element is listed.
			if( useBlockList.Contains( BlockType.Moss ) )	return BlockType.Moss;
			
			return BlockType.Element;
		}
		
		// 次にブロックを生成する際のブロックタイプを取得
		public virtual BlockType GetNextBlockType(PuzzleBlock block)
		{
			// 先頭を返す
			BlockType type = blockTypePreview[0];
			blockTypePreview.RemoveAt(0);
			
			// 再抽選を行う
			blockTypePreview.Add( _GetNextBlockType() );
			return type;
		}
		
		public virtual void AddNextBlockTypeAtFirst( BlockType type )
		{
			// Forces type to be the very next one handed out, lengthening the queue by one.
			blockTypePreview.Insert(0, type);
		}
		
		public virtual void AddNextBlockTypeAtLast( BlockType type )
		{
			blockTypePreview.Add(type);
		}
		
		private BlockType _GetNextBlockType()
		{
			// ブロック抽選
			Int32 val = sRandom.GetI() % 100;
			for (Int32 i = 0; i < useBlockList.Count; i++)
			{
				if( val < blockRateTable[i] )
				{
					return useBlockList[i];
				}
			}
			
			libdef.assert( false );
			return useBlockList[useBlockList.Count-1];
		}

		public BlockType RandBlockType()
		{
			// Uniform pick over useBlockList that ignores the rate table.
			return useBlockList[sRandom.GetI() % useBlockList.Count];
		}

		private BlockType NextBlockType( BlockType blockType )
		{
			BlockType rand;
			// Redraws until the result differs from blockType; useBlockList needs at least one
			// other type for the loop to end.
			while(true)
			{
				rand = RandBlockType();
				if( rand != blockType ) break;
			}
			return rand;
		}

		private BlockType NextBlockType( BlockType blockType1, BlockType blockType2 )
		{
			BlockType rand;
			// Same, avoiding two types, so the list needs a third type.
			while(true)
			{
				rand = RandBlockType();
				if( rand != blockType1 && rand != blockType2 ) break;
			}
			return rand;
		}
		
		// ブロックを作る
		protected virtual void InitBlock()
		{
			// Overridable initial layout; the base version draws every block from the rate table.
			InitBlockRandom();
		}
		
		// ブロック初期配置
		public void InitBlockRandom()
		{
			// ブロックを１つランダムに作る
			for (Int32 i = 0; i < columnList.Count; i++) {
				// Each block is drawn from the weighted table and made touchable, slidable and
				// clashable; the top block of each column is flagged IsNext.
				PuzzleColumn column = columnList[i];
				for (Int32 j = 0; j < column.Count; j++) {
					column[j].Type = _GetNextBlockType();
					if( j == column.Count-1 ) column[j].IsNext = true;
					column[j].Touchable = true;
					column[j].Slidable  = true;
					column[j].Clashable = true;
				}
			}
			
			// ブロックのレベルを最大減らす
			// つまり揃ってる個所を崩して設置
			if( ojamaRate > 0 ) {
				// Only when ojamaRate is above 0, a second pass redraws a block when the two
				// blocks left of it or the two below it match by CompareTypeTo. The pick is
				// uniform among the other types, so the block differs from that pair; this pass
				// ignores the rate table.
				for (Int32 i = 0; i < columnList.Count; i++) {
					PuzzleColumn column = columnList[i];
					for (Int32 j = 0; j < column.Count; j++) {
						PuzzleBlock block = column[j];
						BlockType type = block.Type;
						Int32 leftTypeInt = -1;
						Int32 underTypeInt = -1;
						// 左二つが揃ってる
						if( i > 1 )
						{
							// Left pairs compare the same row in columns i-1 and i-2, bottom pairs
							// rows j-1 and j-2 of this column; at i 3, columns 2 and 1 are
							// checked.
							if( columnList[i - 1][j].CompareTypeTo(columnList[i - 2][j]) )
							{
								leftTypeInt = (Int32)(columnList[i - 1][j].Type);
							}
						}
						// 下二つが揃ってる
						if( j > 1 )
						{
							if( column[j - 1].CompareTypeTo(column[j - 2]) )
							{
								underTypeInt = (Int32)(column[j - 1].Type);
							}
						}
						// 完全に戻す
						if( leftTypeInt != -1 && underTypeInt != -1 )
						{
							type = NextBlockType( (BlockType)leftTypeInt, (BlockType)underTypeInt );
						}
						// 左側だけ戻す
						else if( leftTypeInt != -1 )
						{
							type = NextBlockType( (BlockType)leftTypeInt );
						}
						// 下側だけ戻す
						else if( underTypeInt != -1 )
						{
							type = NextBlockType( (BlockType)underTypeInt );
						}
						
						block.Type = type;
						if( j == column.Count-1 ) block.IsNext = true;
					}
				}
			}
		}
		
		// ブロック破壊エフェクト開始
		public void BeginDeleteEffect( BlockType type, float x, float y )
		{
			// Starts the first idle break effect; when every pool entry is drawing, no effect is
			// shown.
			for (Int32 i = 0; i < deleteEffect.Count; i++) {
				PuzzleDeleteEffect effect = deleteEffect[i];
				if( !effect.IsDraw )
				{
					effect.Start( type, x, y );
					break;
				}
			}
		}
		
		// スライドエフェクト開始
		public void BeginSlideEffect( PuzzleBlock src, PuzzleBlock dst )
		{
			// Same pooling over the slide effects.
			for (Int32 i = 0; i < slideEffect.Count; i++) {
				PuzzleSlideEffect effect = slideEffect[i];
				if( !effect.IsDraw )
				{
					effect.Start( src, dst );
					break;
				}
			}
		}
		
	    public PuzzleBlock GetBlock( Int32 x, Int32 y )
	    {
			// x is the column and y the index from the bottom; neither is range-checked.
			return columnList[x][y];
	    }
		
		public List<PuzzleColumn> GetBlockColumnList()
		{
			// Returns the board's own list instance, so changes made through it act on the board.
			return columnList;
		}
		
		// 対象のカラムを取得する
		public PuzzleColumn GetBlockColumn( Int32 x )
		{
			// Returns null rather than throwing for an out-of-range column.
			if( x < 0 || x >= columnList.Count )	return null;
			
			return columnList[x];
		}

		public List<BlockType> GetUseBlockList()
		{
			return useBlockList;
		}
		
		// ブロック全部を落とす
		public void DropBlockAll()
		{
			// ドロップブロックリストを作る
			for( Int32 i = 0;i < dropList.Count;i++ )
			{
				// Rebuilds every column's drop list without first checking for waiting blocks,
				// unlike DropBlock.
				PuzzleBlockDropList dropBlockList = dropList[i];
				columnList[i].CreateDropList( ref dropBlockList );
			}
		}
		
		// ブロック全部をターゲット状態を解除
		public void ClearBlockTarget()
		{
			for( Int32 i = 0;i < columnList.Count;i++ )
			{
				PuzzleColumn column = columnList[i];
				for( Int32 j = 0;j < column.Count;j++ )
				{
					column[j].IsTarget = false;
				}
			}
		}

		public void BeginShake()
		{
			// Builds a 20-frame shake: frames 0 and 19 are set to 0, and frames 1 to 18 to -level
			// on odd and +level on even indexes. frame (2) is passed as the third argument, except
			// frame/2 (1) for frames 0 and 18. Update copies the animation's value into offsetX
			// until it ends.
			Int32 level = 10;
			Int32 frame = 2;
			shakeAnim.Resume();
			shakeAnim.Reset();
			shakeAnim.SetFrame( 0, 0, frame/2, 0, null );
			for( UInt32 i = 1;i < 19;i++ )
			{
				shakeAnim.SetFrame( i, (i % 2 == 1) ? -level : level, i < 18 ? frame : frame/2, -99999999, null);
			}
			shakeAnim.SetFrame( 19, 0, 0, 0, null );
			shakeAnim.SetForward();
		}
	}
}
