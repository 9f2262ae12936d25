using Sce.PlayStation.Core;

namespace Mellavia
{
	/// <summary>
	/// ImageFont クラスの抽象クラスです
	/// </summary>
    public abstract class ImageFont
    {
		/// <summary>
		/// FontSize のプロパティです
		/// </summary>
        public abstract int FontSize { get; set; }
		
		/// <summary>
		/// FontPath のプロパティです
		/// </summary>
        public abstract string FontPath { get; set; }
		
		/// <summary>
		/// FontDic のプロパティです
		/// </summary>
        public abstract System.Collections.Generic.Dictionary<char, Vector2> FontDic { get; set; }
    }
}
