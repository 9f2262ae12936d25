/*
 * Holds one column of blocks from bottom to top, the last entry being the next block, and decides
 * which blocks must fall, wait or be recycled. Deleted blocks go back on top with a new type, then
 * any block above its slot moves toward it. The searches find same-type runs by drawn Y across the
 * column list.
 */
using System;
using System.Collections.Generic;

namespace Mellavia
{
	/// <summary>
	/// 縦一列のブロック（下から上、一番上は次のブロック）
	/// </summary>
	public class PuzzleColumn : List<PuzzleBlock>
	{
		//==============================================================
		// メンバ変数
		//==============================================================
		private PuzzleBase	parentBase;
		private Int32		maxCount;
		
		// プロパティ
		public PuzzleBase Parent
		{
			get{ return parentBase; }
		}
		
		public Int32 MaxCount
		{
			get{ return maxCount; }
			set{ maxCount = value; }
		}
		
		public PuzzleColumn( PuzzleBase parent )
		{
			parentBase = parent;
		}
		
		// ブロック追加
		public void AddBlock( PuzzleBlock block )
		{
			block.Parent = this;
			Add( block );
		}
		
		// ドロップリスト作成（落ちるブロックはすぐ落とす）
		public void CreateDropList( ref PuzzleBlockDropList dropList )
		{
			CreateDropList( ref dropList, false );
		}
		
		// 消えるのを待ったブロックを消してドロップリスト作成
		public void CreateDropList( ref PuzzleBlockEraseList eraseList, ref PuzzleBlockDropList dropList )
		{
			// Blocks that are still waiting are marked Delete as well, so the call below recycles
			// all of them at once.
			foreach( PuzzleBlock block in eraseList )
			{
				block.Stat = BlockStat.Delete;
			}
			CreateDropList( ref dropList );
		}
		
		// タッチ時のドロップリスト作成（落ちるブロックは揺れてから落ちる）
		public void CreateDropListAtTouch( ref PuzzleBlockDropList dropList )
		{
			CreateDropList( ref dropList, true );
		}
		
		/// <summary>
		/// FindAll gives a separate list. This is needed because NextBlock removes and re-adds
		/// entries in this column, and changing a List during its own foreach throws.
		/// </summary>
		private void CreateDropList( ref PuzzleBlockDropList dropList, Boolean bShake )
		{
			// 消えたブロックを一番上へ回す
			foreach( PuzzleBlock block in FindAll( b => b.Stat == BlockStat.Delete ) )
			{
				NextBlock( block );
			}
			
			// 自分の位置より上にあるブロックを落とす
			dropList.Clear();
			for( Int32 i = 0;i < Count;i++ )
			{
				PuzzleBlock block = this[i];
				float y = Parent.GetBlockPosY( i );
				// A smaller Y is higher, since recycled blocks are placed at a smaller Y. A block
				// at or below its slot is skipped unless it is already in Drop or DropWait, so
				// those blocks stay listed.
				if( block.Y >= y && block.Stat != BlockStat.Drop && block.Stat != BlockStat.DropWait ) continue;
				
				// 揺れているブロックは落ちる先だけ変える
				if( block.Stat == BlockStat.DropWait )
				{
					block.DstPosY = y;
				}
				else if( bShake && block.Stat == BlockStat.None )
				{
					block.BeginShake( y );
				}
				else
				{
					block.MoveTo( y );
				}
				dropList.Add( block );
			}
		}
		
		// 消えたブロックを新しい次のブロックにする
		private void NextBlock( PuzzleBlock block )
		{
			PuzzleBlock top = this[Count-1];
			// The new Y sits one block height above the higher of the top block's drawn Y and its
			// slot Y, so the block never starts inside a top block that is still falling: a top
			// drawn at 80 over a slot at 100, with a block height of 40, gives 40.
			float y = Math.Min( top.Y, Parent.GetBlockPosY( Count-1 ) ) - PuzzleBase.blockSize.Y;
			top.IsNext = false;
			Remove( block );
			Add( block );
			block.Stat = BlockStat.None;
			block.StopShake();
			block.Y = y;
			block.Type = Parent.GetNextBlockType( block );
			block.IsNext = true;
			block.IsTraining = false;
			block.IsNutrient = false;
			block.CalcNutrient();
		}
		
