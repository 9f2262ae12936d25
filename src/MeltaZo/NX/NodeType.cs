namespace MeltaZo.NX
{


/// <summary>
/// ノード種別
/// </summary>
public enum NodeType
{
	/// <summary>
	/// -1 marks a type that could not be recognised; real types count up from 0.
	/// </summary>
	Unknown = -1,				// 不明
	Layer = 0,					// レイヤ
	Pointer,					// 配置ポインタ
	Box,						// 矩形
	Sprite,						// スプライト
}

}
