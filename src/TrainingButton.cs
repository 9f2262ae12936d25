/*
 * Shows a training-mode button with a fixed icon placed 64 above its centre. The constructor does
 * not set IsIcon, so the icon appears only once a caller turns IsIcon on.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

namespace Mellavia
{
	public class TrainingButton : ModeButton
	{
		private const string basePath = "/Application/C/UI/ModeSelect/";

		public TrainingButton(string buttonPath, string disablePath, float x, float y, float z)
			: base(buttonPath, null, disablePath, x, y, z)
		{
			iconSp = new Sprite2D("/Application/C/UI/ModeSelect/TutorialClear.png", PuzzleMain.asyncLoad);
			iconSp.SetOnLoadDelegate(() => { iconSp.SetDefaultSize();});
			IconOfsY = -64;
		}
		public override void Dispose()
		{
			base.Dispose();
		}
		public override void Draw()
		{
			if (moveAnim.IsSuspend() && (Y < 0 || Y > Display.Height2D))
				return;
			base.Draw();
		}
	}
}
