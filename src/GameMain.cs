/*
 * Runs one frame of the task system. MainLoop runs the action tasks unless paused, always runs the
 * second action group and counts the call. DrawLoop runs the draw tasks between the optional
 * BeginDraw and EndDraw events.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Audio;

namespace Mellavia
{
	public class GameMain : libdef
	{
		public GameMain() {}

		public static int g_MainLoopCount = 0;

		public static bool IsPause
		{
			get; set;
		}
		public static bool PauseIsActive()
		{
			return IsPause;
		}
			
		private GameMenu	menu = new GameMenu();

		public static event Action	BeginDraw;
		public static event Action	EndDraw;

		public static void MainLoop()
		{
			// ポーズ中でないなら
			if ( !IsPause )
			{
				Task.g_Task.TaskProcess( Task.TASK_PROC.TASK_PROC_ACTION );
			}
			// 常時呼ばれるものを処理
			Task.g_Task.TaskProcess( Task.TASK_PROC.TASK_PROC_ACTION2 );

			// Counts calls even while paused.
			g_MainLoopCount++;
		}

		public static void DrawLoop()
		{
			// The event is null when no handler is subscribed.
			if ( BeginDraw != null )
			{
				BeginDraw();
			}

			Task.g_Task.TaskProcess( Task.TASK_PROC.TASK_PROC_DRAW );

			if ( EndDraw != null )
			{
				EndDraw();
			}
		}
	}
}
