/*
 * Text animation sprite that behaves like its base except for a starting Y position of 160.
 */
namespace Mellavia
{
/// <summary>
/// テキスト画像表示する。小用。
/// </summary>
public class LittleTextAnimationSprite : TextAnimationSprite
{
	public LittleTextAnimationSprite(Material inMaterial,TextAnimation.AnimationDefine inAnimationDefine = TextAnimation.AnimationDefine.Alpha , string inSEName = null)
			: base(inMaterial, inAnimationDefine, inSEName)
	{
		Y = 160; // 座標調整
	}
}
}
