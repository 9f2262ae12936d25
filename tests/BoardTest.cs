using Sce.PlayStation.Core.Input;
using Xunit;

namespace Mellavia.Tests
{
	/// <summary>
	/// The board's rules, on the dungeon's own board (Stage1 inside an EndlessMain, as the game builds it),
	/// with the game's settings, fed touches through the game's touch class and run by the board's Update.
	/// </summary>
	public class BoardTest
	{
		PuzzleBase board;

		void Frame(TouchStatus status = TouchStatus.None, int i = 0, int j = 0, float dx = 0)
		{
			touch.touch_data = new List<TouchData>();
			if (status != TouchStatus.None)
				touch.touch_data.Add(new TouchData { ID = 0, Status = status,
					X = (board.GetBlockPosX(i) + dx) / Display.Width2D - 0.5f, Y = board.GetBlockPosY(j) / Display.Height2D - 0.5f });
			libdef.g_Touch.Update();
			board.Update(1000f / 30);
		}

		void Settle()
		{
			for (int n = 0; n < 300; n++) Frame();
			foreach (var column in board.GetBlockColumnList())
				for (int j = 0; j < column.Count; j++)
				{
					Assert.Equal(BlockStat.None, column[j].Stat);
					Assert.Equal(board.GetBlockPosY(j), column[j].Y);
					Assert.Equal(j == column.Count - 1, column[j].IsNext);
				}
		}

		void Tap(int i, int j)
		{
			Frame(TouchStatus.Down, i, j);
			Frame(TouchStatus.Up, i, j);
			Frame();
		}

		/// <summary>Clay everywhere (clay never joins a line) but the given blocks, and clay for the next refills.</summary>
		void Lay(params (int i, int j, BlockType type)[] blocks)
		{
			foreach (var column in board.GetBlockColumnList())
				foreach (var block in column) { block.Type = BlockType.Clay; block.IsNutrient = false; }
			foreach (var b in blocks) board.GetBlock(b.i, b.j).Type = b.type;
			for (int n = 0; n < 10; n++) board.AddNextBlockTypeAtFirst(BlockType.Clay);
		}

		[Fact]
		public void ADigDropsTheColumn_ALineOfThreeGoesAndIsCounted_ALineOfTwoStays_ALineTakesObstructiveBlocks_ASlideMovesABlockOver()
		{
			AppMain.Initialize();			// the game's own start, the SDK stand-in under it
			TestScene.DefaultValue();		// the rules a dungeon is played with (the mode select sets them)
			var info = new EndlessInfo();
			info.Read(Path.Combine(Game.Root, "Application/C/Text/hero.csv"), false);
			var main = new EndlessMain(info, 0, 0);
			board = main.GetPuzzleBase();
			Assert.IsType<Stage1>(board);	// level 0 plays on Stage1
			board.DropBlockAll();
			board.DeleteBlock();
			Settle();
			board.Enable = true;

			// a dug block makes the column above it drop one slot; it comes back on top as the next block
			Lay();
			var column3 = board.GetBlockColumn(3);
			var before = column3.ToList();
			Tap(3, 1);
			Settle();
			Assert.Equal(new[] { before[0], before[2], before[3], before[4], before[5], before[1] }, column3);
			Assert.Equal(1, board.TouchCount);

			// a line of two stays
			Lay((1, 0, BlockType.Moss), (2, 1, BlockType.Moss));
			Tap(2, 0);
			Settle();
			Assert.Equal(BlockType.Moss, board.GetBlock(1, 0).Type);
			Assert.Equal(BlockType.Moss, board.GetBlock(2, 0).Type);
			Assert.Equal(0, board.GetDeleteCount(BlockType.Moss));

			// a line of three is deleted, counted and makes a monster; the block that stopped in it evolves and stays
			Lay((0, 0, BlockType.Moss), (1, 0, BlockType.Moss), (2, 1, BlockType.Moss));
			Tap(2, 0);
			Settle();
			Assert.Equal(3, board.GetDeleteCount(BlockType.Moss));
			Assert.Equal(1u, main.GetMonsterNum());
			Assert.Equal(BlockType.Insect, board.GetBlock(2, 0).Type);
			Assert.Single(board.GetBlockColumnList().SelectMany(column => column), b => b.Type != BlockType.Clay);

			// a line takes the obstructive blocks beside it along
			Lay((0, 0, BlockType.Moss), (1, 0, BlockType.Moss), (2, 1, BlockType.Moss), (1, 1, BlockType.Ojama), (3, 0, BlockType.Ojama));
			Tap(2, 0);
			Settle();
			Assert.DoesNotContain(board.GetBlockColumnList().SelectMany(column => column), b => b.Type == BlockType.Ojama);

			// a slide: while column 3 waits to drop into its hole, the moss beside the hole is dragged into it
			Lay((2, 1, BlockType.Moss));
			Tap(3, 1);
			Frame(TouchStatus.Down, 2, 1);
			Frame(TouchStatus.Move, 2, 1, 10);
			Frame(TouchStatus.Up, 2, 1, 10);
			Settle();
			Assert.Equal(BlockType.Moss, board.GetBlock(3, 1).Type);
			Assert.Equal(BlockType.Clay, board.GetBlock(2, 1).Type);
		}
	}
}
