/*
 * Shows a mode-select button that carries a time, a score and a rank label and an icon on top of
 * the shared ModeButton behaviour. The labels are built once in the shared constructor. Draw
 * re-places them every frame, because X and Y can change while a fade moves the button. The two
 * longer constructors choose the icon. One cuts a cell from a 5×2 sheet and leaves the button
 * enabled. The other shows a hero image in black, scaled ×2, with the button disabled, so only the
 * icon and any disable sprite are drawn.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;

namespace Mellavia
{
	public class BossButton : ModeButton
	{
		private TimeLabel timeLabel;
		private NumberLabel scoreLabel;
		private TextLabel rankLabel;

		private Vector2 timeOfs=new Vector2();
		private Vector2 scoreOfs = new Vector2();
		private Vector2 rankOfs = new Vector2();

		public BossButton(string buttonPath, string disablePath, float x, float y, float z)
			: base(buttonPath, null, disablePath, x, y, z)
		{
			// Label offsets from the button centre: the time sits at (X+8, Y+40), the score at
			// (X−20, Y+70) and the rank at (X+80, Y+70).
			timeOfs.X = 8;
			timeOfs.Y = 40;
			scoreOfs.X = -20;
			scoreOfs.Y = 70;
			rankOfs.X = 80;
			rankOfs.Y = 70;

			timeLabel = new TimeLabel(GameScene.mellaviaFont, 3, X + timeOfs.X, Y + timeOfs.Y);
			timeLabel.Num = 0;
			timeLabel.SpaceChar = 2;
			timeLabel.SpaceLine = 8;
			timeLabel.AlignH = TextLabel.TextAlign.Center;
			timeLabel.IsHiphen = true;
			// Six digits, capped at 999999.
			scoreLabel = new NumberLabel(GameScene.mellaviaFont, 6, 999999, X + scoreOfs.X, Y + scoreOfs.Y);
			scoreLabel.SpaceChar = 0;
			scoreLabel.SpaceLine = 8;
			scoreLabel.AlignH = TextLabel.TextAlign.Center;

			rankLabel = new TextLabel(GameScene.mellaviaFont, "SS", X + rankOfs.X, Y + rankOfs.Y);
			rankLabel.AlignH = TextLabel.TextAlign.Center;
			
			// Creates an empty text label so the base class has one. Its offset starts at half the
			// button height and is moved 80 up.
			SetTextLabel("");
			LabelOfsY -= 80;
			IsEffect = false;
		}
		public BossButton(string buttonPath, string disablePath, float x, float y, float z, int index)
			: this(buttonPath, disablePath, x, y, z)
		{
			iconSp = new Sprite2D(IntlPath.GetFilePath("/Application/UI/ModeSelect/BossSet.png", false), PuzzleMain.asyncLoad);
			iconSp.SetOnLoadDelegate(() => {
				iconSp.SetDefaultSize();
				// The sheet holds 5 columns and 2 rows, so each cell is one fifth of the width and
				// half of the height.
				iconSp.TextureUV.Width = iconSp.TextureUV.Width / 5;
				iconSp.Width = iconSp.TextureUV.Width;
				iconSp.TextureUV.Height = iconSp.TextureUV.Height / 2;
				iconSp.Height = iconSp.TextureUV.Height;
				iconSp.CenterX = iconSp.Width / 2.0f;
				iconSp.CenterY = iconSp.Height / 2.0f;

				// Picks the cell by index. For example, index 7 gives column 7 % 5 = 2 and row 7 /
				// 5 = 1.
				iconSp.TextureUV.X = iconSp.Width * (index % 5);
				iconSp.TextureUV.Y = iconSp.Height * (index / 5);
			});
			iconSp.ScaleX =iconSp.ScaleY = 1.0f;
			iconSp.R = iconSp.G = iconSp.B = (byte)128;
			Enable = true;
			IsIcon = true;

			IconOfsX = 5;
			IconOfsY = -35;
		}
		public BossButton(string buttonPath, string disablePath, float x, float y, float z, DungeonHero.HeroType type, int color)
			: this(buttonPath, disablePath, x, y, z)
		{
			string filename = DungeonHero.GetHeroPath(type, color, -1);
			iconSp = new Sprite2D(filename, PuzzleMain.asyncLoad);
			iconSp.SetOnLoadDelegate(() => { iconSp.SetDefaultSize(); });
			iconSp.ScaleX = iconSp.ScaleY = 2.0f;
			// A zero tint draws the hero as a black silhouette. With Enable false, Process returns
			// UNKNOWN and the labels are hidden.
			iconSp.R = iconSp.G = iconSp.B = (byte)0;
			Enable = false;
			IsIcon = true;
		}
		public void SetName(int level, string name)
		{

		}
		public void SetTime(int time)
		{
			timeLabel.Num = time;
		}
		public void SetScore(uint score)
		{
			scoreLabel.UNum = score;
		}
		public void SetRank(EndlessResult.ResultRank rank)
		{
			rankLabel.Text = rank.ToString();
			rankLabel.Color = EndlessResult.GetRankColor(rank);
		}
		public override void Dispose()
		{
			base.Dispose();
		}
		public override void Draw()
		{
			// The check is repeated here so the labels are skipped too when the button rests off
			// screen.
			if (moveAnim.IsSuspend() && (Y < 0 || Y > Display.Height2D))
				return;
			base.Draw();

			if (Enable)
			{
				// Each label follows the touch offset, except when IsScale is set, in the same way
				// as the base text label.
				timeLabel.X = X + timeOfs.X + ((IsScale) ? 0 : offsetAnimX.GetNowValue());
				timeLabel.Y = Y + timeOfs.Y + ((IsScale) ? 0 : offsetAnimY.GetNowValue());
				timeLabel.Z = Z - 1;
				timeLabel.Draw();

				scoreLabel.X = X + scoreOfs.X + ((IsScale) ? 0 : offsetAnimX.GetNowValue());
				scoreLabel.Y = Y + scoreOfs.Y + ((IsScale) ? 0 : offsetAnimY.GetNowValue());
				scoreLabel.Z = Z - 1;
				scoreLabel.Draw();

				rankLabel.X = X + rankOfs.X + ((IsScale) ? 0 : offsetAnimX.GetNowValue());
				rankLabel.Y = Y + rankOfs.Y + ((IsScale) ? 0 : offsetAnimY.GetNowValue());
				rankLabel.Z = Z - 1;
				rankLabel.Draw();
			}
		}
	}
}
