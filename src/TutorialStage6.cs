/*
 * Tutorial board that zeroes nutrientRate while it exists and, after base disposal, restores
 * nutrientRate and slideOjamaBlock. It starts as untouchable, locked Clay with three Moss cells
 * and three Dragon cells. Refills stay Clay for longer than in the other stages, until the
 * TutorialMain6 parent reaches Step 17.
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
	public class TutorialStage6 : PuzzleBase{
		private bool slideOjamaBlockOld;
		private int nutrientRateOld;

		public TutorialStage6(PuzzleMain parent, float _x, float _y) : base(parent, _x, _y){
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
    	
			// With ojamaRate 0 there is no Clay entry: rateMax is 100 and the step is 33, giving
			// Lizard 100, Insect 67 and Moss 34.
			int	rateMax	= 100 - ojamaRate;
			if(ojamaRate > 0){
				useBlockDic.Add(BlockType.Clay, 100);
			}
			int len = ojamaRate > 0 ? useBlockList.Count - 2 : useBlockList.Count - 1;
			for(int i = len; i >= 0; --i){
				useBlockDic.Add(useBlockList[i], (rateMax - ((len - i) * (rateMax / (len + 1)))));
			}
		}

		public override BlockType GetNextBlockType(PuzzleBlock block){
			TutorialMain6 tutorialMain	= Parent as TutorialMain6;
			BlockType ret	= BlockType.Clay;
			// Parents of any other type always get Clay.
			if(tutorialMain == null){
				return ret;
			}
			// Refills switch to random picks only from Step 17 on, later than the Step 4 used by
			// the other tutorial stages.
			if(tutorialMain.Step >= 17){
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
					// Every cell is reset to Clay that cannot be slid, clashed or touched; the
					// switch then changes only the types of a few cells.
					block.Type	= BlockType.Clay;
					block.Slidable	= false;
					block.Clashable	= false;
					block.Touchable	= false;
					switch(row){
						case 3:
							if(col == 2)	block.Type	= BlockType.Moss;
							break;
						case 4:
							if(col == 1)	block.Type	= BlockType.Moss;
							break;
						case 5:
							if(col == 2)	block.Type	= BlockType.Moss;
							break;
						case 6:
							if(col == 0)	block.Type	= BlockType.Dragon;
							if(col == 1)	block.Type	= BlockType.Dragon;
							if(col == 3)	block.Type	= BlockType.Dragon;
							break;
					}
				}
			}
		}
	}
}
