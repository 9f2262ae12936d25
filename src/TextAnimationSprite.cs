/*
 * Shows a text image driven by a TextAnimation that receives this sprite, plus a black full-screen
 * overlay drawn after the text at Z 140. Process must run each frame so the overlay alpha follows
 * the animation rate.
 */
namespace Mellavia
{
public class TextAnimationSprite : Sprite2D
{
	const int DIM_RATE = 48;
	Sprite2D FadeSprite;
	TextAnimation TextAnimation;

	public TextAnimationSprite(Material inMaterial,TextAnimation.AnimationDefine inAnimationDefine = TextAnimation.AnimationDefine.Alpha , string inSEName = null )
		: base( inMaterial, 1, BLEND_MODE.MUL )
	{
		TextAnimation = new TextAnimation( this, inAnimationDefine, inSEName );
		FadeSprite = new Sprite2D( Fade.WhitePixelMaterial , 1 , BLEND_MODE.MUL );
		FadeSprite.Width = Display.Width2D;
		FadeSprite.Height = Display.Height2D;

		// Position marks the quad's middle, so half the screen size centers the overlay over the
		// whole display.
		FadeSprite.X = FadeSprite.Width / 2;
		FadeSprite.Y = FadeSprite.Height / 2;

		FadeSprite.Z = 140; // 最前面に持ってくる
		FadeSprite.Color = new Sce.PlayStation.Core.Rgba( 0 , 0 , 0 , 0 );
	}

	public void Process()
	{
		TextAnimation.Process();

		float rate = TextAnimation.GetAnimationRate();
		// Alpha scales with the rate: rate 0.5 gives 24, rate 1 gives 48.
		FadeSprite.A = (byte)( DIM_RATE * rate );
	}

	public void SetForward()
	{
		TextAnimation.SetForward();
	}

	public bool IsEndAnimation()
	{
		return TextAnimation.IsEndAnimation();
	}

	public bool IsAppearEndTiming()
	{
		return TextAnimation.IsAppearEndTiming();
	}

	public override void Draw()
	{
		base.Draw();
		FadeSprite.Draw();
	}
}
}
