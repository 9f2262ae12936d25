// Stand-in for Sce.PlayStation.Core.Environment: the language comes from LANG, and CheckEvents ends the
// program (exit code 0) once the touch script has said exit.
using System;

namespace Sce.PlayStation.Core.Environment
{
	public enum GamePadButtonMeaning { CircleIsEnter, CrossIsEnter }

	public static class SystemParameters
	{
		public static string Language
		{
			get { string lang = System.Environment.GetEnvironmentVariable("LANG"); return lang != null && lang.StartsWith("ja_JP") ? "ja-JP" : "en-US"; }
		}
		public static GamePadButtonMeaning GamePadButtonMeaning { get { return GamePadButtonMeaning.CrossIsEnter; } }
		public static float DisplayDpiX { get { return 220; } }
		public static float DisplayDpiY { get { return 220; } }
	}

	public static class SystemEvents
	{
		public static void CheckEvents()
		{
			if (!Input.Touch.exitRequested) return;
			Console.Out.Flush();
			System.Environment.Exit(0);
		}
	}
}
