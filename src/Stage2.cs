/*
 * A board that uses Element, Lilith and Lady blocks, and adds Clay only when ojamaRate is
 * positive; the set is complete before SetupUseBlockDic is called.
 */
using System;

namespace Mellavia
{
	/// <summary>
	/// ダンジョンのパズル盤（四大元素・リリス・妖精）
	/// </summary>
	public class Stage2 : PuzzleBase
	{
		public Stage2( PuzzleMain parent, float _x, float _y ) : base( parent, _x, _y )
		{
		}
		
		// 使用ブロックの設定
		protected override void SetupUseBlock()
		{
			AddUseBlock( BlockType.Element );
			AddUseBlock( BlockType.Lilith );
			AddUseBlock( BlockType.Lady );
			if( ojamaRate > 0 ) AddUseBlock( BlockType.Clay );
			SetupUseBlockDic();
		}
	}
}
