/*
 * Builds a renderer material from a PNG in the application's StandardGameData image folder,
 * resolving the path through IntlPath before passing it to the PMaterial base, and lets instances
 * be used wherever a Material is expected.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia {
/// <summary>
/// StandardGameMaterialクラスです。
/// <para>Renderer用のマテリアルクラスです。</para>
/// </summary>
public class StandardGameMaterial : PMaterial {
  /// <summary>
  /// StandardGameMaterialクラスのコンストラクタです。
  /// </summary>
  /// <param name="inTextureName">テクスチャファイル名。</param>
  public StandardGameMaterial(string inTextureName) 
    : base ( IntlPath.GetFilePath ( "/Application/StandardGameData/Image/" + inTextureName + ".png", false ) ) {
  }
  /////////////////////////////////////////////////////////////////////////////////

  /// <summary>
  /// Material型の暗黙キャストオペレータを上書きバインド。
  /// </summary>
  /// <param name="sgm">StandardGameMaterialクラスのインスタンス。</param>
  /// <returns>キャストされたMaterialクラスのインスタンス。</returns>
  public static implicit operator Material ( StandardGameMaterial sgm ) {
    // Unwraps to the base's Material property; a null sgm throws here.
    return sgm.Material;
  }
}
}
