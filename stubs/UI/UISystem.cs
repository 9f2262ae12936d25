// Stand-in for Sce.PlayStation.HighLevel.UI.UISystem and Transition: holds the current scene, hands the
// touches to its widgets (or to the top shown dialog), runs OnUpdate and the running effects; draws nothing.
using System.Collections.Generic;
using System.Diagnostics;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	public class Transition
	{
	}

	public static class UISystem
	{
		static GraphicsContext graphics;
		static Stopwatch clock;
		internal static List<Effect> Effects = new List<Effect>();
		internal static List<Dialog> Dialogs = new List<Dialog>();

		public static Scene CurrentScene { get; private set; }

		// The design space of the current scene, else the screen; touches and dialogs are laid out in it.
		internal static float Width
		{
			get { return CurrentScene != null && CurrentScene.DesignWidth > 0 ? CurrentScene.DesignWidth : graphics.Screen.Width; }
		}
		internal static float Height
		{
			get { return CurrentScene != null && CurrentScene.DesignHeight > 0 ? CurrentScene.DesignHeight : graphics.Screen.Height; }
		}

		public static void Initialize(GraphicsContext context)
		{
			graphics = context;
			clock = Stopwatch.StartNew();
		}

		public static void SetScene(Scene scene, Transition transition = null)
		{
			CurrentScene = scene;
			StubTrace.Write("scene " + scene.GetType().Name);
		}

		// Elapsed time is the real time since the last Update, in milliseconds. Effects started during
		// this Update begin to run on the next one.
		public static void Update(List<TouchData> touches)
		{
			float elapsed = (float)clock.Elapsed.TotalMilliseconds;
			clock.Restart();
			Effect[] running = Effects.ToArray();

			Widget target = Dialogs.Count > 0 ? Dialogs[Dialogs.Count - 1] : CurrentScene != null ? CurrentScene.RootWidget : null;
			if (target != null && touches != null)
				foreach (TouchData t in touches)
					target.Touch(t, (t.X + 0.5f) * Width, (t.Y + 0.5f) * Height);

			if (CurrentScene != null)
				CurrentScene.Update(elapsed);
			foreach (Dialog d in Dialogs.ToArray())
				d.UpdateTree(elapsed);
			foreach (Effect e in running)
				e.Advance(elapsed);
		}

		public static void Render()
		{
		}
	}
}
