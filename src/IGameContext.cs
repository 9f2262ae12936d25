namespace Mellavia
{
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Graphics;
	using Sce.PlayStation.Core.Environment;

	// 関数ポインタ型一覧
	// Selfはそれぞれの関数の第0引数に自インスタンスを必ず入れることの型
	// delegateはnullチェックすること
	public delegate
	Self Self();

	// デリゲート
	public delegate void OnLoadDelegate();

	/// <summary>
	/// Callbacks fired when an action finishes; check for null before calling them.
	/// </summary>
	public delegate void OnFinishAnimDelegate();

	public delegate void OnFinishDeadDelegate();

	/// <summary>
	/// Attack and logo fade callbacks return a bool result to the caller.
	/// </summary>
	public delegate bool OnFinishAttackDelegate();

	public delegate void OnFinishSpecialAttackDelegate();

	public delegate void OnFinishHeroMoveDelegate();

	public delegate void OnFinishResultEffect();

	public delegate bool OnLogoEffectFadeOutDelegate();

	public delegate void OnFinishMoveDelegate();

	public delegate void OnWaitToWalkDelegate();

	public delegate void OnFinishMessage();

	public delegate void OnFinishFadeOutMessageWindow();

	// 単語の意味
	// Logic		=	ゲーム処理の内容データ、および処理
	// Draw			=	画面に表示する内容データ、および表示処理
	// Input		=	プレイヤーの指示の内容データ、および認識処理
	// Resource		=	メモリに読み込むもの全て
	// Update(Draw)	=	処理タイミング
	// LogicTask	=	処理と描画をパックにした処理の塊。関数定義を形にしたもの

	/// <summary>
	/// 主要モードシーンの参照データを集めて
	/// Logic,Draw,Input の３つにデータを定義するインターフェイス
	/// </summary>
	public interface IGameContext<CommonData> : IResource
		where CommonData : class 
	{
		/// <summary>
		/// データ解釈および処理の内容
		/// </summary>
		ContextWithData<CommonData> Logic_		{get;}
		/// <summary>
		/// 描画の内容
		/// </summary>
		ContextWithData<CommonData> Draw_		{get;}
		/// <summary>
		/// プレイヤーの指示の内容
		/// </summary>
		ContextWithData<CommonData> Input_		{get;}


		/// <summary>
		/// 管理しているリソースをまとめたもの(描画ビュープロファイル用)
		/// </summary>
		IResource[] ResourceGroupList	{get;}
		/// <summary>
		/// Data for loading or processing a little at a time.
		/// </summary>
		LittleByLittleData LittleByLittle{get;}
	}//IGameContext


}//Mellavia
