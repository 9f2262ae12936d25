namespace Mellavia
{
	public class
	TitleMenu : ModeSelectMenu
	{
		// for effect
		TextLabel
			touchLabel;

		IntAnimation
			touchAnim;

		public
			TitleMenu()
		{
			touchLabel = new TextLabel( GameScene.mellaviaFont,"TOUCH START",Display.Width2D/2,Display.Height2D/2);
			touchLabel.Z = 10;
			touchLabel.Y += 100;			
			touchAnim = new IntAnimation( 2 );
			// The label's alpha runs between 128 and 0 in two keys of 30 each.
			touchAnim.SetFrame( 0, 128, 30, -99999999, null );
			touchAnim.SetFrame( 1, 0, 30, -99999999, null );
			Phase = MellaviaTask.MellaviaPhase.Proc;
			TextureManager.InitSyncLoad();
		}

		public override void
			Dispose()
		{
			base.Dispose();
		}

		public override void
			TaskAction()
		{
			TextureManager.SyncLoad();
			wnd.Update( elapsedTime );
			Fade.Process();
			touchAnim.Process( elapsedTime );
			touchLabel.A = (byte)touchAnim.GetNowValue();

			// bInit is set once, on the first frame all textures are loaded; until then the rest
			// of the frame is skipped.
			if( !bInit )
			{
				if( TextureManager.IsLoadedAll() )
				{
					Fade.StartBlackIn();
					SoundDef.PlayBGM( @"/Application/SoundData/bgm/02_WorldMap1_(091021)_LOOP.mp3", 0.0f, true );
					bInit = true;
				}
				return;
			}

			if( !logoMoveAnim.IsSuspend() )
			{
				logoMoveAnim.Process( elapsedTime );
				logoSp.Y = logoMoveAnim.GetNowValue();
				if( logoMoveAnim.IsEndAnimation() ) logoMoveAnim.Suspend();
			}
			if( !copyAnim.IsSuspend() )
			{
				copyAnim.Process( elapsedTime );
				copyRight.Y = copyAnim.GetNowValue();
				if( copyAnim.IsEndAnimation() ) copyAnim.Suspend();
			}
			for( int i = 0; i < 5; ++i )
			{
				// Each cloud alternates between a random wait and a move from X 1400 to -100; the
				// end of a wait picks the cloud's row and speed.
				if( !cloudWaitAnim[i].IsSuspend() )
				{
					cloudWaitAnim[i].Process( elapsedTime );
					if( cloudWaitAnim[i].IsEndAnimation() )
					{
						cloudWaitAnim[i].Suspend();
						// With a Height2D of 544, rnd is below 172, Y is 272 - rnd and the move
						// lasts 600 + 5 * rnd, so a larger rnd gives a smaller Y and a slower
						// pass.
						int rnd = PuzzleBase.sRandom.GetI() % ( Display.Height2D / 2 - 100 );
						cloudSp[i].Y = Display.Height2D / 2 - rnd;
						cloudMoveAnim[i].Reset();
						cloudMoveAnim[i].Resume();
						cloudMoveAnim[i].SetFrame( 0, 1400.0f, 600 + rnd * 5, -99999999, null );
						cloudMoveAnim[i].SetFrame( 1, -100.0f, 0, -99999999, null );
						cloudMoveAnim[i].SetForward();
					}
				}
				else if( !cloudMoveAnim[i].IsSuspend() )
				{
					cloudMoveAnim[i].Process( elapsedTime );
					cloudSp[i].X = cloudMoveAnim[i].GetNowValue();
					if( cloudMoveAnim[i].IsEndAnimation() )
					{
						cloudMoveAnim[i].Suspend();
						cloudWaitAnim[i].Reset();
						cloudWaitAnim[i].Resume();
						// The next wait is random % 600 before the cloud moves again.
						cloudWaitAnim[i].SetFrame( 0, 0.0f, PuzzleBase.sRandom.GetI() % ( 10 * 60 ), -99999999, null );
						cloudWaitAnim[i].SetFrame( 1, 0.0f, 0, -99999999, null );
						cloudWaitAnim[i].SetForward();
					}
				}
			}
			// A new touch ends the title: the phase becomes Finish and a black-out fade begins.
			if( libdef.g_Touch.touchScreen( Sce.PlayStation.Core.Input.TouchStatus.Down ) )
			{
				SystemSoundEffect.Play( @"se521_wipe" );
				Phase = MellaviaTask.MellaviaPhase.Finish;
				Fade.StartBlackOut();
			}
		}

		public override void
			TaskDraw()
		{
			wnd.Draw();
			if( !Fade.IsComplete() ) Fade.Draw();

			if( !bInit ) return;

			daySp.Draw();
			logoSp.Draw();
			copyRight.Draw();
			for( int i = 0; i < 5; ++i )
			{
				cloudSp[i].Draw();
			}
			touchLabel.Draw();
		}
	}
}
