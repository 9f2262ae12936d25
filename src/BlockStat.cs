namespace Mellavia{

	/// <summary>
	/// ブロックの状態
	/// </summary>
	public enum BlockStat{
		/// <summary>
		/// Each block is in exactly one of these states at a time.
		/// </summary>
		None,		// なし
		Delete,		// 消滅中
		Drop,		// 落下中
		Wait,		// 待機中
		DropWait,	// 落下待機中
	};
}
