/*
 * Holds blocks that have come to rest and, in DeleteBlock, turns each eligible one with long
 * enough same-type runs into a deletion. The runs found by SearchHorz and SearchVert are pooled,
 * their unmarked blocks are set to Delete, optionally with adjacent Ojama blocks, and the parent
 * board is given the delete count, one combo and the block to change.
 */
using System;
using System.Collections.Generic;

namespace Mellavia
{
	/// <summary>
	/// 止まったブロックリスト
	/// </summary>
	public class PuzzleBlockStopList : List<PuzzleBlock>
	{
		private PuzzleBase	parentBase;
		
		public PuzzleBlockStopList( PuzzleBase parent )
		{
			parentBase = parent;
		}
		
		// 止まったブロックとスライドしたブロックから繋がった列を探して消す（消えたら true）
		public Boolean DeleteBlock( List<PuzzleColumn> columnList, PuzzleBlockStopList stopList )
		{
			Boolean bDelete = false;
			foreach( PuzzleBlock block in this )
			{
				// A block qualifies only if no earlier run in this call has marked it, and it
				// either slid or is in stopList.
				if( block.bSearch || !( block.bSlide || stopList.Contains( block ) ) ) continue;
				if( !block.IsConnect() || !block.IsDelete() ) continue;
				
				// 横と縦で blockUnionMin 以上繋がった列を集める
				List<PuzzleBlock> unionList = new List<PuzzleBlock>();
				List<PuzzleBlock> vertList  = new List<PuzzleBlock>();
				List<PuzzleBlock> horzList  = new List<PuzzleBlock>();
				unionList.Add( block );
				if( block.SearchHorz( columnList, block.Parent, ref vertList, ref horzList, true ) + 1 >= PuzzleBase.blockUnionMin )
				{
					unionList.AddRange( horzList );
					unionList.AddRange( vertList );
				}
				// The same two lists are reused, so they are emptied before the vertical search.
				vertList.Clear();
				horzList.Clear();
				if( block.SearchVert( columnList, block.Parent, ref vertList, ref horzList, true ) + 1 >= PuzzleBase.blockUnionMin )
				{
					unionList.AddRange( vertList );
					unionList.AddRange( horzList );
				}
				// When neither run reached blockUnionMin, only the block itself is listed, so
				// nothing is deleted.
				if( unionList.Count == 1 ) continue;
				
				// 消す（重複は数えない）
				Int32 num = 0;
				foreach( PuzzleBlock b in unionList )
				{
					if( b.bSearch ) continue;
					b.bSearch = true;
					b.ShowEffect();
					b.Stat = BlockStat.Delete;
					num++;
				}
				// 消えた列に隣接するおじゃまブロックも消す
				if( PuzzleBase.ojamaDelete )
				{
					foreach( PuzzleBlock b in unionList )
					{
						// Neighbours are taken at the same index j in the left and right columns,
						// and just below and above in this column.
						Int32 i = columnList.IndexOf( b.Parent ), j = b.Parent.IndexOf( b );
						// 上は次のブロック（一番上）を除く
						foreach( PuzzleBlock o in new PuzzleBlock[]{ i > 0 ? columnList[i - 1][j] : null,
							i + 1 < columnList.Count ? columnList[i + 1][j] : null,
							j > 0 ? b.Parent[j - 1] : null, j + 2 < b.Parent.Count ? b.Parent[j + 1] : null } )
						{
							if( o == null || o.Type != BlockType.Ojama || o.bSearch ) continue;
							o.bSearch = true;
							o.Stat = BlockStat.Delete;
						}
					}
				}
				parentBase.AddDeleteCount( block, num );
				parentBase.AddComboCount( 1 );
				// 止まったブロックは次のタイプへ進化して残る
				parentBase.Parent.HandleChangeBlock( new List<PuzzleBlock>{ block } );
				bDelete = true;
			}
			return bDelete;
		}
	}
}
