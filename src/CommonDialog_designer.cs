/*
 * Builds and lays out the dialog's widgets. InitializeWidget creates three buttons, four labels
 * and an overlay image, styles them, attaches them as children, applies a layout and fills in
 * their text. SetWidgetLayout positions every widget for the chosen orientation and makes all of
 * them visible, leaving CommonDialog.Show to hide the ones a message does not use. UpdateLanguage
 * reloads the text from the string table and can be called again to refresh it.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public partial class CommonDialog
	{
		private Button Button_1;
		private Button Button_2;
		private Button Button_3;
		private Label Label_1;
		private Label Label_2;
		private Label Label_3;
		private Label Label_4;
		/// <summary>
		/// Overlay image; CommonDialog.cs sets its picture and drives its alpha.
		/// </summary>
		private ImageBox ImageBox_1;

		/// <summary>
		/// Records the orientation last passed to SetWidgetLayout.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// Horizontal is the default layout, which SetWidgetLayout handles in its default branch.
		/// </summary>
		private void InitializeWidget()
		{
			InitializeWidget( LayoutOrientation.Horizontal );
		}

		private void InitializeWidget( LayoutOrientation orientation )
		{
			Button_1 = new Button();
			Button_1.Name = "Button_1";
			Button_2 = new Button();
			Button_2.Name = "Button_2";
			Button_3 = new Button();
			Button_3.Name = "Button_3";
			Label_1 = new Label();
			Label_1.Name = "Label_1";
			Label_2 = new Label();
			Label_2.Name = "Label_2";
			Label_3 = new Label();
			Label_3.Name = "Label_3";
			Label_4 = new Label();
			Label_4.Name = "Label_4";
			ImageBox_1 = new ImageBox();
			ImageBox_1.Name = "ImageBox_1";

			// Button_1
			Button_1.TextColor = new UIColor( 1f, 1f, 1f, 1f );
			Button_1.TextFont = new UIFont( FontAlias.System, 25, FontStyle.Regular );

			// Button_2
			Button_2.TextColor = new UIColor( 1f, 1f, 1f, 1f );
			Button_2.TextFont = new UIFont( FontAlias.System, 25, FontStyle.Regular );

			// Button_3
			Button_3.TextColor = new UIColor( 1f, 1f, 1f, 1f );
			Button_3.TextFont = new UIFont( FontAlias.System, 25, FontStyle.Regular );

			// Label_1
			Label_1.TextColor = new UIColor( 1f, 1f, 1f, 1f );
			Label_1.Font = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			// Lines break at any character, so long messages wrap inside the 568-wide label area
			// of the horizontal layout.
			Label_1.LineBreak = LineBreak.Character;
			Label_1.HorizontalAlignment = HorizontalAlignment.Center;

			// Label_2
			Label_2.TextColor = new UIColor( 1f, 1f, 1f, 1f );
			Label_2.Font = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			Label_2.LineBreak = LineBreak.Character;
			Label_2.HorizontalAlignment = HorizontalAlignment.Center;

			// Label_3
			Label_3.TextColor = new UIColor( 1f, 1f, 1f, 1f );
			Label_3.Font = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			Label_3.LineBreak = LineBreak.Character;
			Label_3.HorizontalAlignment = HorizontalAlignment.Center;

			// Label_4
			Label_4.TextColor = new UIColor( 1f, 1f, 1f, 1f );
			Label_4.Font = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			Label_4.LineBreak = LineBreak.Character;
			Label_4.HorizontalAlignment = HorizontalAlignment.Center;

			// ImageBox_1
			ImageBox_1.Image = null;

			// CommonDialog
			this.AddChildLast( Button_1 );
			this.AddChildLast( Button_2 );
			this.AddChildLast( Button_3 );
			this.AddChildLast( Label_1 );
			this.AddChildLast( Label_2 );
			this.AddChildLast( Label_3 );
			this.AddChildLast( Label_4 );
			// The overlay is added after the buttons; in the horizontal layout it covers exactly
			// Button_3's rectangle.
			this.AddChildLast( ImageBox_1 );
			// These are only defaults: CommonDialog.Show, ProcYes and ProcNo pass their own slide
			// effects explicitly.
			this.ShowEffect = new BunjeeJumpEffect();
			this.HideEffect = new TiltDropEffect();

			// Layout and text are applied after every widget above has been created, because both
			// touch all of them.
			SetWidgetLayout( orientation );

			UpdateLanguage();
		}

		public void SetWidgetLayout( LayoutOrientation orientation )
		{
			switch ( orientation )
			{
				case LayoutOrientation.Vertical:
					this.SetPosition( 0f, 0f );
					this.SetSize( 320f, 600f );
					this.Anchors = Anchors.None;

					Button_1.SetPosition( 73f, 158f );
					Button_1.SetSize( 214f, 56f );
					Button_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					// Every widget is made visible here. Show then hides all but the chosen label
					// and button, so calling SetWidgetLayout after Show would reveal them all
					// again.
					Button_1.Visible = true;

					Button_2.SetPosition( 320f, 158f );
					Button_2.SetSize( 214f, 56f );
					Button_2.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					Button_2.Visible = true;

					Button_3.SetPosition( 73f, 158f );
					Button_3.SetSize( 214f, 56f );
					Button_3.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					Button_3.Visible = true;

					Label_1.SetPosition( 161f, 77f );
					Label_1.SetSize( 214f, 36f );
					Label_1.Anchors = Anchors.None;
					Label_1.Visible = true;

					Label_2.SetPosition( 161f, 77f );
					Label_2.SetSize( 214f, 36f );
					Label_2.Anchors = Anchors.None;
					Label_2.Visible = true;

					Label_3.SetPosition( 161f, 77f );
					Label_3.SetSize( 214f, 36f );
					Label_3.Anchors = Anchors.None;
					Label_3.Visible = true;

					Label_4.SetPosition( 161f, 77f );
					Label_4.SetSize( 214f, 36f );
					Label_4.Anchors = Anchors.None;
					Label_4.Visible = true;

					ImageBox_1.SetPosition( 38f, 190f );
					ImageBox_1.SetSize( 200f, 200f );
					ImageBox_1.Anchors = Anchors.None;
					ImageBox_1.Visible = true;
				break;

				// Any orientation other than Vertical gets the 600x320 landscape layout.
				default:
					this.SetPosition( 0f, 0f );
					this.SetSize( 600f, 320f );
					this.Anchors = Anchors.None;

					// Yes sits on the right (x 346 to 560) and No on the left (x 59 to 273). Both
					// are at y 224, below the 200-high message area that ends at y 216.
					Button_1.SetPosition( 346f, 224f );
					Button_1.SetSize( 214f, 56f );
					Button_1.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					Button_1.Visible = true;

					Button_2.SetPosition( 59f, 224f );
					Button_2.SetSize( 214f, 56f );
					Button_2.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					Button_2.Visible = true;

					// Button_3 spans x 199 to 413 in the same row; Show displays it on its own, in
					// place of the Yes/No pair.
					Button_3.SetPosition( 199f, 224f );
					Button_3.SetSize( 214f, 56f );
					Button_3.Anchors = Anchors.Top | Anchors.Height | Anchors.Left | Anchors.Width;
					Button_3.Visible = true;

					// All four labels share one rectangle, inset 16 from the left, top and right
					// edges (16 + 568 + 16 = 600); after Show only one of them is visible.
					Label_1.SetPosition( 16f, 16f );
					Label_1.SetSize( 568f, 200f );
					Label_1.Anchors = Anchors.None;
					Label_1.Visible = true;

					Label_2.SetPosition( 16f, 16f );
					Label_2.SetSize( 568f, 200f );
					Label_2.Anchors = Anchors.None;
					Label_2.Visible = true;

					Label_3.SetPosition( 16f, 16f );
					Label_3.SetSize( 568f, 200f );
					Label_3.Anchors = Anchors.None;
					Label_3.Visible = true;

					Label_4.SetPosition( 16f, 16f );
					Label_4.SetSize( 568f, 200f );
					Label_4.Anchors = Anchors.None;
					Label_4.Visible = true;

					// It uses the same rectangle as Button_3, so the pulsing overlay lies over the
					// OK button.
					ImageBox_1.SetPosition( 199f, 224f );
					ImageBox_1.SetSize( 214f, 56f );
					ImageBox_1.Anchors = Anchors.None;
					ImageBox_1.Visible = true;
				break;
			}
			_currentLayoutOrientation = orientation;
		}

		public void UpdateLanguage()
		{
			Button_1.Text = UIStringTable.Get( UIStringID.ID_CMNDLG_BUTTON1 );
			Button_2.Text = UIStringTable.Get( UIStringID.ID_CMNDLG_BUTTON2 );
			// Button_3 always reads the literal OK; the other texts come from UIStringTable by ID.
			Button_3.Text = "OK";

			Label_1.Text = UIStringTable.Get( UIStringID.ID_CMNDLG_MSG_01 );
			Label_2.Text = UIStringTable.Get( UIStringID.ID_CMNDLG_MSG_02 );
			Label_3.Text = UIStringTable.Get( UIStringID.ID_CMNDLG_MSG_03 );
			Label_4.Text = UIStringTable.Get( UIStringID.ID_CMNDLG_MSG_04 );
		}
	}
}
