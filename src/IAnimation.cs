namespace Mellavia
{
	using System;

	/// <summary>
	/// 動的コントロールインターフェイス
	/// </summary>
	public interface IAnimationBase{
		/// <summary>
		/// フレームリセット
		/// </summary>
		void Reset();

		/// <summary>
		/// アニメーションが終了したかどうか
		/// </summary>
		bool IsEndAnimation();

		/// <summary>
		/// 更新処理
		/// </summary>
		void Process();

		/// <summary>
		/// 前に戻るアニメーションにする
		/// </summary>
		void SetReverse();
		/// <summary>
		/// 前に進むアニメーションにする
		/// </summary>
		void SetForward();

		/// <summary>
		/// アニメーションを一時停止
		/// </summary>
		void Suspend();
		/// <summary>
		/// アニメーションを再開
		/// </summary>
		void Resume();
	}//IAnimation


	/// <summary>
	/// Typed animation: frames hold target values, and GetNowValue returns the value at the current
	/// position.
	/// </summary>
	public interface IAnimation<ValueType> : IAnimationBase {
		/// <summary>
		/// フレームセット
		/// </summary>
		/// <param name="inFrameIndex">設定したいフレーム番号</param>
		/// <param name="inValue">目的値</param>
		/// <param name="inWaitFrameCount">再生フレーム</param>
		/// <param name="inPARAM">設定したい任意の値(省略可能)</param>
		/// <param name="inSEName">設定したいSE名(省略可能)</param>
		void SetFrame(uint inFrameIndex, ValueType inValue, int inWaitFrameCount , int inPARAM = -99999999 , string inSEName = null );

		/// <summary>
		/// SE呼び出し用
		/// </summary>
		ValueType GetNowValue() ;
	}//IAnimation<ValueType>
}
