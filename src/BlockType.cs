namespace Mellavia{
	public enum BlockType{
		Lizard,		// トカゲ
		Insect,		// 虫
		Moss,		// こけ
		Element,	// 四大元素
		Demon,		// 悪魔
		Golem,		// ゴーレム
		Lady,		// 妖精
		Dragon,		// 竜
		Lilith,		// リリス
		Clay,		// 土偶
		Ojama,		// お邪魔

		/// <summary>
		/// Max is the count of real types, not a block, and suits array sizes.
		/// </summary>
		Max,		// 最大数
	};
}
