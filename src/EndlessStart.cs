/*
 * Plays a stage's opening sequence. A lead hero walks in and is swapped for a second sprite while
 * a comment is revealed one character at a time. It then walks off with nine more heroes before
 * the screen fades. The constructor builds the nine followers and their X animations from the
 * stage index, and TaskAction steps the outer Phase (Start, FadeIn, Proc, FadeOut, Finish) and,
 * inside Proc, the inherited phase counter from 0 to 4. TaskDraw reads the same phase to choose
 * which sprite and labels to show, and it writes heroWin.X, which TaskAction reads when phase 3
 * ends.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;

namespace Mellavia
{
	public class EndlessStart : BossAttackStart
	{
		TextLabel		labelOther;
		FrameAnimation[]otherWalk = new FrameAnimation[9];
		Animation[]		otherAnim = new Animation[9];
		Animation		waitAnim;
		/// <summary>
		/// Four candidate start X positions for the followers, chosen by the stage index modulo
		/// 100: for example 35 falls in 20..49 and gives 380.
		/// </summary>
		float[]			exitX = new float[] {233,380,380,346};
		float			baseX;
		
		/// <summary>
		/// The base call gets heroIndex before the modulo below, so 135 reaches the base unchanged
		/// while everything else in this constructor uses 35.
		/// </summary>
		public EndlessStart(EndlessInfo info, int heroIndex):base(info,heroIndex+9,heroIndex)
		{
			heroIndex %= 100;
			if(heroIndex < 20){
				baseX = exitX[0];
			}
			else if(heroIndex < 50){
				baseX = exitX[1];
			}
			else if(heroIndex < 80){
				baseX = exitX[2];
			}
			else{
				baseX = exitX[3];
			}

			// Followers use the nine indices after the reduced stage index, so stage 35 loads
			// heroes 35 to 43 from info.
			for (int i = 0; i < 9; i++)
			{
				otherWalk[i] = DungeonHero.CreateHeroAnimation(info.GetHeroType(heroIndex+i), info.GetColor(heroIndex+i), 3, true);
				otherWalk[i].X = baseX;
				// The chained assignment puts the followers, heroWalk and heroWin on one shared
				// ground line.
				otherWalk[i].Y = heroWin.Y = heroWalk.Y = Display.Height2D*3/4-42;
				otherWalk[i].ReverseH(true);
				
				otherAnim[i] = new Animation(3, true);
				// Each follower's X is keyed from baseX to baseX+900. The nine animations differ
				// only in the first key's third argument (5*i), so any spacing between followers
				// comes from that value.
				otherAnim[i].SetFrame(0, baseX, 5*i, -99999999);
				otherAnim[i].SetFrame(1, baseX, 120, -99999999);
				otherAnim[i].SetFrame(2, baseX+900, 0, -99999999);
			}
			
			// Run only in inner phase 4; when it ends the fade-out starts, and the walkers keep
			// moving through FadeOut.
			waitAnim = new Animation(2, true);
			waitAnim.SetFrame(0, 0, 45, 0);
			waitAnim.SetFrame(1, 1, 0, 0);
			waitAnim.SetForward();

			labelOther = new TextLabel(GameScene.mellaviaFont, UIStringTable.Get(UIStringID.ID_DEMO_OTHER), Display.Width2D/2, Display.Height2D-105);
			labelOther.AlignH = TextLabel.TextAlign.Center;
			
			// The number comes from the reduced index: 35/10+1 gives 4. Japanese text gets no
			// separating space.
			labelTitle.Text = UIStringTable.Get(UIStringID.ID_GAMESTART_NORMAL)
							 +(IntlPath.IsJapanese()?"":" ")
							 +(heroIndex/10+1).ToString();
			
			
			// Paired with the TextureManager.SyncLoad call at the top of every TaskAction.
			TextureManager.InitSyncLoad();
		}
		
		public override void Dispose()
		{
			// Followers are disposed and nulled before base.Dispose runs.
			for (int i = 0; i < 9; i++)
			{
				otherWalk[i].Dispose();otherWalk[i]=null;
			}
			
			base.Dispose();
		}
		
		public override void TaskAction()
		{
			TextureManager.SyncLoad();
			
			Fade.Process();

			switch (Phase)
			{
				// Start lasts a single update: it starts the music and a fade-in, and TaskDraw
				// draws only the fade while Phase is Start.
				case MellaviaPhase.Start:
					SoundDef.PlayBGM("/Application/SoundData/bgm/10_StageStart_(091021).mp3");
					Phase = MellaviaPhase.FadeIn;
					Fade.StartBlackIn(-1, 0);
					break;
				case MellaviaPhase.FadeIn:
					if (Fade.IsComplete())	Phase = MellaviaPhase.Proc;
					break;
				case MellaviaPhase.Proc:
				
					// The lead and follower walk sprites animate in every inner phase of Proc,
					// even while they stand still.
					heroWalk.Update(elapsedTime);
					
					for (int i = 0; i < 9; i++)
					{
						otherWalk[i].Update(elapsedTime);
					}
				
				
				
					// Each step resumes the animations the next step needs before incrementing
					// phase, so no step waits on an animation that was never started.
					switch (phase)
					{
					case 0:
						labelWaitAnim.Process(elapsedTime);
						if (!labelWaitAnim.IsSuspend() && labelWaitAnim.IsEndAnimation())
						{
							labelWaitAnim.Suspend();
							maskAnim[2].Resume();
							maskAnim[3].Resume();
							phase++;
						}
						break;
					// Masks 2 and 3 slide in X. Once both end, the title label, masks 0 and 1, and
					// the lead hero's walk from the screen centre minus 150 to the centre all
					// start together.
					case 1:
						maskAnim[2].Process(elapsedTime);
						maskAnim[3].Process(elapsedTime);

						maskPos[2].X = maskAnim[2].GetNowValue();
						maskPos[3].X = maskAnim[3].GetNowValue();

						if (maskAnim[2].IsEndAnimation() && maskAnim[3].IsEndAnimation())
						{
							maskAnim[2].Suspend();
							maskAnim[3].Suspend();

							labelMoveAnim.Resume();
							maskAnim[0].Resume();
							maskAnim[1].Resume();
							
							heroMoveAnim.Resume();
							heroMoveAnim.SetFrame(0,Display.Width2D/2-150, 30, -99999999);
							heroMoveAnim.SetFrame(1,Display.Width2D/2, 0, -99999999);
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
						// Advance only when all four animations have ended, whichever finishes
						// last.
						if(heroMoveAnim.IsEndAnimation() && labelMoveAnim.IsEndAnimation()&& maskAnim[0].IsEndAnimation()&& maskAnim[1].IsEndAnimation())
						{
							maskAnim[0].Suspend();
							maskAnim[1].Suspend();

							heroWaitAnim.Resume();
							heroWaitAnim.SetFrame(0,0, 90, -99999999);
							heroWaitAnim.SetFrame(1,1, 0, -99999999);
							
							msgAnim.SetFrame(0, 0, 1, -99999999);
							msgAnim.SetFrame(1, 1, 0, -99999999);
							
							phase++;
						}
						break;
					// msgAnim is re-keyed each time it ends and reveals one more character of
					// labelComment, clamped to the text length, so a 12-character comment stops at
					// DrawNum 12.
					case 3:
						heroWin.Update(elapsedTime);
						msgAnim.Process(elapsedTime);
						if (msgAnim.IsEndAnimation())
						{
							msgAnim.Reset();
							msgAnim.SetFrame(0, 0, 1, -99999999);
							msgAnim.SetFrame(1, 1, 0, -99999999);
							msgNum++;
							if (msgNum > labelComment.Text.Length)
							{
								msgNum = labelComment.Text.Length;
							}
							labelComment.DrawNum = msgNum;
						}
						
						heroWaitAnim.Process(elapsedTime);
						if(heroWaitAnim.IsEndAnimation()){
							heroMoveAnim.Reset();
							// heroWin.X was copied from heroWalk.X by TaskDraw during phase 3, so
							// the exit walk starts where the shown sprite stands and runs 900
							// further right.
							heroMoveAnim.SetFrame(0,heroWin.X, 180, -99999999);
							heroMoveAnim.SetFrame(1,heroWin.X + 900, 0, -99999999);
							
							phase++;
						}
						
						break;
					case 4:
						waitAnim.Process(elapsedTime);
						if (waitAnim.IsEndAnimation())
						{
							Phase = MellaviaPhase.FadeOut;
							Fade.StartBlackOut(-1, 0);
						}
						heroWalk.Update(elapsedTime);
						heroMoveAnim.Process(elapsedTime);
						heroWalk.X = heroMoveAnim.GetNowValue();
						for (int i = 0; i < 9; i++)
						{
							otherAnim[i].Process(elapsedTime);
							otherWalk[i].X = otherAnim[i].GetNowValue();
						}
						break;
					}

					// A touch during phase 3 skips straight to the fade-out. Phase stays 3, so the
					// walkers are not moved while fading.
					if (phase == 3 && libdef.g_Touch.touchScreen(Sce.PlayStation.Core.Input.TouchStatus.Down))
					{
						Phase = MellaviaPhase.FadeOut;
						Fade.StartBlackOut(-1, 0);
					}
						break;
				case MellaviaPhase.FadeOut:
					// Only after the exit walk has started (phase 4) do the walkers keep moving
					// while the screen fades.
					if(phase >= 4)
					{
						heroWalk.Update(elapsedTime);
						heroMoveAnim.Process(elapsedTime);
						heroWalk.X = heroMoveAnim.GetNowValue();
						for (int i = 0; i < 9; i++)
						{
							otherAnim[i].Process(elapsedTime);
							otherWalk[i].X = otherAnim[i].GetNowValue();
						}
					}
					// Stays in FadeOut until the fade completes, so Finish is set and the music
					// stopped only once.
					if (!Fade.IsComplete()) return;
					Phase = MellaviaPhase.Finish;
					SoundDef.StopBGM(1.0f);

					break;
			}
		}
		

		public override void TaskDraw()
		{
			// The fade is drawn before the early return, so during Start only the fade shows.
			Fade.Draw();

			if (Phase == MellaviaPhase.Start) return;

			labelTitle.Z = 400;
			labelTitle.Draw();


			maskSp.Z = 500;
			frontSp.Z = 800;

			frontSp.Draw();
			backSp.Z = 1000;
			backSp.Draw();

			// One mask sprite serves all four rectangles by being moved and resized before each
			// draw.
			for (int i = 0; i < 4; i++)
			{
				maskSp.X = maskPos[i].X;
				maskSp.Y = maskPos[i].Y;
				maskSp.Width = maskSize[i].X;
				maskSp.Height = maskSize[i].Y;
				maskSp.Draw();
			}
			// Phase 3 draws heroWin at the walking sprite's X; TaskAction relies on this copy at
			// the end of phase 3.
			if(phase == 3){
				heroWin.X = heroWalk.X;
				heroWin.Z = 900;
				heroWin.Draw();
			}
			else{
				heroWalk.ReverseH(true);
				heroWalk.Z = 900;
				heroWalk.Draw();
			
			}

			if(phase == 3)
			{
				labelName.Z = labelTitle.Z;
				labelName.Draw();
				labelComment.Z = labelTitle.Z;
				labelComment.Draw();
			}
			else if(phase >=4){
				labelOther.Z = labelTitle.Z;
				labelOther.Draw();
			}
			for (int i = 0; i < 9; i++)
			{
				// A follower stays hidden until its animation carries it past baseX, so followers
				// still at their start are not drawn.
				if (otherWalk[i].X <= baseX) continue;
				otherWalk[i].Z = 900;
				otherWalk[i].Draw();
			}
		}
}
}
