/*
 * Tutorial board that zeroes nutrientRate and, after base disposal, puts back the saved
 * nutrientRate and slideOjamaBlock. Blocks start as locked Clay except for three Moss cells and
 * two Insect cells. Refills are Clay until the TutorialMain4 parent's Step exceeds 3.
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
	public class TutorialStage4 : PuzzleBase{
		private bool slideOjamaBlockOld;
		private int nutrientRateOld;

		public TutorialStage4(PuzzleMain parent, float _x, float _y) : base(parent, _x, _y){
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
    	
			// For example, ojamaRate 20 gives rateMax 80 and a step of 26, so Lizard 80, Insect
			// 54, Moss 28, with Clay fixed at 100.
			int	rateMax	= 100 - ojamaRate;
			if(ojamaRate > 0){
				useBlockDic.Add(BlockType.Clay, 100);
			}
			// This skips the Clay entry added last, so only the three creature types get stepped
			// values.
			int len = ojamaRate > 0 ? useBlockList.Count - 2 : useBlockList.Count - 1;
			for(int i = len; i >= 0; --i){
				useBlockDic.Add(useBlockList[i], (rateMax - ((len - i) * (rateMax / (len + 1)))));
			}
		}

		public override BlockType GetNextBlockType(PuzzleBlock block){
			TutorialMain4 tutorialMain	= Parent as TutorialMain4;
			BlockType ret	= BlockType.Clay;
			// Any parent that is not a TutorialMain4 gets Clay.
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
					// Each cell is locked as non-sliding, non-clashing Clay before the switch,
					// which only changes types.
					block.Type	= BlockType.Clay;
					block.Slidable	= false;
					block.Clashable	= false;
					switch(row){
						case 3:
							if(col == 1)	block.Type	= BlockType.Moss;
							if(col == 2)	block.Type	= BlockType.Moss;
							if(col == 4)	block.Type	= BlockType.Moss;
							break;
						case 4:
							if(col == 1)	block.Type	= BlockType.Insect;
							break;
						case 5:
							if(col == 1)	block.Type	= BlockType.Insect;
							break;
					}
				}
			}
		}
	}
}
