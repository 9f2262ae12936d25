/*
 * Tutorial board that sets nutrientRate to 0 while it exists and, on Dispose, restores both
 * nutrientRate and slideOjamaBlock. It starts as locked Clay with a few Insect and Lizard cells.
 * New blocks stay Clay until the TutorialMain3 parent passes Step 3.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia{
	public class TutorialStage3 : PuzzleBase{
		private bool slideOjamaBlockOld;
		private int nutrientRateOld;

		public TutorialStage3(PuzzleMain parent, float _x, float _y) : base(parent, _x, _y){
			slideOjamaBlockOld = slideOjamaBlock;
			nutrientRateOld = nutrientRate;

			nutrientRate = 0;
		}
    	
		public override void Dispose(){
			base.Dispose();
	    	
			slideOjamaBlock = slideOjamaBlockOld;
			nutrientRate = nutrientRateOld;
		}
    	
		protected override void SetupUseBlock(){
			useBlockList.Add(BlockType.Moss);
			useBlockList.Add(BlockType.Insect);
			useBlockList.Add(BlockType.Lizard);
    		
			if(ojamaRate > 0){
				useBlockList.Add(BlockType.Clay);
			}
    	
			// With ojamaRate 10, rateMax is 90, len is 2 and the step is 30, giving Lizard 90,
			// Insect 60, Moss 30 and Clay 100. With ojamaRate 0 the step is 33, giving Lizard 100,
			// Insect 67 and Moss 34.
			int	rateMax	= 100 - ojamaRate;
			if(ojamaRate > 0){
				useBlockDic.Add(BlockType.Clay, 100);
			}
			// len is the index of the last non-Clay entry, so Clay keeps its fixed 100.
			int len = ojamaRate > 0 ? useBlockList.Count - 2 : useBlockList.Count - 1;
			for(int i = len; i >= 0; --i){
				useBlockDic.Add(useBlockList[i], (rateMax - ((len - i) * (rateMax / (len + 1)))));
			}
		}

		public override BlockType GetNextBlockType(PuzzleBlock block){
			TutorialMain3 tutorialMain	= Parent as TutorialMain3;
			BlockType ret	= BlockType.Clay;
			// A parent of any other type always gets Clay.
			if(tutorialMain == null){
				return ret;
			}
			if(tutorialMain.Step > 3){
				ret	= base.GetNextBlockType(block);
			}
			return ret;
		}

		protected override void InitBlock(){
			//牌を設置
			base.InitBlock();

			for(int row = 0; row < columnList.Count; ++row){
				PuzzleColumn column	= columnList[row];
				for(int col = 0; col < column.Count; ++col){
					PuzzleBlock block	= column[col];
					// Every cell is first reset to Clay that can neither slide nor clash; the
					// switch then changes only the type of the listed cells.
					block.Type	= BlockType.Clay;
					block.Slidable	= false;
					block.Clashable	= false;
					switch(row){
						case 1:
							if(col == 0)	block.Type	= BlockType.Insect;
							if(col == 1){
								block.Type		= BlockType.Clay;
							}
							if(col == 2)	block.Type	= BlockType.Insect;
							if(col == 3)	block.Type	= BlockType.Insect;
							break;
						case 3:
							if(col == 0)	block.Type	= BlockType.Lizard;
							break;
						case 4:
							if(col == 0)	block.Type	= BlockType.Lizard;
							break;
					}
				}
			}
		}
	}
}
