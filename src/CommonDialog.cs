/*
 * A modal message box for save and load outcomes. Show picks one of four message labels, slides
 * the panel up and, when given a backdrop image, fades it in. The bInput flag blocks button
 * presses while true: Show sets it, Shown clears it, a press sets it again and Hidden clears it,
 * so each opening accepts one press. A press stores Ok or Cancel in Result and slides the panel
 * down, and hiding fades the backdrop out.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public partial class CommonDialog : Dialog
	{
		/// <summary>
		/// Each value selects the one message label that Show makes visible; all four values show
		/// the single OK button.
		/// </summary>
		public enum Type
		{
			CreateSaveData = 0,
			SaveFailDiskSpace,
			SaveFail,
			LoadFail,
		};

		private Sce.PlayStation.HighLevel.UI.ImageBox		mask = null;
		private Sce.PlayStation.HighLevel.UI.SlideInEffect	slideIn;
		private Sce.PlayStation.HighLevel.UI.SlideOutEffect	slideOut;
		private Sce.PlayStation.HighLevel.UI.FadeInEffect	maskIn;
		private Sce.PlayStation.HighLevel.UI.FadeOutEffect	maskOut;
		/// <summary>
		/// True while button presses must be ignored: from Show until the slide-in has finished,
		/// and from a choice until the dialog is hidden.
		/// </summary>
		private bool bInput = false;
		private Animation	buttonAnim;

		/// <summary>
		/// Every button and label is hidden first, because SetWidgetLayout leaves them all visible;
		/// then only what this type needs is revealed.
		/// </summary>
		public void Show( Type type, bool cursorVisible, Sce.PlayStation.HighLevel.UI.ImageBox _mask = null )
		{
			Button_1.Visible = false;
			Button_2.Visible = false;
			Button_3.Visible = false;
			Label_1.Visible = false;
			Label_2.Visible = false;
			Label_3.Visible = false;
			Label_4.Visible = false;

			switch ( type )
			{
				case Type.CreateSaveData:
					Label_1.Visible = true;
				break;
				case Type.SaveFailDiskSpace:
					Label_2.Visible = true;
				break;
				case Type.SaveFail:
					Label_3.Visible = true;
				break;
				case Type.LoadFail:
					Label_4.Visible = true;
				break;
			}

		  	// Every defined Type value shows only Button_3, which is wired to the Yes handler, so
		  	// the dialog's Result ends as Ok.
		  	switch(type)
			{
				case Type.CreateSaveData:
				case Type.SaveFailDiskSpace:
				case Type.SaveFail:
				case Type.LoadFail:
					Button_3.Visible = true;
				break;
				default:
					Button_1.Visible = true;
					Button_2.Visible = true;
				break;
			}

			Show( slideIn );
			// The reference is kept so the Hiding and Hidden handlers fade and hide the same
			// widget; passing null skips both steps.
			mask = _mask;
			if ( mask != null )
			{
				maskIn.Widget = mask;
				maskOut.Widget = mask;
				maskIn.Start();
			}
			bInput = true;
		}

		//-----------------------------------------------
		public CommonDialog() : base( (Effect)null, (Effect)null )
		{
			// ウィジェットの生成/初期化
			InitializeWidget();

			// リソースの読み込み
			ImageBox_1.Image = new ImageAsset( "/Application/C/UI/Common/button_mask.png" );
			// The overlay starts fully transparent and ignores touches, so presses still reach the
			// button beneath it.
			ImageBox_1.Alpha = 0.0f;
			ImageBox_1.TouchResponse = false;

			// Two keyframes with values 0.0 and 1.0, each given 60 as its length; OnUpdate copies
			// the current value into the overlay's alpha every frame.
			buttonAnim = new Animation( 2, true, true, 0 );
			buttonAnim.SetFrame( 0, 0.0f, 60, -99999999, null );
			buttonAnim.SetFrame( 1, 1.0f, 60, -99999999, null );

			// アクションの登録
			Button_1.ButtonAction +=HandleYesButtonAction;
			Button_2.ButtonAction +=HandleNoButtonAction;
			Button_3.ButtonAction +=HandleYesButtonAction;

			// 表示されるまで入力不可にしておく
			this.Enabled	= false;

			// Dialogの表示/消灯の終端イベント
			this.Shown		+= new System.EventHandler( HandleHandleShown );
			// Showing enables the dialog and Shown clears bInput, so presses are accepted only
			// after Shown has fired.
			this.Showing	+= new System.EventHandler( HandleHandleShowing );
			this.Hidden		+= new System.EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>( HandleHandleHidden );
			this.Hiding		+= new System.EventHandler<Sce.PlayStation.HighLevel.UI.DialogEventArgs>( HandleHandleHiding );

			// Effectの設定/登録
			slideIn  = new Sce.PlayStation.HighLevel.UI.SlideInEffect();
			slideIn.MoveDirection = Sce.PlayStation.HighLevel.UI.FourWayDirection.Up;
			slideIn.Time   = 300.0f;
			slideOut = new Sce.PlayStation.HighLevel.UI.SlideOutEffect();
			slideOut.MoveDirection = Sce.PlayStation.HighLevel.UI.FourWayDirection.Down;
			slideOut.Time  = 300.0f;
			maskIn	 = new Sce.PlayStation.HighLevel.UI.FadeInEffect();
			maskIn.Time = 300.0f;
			maskOut  = new Sce.PlayStation.HighLevel.UI.FadeOutEffect();
			maskOut.Time = 300.0f;
		}

		protected override void DisposeSelf()
		{
			// リソースの開放
            ImageBox_1.Image.UnloadFromCache();
            ImageBox_1.Image.Dispose();
            ImageBox_1.Image = null;

			// ウィジェットの開放
			Button_1.Dispose();
			Button_1 = null;
			Button_2.Dispose();
			Button_2 = null;
			Button_3.Dispose();
			Button_3 = null;
			Label_1.Dispose();
			Label_1 = null;

			// Effectの開放
			slideIn = null;
			slideOut = null;
			maskIn = null;
			maskOut = null;

			//-----------------------------------------------
			base.DisposeSelf();
		}

		protected override void OnUpdate( float elapsedTime )
		{
			base.OnUpdate( elapsedTime );

			buttonAnim.Process( elapsedTime );
			ImageBox_1.Alpha = buttonAnim.GetNowValue();
		}

		//-----------------------------------------------
		private void HandleHandleShowing( object sender, System.EventArgs e )
		{
			// 入力可能にする
			this.Enabled = true;
		}
		private void HandleHandleShown( object sender, System.EventArgs e )
		{
			// 排他制御
			bInput = false;
		}
		private void HandleHandleHiding( object sender, Sce.PlayStation.HighLevel.UI.DialogEventArgs e )
		{
			// The backdrop fades out alongside the slide-out only when Show was given one.
			if ( mask != null )	maskOut.Start();
		}
		private void HandleHandleHidden( object sender, System.EventArgs e )
		{
			// 入力不可にしておく
			this.Enabled = false;

			// 排他制御
			bInput = false;

			if ( mask != null )	mask.Visible = false;
		}

		//-----------------------------------------------
		protected void ProcYes()
		{
			// Setting bInput after Hide blocks a second press while the slide-out runs, until
			// HandleHandleHidden clears it again.
			Result = Sce.PlayStation.HighLevel.UI.DialogResult.Ok;

			// Dialogを消す
			Hide( slideOut );

			// 排他制御
			bInput = true;
		}
		protected void ProcNo()
		{
			Result = Sce.PlayStation.HighLevel.UI.DialogResult.Cancel;

			// Dialogを消す
			Hide( slideOut );

			// 排他制御
			bInput = true;
		}

		private void HandleYesButtonAction( object sender, TouchEventArgs e )
		{
			if ( bInput ) return;

			// 選択
			ProcYes();
		}
		private void HandleNoButtonAction( object sender, TouchEventArgs e )
		{
			if ( bInput ) return;

			// 選択
			ProcNo();
		}

		public bool IsDialog()
		{
			// Stays true from the call to Show until Hidden fires: bInput covers the slide-in
			// before Showing, and Enabled stays true from Showing until Hidden.
			return	this.Enabled || bInput;
		}
	}
}
