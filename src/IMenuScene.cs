namespace Mellavia
{

/// <summary>
/// メニュー用の特殊シーン
/// </summary>
public interface IMenuScene
{
	//Initに、Initialize済みか否かを代入しておいてください
	int Init
	{
		// Implementers store here whether Initialize has already run.
		get;
		set;
	}
}
}
