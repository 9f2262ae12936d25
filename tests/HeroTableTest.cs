using Xunit;

namespace Mellavia.Tests
{
	/// <summary>The CSV reader's rules, read through EndlessInfo as the game reads the hero table.</summary>
	public class HeroTableTest
	{
		[Fact]
		public void CellsAreNumbersOrText_TheFirstLineIsSkippedByDefault_AShortRowKeepsItsCells()
		{
			string file = Path.Combine(Directory.CreateTempSubdirectory("mellavia-csv").FullName, "hero.csv");
			File.WriteAllText(file, "1,0,0,FIRST\r\n"
				+ "12,0,1,ZED,HR_MAGE,HV_C,-3,4O\r\n"
				+ "\r\n"
				+ "7,,0,42\r\n");
			var info = new EndlessInfo();

			info.Read(file);
			Assert.Equal(2, info.GetNumRow());
			Assert.Equal("ZED", info.GetName(0));
			Assert.Equal(12, info.GetLevel(0));
			Assert.True(info.IsBoss(0));
			Assert.Equal(DungeonHero.HeroType.Wizard, info.GetHeroType(0));
			Assert.Equal(-3, info.GetColor(0));
			Assert.Equal(0, info.GetHitPoint(0));		// "4O" is text, so it reads as no number
			// the short row: its own 4 cells, the empty one in place, the digits of the name cell a number
			Assert.Equal(4, info.GetNumColumn(1));
			Assert.Equal(7, info.GetLevel(1));
			Assert.False(info.IsBoss(1));
			Assert.Equal("", info.GetName(1));
			Assert.Equal(42, info.GetI(1, 3));

			// the game's own read keeps the first line; the earlier table is replaced
			info.Read(file, false);
			Assert.Equal(3, info.GetNumRow());
			Assert.Equal("FIRST", info.GetName(0));
			Assert.Equal("ZED", info.GetName(1));
		}

		[Fact]
		public void TheShippedTableReadsAsTheDungeonReadsIt()
		{
			var info = new EndlessInfo();
			info.Read(Path.Combine(Game.Root, "Application/C/Text/hero.csv"), false);
			Assert.Equal(100, info.GetNumRow());
			for (int row = 0; row < 100; row++)
			{
				Assert.Equal(22, info.GetNumColumn(row));
				Assert.Equal(row % 10 == 9, info.IsBoss(row));
				Assert.NotEmpty(info.GetMsgMaouStart(row));
				Assert.NotEmpty(info.GetMsgMaouDead(row));
			}
		}
	}
}
