/*
 * Tutorial puzzle board that starts filled with immovable Clay blocks, except three Moss blocks in
 * column 3. New blocks stay Clay until a TutorialMain1 parent reaches step 4. The constructor
 * saves two static board settings and Dispose restores them, so the tutorial's changes do not
 * outlast it.
 */
using System;

namespace Mellavia
{
	public class TutorialStage2 : PuzzleBase
	{
		private bool slideOjamaBlockOld;
		private int nutrientRateOld;

		public TutorialStage2(PuzzleMain parent, float _x, float _y) : base(parent, _x, _y)
		{
			slideOjamaBlockOld = PuzzleBase.slideOjamaBlock;
			nutrientRateOld = PuzzleBase.nutrientRate;

			PuzzleBase.nutrientRate = 0;
		}

		public override void Dispose ()
		{
			PuzzleBase.slideOjamaBlock = slideOjamaBlockOld;
			PuzzleBase.nutrientRate = nutrientRateOld;
			
			base.Dispose ();
		}

		protected override void SetupUseBlock ()
		{
			useBlockList.Add(BlockType.Moss);
			useBlockList.Add(BlockType.Insect);
			useBlockList.Add(BlockType.Lizard);

			if (ojamaRate > 0) useBlockList.Add(BlockType.Clay);

			int percent = 100 - ojamaRate;
			if (ojamaRate > 0) useBlockDic.Add(BlockType.Clay, 100);

			// Thresholds descend from the last non-Clay type. For example, with ojamaRate 0:
			// Lizard 100, Insect 67, Moss 34. With ojamaRate 10: Lizard 90, Insect 60, Moss 30,
			// and Clay 100.
			int num = ( ojamaRate > 0 ) ? useBlockList.Count - 2 : useBlockList.Count - 1;
			for (int i = num; i >= 0; i--)
			{
				useBlockDic.Add(useBlockList[i], percent - (num-i) * (percent / (num+1)));
			}

		}
		

		
		public override BlockType GetNextBlockType(PuzzleBlock block)
		{
			BlockType type = BlockType.Clay;
			TutorialMain1 main = Parent as TutorialMain1;

			// With any other parent type, every new block is Clay.
			if (main == null) return type;

			if (main.Step > 3)
			{
				type = base.GetNextBlockType(block);
			}

			return type;
		}
		

		protected override void InitBlock()
		{
			base.InitBlock ();
			
			for(int i=0;i<columnList.Count;i++)
			{
				PuzzleColumn bc = columnList[i];
				
				for (int j=0;j<bc.Count;j++)
				{
					PuzzleBlock block = bc[j];
					
					block.Type = BlockType.Clay;
					block.Slidable = false;
					block.Clashable = false;
					
					if (i == 3)
					{
						if (j == 1) block.Type = BlockType.Moss;
						if (j == 3) block.Type = BlockType.Moss;
						if (j == 4) block.Type = BlockType.Moss;
					}
				}
			}
			
			
		}

	}

}
