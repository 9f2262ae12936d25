/*
 * Lets one column's deleted blocks play out their wait: DoWait calls Wait only on blocks where
 * IsWait holds, and stays true while any such call returns false.
 */
using System;
using System.Collections.Generic;

namespace Mellavia
{
	/// <summary>
	/// 一列分の消えるのを待つブロックリスト
	/// </summary>
	public class PuzzleBlockEraseList : List<PuzzleBlock>
	{
		public PuzzleBlockEraseList( PuzzleBase parent )
		{
		}
		
		// 消える演出を待つ（全部終わったら false）
		public Boolean DoWait( float elapsedTime )
		{
			Boolean bWait = false;
			foreach( PuzzleBlock block in this )
			{
				if( block.IsWait() && !block.Wait( elapsedTime ) ) bWait = true;
			}
			return bWait;
		}
	}
}
