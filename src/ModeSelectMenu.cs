/*
 * Runs the title and mode-select screen as a task. The constructor builds every sprite, button and
 * animation up front, lays them out for whichever MenuStat is held in the static Stat, and starts
 * synchronous texture loading. TaskAction waits until all textures are loaded, then fades in,
 * shows the mascot message and starts the map music. After that, each frame it updates every
 * element and routes input by Stat: main-screen buttons switch to a sub-menu by fading one group
 * out and another in, and the back button reverses that. Choosing a stage, boss or training item
 * writes the static Mode, sets Phase to Finish and fades to black, while config items toggle save
 * flags in place.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{

	/// <summary>
	/// Task that owns every mode-select element. Stat and Mode are static, so they outlive the
	/// instance: a new menu opens on the screen the previous one was showing, and Mode keeps the
	/// last selection after Phase reaches Finish.
	/// </summary>
	public class ModeSelectMenu : MellaviaTask
	{

		/// <summary>
		/// Which screen is active. Main shows the title with the mode buttons; the others are
		/// sub-menus reached from it and left through the back button.
		/// </summary>
		public enum MenuStat
		{
			Main,
			Normal,
			Boss,
			Extra,
			Training,
			Config
		}

		/// <summary>
		/// Numbers a selection. Normal, Boss and Extra each start a block of ten (0, 10, 20), and
		/// the chosen index is added to the block start. Training1 to Training6 run from 30 to 35,
		/// and Debug is 36. Example: the fourth boss gives 10 + 3 = 13.
		/// </summary>
		public enum SelectMode
		{
			Normal1 = 0,
			Boss1 = (Normal1 + 10),
			Extra1 = (Boss1 + 10),
			Training1 = (Extra1 + 10),
			Training2 = (Training1 + 1),
			Training3 = (Training2 + 1),
			Training4 = (Training3 + 1),
			Training5 = (Training4 + 1),
			Training6 = (Training5 + 1),
			Debug = (Training6 + 1),
		}



		private const string basePath = "/Application/C/UI/ModeSelect/";
		/// <summary>
		/// Item counts size the item arrays below. normalItemNum and bossItemNum also bound the
		/// index arithmetic in IsOpen, IsClear and the boss hero lookup.
		/// </summary>
		public const int normalItemNum = 10;
		public const int bossItemNum = 10;
		public const int trainingItemNum = 6;
		public const int configItemNum = 3;

		/// <summary>
		/// Clouds are shown with the day background and take its alpha while the day crossfade
		/// runs. Each cloud cycles between a move animation and a wait animation.
		/// </summary>
		protected const int CLOUD_NUM = 5;
		protected Sprite2D daySp;
		protected Sprite2D nightSp;
		private IntAnimation dayAnim;
		private IntAnimation nightAnim;

		protected ButtonSprite2D logoSp;
		protected Animation logoMoveAnim;
		protected Sprite2D copyRight;
		protected Animation copyAnim;

		protected Sprite2D[] cloudSp = new Sprite2D[CLOUD_NUM];
		protected Animation[] cloudMoveAnim = new Animation[CLOUD_NUM];
		protected Animation[] cloudWaitAnim = new Animation[CLOUD_NUM];

		/// <summary>
		/// Stars appear with the night background. starPos supplies one fixed screen position per
		/// star, so it must keep at least STAR_NUM entries.
		/// </summary>
		private const int STAR_NUM = 18;
		private FrameAnimation[] starSp = new FrameAnimation[STAR_NUM];
		private Vector2[] starPos = new Vector2[]{
			new Vector2( 50,  60),
			new Vector2(256,  20),
			new Vector2(540,  70),
			new Vector2(760,  10),
			new Vector2(960,  60),
			new Vector2(1240,  15),
			new Vector2( 30, 270),
			new Vector2(266, 305),
			new Vector2(540, 270),
			new Vector2(790, 290),
			new Vector2(900, 275),
			new Vector2(1170, 280),
			new Vector2( 50, 500),
			new Vector2(320, 520),
			new Vector2(520, 480),
			new Vector2(770, 525),
			new Vector2(920, 460),
			new Vector2(1270, 450)
		};

		/// <summary>
		/// The constructor reads Stat to decide which group starts visible, and TaskDraw reads it
		/// to decide what to draw.
		/// </summary>
		private static MenuStat sStat;
		public static MenuStat Stat { get { return sStat; } set { sStat = value; } }
		private static SelectMode sMode;
		public static SelectMode Mode { get { return sMode; } set { sMode = value; } }


		// サブウインドウ
		protected PuzzleMessage wnd;

		// メニュー
		private ModeButton backButton;
		private ModeButton normalButton;
		private ModeButton extraButton;
		private ModeButton bossButton;
		private ModeButton configButton;
		private ModeButton trainingButton;
		private ButtonSprite2D debugButton;

		/// <summary>
		/// Item grids for each sub-menu. All are built in the constructor and updated every frame
		/// whether shown or not.
		/// </summary>
		private StageButton[] normalItem = new StageButton[normalItemNum];
		private BossButton[] bossItem = new BossButton[bossItemNum];
		private TrainingButton[] trainingItem = new TrainingButton[trainingItemNum];
		private ModeButton[] configItem = new ModeButton[configItemNum];

		private Sprite2D hiscoreText;
		private Sprite2D rankText;
		private NumberLabel hiscoreLabel;
		private TextLabel rankLabel;
		private Animation textAnim;


		/// <summary>
		/// False until TextureManager reports every texture loaded. TaskAction and TaskDraw do
		/// almost nothing before then.
		/// </summary>
		protected bool bInit = false;
		private EndlessInfo endlessInfo;

		/// <summary>
		/// Taps on the title logo. The eighth tap on the main screen shows a special message and
		/// resets the count.
		/// </summary>
		private int logoCount = 0;

		/// <summary>
		/// Builds every element eagerly. A group that matches the saved Stat gets FadeIn at once,
		/// so it appears when loading ends; the other groups stay out of view until a menu switch
		/// fades them in. Boss names, hero types and colours come from the hero table read first.
		/// </summary>
		public ModeSelectMenu() : base()
		{
			endlessInfo = new EndlessInfo();
			endlessInfo.Read(IntlPath.GetFilePath("/Application/Text/hero.csv"));
			// 背景
			daySp = new Sprite2D("/Application/C/UI/ModeSelect/title_bg_day.png", PuzzleMain.asyncLoad);
			// The sprite's size is set in its load callback, once the image has loaded.
			daySp.SetOnLoadDelegate(delegate() {
				daySp.SetDefaultSize();
			});
			daySp.X = Display.Width2D / 2;
			daySp.Y = Display.Height2D / 2;
			daySp.Z = 1000;
			nightSp = new Sprite2D("/Application/C/UI/ModeSelect/title_bg_night.png", PuzzleMain.asyncLoad);
			nightSp.SetOnLoadDelegate(delegate() {
				nightSp.SetDefaultSize();
			});
			nightSp.X = Display.Width2D / 2;
			nightSp.Y = Display.Height2D / 2;
			nightSp.Z = 1000;
			nightSp.A = 0;
	
			// When the menu opens straight into Extra, the night layer starts at alpha 128. That
			// is the same value nightAnim ends at when Extra is entered from Main.
			if (Stat == MenuStat.Extra) { nightSp.A = 128; }
			// The day and night alpha animations stay suspended until FadeInNormal or
			// FadeOutNormal crossfades them for Extra.
			dayAnim = new IntAnimation(2, false);
			dayAnim.Suspend();
			nightAnim = new IntAnimation(2, false, 0);
			nightAnim.Suspend();

			// タイトルロゴ
			logoSp = new ButtonSprite2D("/Application/C/UI/ModeSelect/title.png", 0, 0, 500, BLEND_MODE.MUL, PuzzleMain.asyncLoad);
			logoSp.X = Display.Width2D / 2;
			logoSp.Y = Display.Height2D / 2 - 120;
			logoSp.SetOnLoadDelegate(delegate() {
				logoSp.SetDefaultSize();
			});
			// Frame 0 is the logo's resting Y and frame 1 is 450 higher. FadeOutMain plays this
			// forward to lift the logo away, and FadeInMain plays it in reverse to bring it back.
			logoMoveAnim = new Animation(2, true, false, -2);
			logoMoveAnim.Suspend();
			logoMoveAnim.SetFrame(0, logoSp.Y, 10, -2);
			logoMoveAnim.SetFrame(1, logoSp.Y - 450, 10, -2);
			// Off the Main screen the logo starts at the raised position, matching the end of the
			// forward animation.
			if (!(Stat == MenuStat.Main)) logoSp.Y -= 450;

			// コピーライト
			copyRight = new Sprite2D("/Application/C/UI/ModeSelect/Copyright.png", PuzzleMain.asyncLoad);
			copyRight.SetOnLoadDelegate(delegate() {
				copyRight.SetDefaultSize();
			});
			copyRight.X = Display.Width2D / 2;
			copyRight.Y = Display.Height2D - 16;
			copyRight.Z = logoSp.Z;
			copyAnim = new Animation(2, true, false, -2);
			copyAnim.Suspend();
			copyAnim.SetFrame(0, copyRight.Y, 10, -2);
			copyAnim.SetFrame(1, copyRight.Y + 32, 10, -2);
			if (!(Stat == MenuStat.Main)) copyRight.Y += 32;

			// Every bottom-row button is constructed with this amount added to its Y and is given
			// the same value as its FadeOffset.
			float feadOfs = 250.0f;

			// もどるボタン
			backButton = new ModeButton(
				"/Application/C/UI/ModeSelect/backButton",
				"/Application/C/UI/ModeSelect/backEffect",
				90, Display.Height2D - 80 + feadOfs, daySp.Z - 1);
			backButton.SetTextLabel(UIStringTable.Get(UIStringID.ID_MODESELECT_BACK), TextLabel.TextAlign.Center);
			backButton.TouchScale = 1.2f;
			backButton.TouchOffsetY = -8.0f;
			backButton.FadeOffset = feadOfs;
			backButton.ButtonTouchScaleY = 2.0f;
			backButton.LabelOfsY += 12.0f;
			backButton.IsScale = true;
			backButton.IsEffect = true;
			// The back button is only used inside sub-menus, so it fades in for every Stat except
			// Main.
			if (!(Stat == MenuStat.Main)) backButton.FadeIn();
			backButton.SoundName = "se209_menu_cancel";


			// When Extra mode is unlocked, three dungeon buttons share the row. Normal and boss
			// then move from 150 to 250 pixels off centre, and extra takes the centre.
			float gap;
			if (!libdef.g_pSaveData.save_sys_data.IsExtraMode()) {
				gap = Display.Width2D / 2 - 150;
			} else {
				gap = Display.Width2D / 2 - 250;
			}
			float tempY = Display.Height2D - 180 + feadOfs;
			normalButton = new ModeButton(
				"/Application/C/UI/ModeSelect/dungeonButton1",
				"/Application/C/UI/ModeSelect/dungeonEffect1",
				gap,
				tempY, daySp.Z - 2);
			normalButton.SetTextLabel(UIStringTable.Get(UIStringID.ID_MODESELECT_NORMAL), TextLabel.TextAlign.Center);
			normalButton.TouchScale = 1.2f;
			normalButton.TouchOffsetY = -8.0f;
			normalButton.FadeOffset = feadOfs;
			normalButton.ButtonOffsetY = 100;
			normalButton.ButtonTouchScaleY = 2.0f;
			normalButton.LabelOfsY -= 18;
			normalButton.IsScale = true;
			normalButton.IsEffect = true;
			if (Stat == MenuStat.Main) normalButton.FadeIn();


			
			gap = Display.Width2D / 2;
			extraButton = new ModeButton(
				"/Application/C/UI/ModeSelect/dungeonButton3",
				"/Application/C/UI/ModeSelect/dungeonEffect3",
				gap,
				tempY, daySp.Z - 2);
			extraButton.SetTextLabel(UIStringTable.Get(UIStringID.ID_MODESELECT_EXTRA), TextLabel.TextAlign.Center);
			extraButton.TouchScale = 1.2f;
			extraButton.TouchOffsetY = -8.0f;
			extraButton.FadeOffset = feadOfs;
			extraButton.ButtonOffsetY = 100;
			extraButton.ButtonTouchScaleY = 2.0f;
			extraButton.LabelOfsY -= 18;
			extraButton.IsScale = true;
			extraButton.IsEffect = true;
			// The extra button appears only once Extra mode is unlocked; TaskAction and TaskDraw
			// apply the same check.
			if (Stat == MenuStat.Main && libdef.g_pSaveData.save_sys_data.IsExtraMode()) extraButton.FadeIn();



			// Ten stage buttons in a 5 by 2 grid, 160 apart horizontally and 236 vertically. They
			// are placed one screen height above their row with a matching negative FadeOffset.
			// Example: i = 7 gives column 2, row 1, so X = W/2 - 320 + 320 = W/2 and Y = H/2 - 192
			// + 236 - H. The same grid serves both Normal and Extra.
			for (int i = 0; i < normalItem.Length; i++) {
				normalItem[i] = new StageButton(
					"/Application/C/UI/ModeSelect/tutorialItemButton",
					"/Application/C/UI/ModeSelect/tutorialItemEffect",
					"/Application/C/UI/ModeSelect/tutorialItemDisable",
					(Display.Width2D / 2 - 320) + i % 5 * 160,
					Display.Height2D / 2 - 192 + (i / 5) * (236) - Display.Height2D, daySp.Z - 2);
				normalItem[i].SetDivide(160, 32);
				normalItem[i].TouchOffsetFrame = 1;
				normalItem[i].TouchOffsetX = 6;
				normalItem[i].TouchOffsetY = 6;
				normalItem[i].IsEffect = false;
				normalItem[i].FadeOffset = -Display.Height2D;
				if (Stat == MenuStat.Normal || Stat == MenuStat.Extra) normalItem[i].FadeIn();

				// Each label is the 1-based stage number.
				normalItem[i].SetTextLabel((i+1).ToString(), TextLabel.TextAlign.Center);
				normalItem[i].SetTextScale(1.2f, 1.2f);
				// Locked stages hide the stage icon.
				normalItem[i].Enable = IsOpen(Stat, i);
				normalItem[i].SetIcon("/Application/C/UI/ModeSelect/stage.png");
				normalItem[i].IsIcon = normalItem[i].Enable;
				normalItem[i].IsClear = IsClear(Stat, i);
				normalItem[i].IconOfsY = -12;
				normalItem[i].LabelOfsX = 5;
				normalItem[i].LabelOfsY -= 78;
				normalItem[i].SoundName = "se521_wipe";
			}

			// High score and rank panel for the Normal and Extra screens. Its Y starts at -32, and
			// TaskDraw replaces it each frame with textAnim's value.
			hiscoreText = new Sprite2D("/Application/C/UI/ModeSelect/hiscore.png", PuzzleMain.asyncLoad);
			hiscoreText.SetOnLoadDelegate(delegate() {
				hiscoreText.SetDefaultSize();
				});
			hiscoreText.X = Display.Width2D / 2 + 160;
			hiscoreText.Y = -32.0f;
			hiscoreText.Z = daySp.Z - 1;
			// In Japanese the label sits 2 pixels higher; TaskDraw repeats this offset each time
			// it moves the label.
			hiscoreLabel = new NumberLabel(GameScene.mellaviaFont, 6, 0,
				hiscoreText.X + 180,
				(IntlPath.IsJapanese()) ? hiscoreText.Y - 2 : hiscoreText.Y
			);
			hiscoreLabel.Z = hiscoreText.Z;
			// Any Stat other than Normal shows the Extra score here. FadeInNormal reloads the
			// correct score whenever a stage list opens.
			hiscoreLabel.UNum = (Stat == MenuStat.Normal) ?
				libdef.g_pSaveData.save_sys_data.score_normal : libdef.g_pSaveData.save_sys_data.score_extra;

			rankText = new Sprite2D("/Application/C/UI/ModeSelect/rank.png", PuzzleMain.asyncLoad);
			rankText.SetOnLoadDelegate(delegate() {
				rankText.SetDefaultSize();
			});
			rankText.X = hiscoreText.X + 340;
			rankText.Y = -32;
			rankText.Z = daySp.Z - 1;
			rankLabel = new TextLabel(GameScene.mellaviaFont, "SS",
				rankText.X + 80,
				-32.0f);
			rankLabel.Z = rankText.Z;
			// The rank is derived from the displayed score, so it has to be computed after UNum is
			// set.
			EndlessResult.ResultRank rank = EndlessResult.CalcRank(hiscoreLabel.UNum, true, 0);
			rankLabel.Text = rank.ToString();
			rankLabel.Color = EndlessResult.GetRankColor(rank);



			// textAnim slides the panel between Y -32 and 32. It only starts running here when the
			// menu opens directly on Normal or Extra.
			textAnim = new Animation(2, true, false, -2);
			textAnim.Suspend();
			if (Stat == MenuStat.Normal || Stat == MenuStat.Extra) {
				textAnim.Resume();
				textAnim.SetFrame(0, -32, 10, -2);
				textAnim.SetFrame(1, 32, 0, -99999999);
			}


			// ボスボタン
			if (!libdef.g_pSaveData.save_sys_data.IsExtraMode()) {
				gap = Display.Width2D / 2 + 150;
			} else {
				gap = Display.Width2D / 2 + 250;
			}
			bossButton = new ModeButton(
				"/Application/C/UI/ModeSelect/dungeonButton2",
				"/Application/C/UI/ModeSelect/dungeonEffect2",
				gap,
				Display.Height2D - 180 + feadOfs, daySp.Z - 2);
			bossButton.SetTextLabel(UIStringTable.Get(UIStringID.ID_MODESELECT_BOSS), TextLabel.TextAlign.Center);
			bossButton.TouchScale = 1.2f;
			bossButton.TouchOffsetY = -8.0f;
			bossButton.FadeOffset = feadOfs;
			bossButton.ButtonOffsetY = 100;
			bossButton.ButtonTouchScaleY = 2.0f;
			bossButton.LabelOfsY += 18;
			bossButton.IsScale = true;
			bossButton.IsEffect = true;
			if (Stat == MenuStat.Main) bossButton.FadeIn();


			// ボス
			for (int i = 0; i < bossItem.Length; i++) {
				// Boss i reads hero data at index 9 + i * 10 (9, 19, ..., 99), the last index of
				// each block of ten.
				DungeonHero.HeroType ht = endlessInfo.GetHeroType(9 + i * 10);
				int heroColor = endlessInfo.GetColor(9 + i * 10);
				// Boss i is tied to hero number 10 * (i + 1) and counts as reached when the saved
				// heroNum is at least that number. Example: heroNum 35 reaches bosses 0 to 2 (10,
				// 20 and 30).
				int num = 10 * (i + 1);
				if (num > 100) num = 100;

				// Reached bosses use the boss button image built from the index. The others use
				// the generic item image, take the hero type and colour, and need SetDivide like
				// the other generic items.
				if (num <= libdef.g_pSaveData.save_sys_data.heroNum) {
					bossItem[i] = new BossButton(
						"/Application/C/UI/ModeSelect/bossItemButton",
						"/Application/C/UI/ModeSelect/tutorialItemDisable",
						(Display.Width2D / 2 - 320) + i % 5 * 160,
						Display.Height2D / 2 - 212 + (i / 5) * 160 - Display.Height2D, daySp.Z - 2, i);
				} else {
					bossItem[i] = new BossButton(
						"/Application/C/UI/ModeSelect/tutorialItemButton",
						"/Application/C/UI/ModeSelect/tutorialItemDisable",
						(Display.Width2D / 2 - 320) + i % 5 * 160,
						Display.Height2D / 2 - 212 + (i / 5) * 160 - Display.Height2D, daySp.Z - 2, ht, heroColor);
					bossItem[i].SetDivide(160, 32);
				}
				bossItem[i].TouchOffsetFrame = 1;
				bossItem[i].TouchOffsetX = 6;
				bossItem[i].TouchOffsetY = 6;
				bossItem[i].IsEffect = false;
				bossItem[i].FadeOffset = -Display.Height2D;
				if (Stat == MenuStat.Boss) bossItem[i].FadeIn();

				// The saved boss time is multiplied by 30 / 1000 and capped at 17999 before
				// display. Example: 60000 becomes 1800.
				float time = libdef.g_pSaveData.save_sys_data.time_boss[i] * 30.0f / 1000.0f;
				uint score = libdef.g_pSaveData.save_sys_data.score_boss[i];
				bossItem[i].SetName(num, endlessInfo.GetName(9 + i * 10));
				bossItem[i].SetTime(time > 17999 ? 17999 : (int)time);
				bossItem[i].SetScore(score);
				// Boss ranks pass false and the boss index, whereas the stage-list rank passes
				// true and 0.
				bossItem[i].SetRank(EndlessResult.CalcRank(score, false, i));
				int LabelOfs = 100;
				bossItem[i].LabelOfsY -= LabelOfs;
				bossItem[i].SoundName = "se521_wipe";
			}


			configButton = new ModeButton(
				"/Application/C/UI/ModeSelect/configButton",
				"/Application/C/UI/ModeSelect/configEffect",
				120,
				Display.Height2D - 140 + feadOfs, daySp.Z - 1);
			configButton.SetTextLabel(UIStringTable.Get(UIStringID.ID_MODESELECT_CONFIG), TextLabel.TextAlign.Center);
			configButton.TouchScale = 1.2f;
			configButton.TouchOffsetY = -8.0f;
			configButton.FadeOffset = feadOfs;
			configButton.ButtonOffsetY = 100;
			configButton.ButtonTouchScaleY = 2.0f;
			configButton.IsScale = true;
			configButton.IsEffect = true;
			if (Stat == MenuStat.Main) configButton.FadeIn();


			// コンフィグ
			for (int i = 0; i < configItem.Length; i++) {
				configItem[i] = new ModeButton(
					"/Application/C/UI/ModeSelect/tutorialItemButton",
					(Display.Width2D / 2 - 320 + i*320),
					Display.Height2D / 2 - Display.Height2D - 60, daySp.Z - 2);
				configItem[i].SetDivide(160, 32);
				configItem[i].TouchOffsetFrame = 1;
				configItem[i].TouchOffsetX = 6;
				configItem[i].TouchOffsetY = 6;
				configItem[i].IsEffect = false;
				configItem[i].FadeOffset = -Display.Height2D;
				if (Stat == MenuStat.Config) configItem[i].FadeIn();
				
				int LabelOfs = 100;
				// Config strings come in pairs starting at 151 (151/152, 153/154, 155/156). The
				// second string of each pair is used when bgm or se is off, or when mirror is on.
				// TaskAction repeats the same rule when toggling.
				int id = 151 + i*2;
				switch (i) {
				case 0:
					if (!libdef.g_pSaveData.save_sys_data.bgm) id += 1;
					break;
				case 1:
					if (!libdef.g_pSaveData.save_sys_data.se) id += 1;
					break;
				case 2:
					if (libdef.g_pSaveData.save_sys_data.mirror) id += 1;
					break;
				}
				configItem[i].SetTextLabel(UIStringTable.Get((UIStringID)id), TextLabel.TextAlign.Center);
				configItem[i].LabelOfsY -= LabelOfs;
			}



			// TIPS
			trainingButton = new ModeButton(
				"/Application/C/UI/ModeSelect/tutorialButton",
				"/Application/C/UI/ModeSelect/tutorialEffect",
				Display.Width2D - 120,
				Display.Height2D - 140 + feadOfs, daySp.Z - 1);
			trainingButton.SetTextLabel(UIStringTable.Get(UIStringID.ID_MODESELECT_TRAINING), TextLabel.TextAlign.Center);
			trainingButton.TouchScale = 1.2f;
			trainingButton.TouchOffsetY = -8.0f;
			trainingButton.FadeOffset = feadOfs;
			trainingButton.ButtonOffsetY = 100;
			trainingButton.ButtonTouchScaleY = 2.0f;
			trainingButton.IsScale = true;
			trainingButton.IsEffect = true;
			if (Stat == MenuStat.Main) trainingButton.FadeIn();


			// Six training items in a 3 by 2 grid, 380 apart horizontally and 212 vertically.
			// Their labels use consecutive string ids starting at 139.
			for (int i = 0; i < trainingItem.Length; i++) {
				trainingItem[i] = new TrainingButton(
					"/Application/C/UI/ModeSelect/tutorialItemButton",
					"/Application/C/UI/ModeSelect/tutorialItemDisable",
					(Display.Width2D / 2 - 380) + i % 3 * 380,
					Display.Height2D / 2 - 212 + (i / 3) * 212 - Display.Height2D, daySp.Z - 2);
				// Training items are wider than the other generic items, divided at 160 * 2 + 60 =
				// 380 instead of 160.
				trainingItem[i].SetDivide(160 * 2 + 60, 32);
				trainingItem[i].TouchOffsetFrame = 1;
				trainingItem[i].TouchOffsetX = 6;
				trainingItem[i].TouchOffsetY = 6;
				trainingItem[i].IsEffect = false;
				trainingItem[i].FadeOffset = -Display.Height2D;
				if (Stat == MenuStat.Training) trainingItem[i].FadeIn();


				// Items up to and including the saved training count can be selected, and only
				// those below it show the icon. Example: training 2 enables items 0 to 2 and shows
				// the icon on 0 and 1.
				trainingItem[i].Enable = (i <= libdef.g_pSaveData.save_sys_data.training) ? true : false;
				int LabelOfs = 100;
				trainingItem[i].SetTextLabel(UIStringTable.Get((UIStringID)(139 + i)), TextLabel.TextAlign.Center);
				trainingItem[i].LabelOfsY -= LabelOfs;
				trainingItem[i].IsIcon = ((i < libdef.g_pSaveData.save_sys_data.training) ? true : false);
				trainingItem[i].SoundName = "se521_wipe";
				trainingItem[i].SetTextSpaceChar(-2);
			}

			// The debug button loads synchronously (false) and sits at the left edge, centred
			// vertically, one layer below the logo.
			debugButton = new ButtonSprite2D("/Application/C/UI/ModeSelect/debugButton.png", 0, 0, daySp.Z - 1, BLEND_MODE.MUL, false);
			debugButton.X = debugButton.Width / 2;
			debugButton.Y = Display.Height2D / 2;
			debugButton.Z = logoSp.Z - 1;

			// Shared message window for the mascot lines. TaskAction temporarily changes its
			// position, size and flags for the logo message.
			wnd = new PuzzleMessage(PuzzleMessage.WindowType.Menu, IntlPath.IsJapanese());
			wnd.AutoPage = 1;
			wnd.Fixed = true;
			wnd.Z = 10;

			logoCount = 0;

			// Each cloud gets a random offset cnt, taken modulo Height2D/2 - 100. Y = H/2 - cnt,
			// and the move animation's third argument is 600 + cnt * 5, so higher clouds get a
			// larger value. Example: cnt 40 gives 800. Starting the frame count at a random point
			// spreads the clouds out.
			for (int i = 0; i < CLOUD_NUM; i++) {
				cloudSp[i] = new Sprite2D("/Application/C/UI/ModeSelect/cloud.png", PuzzleMain.asyncLoad);
				// A local copy, so each load callback captures its own sprite rather than the
				// shared loop variable.
				Sprite2D cloud = cloudSp[i];
				cloudSp[i].SetOnLoadDelegate(delegate() {
					cloud.SetDefaultSize();
				});

				int cnt = PuzzleBase.sRandom.GetI() % (Display.Height2D/2 - 100);
				int speed = 400 + 200 + cnt*5;
				cloudSp[i].X = 200 + i * (200);
				cloudSp[i].Y = Display.Height2D / 2 - cnt;
				cloudSp[i].Z = daySp.Z - 1;

				// Frame 0 is 120 past the right edge and frame 1 is -100; playing it forward
				// carries the cloud across the screen.
				cloudMoveAnim[i] = new Animation(2, true, false, 0);
				cloudMoveAnim[i].SetFrame(0, (Display.Width2D + 120), speed, -99999999);
				cloudMoveAnim[i].SetFrame(1, -100, 0, -99999999);
				cloudMoveAnim[i].SetForward();
				cloudMoveAnim[i].SetFrameCount(PuzzleBase.sRandom.GetI() % speed);

				cloudWaitAnim[i] = new Animation(2, true, false, 0);
				cloudWaitAnim[i].Suspend();
			}

			// Each star gets a random frame length from 30 to 59 and a random starting frame
			// within two cycles, so the stars animate out of step.
			for (int i = 0; i < STAR_NUM; i++) {
				int starNum = 30 + (PuzzleBase.sRandom.GetI() % 30);
				starSp[i] = new FrameAnimation(
					"/Application/C/UI/ModeSelect/StarsSet.png",
					2, 2, 1, starNum, true, PuzzleMain.asyncLoad);
				starSp[i].Setup(starNum, true);
				starSp[i].SetFrameCount(PuzzleBase.sRandom.GetI() % (starNum * 2));
				starSp[i].X = starPos[i].X;
				starSp[i].Y = starPos[i].Y;
				starSp[i].Z = daySp.Z - 1;
			}

			// Phase is set to Proc here; it becomes Finish only when an item is chosen.
			Phase = MellaviaPhase.Proc;

			// Sync loading starts only after every sprite has been created. TaskAction drives it
			// with SyncLoad and waits on IsLoadedAll.
			TextureManager.InitSyncLoad();
		}


		/// <summary>
		/// Disposes every sprite, button and effect and nulls each field. It then disposes the base
		/// task, releases the shared font, clears the texture cache and forces a garbage
		/// collection.
		/// </summary>
		public override void Dispose()
		{
			endlessInfo.Dispose();
			endlessInfo = null;
			daySp.Dispose();		daySp = null;
			nightSp.Dispose();		nightSp = null;
			logoSp.Dispose();		logoSp = null;
			copyRight.Dispose();	copyRight = null;

			backButton.Dispose();	backButton = null;
			normalButton.Dispose();	normalButton = null;
			bossButton.Dispose();	bossButton = null;
			configButton.Dispose();	configButton = null;
			trainingButton.Dispose();	trainingButton = null;
			debugButton.Dispose();	debugButton = null;

			for (int i = 0; i < normalItem.Length; i++) {
				normalItem[i].Dispose();	normalItem[i] = null;
			}

			for (int i = 0; i < bossItem.Length; i++) {
				bossItem[i].Dispose();	bossItem[i] = null;
			}

			for (int i = 0; i < trainingItem.Length; i++) {
				trainingItem[i].Dispose();	trainingItem[i] = null;
			}

			for (int i = 0; i < configItem.Length; i++) {
				configItem[i].Dispose();	configItem[i] = null;
			}

			hiscoreText.Dispose();		hiscoreText = null;
			rankText.Dispose();				rankText = null;

			for (int i = 0; i < CLOUD_NUM; i++) {
				cloudSp[i].Dispose();	cloudSp[i] = null;
			}

			for (int i = 0; i < STAR_NUM; i++) {
				starSp[i].Dispose();	starSp[i] = null;
			}

			wnd.Dispose();		wnd = null;
			base.Dispose();

			GameScene.DisposeFont();
			TextureManager.Clear();
			System.GC.Collect();
		}


		/// <summary>
		/// True until the first frame on which every texture has finished loading.
		/// </summary>
		public bool IsLoading()
		{
			return !bInit;
		}

		/// <summary>
		/// Starts the mascot line for the sub-menu the task opened on; Extra uses the Daughter
		/// face. Main and Config start with no message.
		/// </summary>
		private void InitMessage()
		{
			switch (Stat) {
			case MenuStat.Normal:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_NORMAL),
					PuzzleMessage.FaceType.Maou1, 5.0f);
				break;
			case MenuStat.Extra:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_EXTRA),
					PuzzleMessage.FaceType.Daughter1, 5.0f);
				break;
			case MenuStat.Boss:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_BOSS),
					PuzzleMessage.FaceType.Maou1, 5.0f);
				break;
			case MenuStat.Training:
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_TRAINING),
					PuzzleMessage.FaceType.Maou1, 5.0f);
				break;
			}
		}

		public override void TaskAction()
		{

			// SyncLoad, the window and the fade run every frame, even during loading, so the
			// loading work, the message window and any fade keep advancing.
			TextureManager.SyncLoad();
			wnd.Update(elapsedTime);
			Fade.Process();

			// On the first frame with everything loaded, it fades in from black, starts the
			// opening message and plays the map track for the unlocked mode. The return keeps all
			// buttons idle until then.
			if (!bInit) {
				if (TextureManager.IsLoadedAll()) {
					bInit = true;
					Fade.StartBlackIn();

					InitMessage();

					if (!libdef.g_pSaveData.save_sys_data.IsExtraMode()) {
						SoundDef.PlayBGM("/Application/SoundData/bgm/02_WorldMap1_(091021)_LOOP.mp3",
							0.0f, true);
					} else {
						SoundDef.PlayBGM("/Application/SoundData/bgm/03_WorldMap2_(091021)_LOOP.mp3",
							0.0f, true);
					}
				}
				return;
			}

			// 常に表示されているので一括で更新
			backButton.Update(elapsedTime);
			normalButton.Update(elapsedTime);
			extraButton.Update(elapsedTime);
			bossButton.Update(elapsedTime);
			configButton.Update(elapsedTime);
			trainingButton.Update(elapsedTime);
			for (int i = 0; i < normalItem.Length; i++) {
				normalItem[i].Update(elapsedTime);
			}
			for (int i = 0; i < bossItem.Length; i++) {
				bossItem[i].Update(elapsedTime);
			}
			for (int i = 0; i < trainingItem.Length; i++) {
				trainingItem[i].Update(elapsedTime);
			}
			for (int i = 0; i < configItem.Length; i++) {
				configItem[i].Update(elapsedTime);
			}
			// Each animation advances only while running and suspends itself at the end. TaskDraw
			// and later frames rely on that suspended state.
			if (!logoMoveAnim.IsSuspend()) {
				logoMoveAnim.Process(elapsedTime);
				logoSp.Y = logoMoveAnim.GetNowValue();
				if (logoMoveAnim.IsEndAnimation()) logoMoveAnim.Suspend();
			}
			if (!copyAnim.IsSuspend()) {
				copyAnim.Process(elapsedTime);
				copyRight.Y = copyAnim.GetNowValue();
				if (copyAnim.IsEndAnimation()) copyAnim.Suspend();
			}
			// textAnim only advances here; TaskDraw reads its value to place the panel.
			if (!textAnim.IsSuspend()) {
				textAnim.Process(elapsedTime);
				if (textAnim.IsEndAnimation()) textAnim.Suspend();
			}
			if (!dayAnim.IsSuspend()) {
				dayAnim.Process(elapsedTime);
				daySp.A = (byte)dayAnim.GetNowValue();
				if (dayAnim.IsEndAnimation()) dayAnim.Suspend();
			}
			if (!nightAnim.IsSuspend()) {
				nightAnim.Process(elapsedTime);
				nightSp.A = (byte)nightAnim.GetNowValue();
				if (nightAnim.IsEndAnimation()) nightAnim.Suspend();
			}

			// Clouds copy the day layer's alpha, but only while that crossfade runs.
			for (int i = 0; i < CLOUD_NUM; i++) {
				if (!dayAnim.IsSuspend()) cloudSp[i].A = (byte)dayAnim.GetNowValue();
				// Each cloud alternates between two phases. After a wait it picks a new height and
				// crosses again with duration 600 + cnt * 5; after a crossing it waits for a
				// random value modulo 600.
				if (!cloudWaitAnim[i].IsSuspend()) {
					cloudWaitAnim[i].Process(elapsedTime);
					if (cloudWaitAnim[i].IsEndAnimation()) {
						cloudWaitAnim[i].Suspend();
						int cnt = PuzzleBase.sRandom.GetI() % (Display.Height2D/2 - 100);
						cloudSp[i].Y = Display.Height2D / 2 - cnt;
						cloudMoveAnim[i].Reset();
						cloudMoveAnim[i].Resume();
						cloudMoveAnim[i].SetFrame(0, (Display.Width2D + 120), 600 + cnt*5, -99999999);
						cloudMoveAnim[i].SetFrame(1, -100, 0, -99999999);
						cloudMoveAnim[i].SetForward();
					}
				} else if (!cloudMoveAnim[i].IsSuspend()) {
					cloudMoveAnim[i].Process(elapsedTime);
					cloudSp[i].X = cloudMoveAnim[i].GetNowValue();
					if (cloudMoveAnim[i].IsEndAnimation()) {
						cloudMoveAnim[i].Suspend();
						cloudWaitAnim[i].Reset();
						cloudWaitAnim[i].Resume();
						cloudWaitAnim[i].SetFrame(0, 0.0f, PuzzleBase.sRandom.GetI() % 600, -99999999);
						cloudWaitAnim[i].SetFrame(1, 0.0f, 0, -99999999);
						cloudWaitAnim[i].SetForward();
					}
				}
			}
			for (int i = 0; i < STAR_NUM; i++) {
				starSp[i].Update(elapsedTime);
				// Stars copy the night layer's alpha while its crossfade runs.
				if (!nightAnim.IsSuspend()) starSp[i].A = (byte)nightAnim.GetNowValue();
			}

			// The back button is processed once here, and its result is reused by whichever
			// sub-menu is active.
			ButtonSprite2D.State st = backButton.Process();


			switch (Stat) {
			case MenuStat.Main:
				// On the main screen, input is ignored while any message is showing.
				if (wnd.stat != MessageWindow.State.None) break;
				// Logo taps count up. The eighth tap opens a full-width, unfixed message, and its
				// fade-out delegate restores the usual position, width, Fixed and AutoPage.
				if (logoSp.Process() == ButtonSprite2D.State.OK) {
					logoCount++;
					if (logoCount >= 8) {
						wnd.SetPosition(640, 650);
						wnd.SetSize(1280, 0);
						wnd.Fixed = false;
						wnd.AutoPage = 0;
						wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_TITLE_TOUCH),
							PuzzleMessage.FaceType.Maou1, 5.0f);
						wnd.SetFinishFadeOutDelegate(delegate() {
								wnd.SetPosition(740, 650);
								wnd.SetSize(1080, 0);
								wnd.Fixed = true;
								wnd.AutoPage = 1;
						});
						logoCount = 0;
					}
				} else if (normalButton.Process() == ButtonSprite2D.State.OK) {
					// Stat is set before FadeInNormal because that method reads it to choose stage
					// locks, score and message.
					Stat = MenuStat.Normal; FadeOutMain(); FadeInNormal();
				} else if (libdef.g_pSaveData.save_sys_data.IsExtraMode() &&
					extraButton.Process() == ButtonSprite2D.State.OK) {
					Stat = MenuStat.Extra; FadeOutMain(); FadeInNormal();
				} else if (bossButton.Process() == ButtonSprite2D.State.OK) {
					// Boss, config and training can set Stat after their fade calls, because those
					// methods do not read it.
					FadeOutMain(); FadeInBoss(); Stat = MenuStat.Boss;
				}
				// This chain is separate from the one above, so debugButton is processed whenever
				// neither config nor training was pressed.
				if (configButton.Process() == ButtonSprite2D.State.OK) {
					FadeOutMain(); FadeInConfig(); Stat = MenuStat.Config;
				} else if (trainingButton.Process() == ButtonSprite2D.State.OK) {
					FadeOutMain(); FadeInTraining(); Stat = MenuStat.Training;
				} else {
					debugButton.Process();
				}
				break;
			case MenuStat.Normal:
				// Each sub-menu keeps its own mode button processed. It accepts input only once
				// the message is displayed or waiting.
				normalButton.Process();
				if (wnd.stat != MessageWindow.State.Disp && wnd.stat != MessageWindow.State.Wait) break;
				// FadeOutNormal runs before Stat changes because it checks for Extra to undo the
				// night crossfade.
				if (st == ButtonSprite2D.State.OK) {FadeInMain(); FadeOutNormal(); Stat = MenuStat.Main;}
				// Once an item has been chosen, later frames skip all further input.
				if (Phase == MellaviaPhase.Finish) return;
				for (int i = 0; i < normalItem.Length; i++) {
					if (normalItem[i].Process() == ButtonSprite2D.State.OK) {

						// In Normal, item i maps to Normal1 + i (0 to 9).
						Mode = (SelectMode)(SelectMode.Normal1 + (MenuStat.Normal == Stat? 0: 20) + i);

						Phase = MellaviaPhase.Finish;
						Fade.StartBlackOut();
						SoundDef.StopBGM();
						break;
					}
				}
				break;
			case MenuStat.Extra:
				extraButton.Process();
				if (wnd.stat != MessageWindow.State.Disp && wnd.stat != MessageWindow.State.Wait) break;
				if (st == ButtonSprite2D.State.OK) {FadeInMain(); FadeOutNormal(); Stat = MenuStat.Main;}
				if (Phase == MellaviaPhase.Finish) return;
				for (int i = 0; i < normalItem.Length; i++) {
					if (normalItem[i].Process() == ButtonSprite2D.State.OK) {

						// Extra adds 20 here, giving Extra1 + i. Example: the third Extra stage
						// gives 22.
						Mode = (SelectMode)(SelectMode.Normal1 + (MenuStat.Normal == Stat? 0: 20) + i);

						Phase = MellaviaPhase.Finish;
						Fade.StartBlackOut();
						SoundDef.StopBGM();
						break;
					}
				}
				break;
			case MenuStat.Boss:
				bossButton.Process();
				if (wnd.stat != MessageWindow.State.Disp && wnd.stat != MessageWindow.State.Wait) break;
				if (st == ButtonSprite2D.State.OK) {FadeInMain(); FadeOutBoss(); Stat = MenuStat.Main;}
				if (Phase == MellaviaPhase.Finish) return;
				for (int i = 0; i < bossItem.Length; i++) {
					if (bossItem[i].Process() == ButtonSprite2D.State.OK) {
						// Boss i maps to Boss1 + i, from 10 to 19.
						Mode = (SelectMode)((int)SelectMode.Boss1 + i);
						Phase = MellaviaPhase.Finish;
						Fade.StartBlackOut();
						SoundDef.StopBGM();
						break;
					}
				}
				break;
			case MenuStat.Training:
				trainingButton.Process();
				if (wnd.stat != MessageWindow.State.Disp && wnd.stat != MessageWindow.State.Wait) break;
				if (st == ButtonSprite2D.State.OK) {FadeInMain(); FadeOutTraining(); Stat = MenuStat.Main;}
				if (Phase == MellaviaPhase.Finish) return;
				for (int i = 0; i < trainingItem.Length; i++) {
					if (trainingItem[i].Process() == ButtonSprite2D.State.OK) {
						// Training i maps to Training1 + i, from 30 to 35.
						Mode = (SelectMode)((int)SelectMode.Training1 + i);
						Phase = MellaviaPhase.Finish;
						Fade.StartBlackOut();
						SoundDef.StopBGM();
						break;
					}
				}
				break;
			case MenuStat.Config:
				configButton.Process();
				if (wnd.stat != MessageWindow.State.Disp && wnd.stat != MessageWindow.State.Wait) break;
				if (st == ButtonSprite2D.State.OK) {FadeInMain(); FadeOutConfig(); Stat = MenuStat.Main;}
				if (Phase == MellaviaPhase.Finish) return;
				for (int i = 0; i < configItem.Length; i++) {
					if (configItem[i].Process() == ButtonSprite2D.State.OK) {
						// Flips the save flag and rebuilds the label with the same id rule as the
						// constructor. Turning bgm off stops the music at once; turning it on
						// restarts the track for the unlocked mode.
						int id = 151+i*2;
						switch (i) {
							case 0:
								libdef.g_pSaveData.save_sys_data.bgm = !libdef.g_pSaveData.save_sys_data.bgm;
								if (!libdef.g_pSaveData.save_sys_data.bgm) {
									SoundDef.StopBGM(0.0f);
									id += 1;
								} else {
									if (!libdef.g_pSaveData.save_sys_data.IsExtraMode()) {
										SoundDef.PlayBGM("/Application/SoundData/bgm/02_WorldMap1_(091021)_LOOP.mp3",
											0.0f, true);
									} else {
										SoundDef.PlayBGM("/Application/SoundData/bgm/03_WorldMap2_(091021)_LOOP.mp3",
											0.0f, true);
									}
								}
								break;
							case 1:
								libdef.g_pSaveData.save_sys_data.se = !libdef.g_pSaveData.save_sys_data.se;
								if (!libdef.g_pSaveData.save_sys_data.se) id += 1;
								break;
							case 2:
								libdef.g_pSaveData.save_sys_data.mirror = !libdef.g_pSaveData.save_sys_data.mirror;
								if (libdef.g_pSaveData.save_sys_data.mirror) id += 1;
								break;
						}
						configItem[i].SetTextLabel(UIStringTable.Get((UIStringID)id), TextLabel.TextAlign.Center);

					}
				}
				break;
			}
		}

		private void FadeInMain()
		{
			normalButton.FadeIn();
			bossButton.FadeIn();
			trainingButton.FadeIn();
			configButton.FadeIn();
			if (libdef.g_pSaveData.save_sys_data.IsExtraMode()) extraButton.FadeIn();

			logoMoveAnim.Resume();
			logoMoveAnim.SetReverse();
			copyAnim.Resume();
			copyAnim.SetReverse();
		}

		private void FadeOutMain()
		{
			normalButton.FadeOut();
			bossButton.FadeOut();
			configButton.FadeOut();
			trainingButton.FadeOut();
			if (libdef.g_pSaveData.save_sys_data.IsExtraMode()) extraButton.FadeOut();

			logoMoveAnim.Resume();
			logoMoveAnim.SetForward();
			copyAnim.Resume();
			copyAnim.SetForward();
		}

		/// <summary>
		/// Opens the stage list for the current Stat (Normal or Extra), so Stat must already be
		/// set. It recomputes lock and clear flags from save data, slides the panel from -32 to 32
		/// and shows that mode's score, rank and message. For Extra it also crossfades from day
		/// (alpha 128 to 0) to night (0 to 128).
		/// </summary>
		private void FadeInNormal()
		{
			for (int i = 0; i < normalItem.Length; i++) {
				normalItem[i].Enable = IsOpen(Stat, i);
				normalItem[i].IsClear = IsClear(Stat, i);
				normalItem[i].IsIcon = normalItem[i].Enable;
				normalItem[i].FadeIn();
			}
			backButton.FadeIn();
			textAnim.Reset();
			textAnim.Resume();
			textAnim.SetFrame(0, -32, 10, -2);
			textAnim.SetFrame(1, 32, 0, -99999999);

			EndlessResult.ResultRank rank;
			if (Stat == MenuStat.Normal) {
				hiscoreLabel.UNum = libdef.g_pSaveData.save_sys_data.score_normal;
				rank = EndlessResult.CalcRank(hiscoreLabel.UNum, true, 0);
				rankLabel.Text = rank.ToString();
				rankLabel.Color = EndlessResult.GetRankColor(rank);
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_NORMAL),
					PuzzleMessage.FaceType.Maou1, 5.0f);
			} else {
				hiscoreLabel.UNum = libdef.g_pSaveData.save_sys_data.score_extra;
				rank = EndlessResult.CalcRank(hiscoreLabel.UNum, true, 0);
				rankLabel.Text = rank.ToString();
				rankLabel.Color = EndlessResult.GetRankColor(rank);
				wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_EXTRA),
					PuzzleMessage.FaceType.Daughter1, 5.0f);

				dayAnim.Resume();
				dayAnim.Reset();
				dayAnim.SetFrame(0, 128, 15, -99999999);
				dayAnim.SetFrame(1, 0, 0, -99999999);
				nightAnim.Resume();
				nightAnim.Reset();
				nightAnim.SetFrame(0, 0, 15, -99999999);
				nightAnim.SetFrame(1, 128, 0, -99999999);
			}
			wnd.Fixed = true;
		}

		/// <summary>
		/// Closes the stage list and must run while Stat is still Normal or Extra, because the
		/// Extra check decides whether to crossfade back to day. The panel slides from 32 back up
		/// to -32 and the window is unfixed.
		/// </summary>
		private void FadeOutNormal()
		{
			for (int i = 0; i < normalItem.Length; i++) {
				normalItem[i].FadeOut();
			}
			backButton.FadeOut();
			textAnim.Reset();
			textAnim.Resume();
			textAnim.SetFrame(0, 32, 10, -2);
			textAnim.SetFrame(1, -32, 0, -99999999);
			wnd.Fixed = false;
			if (Stat == MenuStat.Extra) {
				dayAnim.Resume();
				dayAnim.Reset();
				dayAnim.SetFrame(0, 0, 15, -99999999);
				dayAnim.SetFrame(1, 128, 0, -99999999);
				nightAnim.Resume();
				nightAnim.Reset();
				nightAnim.SetFrame(0, 128, 15, -99999999);
				nightAnim.SetFrame(1, 0, 0, -99999999);
			}
		}
			
		/// <summary>
		/// Stage i is open when i is 0 or heroNum is at least i * 10; in Extra, 100 is first taken
		/// off heroNum. Example: heroNum 25 opens stages 0, 1 and 2 in Normal, and heroNum 125 does
		/// the same in Extra. Returns false when neither branch applies.
		/// </summary>
		private bool IsOpen(MenuStat stat, int stageIndex)
		{
			int nIndex = (stageIndex * 10);
			bool bRetValue = false;
			if (stat == MenuStat.Normal) {
				bRetValue = ( (stageIndex != 0 && nIndex > libdef.g_pSaveData.save_sys_data.heroNum)
					? false : true );
			} else
			if (Stat == MenuStat.Extra) {
				bRetValue = ( (stageIndex != 0 && nIndex > (libdef.g_pSaveData.save_sys_data.heroNum - 100))
					? false : true );
			}
			return bRetValue;
		}

		/// <summary>
		/// Stage i counts as cleared when heroNum exceeds (i + 1) * 10 - 1; in Extra, i is shifted
		/// by 10 first. Example: heroNum 25 clears stages 0 and 1 (9 and 19) but not 2 (29). In
		/// Extra, stage 0 checks 109.
		/// </summary>
		private bool IsClear(MenuStat stat, int stageIndex)
		{
			if (Stat == MenuStat.Extra) {
				stageIndex += 10;
			}
			var check = ((stageIndex + 1) * 10) - 1;	// 1-1 ～ 1-10で 10がインデックス
			return (check < libdef.g_pSaveData.save_sys_data.heroNum? true: false);
		}

		/// <summary>
		/// The boss, training and config pairs only fade their items and the back button, begin the
		/// mascot line and set Fixed. Unlike the stage list, they do not reread save data when
		/// opened.
		/// </summary>
		private void FadeInBoss()
		{
			for (int i = 0; i < bossItem.Length; i++) {
				bossItem[i].FadeIn();
			}
			backButton.FadeIn();

			wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_BOSS), PuzzleMessage.FaceType.Maou1, 5.0f);
			wnd.Fixed = true;
		}

		/// <summary>
		/// Each FadeOut method unfixes the window, undoing the Fixed set by its FadeIn.
		/// </summary>
		private void FadeOutBoss()
		{
			for (int i = 0; i < bossItem.Length; i++) {
				bossItem[i].FadeOut();
			}
			backButton.FadeOut();
			wnd.Fixed = false;
		}

		private void FadeInTraining()
		{
			for (int i = 0; i < trainingItem.Length; i++) {
				trainingItem[i].FadeIn();
			}
			backButton.FadeIn();

			wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_TRAINING), PuzzleMessage.FaceType.Maou1, 5.0f);
			wnd.Fixed = true;
		}

		private void FadeOutTraining()
		{
			for (int i = 0; i < trainingItem.Length; i++) {
				trainingItem[i].FadeOut();
			}
			backButton.FadeOut();
			wnd.Fixed = false;
		}

		private void FadeInConfig()
		{
			for (int i = 0; i < configItem.Length; i++) {
				configItem[i].FadeIn();
			}
			backButton.FadeIn();

			wnd.BeginMessage(UIStringTable.Get(UIStringID.ID_MAOU_MENU_CONFIG), PuzzleMessage.FaceType.Maou1, 5.0f);
			wnd.Fixed = true;
		}

		private void FadeOutConfig()
		{
			for (int i = 0; i < configItem.Length; i++) {
				configItem[i].FadeOut();
			}
			backButton.FadeOut();
			wnd.Fixed = false;
		}
		

		/// <summary>
		/// Draws the window and any running fade first, then nothing else until loading ends. Each
		/// group is drawn while its Stat is current or while it is still fading, so an outgoing
		/// group can finish its fade on screen.
		/// </summary>
		public override void TaskDraw()
		{
			wnd.Draw();

			if (!Fade.IsComplete()) Fade.Draw();
			if (!bInit) return;
			logoSp.Draw();
			copyRight.Draw();

			backButton.Draw();
			if (Stat == MenuStat.Main || normalButton.IsFade()) normalButton.Draw();
			if (Stat == MenuStat.Main || bossButton.IsFade()) bossButton.Draw();
			if (Stat == MenuStat.Main || trainingButton.IsFade()) trainingButton.Draw();
			if (Stat == MenuStat.Main || configButton.IsFade()) configButton.Draw();
			if (libdef.g_pSaveData.save_sys_data.IsExtraMode() &&
				(Stat == MenuStat.Main || extraButton.IsFade())) extraButton.Draw();

			// The panel is drawn in Normal and Extra and while textAnim is still sliding it out.
			// Its Y and the labels' Japanese offsets are reapplied every frame from the animation.
			if (Stat == MenuStat.Normal || Stat == MenuStat.Extra || !textAnim.IsSuspend()) {
				hiscoreText.Y = textAnim.GetNowValue();
				hiscoreText.Draw();
				hiscoreLabel.Y = (IntlPath.IsJapanese() ? hiscoreText.Y - 2 : hiscoreText.Y);
				hiscoreLabel.Draw();
				rankText.Y = textAnim.GetNowValue();
				rankText.Draw();
				rankLabel.Y = rankText.Y + (IntlPath.IsJapanese()? -3: 0);
				rankLabel.Draw();
			}

			// The day layer is hidden in Extra once the crossfade has ended, and the night layer
			// shows only in Extra or while its crossfade runs.
			if (Stat != MenuStat.Extra || !dayAnim.IsSuspend()) {
				daySp.Draw();
			}

			if (Stat == MenuStat.Extra || !nightAnim.IsSuspend()) {
				nightSp.Draw();
			}

			for (int i = 0; i < normalItem.Length; i++) {
				if (Stat == MenuStat.Normal || Stat == MenuStat.Extra || normalItem[i].IsFade()) {
					normalItem[i].Draw();
				}
			}
			for (int i = 0; i < bossItem.Length; i++) {
				if (Stat == MenuStat.Boss || bossItem[i].IsFade()) {
					bossItem[i].Draw();
				}
			}
			for (int i = 0; i < trainingItem.Length; i++) {
				if (Stat == MenuStat.Training || trainingItem[i].IsFade()) {
					trainingItem[i].Draw();
				}
			}
			for (int i = 0; i < configItem.Length; i++) {
				if (Stat == MenuStat.Config || configItem[i].IsFade()) {
					configItem[i].Draw();
				}
			}

			// Clouds follow the same visibility rule as the day layer, and stars follow the night
			// layer's rule.
			if (Stat != MenuStat.Extra || !dayAnim.IsSuspend()) {
				for(int i = 0;i < CLOUD_NUM; i++){
					cloudSp[i].Draw();
				}
			}
			if (Stat == MenuStat.Extra || !nightAnim.IsSuspend()) {
				for (int i = 0; i < STAR_NUM; i++) {
					starSp[i].Draw();
				}
			}
		}

	}
}
