// Stand-in for Sce.PlayStation.HighLevel.UI.Widget: holds its place, size, look and children. A finger
// that goes down and up inside a visible, enabled widget (in its parent's coordinates) taps it.
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	public class Widget : IDisposable
	{
		internal List<Widget> children = new List<Widget>();
		int pressed = -1;

		public string Name { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public float Alpha { get; set; } = 1.0f;
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public bool TouchResponse { get; set; } = true;
		public bool Focusable { get; set; }
		public Anchors Anchors { get; set; }
		public UIElement RootUIElement { get; } = new UIElement();

		public void SetPosition(float x, float y) { X = x; Y = y; }
		public void SetSize(float width, float height) { Width = width; Height = height; }
		public void AddChildLast(Widget child) { children.Add(child); }

		public void Dispose()
		{
			foreach (Widget child in children.ToArray())
				child.Dispose();
			DisposeSelf();
		}

		protected virtual void DisposeSelf() { }
		protected virtual void OnUpdate(float elapsedTime) { }
		/// <summary>
		/// This is never called here because UISystem.Render draws nothing, whereas the SDK calls
		/// Render on each visible widget when it draws.
		/// </summary>
		protected virtual void Render() { }
		internal virtual void OnTap() { }

		internal void UpdateTree(float elapsedTime)
		{
			OnUpdate(elapsedTime);
			for (int i = 0; i < children.Count; i++)
				children[i].UpdateTree(elapsedTime);
		}

		// x, y: the touch in the parent's coordinates.
		internal void Touch(TouchData t, float x, float y)
		{
			if (!Visible || !Enabled)
				return;
			bool inside = x >= X && x < X + Width && y >= Y && y < Y + Height;
			if (t.Status == TouchStatus.Down && inside)
				pressed = t.ID;
			else if (t.Status == TouchStatus.Up && t.ID == pressed)
			{
				pressed = -1;
				if (inside && TouchResponse)
					OnTap();
			}
			for (int i = 0; i < children.Count; i++)
				children[i].Touch(t, x - X, y - Y);
		}
	}
}