		// 消えるブロックリスト作成
		public void CreateEraseList( ref PuzzleBlockEraseList eraseList, Boolean bWait )
		{
			eraseList.Clear();
			foreach( PuzzleBlock block in this )
			{
				if( bWait && block.Stat == BlockStat.Delete ) block.BeginWait();
				if( block.Stat == BlockStat.Delete || block.IsWait() ) eraseList.Add( block );
			}
		}
		
		// 落ち終わったブロックを止まったブロックリストへ
		public PuzzleBlockStopList GetBlockStopList( PuzzleBlockDropList dropList, PuzzleBlockStopList stopList )
		{
			foreach( PuzzleBlock block in dropList )
			{
				// Blocks still in Drop or DropWait stay out, and the list is not checked for
				// entries already present.
				if( block.Stat == BlockStat.None ) stopList.Add( block );
			}
			return stopList;
		}
		
		// 同じ種類で繋がるブロックを探す
		// 見つけたブロックは横なら horzList、縦なら vertList へ入れ、count に数を足す
		// recursive の場合は見つけたブロックから直角にも探し、blockUnionMin 以上繋がればその列をもう一方のリストへ入れる（count には足さない）
		public void LeftSearch( PuzzleBlock block, List<PuzzleColumn> blockList, ref List<PuzzleBlock> vertList, ref List<PuzzleBlock> horzList, ref Int32 count, Boolean recursive )
		{
			Search( block, blockList, -1, 0, ref vertList, ref horzList, ref count, recursive );
		}
		
		public void RightSearch( PuzzleBlock block, List<PuzzleColumn> blockList, ref List<PuzzleBlock> vertList, ref List<PuzzleBlock> horzList, ref Int32 count, Boolean recursive )
		{
			Search( block, blockList, 1, 0, ref vertList, ref horzList, ref count, recursive );
		}
		
		public void UpSearch( PuzzleBlock block, List<PuzzleColumn> blockList, ref List<PuzzleBlock> vertList, ref List<PuzzleBlock> horzList, ref Int32 count, Boolean recursive )
		{
			Search( block, blockList, 0, -1, ref vertList, ref horzList, ref count, recursive );
		}
		
		public void DownSearch( PuzzleBlock block, List<PuzzleColumn> blockList, ref List<PuzzleBlock> vertList, ref List<PuzzleBlock> horzList, ref Int32 count, Boolean recursive )
		{
			Search( block, blockList, 0, 1, ref vertList, ref horzList, ref count, recursive );
		}
		
		private void Search( PuzzleBlock block, List<PuzzleColumn> blockList, Int32 dx, Int32 dy, ref List<PuzzleBlock> vertList, ref List<PuzzleBlock> horzList, ref Int32 count, Boolean recursive )
		{
			Int32 x = blockList.IndexOf( this );
			float y = block.Y;
			while( true )
			{
				// 隣のブロック（見た目の位置で探す）
				x += dx;
				y += dy * PuzzleBase.blockSize.Y;
				if( x < 0 || x >= blockList.Count ) break;
				// A neighbour is any block within half a block height of y, so a block that is
				// still falling can match. Up and down never change x, so those walks end when
				// nothing is near y or a block fails a check.
				PuzzleBlock b = blockList[x].Find( c => Math.Abs( c.Y - y ) < PuzzleBase.blockSize.Y / 2 );
				if( b == null || b.bSearch || !b.CompareTypeTo( block ) || !b.IsConnect() || !b.IsDelete() ) break;
				
				if( dx != 0 )	horzList.Add( b );
				else			vertList.Add( b );
				count++;
				
				if( recursive )
				{
					List<PuzzleBlock> vert = new List<PuzzleBlock>();
					List<PuzzleBlock> horz = new List<PuzzleBlock>();
					// vert and horz are fresh for each found block, and only the run perpendicular
					// to the walk is taken, and only when it reaches blockUnionMin.
					if( dx != 0 && b.SearchVert( blockList, b.Parent, ref vert, ref horz ) + 1 >= PuzzleBase.blockUnionMin ) vertList.AddRange( vert );
					if( dy != 0 && b.SearchHorz( blockList, b.Parent, ref vert, ref horz ) + 1 >= PuzzleBase.blockUnionMin ) horzList.AddRange( horz );
				}
			}
		}
	}
}
