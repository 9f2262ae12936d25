/*
 * A board that uses Moss, Insect and Lizard blocks, and adds Clay only when ojamaRate is above
 * zero; all are added before SetupUseBlockDic runs.
 */
using System;

namespace Mellavia
{
	/// <summary>
	/// ダンジョンのパズル盤（こけ・虫・トカゲ）
	/// </summary>
	public class Stage1 : PuzzleBase
	{
		public Stage1( PuzzleMain parent, float _x, float _y ) : base( parent, _x, _y )
		{
		}
		
		// 使用ブロックの設定
		protected override void SetupUseBlock()
		{
			AddUseBlock( BlockType.Moss );
			AddUseBlock( BlockType.Insect );
			AddUseBlock( BlockType.Lizard );
			if( ojamaRate > 0 ) AddUseBlock( BlockType.Clay );
			SetupUseBlockDic();
		}
	}
}
