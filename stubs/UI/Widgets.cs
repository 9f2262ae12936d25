// Stand-in for the widgets of Sce.PlayStation.HighLevel.UI (Panel, Label, Button, ImageBox, BusyIndicator,
// EditableText, CheckBox, PopupList): they hold what is set on them and draw nothing. A tap fires a
// Button's ButtonAction and toggles a CheckBox; setting a new Text or SelectedIndex raises its event.
using System;
using System.Collections.Generic;

namespace Sce.PlayStation.HighLevel.UI
{
	public class TouchEventArgs : EventArgs
	{
	}

	public class TextChangedEventArgs : EventArgs
	{
		public string OldText { get; set; }
		public string NewText { get; set; }
	}

	public class PopupSelectionChangedEventArgs : EventArgs
	{
	}

	public class Panel : Widget
	{
		public UIColor BackgroundColor { get; set; }
		public bool Clip { get; set; }
	}

	public class Label : Widget
	{
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public LineBreak LineBreak { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
	}

	public class Button : Widget
	{
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont TextFont { get; set; }
		public event EventHandler<TouchEventArgs> ButtonAction;

		internal override void OnTap()
		{
			if (ButtonAction != null)
				ButtonAction(this, new TouchEventArgs());
		}
	}

	public class CheckBox : Widget
	{
		public bool Checked { get; set; }
		public event EventHandler<TouchEventArgs> CheckedChanged;

		internal override void OnTap()
		{
			Checked = !Checked;
			if (CheckedChanged != null)
				CheckedChanged(this, new TouchEventArgs());
		}
	}

	/// <summary>
	/// With no OnTap, tapping an EditableText opens no input dialog as it does in the SDK, so Text
	/// changes only when code sets it.
	/// </summary>
	public class EditableText : Widget
	{
		string text;
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public LineBreak LineBreak { get; set; }
		public event EventHandler<TextChangedEventArgs> TextChanged;

		public string Text
		{
			get { return text; }
			set
			{
				string old = text;
				text = value;
				if (old != value && TextChanged != null)
					TextChanged(this, new TextChangedEventArgs { OldText = old, NewText = value });
			}
		}
	}

	/// <summary>
	/// A tap opens no list as in the SDK, so SelectedIndex changes only when code sets it, and any
	/// int is taken without a check against ListItems.
	/// </summary>
	public class PopupList : Widget
	{
		int selectedIndex;
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public UIColor ListItemTextColor { get; set; }
		public UIFont ListItemFont { get; set; }
		public UIColor ListTitleTextColor { get; set; }
		public UIFont ListTitleFont { get; set; }
		public List<string> ListItems { get; } = new List<string>();
		public event EventHandler<PopupSelectionChangedEventArgs> SelectionChanged;

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				bool changed = selectedIndex != value;
				selectedIndex = value;
				if (changed && SelectionChanged != null)
					SelectionChanged(this, new PopupSelectionChangedEventArgs());
			}
		}
	}

	public class ImageBox : Widget
	{
		public ImageAsset Image { get; set; }
		public ImageScaleType ImageScaleType { get; set; }
		public NinePatchMargin NinePatchMargin { get; set; }
	}

	public class BusyIndicator : Widget
	{
		/// <summary>
		/// Start and Stop do nothing here, where the SDK starts and stops the indicator's
		/// animation.
		/// </summary>
		public void Start() { }
		public void Stop() { }
	}
}
