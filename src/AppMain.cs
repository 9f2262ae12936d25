/*
 * Runs the program: Initialize sets up timing, sound, display, the debug console, materials, the
 * game and the UI, then Main loops checking system events and running Update and Render at most
 * about 30 times a second. Cleanup runs only after the loop flag turns false. Update feeds touch
 * input to the UI before advancing game logic. Render clears the screen, draws the game between
 * BeginDraw and EndDraw, calls DoDraw, draws the UI on top and swaps buffers.
 */
using System;
using System.Diagnostics;
using System.Threading;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;

using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Audio;


namespace Mellavia
{
    public class AppMain
    {
        static GameMain gameMain;

        private static bool loop = true;
        private static Stopwatch stopwatch;
        public static DebugConsole Console;


        public static void Main (string[] args)
        {
			Initialize ();
			
			long currentTicks = stopwatch.ElapsedTicks;
		
            while (loop)
			{
                SystemEvents.CheckEvents ();
				
				long newTicks = stopwatch.ElapsedTicks;
				float elapsed = (float)(newTicks - currentTicks) / (float)Stopwatch.Frequency;
				
				
				// A frame runs only once at least 1/30 s (about 0.0333 s) has passed. currentTicks
				// jumps to newTicks, so time beyond the threshold is dropped rather than carried
				// into the next frame.
				if (elapsed>=1.0f/30)
				{
					currentTicks = newTicks;
					Update ();
					Render ();
				}
				Thread.Yield ();
            }

			TextureManager.Clear();
			FontSpriteManager.Terminate();
			Terminate ();
		}

		public static void Initialize()
        {
            // The stopwatch must start first, because Main reads ElapsedTicks right after
            // Initialize returns.
            stopwatch = new Stopwatch ();
            stopwatch.Start ();

            Sound.Init ();
            Display.Init ();

			Console = new DebugConsole ();
			
            Material.InitModule();
			gameMain = new GameMain();
            UISystem.Initialize(Display.Graphics);
            if(IntlPath.IsJapanese())
            {
                UIStringTable.UILanguage = UILanguage.Japanese;
            }
            else
            {
                UIStringTable.UILanguage = UILanguage.English;
            }
        }

        public static void Terminate()
        {
            Material.TermModule();
			Console.Dispose ();
            Display.Term ();
            Sound.Term ();
        }

        public static void Update()
        {
            touch.touchUpdate();
            // touchUpdate runs first so UISystem gets this frame's touch data.
            UISystem.Update(touch.touch_data);
			GameMain.MainLoop();
		}

        public static void Render()
        {
			// Clear Screen
			Display.Graphics.SetViewport(0, 0, Display.Graphics.Screen.Width, Display.Graphics.Screen.Height);
			Display.Graphics.SetClearColor(0, 0, 0, 0);
			Display.Graphics.Clear();

            Display.BeginDraw();
			
			// Draw
			GameMain.DrawLoop();

			Display.EndDraw();
			
			Display.DoDraw();

			// Draw UI
			UISystem.Render();
			
			Display.Graphics.SwapBuffers();
        }
        
		public static long ElapsedMilliseconds
		{
			get{ return stopwatch.ElapsedMilliseconds; }
		}
		
		public static long ElapsedTicks
		{
			get{ return stopwatch.ElapsedTicks; }
		}
    }

} // Mellavia
