/*
 * Shows a stage button that adds a "cleared" stamp to the shared ModeButton drawing. The stamp
 * sits at a fixed offset, follows the touch offset, lies two Z units below the button and is drawn
 * tinted only while IsClear is set.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

namespace Mellavia
{
	public class StageButton : ModeButton
	{
		private const string basePath = "/Application/C/UI/ModeSelect/";
		private Sprite2D clearSp;

		public bool IsClear
		{
			get;set;
		}

		public StageButton(string buttonPath,string effectPath, string disablePath, float x, float y, float z)
			: base(buttonPath, effectPath, disablePath, x, y, z)
		{
			clearSp = new Sprite2D("/Application/C/UI/ModeSelect/Stamp.png", PuzzleMain.asyncLoad);
			clearSp.SetOnLoadDelegate(() => { clearSp.SetDefaultSize();});
		}
		public override void Dispose()
		{
			// The stamp is freed before the base class frees its own sprites.
			clearSp.Dispose();
			clearSp = null;
			base.Dispose();
		}
		public override void Draw()
		{
			// The repeated check keeps the stamp from drawing while the button rests off screen.
			if (moveAnim.IsSuspend() && (Y < 0 || Y > Display.Height2D))
				return;
			base.Draw();
			clearSp.X = X + offsetAnimX.GetNowValue() + 85;
			clearSp.Y = Y + offsetAnimY.GetNowValue() + 55;
			clearSp.Z = Z - 2;
			if (IsClear) {
				clearSp.R = 84;
				clearSp.G = 33;
				clearSp.B = 0;
				clearSp.A = 128;
				clearSp.Draw();
			}
		}
	}
}
