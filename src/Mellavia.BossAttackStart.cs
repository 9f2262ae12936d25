/*
 * Plays the short intro shown before a boss attack. A backdrop is chosen from the hero index, and
 * four mask bands part to reveal it. The title then slides up while the hero walks to the centre.
 * The hero switches to a win pose while its job, name and quoted comment type out, then walks off
 * as the screen fades. The constructor builds every sprite and animation in its starting or
 * suspended state. TaskAction drives them each frame through the outer Phase (Start, FadeIn, Proc,
 * FadeOut, Finish) and, inside Proc, through the integer sub-step phase from 0 to 4. TaskDraw
 * reads the same positions and sub-step, so the win pose is drawn exactly while phase is 3.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public class BossAttackStart : MellaviaTask
	{
		protected TextLabel labelTitle;
		protected Animation labelWaitAnim;
		protected Animation labelMoveAnim;

		protected Sprite2D backSp;
		protected Sprite2D frontSp;
		
		protected Sprite2D maskSp;
		/// <summary>
		/// Centre and size of each band drawn with the single maskSp: index 0 is the top half, 1
		/// the bottom half, 2 the left half and 3 the right half.
		/// </summary>
		protected Vector2[] maskPos = new Vector2[4];
		protected Vector2[] maskSize = new Vector2[4];
		protected Animation[] maskAnim = new Animation[4];
		
		protected FrameAnimation heroWalk;
		protected FrameAnimation heroWin;
		protected Animation heroMoveAnim;
		protected Animation heroWaitAnim;
		
		protected TextLabel labelName;
		protected TextLabel labelComment;
		
		protected Animation msgAnim;

		protected EndlessInfo endlessInfo;

		/// <summary>
		/// Sub-step inside MellaviaPhase.Proc: 0 title pause, 1 side bands open, 2 top and bottom
		/// bands open while the title and hero move, 3 win pose and message, 4 walk-off.
		/// </summary>
		protected int phase = 0;
		/// <summary>
		/// Number of comment characters revealed so far; it rises by one each time msgAnim ends and
		/// is clamped to the comment's length.
		/// </summary>
		protected int msgNum = 0;
		public BossAttackStart(EndlessInfo info, int heroIndex, int backIndex)
		{
			// Only the last two digits choose the backdrop. For example, 145 becomes 45, which
			// falls in the 20–49 range and picks demoBack2/demoFront2.
			heroIndex %= 100;
			endlessInfo = info;
			
			GameScene.InitFont();
			
			string back;
			string front;
			back = "demoBack4";
			front = "demoFront4";
			// Indices 80–99 keep the demoBack4/demoFront4 defaults set above.
			if (heroIndex < 20) {
				back = "demoBack";
				front = "demoFront";
			} else if (heroIndex < 50) {
				back = "demoBack2";
				front = "demoFront2";
			} else if (heroIndex < 80) {
				back = "demoBack3";
				front = "demoFront3";
			}
			
			frontSp = new Sprite2D("/Application/C/demoData/" + front + IMAGE_FORMAT, PuzzleMain.asyncLoad);
			frontSp.SetOnLoadDelegate(delegate(){
				frontSp.SetDefaultSize();
			});
			frontSp.X = Display.Width2D / 2;
			frontSp.Y = Display.Height2D / 2 + 110;
			backSp = new Sprite2D("/Application/C/demoData/" + back + IMAGE_FORMAT, PuzzleMain.asyncLoad);
			backSp.SetOnLoadDelegate(delegate(){
				backSp.SetDefaultSize();
			});
			backSp.X = Display.Width2D / 2;
			backSp.Y = Display.Height2D / 2;
			
			// One mask sprite is created here and redrawn four times per frame with the positions
			// and sizes held in maskPos and maskSize.
			maskSp = new Sprite2D("/Application/C/UI/Common/bg_fade.png", false);
			maskSp.SetOnLoadDelegate(delegate(){
				maskSp.SetDefaultSize();
			});
			maskSp.X = Display.Width2D / 2;
			maskSp.Y = Display.Height2D / 2;
			
			int frame = 10;
			// Each band gets a two-key animation along one axis and stays suspended until a Proc
			// sub-step resumes it. The top and bottom bands move outward by half their height (a
			// quarter of the screen); the left and right bands move by their full width.
			for (int i = 0; i < 4; i++) {
				maskAnim[i] = new Animation(2, true, false, 0);
				switch (i) {
				case 0:
					maskPos[i].X = Display.Width2D / 2;
					maskPos[i].Y = Display.Height2D / 4 - 1;
					
					maskSize[i].X = Display.Width2D;
					maskSize[i].Y = Display.Height2D / 2;
					
					maskAnim[i].SetFrame(0, maskPos[i].Y, frame, -99999999);
					maskAnim[i].SetFrame(1, maskPos[i].Y - maskSize[i].Y / 2, 0, -99999999);
					break;
				case 1:
					maskPos[i].X = Display.Width2D / 2;
					maskPos[i].Y = Display.Height2D * 3 / 4 + 1;
					
					maskSize[i].X = Display.Width2D;
					maskSize[i].Y = Display.Height2D / 2;
					
					maskAnim[i].SetFrame(0, maskPos[i].Y, frame, -99999999);
					maskAnim[i].SetFrame(1, maskPos[i].Y + maskSize[i].Y / 2, 0, -99999999);
					break;
				case 2:
					maskPos[i].X = Display.Width2D / 4;
					maskPos[i].Y = Display.Height2D / 2;
					
					maskSize[i].X = Display.Width2D / 2;
					maskSize[i].Y = Display.Height2D;
					
					maskAnim[i].SetFrame(0, maskPos[i].X, frame, -99999999);
					maskAnim[i].SetFrame(1, maskPos[i].X - maskSize[i].X, 0, -99999999);
					break;
				case 3:
					maskPos[i].X = Display.Width2D * 3 / 4;
					maskPos[i].Y = Display.Height2D / 2;
					
					maskSize[i].X = Display.Width2D / 2;
					maskSize[i].Y = Display.Height2D;
					
					maskAnim[i].SetFrame(0, maskPos[i].X, frame, -99999999);
					maskAnim[i].SetFrame(1, maskPos[i].X + maskSize[i].X, 0, -99999999);
					break;
				}
				maskAnim[i].SetForward();
				maskAnim[i].Suspend();
			}
			
			labelTitle = new TextLabel(GameScene.mellaviaFont, UIStringTable.Get(UIStringID.ID_GAMESTART_BOSS), Display.Width2D/2, Display.Height2D/2-60);
			// Keys from 0 to 1, with 30 on the first key, give the pause that sub-step 0 waits out
			// before the side bands open.
			labelWaitAnim = new Animation(2, true, false, 0);
			labelWaitAnim.SetFrame(0, 0, 30, -99999999);
			labelWaitAnim.SetFrame(1, 1, 30, -99999999);
			labelWaitAnim.SetForward();
			labelMoveAnim = new Animation(2, true, false, 0);
			// Moves the title up by a quarter of the screen height in sub-step 2, together with
			// the top and bottom bands.
			labelMoveAnim.SetFrame(0, labelTitle.Y, frame, -99999999);
			labelMoveAnim.SetFrame(1, labelTitle.Y - Display.Height2D / 4, 0, -99999999);
			labelMoveAnim.SetForward();
			labelMoveAnim.Suspend();

			// Same hero type and colour built twice, with 3 and 8 respectively; TaskDraw shows one
			// or the other depending on the sub-step.
			heroWalk = DungeonHero.CreateHeroAnimation(info.GetHeroType(heroIndex), info.GetColor(heroIndex), 3, true);
			heroWin = DungeonHero.CreateHeroAnimation(info.GetHeroType(heroIndex), info.GetColor(heroIndex), 8, false);
			
			heroWalk.X = Display.Width2D / 2 - 150;
			// Both animations share one baseline. heroWin.X is not set here; TaskDraw copies it
			// from heroWalk.X.
			heroWalk.Y = heroWin.Y = Display.Height2D * 3 / 4 - 42;
			
			heroMoveAnim = new Animation(2,true,false,0);
			heroMoveAnim.Suspend();
			heroWaitAnim = new Animation(2,true,false,0);
			heroWaitAnim.Suspend();
			
			string str = info.GetJob(heroIndex) + " " + info.GetFullName(heroIndex);
			labelName = new TextLabel(GameScene.mellaviaFont, str, Display.Width2D/2, Display.Height2D-105);
			labelName.AlignH = TextLabel.TextAlign.Center;
			str = "「" + info.GetMsgComment(heroIndex) + "」";
			labelComment = new TextLabel(GameScene.mellaviaFont, str, Display.Width2D/2, Display.Height2D-70);
			labelComment.AlignH = TextLabel.TextAlign.Center;
			
			// Starts with no characters drawn so the comment types out during sub-step 3.
			labelComment.DrawNum = msgNum;
			msgAnim = new Animation(2,true,false,0);

			// Begins in Start with a black-out already started and processed once, so the first
			// TaskAction can start the music and fade in.
			Phase = MellaviaPhase.Start;
			Fade.StartBlackOut(0);
			Fade.Process();
			TextureManager.InitSyncLoad();			
		}
		
		public override void Dispose()
		{
			backSp.Dispose();
			backSp = null;
			frontSp.Dispose();
			frontSp = null;
			maskSp.Dispose();
			maskSp = null;

			heroWalk.Dispose();
			heroWalk = null;
			heroWin.Dispose();
			heroWin = null;
			
			base.Dispose();
		}
		
		public override void TaskAction()
		{
			// Texture loading and the fade advance on every call, whatever the phase.
			TextureManager.SyncLoad();
			Fade.Process();
			
			switch (Phase)
			{
			case MellaviaPhase.Start:
				// Start lasts a single call: it starts the music and the fade-in, and Proc begins
				// once the fade reports complete.
				SoundDef.PlayBGM("/Application/SoundData/bgm/11_ExStageStart_(091021).mp3", 0f, true, 0d, 0d);
				Phase = MellaviaPhase.FadeIn;
				Fade.StartBlackIn();
				break;
			case MellaviaPhase.FadeIn:
				if (Fade.IsComplete()) Phase = MellaviaPhase.Proc;
				break;
			case MellaviaPhase.Proc:
				// The walking animation keeps cycling in every sub-step, even while the hero
				// stands still in sub-steps 0 and 1.
				heroWalk.Update(elapsedTime);
				switch (phase)
				{
				case 0:
					labelWaitAnim.Process(elapsedTime);
					if (labelWaitAnim.IsSuspend() == false && labelWaitAnim.IsEndAnimation())
					{
						labelWaitAnim.Suspend();
						maskAnim[2].Resume();
						maskAnim[3].Resume();

						phase++;
					}
					break;
				case 1:
					maskAnim[2].Process(elapsedTime);
					maskAnim[3].Process(elapsedTime);
					maskPos[2].X = maskAnim[2].GetNowValue();
					maskPos[3].X = maskAnim[3].GetNowValue();
					
					// The title, the top and bottom bands and the hero start together only after
					// both side bands have finished.
					if (maskAnim[2].IsEndAnimation() && maskAnim[3].IsEndAnimation())
					{
						maskAnim[2].Suspend();
						maskAnim[3].Suspend();
						
						labelMoveAnim.Resume();
						maskAnim[0].Resume();
						maskAnim[1].Resume();
						
						heroMoveAnim.Resume();
						// The hero walks 150 units from left of centre to the centre, with 30 on
						// the first key.
						heroMoveAnim.SetFrame(0, Display.Width2D / 2 - 150, 30, -99999999);
						heroMoveAnim.SetFrame(1, Display.Width2D / 2, 0, -99999999);
						
						phase++;
					}
					break;
				case 2:
					labelMoveAnim.Process(elapsedTime);
					labelTitle.Y = labelMoveAnim.GetNowValue();
					
					maskAnim[0].Process(elapsedTime);
					maskAnim[1].Process(elapsedTime);

					maskPos[0].Y = maskAnim[0].GetNowValue();
					maskPos[1].Y = maskAnim[1].GetNowValue();

					heroMoveAnim.Process(elapsedTime);
					heroWalk.X = heroMoveAnim.GetNowValue();
					
					// Sub-step 3 starts only when all four animations have finished, so the
					// slowest one sets the timing.
					if (heroMoveAnim.IsEndAnimation() && labelMoveAnim.IsEndAnimation() && maskAnim[0].IsEndAnimation() && maskAnim[1].IsEndAnimation())
					{
						maskAnim[0].Suspend();
						maskAnim[1].Suspend();
						
						heroWaitAnim.Resume();
						// heroWaitAnim, with 90 on its first key, sets how long the win pose stays
						// before the walk-off. msgAnim, with 1 on its first key, paces the typing.
						heroWaitAnim.SetFrame(0, 0, 90, -99999999);
						heroWaitAnim.SetFrame(1, 1, 0, -99999999);
						
						msgAnim.SetFrame(0, 0, 1, -99999999);
						msgAnim.SetFrame(1, 1, 0, -99999999);
						
						phase++;
					}
					break;
				case 3:
					heroWin.Update(elapsedTime);

					msgAnim.Process(elapsedTime);
					if (msgAnim.IsEndAnimation())
					{
						// Rewound and keyed again each time it ends, so it fires once per revealed
						// character.
						msgAnim.Reset();
						msgAnim.SetFrame(0, 0, 1, -99999999);
						msgAnim.SetFrame(1, 1, 0, -99999999);
						
						msgNum++;
						// For example, a 12-character comment stops at 12 while msgAnim keeps
						// firing.
						if (msgNum > labelComment.Text.Length)
						{
							msgNum = labelComment.Text.Length;
						}
						labelComment.DrawNum = msgNum;
					}
	
					heroWaitAnim.Process(elapsedTime);
					if (heroWaitAnim.IsEndAnimation())
					{
						// The walk-off starts from heroWin.X, which TaskDraw last copied from
						// heroWalk.X, and moves 900 units right with 180 on the first key. The
						// outer phase becomes FadeOut in the same call, so the FadeOut branch
						// carries the walk on.
						heroMoveAnim.Reset();
						heroMoveAnim.SetFrame(0, heroWin.X, 180, -99999999);
						heroMoveAnim.SetFrame(1, heroWin.X + 900, 0, -99999999);
						Phase = MellaviaPhase.FadeOut;
						Fade.StartBlackOut();
						phase++;
					}
					break;
				case 4:
					heroWalk.Update(elapsedTime);
					heroMoveAnim.Process(elapsedTime);
					heroWalk.X = heroMoveAnim.GetNowValue();
					break;
				}
				// A touch during sub-step 3 skips straight to the fade-out without reaching
				// sub-step 4. The hero then keeps the win pose and does not walk off while the
				// screen fades.
				if (phase == 3)	{
					if (libdef.g_Touch.touchScreen(TouchStatus.Down)) {
						Phase = MellaviaPhase.FadeOut;
						Fade.StartBlackOut();
					}
				}
				break;
			case MellaviaPhase.FadeOut:
				// Only the timed exit from sub-step 3 arrives here with phase 4; the hero keeps
				// walking until the fade completes.
				if (phase == 4)
				{
					heroWalk.Update(elapsedTime);
					heroMoveAnim.Process(elapsedTime);
					heroWalk.X = heroMoveAnim.GetNowValue();
				}
				
				if (Fade.IsComplete())
				{
					Phase = MellaviaPhase.Finish;
					SoundDef.StopBGM(1.0f);
				}
				break;
			}
		}
		
		public override void TaskDraw()
		{
			// The fade is drawn before the early return, so it is the only thing drawn during
			// Start.
			Fade.Draw();
			if (Phase == MellaviaPhase.Start) return;
			
			// Fixed Z values layer the scene: title 400, masks 500, foreground 800, hero 900,
			// background 1000.
			labelTitle.Z = 400;
			labelTitle.Draw();

			maskSp.Z = 500;
			frontSp.Z = 800;
			frontSp.Draw();
			backSp.Z = 1000;
			backSp.Draw();
			// maskSp is moved and resized before each draw, so all four bands share one sprite.
			for (int i = 0; i < 4; i++)
			{
				maskSp.X = maskPos[i].X;
				maskSp.Y = maskPos[i].Y;
				maskSp.Width = maskSize[i].X;
				maskSp.Height = maskSize[i].Y;
				maskSp.Draw();
			}

			if (phase == 3)
			{
				// heroWin follows the walking animation's X, and that copied X later seeds the
				// walk-off start in TaskAction.
				heroWin.X = heroWalk.X;
				heroWin.Z = 900;
				heroWin.Draw();
				
				labelName.Z = labelTitle.Z;
				labelName.Draw();
				labelComment.Z = labelTitle.Z;
				labelComment.Draw();
			}
			else 
			{
				// Walking frames are always drawn mirrored horizontally.
				heroWalk.ReverseH(true);
				heroWalk.Z = 900;
				heroWalk.Draw();
			}
		}
	}
}
