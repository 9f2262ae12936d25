/*
 * Shows a result panel. Once FadeIn is called, it fades in a title, a stage range and label art
 * over a black mask. It then counts each statistic up in turn, reveals the rank and invokes an
 * optional callback. Callers set the targets through the Set methods before FadeIn, then call
 * Update and Draw each frame. Update walks ResultPhase in declaration order, and Draw shows each
 * item once Phase has reached that item's step. The setters precompute step sizes so each count
 * finishes in about 30 updates. CalcRank turns a score into a rank, and GetRankColor turns a rank
 * into a text colour.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	public class EndlessResult : libdef, IDisposable
	{
		/// <summary>
		/// Order matters: Draw compares phases with &gt;=, and the hero-count path (HeroNum) and
		/// the time path (Time) both continue at MonsterNum.
		/// </summary>
		public enum ResultPhase
		{
			FadeIn,		//0
			HeroNum,	//1
			Time,		//2
			MonsterNum,	//3
			Combo,		//4
			Score,		//5
			Rank,		//6
			Wait,		//7
			FadeOut,	//8
		}
		ResultPhase phase = ResultPhase.FadeIn;
		public ResultPhase Phase { get {return phase;} set {phase = value;} }

		/// <summary>
		/// Declared best to worst; CalcRank starts at SS and steps the enum once per missed
		/// threshold.
		/// </summary>
		public enum ResultRank
		{
			SS,
			S,
			A,
			B,
			C,
			D,
		}
		protected Sprite2D resultTitle;
		protected Sprite2D resultText;
		protected Sprite2D resultMask;
		protected TextLabel rankItem;
		/// <summary>
		/// Counters for hero count, monsters, max combo and score, in that order.
		/// </summary>
		protected NumberLabel[] resultItem = new NumberLabel[4];
		protected TimeLabel timeItem;
		protected TextLabel resultInfo;
		Animation scaleAnim;
		IntAnimation rankAnim;

		/// <summary>
		/// Called once when the pause after Rank ends; FadeIn sets it.
		/// </summary>
		OnFinishResultEffect onFinishResultEffect = null;

		bool isNormal;
		/// <summary>
		/// False until FadeIn is first called; Update and Draw do nothing before then.
		/// </summary>
		bool bDraw;
		
		int wait;
		string startStage;
		string endStage;
		
		IntAnimation alphaAnim;
		IntAnimation maskAnim;
		
		uint heroNum;
		float time;
		float timeTmp;
		uint monsterNum;
		uint maxcombo;
		uint score;
		
		/// <summary>
		/// Per-update increments computed by the setters.
		/// </summary>
		uint heroNumAdd;
		uint monsterNumAdd;
		uint maxcomboAdd;
		uint scoreAdd;
		float timeAdd;
		ResultRank resultRank;

		private float z;
		public float Z
		{
			set{z = value;}
			get{return z;}
		}
		public EndlessResult(bool bNormal)
		{			
			// With bNormal set to false here, tmp is always ResultTextBoss and isNormal is false.
			// The time row is therefore used in place of the hero-count row.
			bNormal = false;

			string tmp = bNormal ? "ResultText" : "ResultTextBoss";
			isNormal = bNormal;
			resultTitle = new Sprite2D(IntlPath.GetFilePath("/Application/puzzleData/ResultTitle.png", false), PuzzleMain.asyncLoad);
			resultTitle.SetOnLoadDelegate(delegate(){
				resultTitle.SetDefaultSize();
			});
			resultTitle.X = Display.Width2D / 2;
			resultTitle.Y = 160;
			resultTitle.A = 0;

			resultInfo = new TextLabel(GameScene.mellaviaFont, "", Display.Width2D / 2, resultTitle.Y + 65);
			resultInfo.A = 0;
			// Stage text is tinted 128,48,32 only in the Extra menu state.
			if (ModeSelectMenu.Stat == ModeSelectMenu.MenuStat.Extra) {
				resultInfo.R = 128;
				resultInfo.G = 48;
				resultInfo.B = 32;
			}
			
			resultText = new Sprite2D(IntlPath.GetFilePath("/Application/puzzleData/" + tmp + IMAGE_FORMAT, false), PuzzleMain.asyncLoad);
			resultText.SetOnLoadDelegate(delegate(){
				resultText.SetDefaultSize();
			});
			resultText.X = Display.Width2D / 2 - 200;
			resultText.Y = resultTitle.Y + 250;
			resultText.A = 0;
			
			// A white pixel is tinted black and stretched to full screen once loaded; maskAnim
			// drives its alpha to dim the scene.
			resultMask = new Sprite2D("/Application/CommonData/Image/white_pixel.png", PuzzleMain.asyncLoad);
			resultMask.SetOnLoadDelegate(delegate(){
				resultMask.SetDefaultSize();
				resultMask.Width = Display.Width2D;
				resultMask.Height = Display.Height2D;
			});
			resultMask.X = Display.Width2D / 2;
			resultMask.Y = Display.Height2D / 2;
			resultMask.A = 0;
			resultMask.Color = new Rgba(0, 0, 0, 0);

			for (int i = 0; i < resultItem.Length; i ++)
			{
				float x = Display.Width2D / 2 + 340;
				// Rows are 48 apart, and index 3 skips a row. With resultText.Y at 410, the items
				// sit at y 290, 338, 386 and 482. The time label shares row 0, and the rank sits
				// at 532.
				float y = resultText.Y - 120 + (i < 3 ? i : i + 1) * 48;
				resultItem[i] = new NumberLabel(GameScene.mellaviaFont, 10, 0, x, y);
				resultItem[i].AlignH = TextLabel.TextAlign.Right;
				resultItem[i].ScaleX = resultItem[i].ScaleY = 1.5f;
				resultItem[i].DrawZero = false;
			}
			rankItem = new TextLabel(GameScene.mellaviaFont, "A", Display.Width2D / 2 + 340, resultText.Y - 120 + 240 + 2);
			rankItem.AlignH = TextLabel.TextAlign.Right;
			rankItem.ScaleX = rankItem.ScaleY = 1.5f;
			timeItem = new TimeLabel(GameScene.mellaviaFont, 5, Display.Width2D / 2 + 310, resultText.Y - 120 + 0);
			timeItem.AlignH = TextLabel.TextAlign.Right;
			timeItem.ScaleX = timeItem.ScaleY = 1.5f;
			
			// Stays suspended until FadeIn or FadeOut resumes and rekeys it.
			alphaAnim = new IntAnimation(2, false, 0);
			alphaAnim.Suspend();
			maskAnim = new IntAnimation(2, false, 0);
			
			// Three keys take the rank from its 1.5 scale up to 2.0 and back, with 10 on each of
			// the first two keys.
			scaleAnim = new Animation(3, true, false, 0);
			scaleAnim.SetFrame(0, rankItem.ScaleX, 10, -99999999, null);
			scaleAnim.SetFrame(1, rankItem.ScaleX + 0.5f, 10, -99999999, null);
			scaleAnim.SetFrame(2, rankItem.ScaleX, 0, -99999999, null);
			
			// Rank alpha runs from 128 to 0 and advances only during the Wait phase.
			rankAnim = new IntAnimation(2, true, 0);
			rankAnim.SetFrame(0, 128, 30, -99999999, null);
			rankAnim.SetFrame(1, 0, 30, -99999999, null);

			startStage = "";
			endStage = "";
			bDraw = false;
		}
		
		public void Dispose()
		{
			resultTitle.Dispose();
			resultTitle = null;
			
			resultText.Dispose();
			resultText = null;

			resultMask.Dispose();
			resultMask = null;

		}
		public void Update(float elapsedTime)
		{
			if (!bDraw) return;
			
			switch (Phase)
			{
			case ResultPhase.FadeIn:
				alphaAnim.Process(elapsedTime);
				maskAnim.Process(elapsedTime);
				resultTitle.A = (byte)alphaAnim.GetNowValue();
				resultText.A = (byte)alphaAnim.GetNowValue();
				resultInfo.A = (byte)alphaAnim.GetNowValue();
				resultMask.A = (byte)maskAnim.GetNowValue();
				if (alphaAnim.IsEndAnimation() && maskAnim.IsEndAnimation())
				{
					// Both fades must finish; the next phase depends on isNormal.
					Phase = (isNormal) ? ResultPhase.HeroNum : ResultPhase.Time;
				}
				break;
			case ResultPhase.HeroNum:
				// Each call adds the precomputed step and clamps to the target. The tick sound
				// plays on every step, and the stop sound plays once on arrival.
				resultItem[0].UNum += heroNumAdd;
				if (resultItem[0].UNum > heroNum) resultItem[0].UNum = heroNum;
				
				if (resultItem[0].UNum == heroNum)
				{
					Phase = ResultPhase.MonsterNum;
					PuzzleSoundEffect.Play("se203_result_stop");
				}
				else {
					PuzzleSoundEffect.Play("se202_result_count");
				}
				break;
			case ResultPhase.Time:
				// Same count-up for the time, in float. The exact equality test holds because the
				// clamp assigns time itself.
				timeTmp += timeAdd;
				if (timeTmp > time) timeTmp = time;
				
				timeItem.SetTimeMilliSeconds(timeTmp);
				if (timeTmp == time)
				{
					Phase = ResultPhase.MonsterNum;
					PuzzleSoundEffect.Play("se203_result_stop");
				}
				else {
					PuzzleSoundEffect.Play("se202_result_count");
				}
				break;
			case ResultPhase.MonsterNum:
				resultItem[1].UNum += monsterNumAdd;
				if (resultItem[1].UNum > monsterNum) resultItem[1].UNum = monsterNum;
				
				if (resultItem[1].UNum == monsterNum)
				{
					Phase = ResultPhase.Combo;
					PuzzleSoundEffect.Play("se203_result_stop");
				}
				else {
					PuzzleSoundEffect.Play("se202_result_count");
				}
				break;
			case ResultPhase.Combo:
				resultItem[2].UNum += maxcomboAdd;
				if (resultItem[2].UNum > maxcombo) resultItem[2].UNum = maxcombo;
				
				if (resultItem[2].UNum == maxcombo)
				{
					Phase = ResultPhase.Score;
					PuzzleSoundEffect.Play("se203_result_stop");
				}
				else {
					PuzzleSoundEffect.Play("se202_result_count");
				}
				break;
			case ResultPhase.Score:
				resultItem[3].UNum += scoreAdd;
				if (resultItem[3].UNum > score) resultItem[3].UNum = score;
				
				if (resultItem[3].UNum == score)
				{
					// The score finishes with the total sound, followed by a 10-update pause
					// before the rank shows.
					Phase = ResultPhase.Rank;
					wait = 10;
					PuzzleSoundEffect.Play("se204_result_total");
				}
				else {
					PuzzleSoundEffect.Play("se202_result_count");
				}
				break;
			case ResultPhase.Rank:
				// wait runs from 10 down to -1, so Wait is entered on the 11th call and the
				// callback runs once.
				wait--;
				if (wait < 0) {
					Phase = ResultPhase.Wait;
					if (onFinishResultEffect != null) onFinishResultEffect();
				}
				break;
			case ResultPhase.Wait:
				rankAnim.Process(elapsedTime);
				break;
			// Entered only when a caller sets Phase to FadeOut; FadeOut() itself only rekeys the
			// animations.
			case ResultPhase.FadeOut:
				alphaAnim.Process(elapsedTime);
				maskAnim.Process(elapsedTime);
				resultTitle.A = (byte)alphaAnim.GetNowValue();
				resultText.A = (byte)alphaAnim.GetNowValue();
				resultInfo.A = (byte)alphaAnim.GetNowValue();
				if (isNormal) resultItem[0].A = (byte)alphaAnim.GetNowValue();
				else  timeItem.A = (byte)alphaAnim.GetNowValue();
				for (int i = 1; i < resultItem.Length; i++)
				{
					resultItem[i].A = (byte)alphaAnim.GetNowValue();
				}
				rankItem.A = (byte)alphaAnim.GetNowValue();
				resultMask.A = (byte)maskAnim.GetNowValue();
				// Suspending at the end stops further alpha changes; Phase stays FadeOut.
				if (alphaAnim.IsEndAnimation())
				{
					alphaAnim.Suspend();
				}
				break;
			}
			
		}
		public void Draw()
		{
			if (!bDraw) return;
			
			resultTitle.Z = this.Z;
			resultTitle.Draw();
			resultText.Z = this.Z;
			resultText.Draw();
			resultInfo.Z = this.Z;
			resultInfo.Draw();
			// The mask uses Z + 1 so it sits on its own layer apart from the panel items.
			resultMask.Z = this.Z + 1;
			resultMask.Draw();
			
			// During FadeIn, only the title, label art, stage text and mask show.
			if (Phase == ResultPhase.FadeIn) return;
			if (Phase >= ResultPhase.HeroNum && isNormal)
			{
				resultItem[0].Z = this.Z;
				resultItem[0].Draw();
			}
			else if (Phase >= ResultPhase.Time && !isNormal)
			{
				timeItem.Z = this.Z;
				timeItem.Draw();
			}
			
			if (Phase >= ResultPhase.MonsterNum)
			{
				resultItem[1].Z = this.Z;
				resultItem[1].Draw();
			}
			
			if (Phase >= ResultPhase.Combo)
			{
				resultItem[2].Z = this.Z;
				resultItem[2].Draw();
			}
			
			if (Phase >= ResultPhase.Score)
			{
				resultItem[3].Z = this.Z;
				resultItem[3].Draw();
			}
			
			if (Phase >= ResultPhase.Rank)
			{
				// scaleAnim's current value sets the rank's size, and rankAnim's sets its alpha.
				rankItem.ScaleX = rankItem.ScaleY = scaleAnim.GetNowValue();
				rankItem.A = (byte)rankAnim.GetNowValue();
				rankItem.Z = this.Z;
				rankItem.Draw();
			}
		}
		public void FadeIn(OnFinishResultEffect proc = null)
		{
			alphaAnim.Resume();
			alphaAnim.Reset();
			// Title, label art and stage text go from alpha 0 to 128, and the mask from 0 to 64,
			// each with 30 on the first key.
			alphaAnim.SetFrame(0, 0, 30, -99999999, null);
			alphaAnim.SetFrame(1, 128, 0, -99999999, null);
			maskAnim.Reset();
			maskAnim.SetFrame(0, 0, 30, -99999999, null);
			maskAnim.SetFrame(1, 64, 0, -99999999, null);
			bDraw = true;
			Phase = ResultPhase.FadeIn;

			// Shows a single stage, or "start ～ end" when an end is set and differs from the
			// start. For example, start A and end C give "A ～ C".
			resultInfo.Text = startStage;
			if (!endStage.Equals(startStage) && endStage.Length > 0) {
				resultInfo.Text = startStage + " ～ " + endStage;
			}
			
			onFinishResultEffect = proc;
		}
		
		public void FadeOut()
		{
			alphaAnim.Resume();
			alphaAnim.Reset();
			// Reverses the fade-in keys: 128 to 0 for the panel and 64 to 0 for the mask.
			alphaAnim.SetFrame(0, 128, 30, -99999999, null);
			alphaAnim.SetFrame(1, 0, 0, -99999999, null);
			maskAnim.Reset();
			maskAnim.SetFrame(0, 64, 30, -99999999, null);
			maskAnim.SetFrame(1, 0, 0, -99999999, null);
		}
		
		public void SetResultStart(string text)
		{
			startStage = text;
		}
		public void SetResultEnd(string text)
		{
			endStage = text;
		}
		public void SetHeroNum(uint val)
		{
			heroNum = val;
			// At least 1 so small targets still advance. A target of 0 steps to 1, clamps back,
			// and finishes in one update.
			heroNumAdd = heroNum / 30;
			if (heroNumAdd == 0) heroNumAdd = 1;
		}
		public void SetTime(float val)
		{
			time = val;
			// A non-positive time uses a step of 1.0, and the clamp in Update then pulls timeTmp
			// back to time at once.
			timeAdd = time / 30.0f;
			if (timeAdd <= 0.0f) timeAdd = 1.0f;
		}
		public void SetMonsterNum(uint val)
		{
			monsterNum = val;
			monsterNumAdd = monsterNum / 30;
			if (monsterNumAdd == 0) monsterNumAdd = 1;
		}
		public void SetMaxCombo(uint val)
		{
			maxcombo = val;
			maxcomboAdd = maxcombo / 30;
			if (maxcomboAdd == 0) maxcomboAdd = 1;
		}
		public void SetScore(uint val)
		{
			score = val;
			// For example, 12345 gives a step of 411: the count reaches 12330 after 30 updates and
			// clamps to 12345 on the 31st.
			scoreAdd = score / 30;
			if (scoreAdd == 0) scoreAdd = 1;
		}
		public void SetRank(ResultRank rank)
		{
			resultRank = rank;
			// The label shows the enum name, such as SS or B.
			rankItem.Text = rank.ToString();
			rankItem.Color = GetRankColor(rank);
		}
		public ResultRank GetRank()
		{
			return resultRank;
		}
		/// <summary>
		/// Boss score thresholds, one row per bossIndex from 0 to 9, each with five ascending
		/// cut-offs; the last three rows are identical.
		/// </summary>
		private static int[,] bossRank = {
			{750,1050,1500,1800,2250},
			{1500,2100,3000,3600,4500},
			{2400,3360,4800,5760,7200},
			{3200,4480,6400,7680,9600},
			{3800,5320,7600,9120,11400},
			{4500,6300,9000,10800,13500},
			{4950,6930,9900,11880,14850},
			{5000,7000,10000,12000,15000},
			{5000,7000,10000,12000,15000},
			{5000,7000,10000,12000,15000},
		};
		public static ResultRank CalcRank(uint score, bool bNormal, int bossIndex = 0)
		{
			// Each threshold the score falls below moves the result one rank worse. A normal score
			// of 300000 is below 350000, 500000 and 600000, giving B. A boss-0 score of 1600 is
			// below 1800 and 2250, giving A.
			ResultRank rank = ResultRank.SS;
			if (bNormal) {
				if (score < 150000) rank++;
				if (score < 250000) rank++;
				if (score < 350000) rank++;
				if (score < 500000) rank++;
				if (score < 600000) rank++;
			} else {
				// A bossIndex outside 0–9 throws IndexOutOfRangeException.
				if (score < bossRank[bossIndex,0]) rank++;
				if (score < bossRank[bossIndex,1]) rank++;
				if (score < bossRank[bossIndex,2]) rank++;
				if (score < bossRank[bossIndex,3]) rank++;
				if (score < bossRank[bossIndex,4]) rank++;
			}
			return rank;
		}
		public static Rgba GetRankColor(ResultRank rank)
		{
			// Starts from 128 in every channel. SS drops blue (128,128,0), S drops blue and green
			// (128,0,0), and every other rank becomes 64,64,128.
			Rgba color = new Rgba(128, 128, 128, 128);
			switch (rank) {
			case ResultRank.SS:	color.B = 0;				break;
			case ResultRank.S:	color.B = color.G = 0;		break;
			default:			color.R = color.G = 64;	color.B = 128;	break;
			}
			return color;
		}
	}
}
