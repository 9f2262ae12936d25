namespace Mellavia{
	public enum BLEND_MODE{
		/// <summary>
		/// The first value, MUL, is the default of the enum.
		/// </summary>
		MUL,	// 乗算合成（デフォルト）
		ADD,	// 加算合成
		SUB,	// 減算合成
	};
}
