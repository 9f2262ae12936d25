using System;
using Mellavia;
namespace Mellavia.LIB
{
	/// <summary>
	/// ステートを扱うクラス
	/// 使用する場合はウィンドウ内部関数などでState.Actionを呼び出し、Stateオブジェクトを使用しておくと便利です
	public class State<TargetEnum> where TargetEnum : System.IConvertible
	{

		/// <summary>
		/// State -1 differs from next state 0, so the first Action enters state 0 with a count of
		/// 0.
		/// </summary>
		public State()
		{
			m_State = (CPPCompatible.Enum<TargetEnum>)(-1);
			m_StateCount = 0;
			m_StateChangeWait = 0;
			m_NextState = (CPPCompatible.Enum<TargetEnum>)0;
			m_PrevState = (CPPCompatible.Enum<TargetEnum>)0;
		}
		/// <summary>
		/// 毎Updateで呼び出しましょう
		/// </summary>
		public void Action()
		{
		// A pending change counts down a frame per call: with counter 3 two calls only count up,
		// and the third switches state.
		if(this.GetState() != (int)this.GetNextState()){
					if( ((this.m_StateChangeWait-=1)) <= 0 ){
						this.ChangeState(this.GetNextState());
						return;
					}else
						{
							this.m_StateCount += 1;
							return;
						}
				}
			this.m_StateCount += 1;
		}
		/// <summary>
		/// 現在ウィンドウが保持しているステートを返します
		/// </summary>
		/// <returns>需要.</returns>
		public CPPCompatible.Enum<TargetEnum> GetState()
		{
			return this.m_State;
		}
		/// <summary>
		/// 次回ステート変更時に変更されるウィンドウステートを返します
		/// </summary>
		/// <returns>需要.</returns>
		public CPPCompatible.Enum<TargetEnum> GetNextState()
		{
			return this.m_NextState;
		}
		/// <summary>
		/// 直前に保持していたステートを返します
		/// </summary>
		/// <returns>需要.</returns>
		public CPPCompatible.Enum<TargetEnum> GetPrevState()
		{
			return this.m_PrevState;
		}
		/// <summary>
		/// ステート変更処理を要求します
		/// </summary>
		/// <param name="state">要求するステート.</param>
		public void RequestChangeState(CPPCompatible.Enum<TargetEnum> state)
		{
			// A wait of 1 switches on the next Action call.
			this.RequestChangeState( state , 1 );
		}
		/// <summary>
		/// 指定時間後にステート変更処理を要求します
		/// </summary>
		/// <param name="state">要求するステート.</param>
		/// <param name="counter">指定した時間.</param>
		public void RequestChangeState(CPPCompatible.Enum<TargetEnum> state , int counter)
				{
					this.m_NextState = state ;
					// An immediate change sets count to -1 so the next Action brings it to 0 and
					// IsFirstFrame holds for that frame.
					if (counter <= 0)
					{
						this.ChangeState(state);
						this.m_StateCount = -1;
					}
					else
					{
						this.m_StateChangeWait = counter;
					}
		}
		/// <summary>
		/// 現在のステートに入って何フレーム経過したか取得します
		/// 取得できるのはAction内でStateを呼び出している場合のみです
		/// </summary>
		/// <returns>経過フレーム</returns>
		public int GetCount()
		{
			return this.m_StateCount;
		}
		/// <summary>
		/// ステート初期化チェック ステートに入った最初のフレームかどうか
		/// </summary>
		/// <returns>検査成否</returns>
		public bool IsFirstFrame()
		{
			return this.GetCount() == 0;
		}
		/// <summary>
		/// ステート初期化チェック : ステートに入って２フレーム目かどうか
		/// </summary>
		/// <returns>検査結果</returns>
		public bool IsSecondFrame()
		{
			return this.GetCount() == 1;
		}
		/// <summary>
		/// ステートに入って３フレーム目かどうか
		/// </summary>
		/// <returns>検査結果</returns>
		public bool IsThirdFrame()
		{
			return this.GetCount() == 2;
		}

		/// <summary>
		/// Changes the state.
		/// </summary>
		/// <param name="state">State.</param>
		private void ChangeState(CPPCompatible.Enum<TargetEnum> state)
			{
				// Records the state being left, so after the first change PrevState is the initial
				// -1 value.
				this.m_PrevState = this.m_State;	// 直前のステートを保存
				this.m_State = state;					// ステートを変更
				this.m_StateCount = 0;					// カウンタリセット
				this.m_StateChangeWait = 0;				// 待ちリセット
			}
		protected CPPCompatible.Enum<TargetEnum> m_State;
		protected int m_StateCount;
		protected int m_StateChangeWait;

		protected CPPCompatible.Enum<TargetEnum> m_NextState;
		protected CPPCompatible.Enum<TargetEnum> m_PrevState;

	}
}
