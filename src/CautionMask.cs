/*
 * Shows a timed caution effect: a full-screen tinted mask that fades in while four caution-image
 * stripes scroll across the screen, two moving down near the left edge and two, turned 180
 * degrees, moving up near the right. Start arms every animation, and the caller then calls Update
 * and Draw each frame; both return at once while waitAnim is suspended. waitAnim is the master
 * timer: when it ends it suspends itself, which stops drawing and makes IsEndCaution true. Each
 * stripe loops by being Reset without stagger whenever its movement ends.
 */
#region Using Statements
using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;
#endregion

namespace Mellavia
{
	public class CautionMask : libdef,IDisposable{
		Sprite2D cautionMask;
		float z;
		public float Z{
			get{return z;}
			set{z = value;}
		}
		Sprite2D[] cautionSp = new Sprite2D[4];
		Animation[] moveAnim = new Animation[4];

		IntAnimation maskAnim;
		Animation waitAnim;

		public CautionMask(){
			for(int i = 0;i < cautionSp.Length;i++){
				cautionSp[i] = new Sprite2D( "/Application/C/puzzleData/Caution.png", false);
				// The lambda must not capture the loop variable, as by the time the image loads it may
				// point past the array; sizing here must not rely on i.
				int idx = i;
				cautionSp[i].SetOnLoadDelegate( () => {
					cautionSp[idx].SetDefaultSize();
				} );
				moveAnim[i] = new Animation(3,true);
				moveAnim[i].Suspend();
				Reset(i,true);
			}
			cautionMask = new Sprite2D( "/Application/CommonData/Image/white_pixel.png" , false );
			cautionMask.SetOnLoadDelegate( () => {
				cautionMask.SetDefaultSize();
				cautionMask.Width = Display.Width2D;
				cautionMask.Height = Display.Height2D;
			} );
			cautionMask.X = Display.Width2D/2;
			cautionMask.Y = Display.Height2D/2;
			cautionMask.A = 0;
			// Rgba is red 128 with zero alpha, a dark red tint; Draw overwrites the alpha from
			// maskAnim every frame.
			cautionMask.Color = new Rgba(128,0,0,0);

			maskAnim = new IntAnimation(2,true);
			maskAnim.Suspend();
			waitAnim = new Animation(2,true);
			waitAnim.Suspend();
		}

		/// <summary>
		/// Places stripe i off one screen edge and builds its three-frame path: hold at the start
		/// for delay (120), then travel past the opposite edge. With bDelay, stripes 1 and 3 first
		/// wait delay/2 = 60, so each pair runs staggered; an index outside 0..3 only resets the
		/// animation.
		/// </summary>
		public void Reset(int i,bool bDelay){
			int delay = 120;
			int wait = (bDelay)? delay/2 : 0;
			moveAnim[i].Reset();
			switch(i){
			case 0:
				cautionSp[i].X = cautionSp[i].Width/1;
				cautionSp[i].Y = - cautionSp[i].Height /2;
				moveAnim[i].SetFrame(0, cautionSp[i].Y, 0);
				moveAnim[i].SetFrame(1, cautionSp[i].Y, delay);
				moveAnim[i].SetFrame(2, Display.Height2D +  cautionSp[i].Height /2, 0);
				break;
			case 1:
				cautionSp[i].X = cautionSp[i].Width/1;
				cautionSp[i].Y = - cautionSp[i].Height /2;
				moveAnim[i].SetFrame(0, cautionSp[i].Y, wait);
				moveAnim[i].SetFrame(1, cautionSp[i].Y, delay);
				moveAnim[i].SetFrame(2, Display.Height2D +  cautionSp[i].Height /2, 0);
				break;
			case 2:
				cautionSp[i].X = (Display.Width2D - cautionSp[i].Width);
				cautionSp[i].Y = Display.Height2D + cautionSp[i].Height /2;
				cautionSp[i].AngleDeg = 180;
				moveAnim[i].SetFrame(0, cautionSp[i].Y, 0);
				moveAnim[i].SetFrame(1, cautionSp[i].Y, delay);
				moveAnim[i].SetFrame(2, - cautionSp[i].Height /2, 0);
				break;
			case 3:
				cautionSp[i].X = (Display.Width2D - cautionSp[i].Width);
				cautionSp[i].Y = Display.Height2D + cautionSp[i].Height /2;
				cautionSp[i].AngleDeg = 180;
				moveAnim[i].SetFrame(0, cautionSp[i].Y, wait);
				moveAnim[i].SetFrame(1, cautionSp[i].Y, delay);
				moveAnim[i].SetFrame(2, - cautionSp[i].Height /2, 0);
				break;
			}
		}

		/// <summary>
		/// Release the resources.
		/// </summary>
		public void Dispose(){
			for(int i = 0;i < cautionSp.Length;i++){
				cautionSp[i].Dispose();
				cautionSp[i] = null;
			}
			cautionMask.Dispose();
			cautionMask = null;
		}

		/// <summary>
		/// waitAnim suspends itself on its last frame, yet the mask and stripes still advance in
		/// that call; from the next call Update returns early.
		/// </summary>
		public void Update(float elapsedTime){
			if( waitAnim.IsSuspend() )return;
			waitAnim.Process(elapsedTime);
			if( waitAnim.IsEndAnimation() )waitAnim.Suspend();
			maskAnim.Process(elapsedTime);
			for(int i = 0;i < cautionSp.Length;i++){
				moveAnim[i].Process(elapsedTime);
				if( moveAnim[i].IsEndAnimation() )Reset(i,false);
			}
		}
		public void Draw(){
			if( waitAnim.IsSuspend() )return;

			// The mask is kept 0.5 off Z so its depth relative to the stripes never changes.
			cautionMask.Z = Z + 0.5f;
			cautionMask.A = (byte)maskAnim.GetNowValue();
			cautionMask.Draw();
			for(int i = 0;i < cautionSp.Length;i++){
				// Only Y comes from the animation; X and angle stay as Reset set them.
				cautionSp[i].Y = moveAnim[i].GetNowValue();
				cautionSp[i].Z = Z;
				cautionSp[i].Draw();
			}
		}

		/// <summary>
		/// With the default disp of 210, each mask frame gets 210/6 = 35 and waitAnim runs 210, so
		/// the whole caution lasts for that count.
		/// </summary>
		public void Start(int disp=210){
			maskAnim.Resume();
			maskAnim.Reset();
			maskAnim.SetFrame(0, 0, disp/6);
			maskAnim.SetFrame(1,64, disp/6);
			cautionMask.A = 0;

			for(int i = 0;i < cautionSp.Length;i++){
				moveAnim[i].Resume();
				Reset(i,true);
			}
			waitAnim.Resume();
			waitAnim.Reset();
			waitAnim.SetFrame(0, 0f, disp);
			waitAnim.SetFrame(1, 1f, 0);
		}
		/// <summary>
		/// Freezes the mask and stripes but leaves waitAnim running, so drawing and IsEndCaution
		/// still follow the wait timer.
		/// </summary>
		public void Stop(){
			maskAnim.Suspend();
			for(int i = 0;i < cautionSp.Length;i++){
				moveAnim[i].Suspend();
			}
		}

		public bool IsEndCaution(){
			return waitAnim.IsSuspend();
		}
	}//CautionMask
}
