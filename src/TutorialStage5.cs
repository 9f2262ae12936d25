/*
 * Tutorial board that zeroes nutrientRate while active and restores it and slideOjamaBlock on
 * Dispose. Every block is Clay that cannot be slid, clashed or touched, except for columns 1 and 3
 * of rows 1 to 5, which hold Moss, Insect, Lizard, Demon and Dragon in that order. Column 3 of
 * those rows is marked as nutrient. Refills stay Clay until the TutorialMain5 parent passes Step
 * 3.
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
	public class TutorialStage5 : PuzzleBase{
		private bool slideOjamaBlockOld;
		private int nutrientRateOld;

		public TutorialStage5(PuzzleMain parent, float _x, float _y) : base(parent, _x, _y){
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
    	
			// With ojamaRate 10: rateMax 90, step 30, so Lizard 90, Insect 60, Moss 30, and Clay
			// 100.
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
			TutorialMain5 tutorialMain	= Parent as TutorialMain5;
			BlockType ret	= BlockType.Clay;
			// A parent of another type always yields Clay.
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
					block.Type	= BlockType.Clay;
					block.Slidable	= false;
					block.Clashable	= false;
					// Unlike stages 3 and 4, touching is also disabled, so the player cannot act
					// on any preset cell.
					block.Touchable	= false;
					if(row == 1){
						if(col == 1)	block.Type	= BlockType.Moss;
						if(col == 3)	block.Type	= BlockType.Moss;
					}
					else if(row == 2){
						if(col == 1)	block.Type	= BlockType.Insect;
						if(col == 3)	block.Type	= BlockType.Insect;
					}
					else if(row == 3){
						if(col == 1)	block.Type	= BlockType.Lizard;
						if(col == 3)	block.Type	= BlockType.Lizard;
					}
					else if(row == 4){
						if(col == 1)	block.Type	= BlockType.Demon;
						if(col == 3)	block.Type	= BlockType.Demon;
					}
					else if(row == 5){
						if(col == 1)	block.Type	= BlockType.Dragon;
						if(col == 3)	block.Type	= BlockType.Dragon;
					}
					// Only column 3 of rows 1 to 5 is flagged, so each type appears once with the
					// nutrient flag and once without.
					if(row >= 1 && row <= 5 && col == 3){
						block.IsNutrient = true;
					}
				}
			}
		}
	}
}
