/*
 * Steps one column's falling blocks each frame: only blocks in Drop are moved, and DoDrop stays
 * true while any block is in DropWait or its Move call returns false.
 */
using System;
using System.Collections.Generic;

namespace Mellavia
{
	/// <summary>
	/// 一列分の落ちるブロックリスト
	/// </summary>
	public class PuzzleBlockDropList : List<PuzzleBlock>
	{
		public PuzzleBlockDropList( PuzzleBase parent )
		{
		}
		
		// ブロックを落とす（全部止まったら false）
		public Boolean DoDrop( float elapsedTime )
		{
			Boolean bDrop = false;
			foreach( PuzzleBlock block in this )
			{
				// 揺れているブロックは落ち始めるのを待つ
				if( block.Stat == BlockStat.DropWait || ( block.Stat == BlockStat.Drop && !block.Move( elapsedTime ) ) ) bDrop = true;
			}
			return bDrop;
		}
	}
}
