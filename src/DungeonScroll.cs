/*
 * Draws a vertically scrolling dungeon floor: a fixed floor image, 13 tile slots and an exit with
 * a door, with the art set picked from heroIndex in four bands. The constructor loads the sprites,
 * lays the slots one tile height apart, then SetTile and SetTileNext fill each slot's current and
 * upcoming sprite. While IsScroll is set, Update advances moveAnim, and each time it ends it moves
 * every slot and the exit up by one tile height and restarts it. Draw adds the animation's current
 * value to each Y, so motion looks smooth between those steps.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia {
	/// <summary>
	/// One tile slot's position and sprite, plus next, the tileSprite index it takes when it wraps;
	/// being a struct, it must be changed through the tileInfo array element, never through a copy.
	/// </summary>
	public struct DungeonTileInfo {
		//var
		private float		x ;
		private float		y ;
		private Sprite2D	tileSp ;
		public int			next;
		//get/set
		public float  X {
			get{return x;}
			set{(x) = value;}
		}
		public float Y {
			get{return y;}
			set{(y) = value;}
		}
		public Sprite2D TileSp {
			get{return tileSp;}
			set{tileSp = value;}
		}
	}

	public class DungeonScroll : libdef, IDisposable {
		//定数
		private const int		tileMax	= 13;
		private const int		scrollInterval		= 15;
		//static
		protected Sprite2D		floorSprite;
		protected Sprite2D		exitBackSprite;
		protected Sprite2D		exitSprite;
		protected Sprite2D		doorSprite;
		protected Sprite2D[]	tileSprite			= new Sprite2D[4];
		/// <summary>
		/// Slots span Y = 0 to 12 tile heights and are recycled in place by Update.
		/// </summary>
		DungeonTileInfo[] tileInfo	= new DungeonTileInfo[tileMax];

		//var
		private float			x;
		private float			y;
		private float			z;
		private Vector2			exitPos;
		private Animation		moveAnim;
		private bool			isScroll;
		private bool			isTutorial;
		private bool			isEnter;
		private bool			isOpen;

		//get/set
		public float X{
			get{return x;}
			set{x = value;}
		}
		public float Y{
			get{return y;}
			set{y = value;}
		}
		public float Z{
			get{return z;}
			set{z = value;}
		}
		public bool IsScroll{
			get{return isScroll;}
			set{isScroll = value;}
		}
		public bool IsTutorial{
			get{return isTutorial;}
			set{isTutorial = value;}
		}
		public bool IsEnter{
			get{return isEnter;}
			set{isEnter = value;}
		}
		public bool IsOpen{
			get{return isOpen;}
			set{isOpen = value;}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DungeonScroll(int heroIndex){
			// The floor and exit sprites load with PuzzleMain.asyncLoad, so their size and
			// position are set in the load callbacks.
			floorSprite		= new Sprite2D("/Application/C/puzzleData/puz_hangout.png", PuzzleMain.asyncLoad);
			floorSprite.SetOnLoadDelegate(delegate(){
				floorSprite.SetDefaultSize();
				floorSprite.X	= (floorSprite.Width / 2) + (PuzzleMain.isMirror ? 740 : 0);
				floorSprite.Y	= (floorSprite.Height / 2);
			});

			// The fourth set stays when heroIndex + 1 is above 80; for example, heroIndex 35 gives
			// 36, which falls in the 50 band and picks set 2.
			string backStr = "puz_hangout_back4";
			string flontStr = "puz_hangout_front4";
			string doorStr = "puz_hangout_door4";

			if(heroIndex + 1 <= 20) {
				backStr = "puz_hangout_back1";
				flontStr = "puz_hangout_front1";
				doorStr = "puz_hangout_door1";
			}
			else if(heroIndex + 1 <= 50) {
				backStr = "puz_hangout_back2";
				flontStr = "puz_hangout_front2";
				doorStr = "puz_hangout_door2";
			}
			else if(heroIndex + 1 <= 80) {
				backStr = "puz_hangout_back3";
				flontStr = "puz_hangout_front3";
				doorStr = "puz_hangout_door3";
			}

			exitBackSprite	= new Sprite2D("/Application/C/puzzleData/"	+ backStr	+ IMAGE_FORMAT, PuzzleMain.asyncLoad);
			exitBackSprite.SetOnLoadDelegate(delegate(){
				exitBackSprite.SetDefaultSize();
			});
			// Mirrored, the exit X is 288 + 790 - 28 = 1050; otherwise it is 288 - 70 - 28 = 190.
			exitPos.X = 288 + (PuzzleMain.isMirror ? 790 : -70) - 28;
			exitPos.Y = Display.Height2D / 2 - SCREEN_H + 100;

			exitSprite		= new Sprite2D("/Application/C/puzzleData/"	+ flontStr	+ IMAGE_FORMAT, PuzzleMain.asyncLoad);
			exitSprite.SetOnLoadDelegate(delegate(){
				exitSprite.SetDefaultSize();
			});

			doorSprite		= new Sprite2D("/Application/C/puzzleData/"	+ doorStr	+ IMAGE_FORMAT, PuzzleMain.asyncLoad);
			doorSprite.SetOnLoadDelegate(delegate(){
				doorSprite.SetDefaultSize();
			});

			// Tile images load with false rather than asyncLoad, and the slot loop below reads
			// tileSprite[0].Width and Height right away.
			tileSprite[0]	= new Sprite2D("/Application/C/puzzleData/puz_hangout_tile1.png",false);
			tileSprite[0].SetOnLoadDelegate(delegate(){
				tileSprite[0].SetDefaultSize();
				tileSprite[0].X	= (tileSprite[0].Width / 2) + (PuzzleMain.isMirror ? 740 : 0);
				tileSprite[0].Y	= -100;
			});
			tileSprite[1]	= new Sprite2D("/Application/C/puzzleData/puz_hangout_tile2.png",false);
			tileSprite[1].SetOnLoadDelegate(delegate(){
				tileSprite[1].SetDefaultSize();
				tileSprite[1].X	= (tileSprite[1].Width / 2) + (PuzzleMain.isMirror ? 740 : 0);
				tileSprite[1].Y	= 100;
			});
			tileSprite[2]	= new Sprite2D("/Application/C/puzzleData/puz_hangout_tile3.png",false);
			tileSprite[2].SetOnLoadDelegate(delegate(){
				tileSprite[2].SetDefaultSize();
				tileSprite[2].X	= (tileSprite[2].Width / 2) + (PuzzleMain.isMirror ? 740 : 0);
				tileSprite[2].Y	= 100;
			});
			tileSprite[3]	= new Sprite2D("/Application/C/puzzleData/puz_hangout_tile4.png",false);
			tileSprite[3].SetOnLoadDelegate(delegate(){
				tileSprite[3].SetDefaultSize();
				tileSprite[3].X	= (tileSprite[3].Width / 2) + (PuzzleMain.isMirror ? 740 : 0);
				tileSprite[3].Y	= 100;
			});

			//info初期化
			for(int i = 0; i < tileMax; i++) {
				tileInfo[i] = new DungeonTileInfo();
				tileInfo[i].X		= (tileSprite[0].Width / 2) + (PuzzleMain.isMirror ? 740 : 0);
				// Every slot uses the height of tileSprite[0], so all four tile images are treated
				// as having that height.
				tileInfo[i].Y		= (tileSprite[0].Height * i);
				tileInfo[i].TileSp	= tileSprite[0];
				tileInfo[i].next	= 0;
			}
			// 初期化時だけ通る
			SetTile(heroIndex);

			// scrollの始め用に次の牌をセット(初期化)
			SetTileNext(heroIndex);

			// 流れるので1秒だからmax 15 * elapsedTime 0.066平均
			moveAnim	= new Animation(2, true, false);
			// The offset runs from 0 to minus one tile height, and Draw adds it to every tile and
			// exit Y.
			moveAnim.SetFrame(0, 0,					scrollInterval);
			moveAnim.SetFrame(1, -tileSprite[0].Height,	0);
			moveAnim.SetForward();

			IsScroll	= false;
		}
		
		
		//==============================
		//種類セット
		//==============================
		public void SetTile(int heroIndex) {
		
			// Uses the same bands as the exit art: heroIndex + 1 up to 20, 50, 80 or above picks
			// tileSprite 0 to 3 for every slot at once.
			for(int i = 0; i < tileMax; i++) {
				if(heroIndex + 1 <= 20) {
					tileInfo[i].TileSp = tileSprite[0];				
				}
				else if (heroIndex + 1 <= 50) {
					tileInfo[i].TileSp = tileSprite[1];
				}
				else if (heroIndex + 1 <= 80) {
					tileInfo[i].TileSp = tileSprite[2];
				}
				else {
					tileInfo[i].TileSp = tileSprite[3];
				}
			}
		}


		//==============================
		//次の種類セット
		//==============================
		public void SetTileNext(int heroIndex) {
			// Only stores the band index; slots take that sprite when they wrap in Update, so
			// tiles already on screen keep their look.
			for(int i = 0; i < tileMax; i++) {
				if(heroIndex + 1 <= 20) {
					tileInfo[i].next = 0;
				}
				else if (heroIndex + 1 <= 50) {
					tileInfo[i].next = 1;
				}
				else if (heroIndex + 1 <= 80) {
					tileInfo[i].next = 2;
				}
				else {
					tileInfo[i].next = 3;
				}
			}
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		public void Dispose(){
			// Sprites are disposed and their fields cleared, so Draw and Update must not run after
			// this.
			floorSprite.Dispose();
			floorSprite	= null;

			exitBackSprite.Dispose();
			exitBackSprite = null;
			exitSprite.Dispose();
			exitSprite	= null;
			doorSprite.Dispose();
			doorSprite	= null;
			for(int i = 0; i < tileSprite.Length; i++) { 
				tileSprite[i].Dispose(); 
				tileSprite[i] = null; 
			} 
		}

		/// <summary>
		/// フレーム計算
		/// </summary>
		/// <param name='elapsedTime'>
		/// Elapsed time since last call.
		/// </param>
		public void Update(float elapsedTime){
			if(!IsScroll){	return;	}
			if(!moveAnim.IsSuspend()){	moveAnim.Process(elapsedTime);	}

			// On a finished step, the full offset is written into the positions and the animation
			// restarts at 0, so the drawn Y does not jump.
			if(moveAnim.IsEndAnimation()){
				
				for(int i = 0; i < tileMax; i++) {
					tileInfo[i].Y	-= tileSprite[0].Height;
					//scroll値が牌の高さによって動くようにする
					if(tileInfo[i].Y <= -tileSprite[0].Height) {
						// With tile height h, the slot at 0 moves to -h, meets the test and goes
						// to 12h, while the slots at h to 12h move to 0 to 11h. The 13 slots
						// therefore keep filling 0 to 12h.
						tileInfo[i].Y = (tileSprite[0].Height * 12);
						// 次の牌をセットしてある変数から次の牌をセット
						tileInfo[i].TileSp = tileSprite[tileInfo[i].next];
					}
				}

				exitPos.Y -= tileSprite[0].Height;
				moveAnim.Reset();
				moveAnim.SetFrame(0, 0,					scrollInterval);
				moveAnim.SetFrame(1, -tileSprite[0].Height,	0);
				moveAnim.SetForward();
			}
		}

		/// <summary>
		/// 描画
		/// </summary>
		public void Draw(){
			//背景
			floorSprite.Z	= Z - 1.0f;
			floorSprite.Draw();
			//階段
			if(exitPos.Y > -300 && !IsTutorial){
				// The exit is skipped in tutorial mode and once its Y has scrolled to -300 or
				// less; the front piece is drawn 117 below the back.
				exitBackSprite.X = exitPos.X;
				exitBackSprite.Y = exitPos.Y + moveAnim.GetNowValue();
				exitBackSprite.Z = Z - 0.5f;
				exitBackSprite.Draw();
				exitSprite.X	= exitPos.X;
				exitSprite.Y	= exitPos.Y + moveAnim.GetNowValue() + 117;
				// The front piece uses Z - 0.5 while IsEnter is set and Z - 10 otherwise, against
				// Z - 1 for the floor, Z - 11 for the door and Z for the tiles.
				exitSprite.Z	= Z - (isEnter ? 0.5f : 10.0f);
				exitSprite.Draw();
			
				//ドア
				if(!IsEnter && !IsOpen){
					// The door is drawn only while neither IsEnter nor IsOpen is set, 182 below
					// the exit Y.
					doorSprite.X  = exitPos.X;
					doorSprite.Y  = exitPos.Y + moveAnim.GetNowValue() + 226 - 44;
					doorSprite.Z  = Z - 11.0f;
					doorSprite.Draw();
				}
			}

			//背景タイル
			for(int i = 0; i < tileMax; i++) {
				if(tileInfo[i].TileSp == null){continue;}

				tileInfo[i].TileSp.X	= tileInfo[i].X;
				// A slot shares its Sprite2D with other slots, so the sprite is repositioned for
				// each slot just before it is drawn.
				tileInfo[i].TileSp.Y	= tileInfo[i].Y + moveAnim.GetNowValue();
				tileInfo[i].TileSp.Z	= Z;
				tileInfo[i].TileSp.Draw();
			}
		}

		/// <summary>
		/// 再生位置のリセット
		/// </summary>
		public void Reset(){
			// Resets the exit and the animation frames only; the slot positions and sprites stay
			// as they are.
			exitPos.X = 288 + (PuzzleMain.isMirror ? 790 : -70) - 28;
			exitPos.Y = Display.Height2D / 2 - SCREEN_H + 100;
			moveAnim.Reset();
			moveAnim.SetFrame(0, 0,					scrollInterval);
			moveAnim.SetFrame(1, -tileSprite[0].Height,	0);
		}
	}
}
