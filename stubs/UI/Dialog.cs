// Stand-in for Sce.PlayStation.HighLevel.UI.Dialog: Show raises Showing, then Shown once the show effect
// has run; Hide raises Hiding, then Hidden once the hide effect has run. While shown it takes the touches.
// A dialog left at (0,0) is centred in the design space when shown. Show writes the trace line
// "dialog <its shown labels' text>".
using System;
using Sce.PlayStation.Core;

namespace Sce.PlayStation.HighLevel.UI
{
	public enum DialogResult { Ok, Cancel }

	public class DialogEventArgs : EventArgs
	{
	}

	public class Dialog : Widget
	{
		public Effect ShowEffect { get; set; }
		public Effect HideEffect { get; set; }
		public DialogResult Result { get; set; }
		public event EventHandler Showing;
		public event EventHandler Shown;
		public event EventHandler<DialogEventArgs> Hiding;
		public event EventHandler<DialogEventArgs> Hidden;

		public Dialog(Effect showEffect, Effect hideEffect)
		{
			ShowEffect = showEffect;
			HideEffect = hideEffect;
		}

		public void Show(Effect effect)
		{
			if (X == 0 && Y == 0)
				SetPosition((UISystem.Width - Width) / 2, (UISystem.Height - Height) / 2);
			UISystem.Dialogs.Remove(this);
			UISystem.Dialogs.Add(this);
			string text = "dialog";
			foreach (Widget child in children)
				if (child.Visible && child is Label) text += " " + ((Label)child).Text;
			StubTrace.Write(text);
			if (Showing != null)
				Showing(this, EventArgs.Empty);
			Run(effect, () => { if (Shown != null) Shown(this, EventArgs.Empty); });
		}

		public void Hide(Effect effect)
		{
			if (Hiding != null)
				Hiding(this, new DialogEventArgs());
			Run(effect, () =>
			{
				UISystem.Dialogs.Remove(this);
				if (Hidden != null)
					Hidden(this, new DialogEventArgs());
			});
		}

		void Run(Effect effect, Action then)
		{
			if (effect == null)
			{
				then();
				return;
			}
			effect.Widget = this;
			effect.Then = then;
			effect.Start();
		}
	}
}
