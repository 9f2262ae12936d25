// Stand-in for Sce.PlayStation.Core.Input: Touch plays the touch script named by the first command-line
// argument (or env MELLAVIA_TOUCH); see README for the format. The game pad reports no buttons.
using System;
using System.Collections.Generic;
using System.IO;

namespace Sce.PlayStation.Core.Input
{
	public enum TouchStatus { None, Down, Up, Move, Canceled }

	public struct TouchData
	{
		public int ID;
		public TouchStatus Status;
		public float X, Y;
	}

	public static class Touch
	{
		static Dictionary<int, List<string[]>> script;
		static bool fingerDown;
		static float x, y;
		internal static bool exitRequested;

		static void Load()
		{
			script = new Dictionary<int, List<string[]>>();
			string[] args = System.Environment.GetCommandLineArgs();
			string path = args.Length > 1 ? args[1] : System.Environment.GetEnvironmentVariable("MELLAVIA_TOUCH");
			if (string.IsNullOrEmpty(path)) return;
			foreach (string raw in File.ReadAllLines(path)) {
				string[] w = raw.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length < 2) continue;
				int frame = int.Parse(w[0]);
				if (!script.ContainsKey(frame)) script[frame] = new List<string[]>();
				script[frame].Add(w);
			}
		}

		// One call a game frame: counts the frame and reports finger 0 as the script says.
		public static List<TouchData> GetData(int deviceIndex)
		{
			if (script == null) Load();
			StubTrace.Frame++;
			var list = new List<TouchData>();
			TouchStatus status = fingerDown ? TouchStatus.Move : TouchStatus.None;
			List<string[]> events;
			if (script.TryGetValue(StubTrace.Frame, out events)) {
				foreach (string[] w in events) {
					if (w[1] == "exit") { exitRequested = true; continue; }
					x = float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture) / 1280 - 0.5f;
					y = float.Parse(w[3], System.Globalization.CultureInfo.InvariantCulture) / 720 - 0.5f;
					status = w[1] == "down" ? TouchStatus.Down : w[1] == "up" ? TouchStatus.Up : TouchStatus.Move;
					fingerDown = status != TouchStatus.Up;
				}
			}
			if (status != TouchStatus.None)
				list.Add(new TouchData { ID = 0, Status = status, X = x, Y = y });
			return list;
		}
	}

	public struct GamePadData
	{
		public uint Buttons;
		public float AnalogLeftX, AnalogLeftY, AnalogRightX, AnalogRightY;
	}

	public static class GamePad
	{
		public static GamePadData GetData(int deviceIndex) { return new GamePadData(); }
	}
}
