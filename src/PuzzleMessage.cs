/*
 * Adapts MessageWindow for the puzzle screens: a face portrait on the window's left, a voice clip
 * chosen by face, more half-width punctuation, and layout presets by window type and language.
 * BeginMessage takes a starting face, and "fm", "fd" or "fb" tags that MessageInfo reports on the
 * first character, or on the first tagged line of a new page, override it. SetFaceType stores the
 * type PlaySound uses and moves the face sprite's UV to the matching cell of a sheet two columns
 * wide and six rows high. Fading, paging and touch handling come unchanged from the base class.
 */
using System;
using Sce.PlayStation.Core;

namespace Mellavia
{
	public class PuzzleMessage : MessageWindow
	{
		private const string wndPath = "/Application/C/puzzleData/puz_window.png";
		private const string curPath = "/Application/C/puzzleData/puz_window_cursor.png";

		/// <summary>
		/// Used as an index into windowPos and windowSize, which have two entries, so Max is not a
		/// valid window type.
		/// </summary>
		public enum WindowType {
			Menu,		// メニュー
			Game,		// ゲームが始まってから進んだ
			Max
		};

		// メンバ
		private FaceType faceType;
		private Sprite2D faceSp;
		private bool bJapanese;

		// ウインドウ座標
		private static readonly Vector2[] windowPos = new Vector2[2] {
			new Vector2 (740.0f, 650.0f),	// メニューウインドウ
			new Vector2 (640.0f, 650.0f),	// ゲーム中ウインドウ
		};
		// ウインドウサイズ
		private static readonly Vector2[] windowSize = new Vector2[2] {
			new Vector2 (1080, 128),	// メニューウインドウ
			new Vector2 (1280, 128),	// ゲーム中ウインドウ
		};

		/// <summary>
		/// Maou1–Maou5 map to rows 0–4 of the left sheet column, Daughter1–Daughter5 to rows 0–4 of
		/// the right column, and Both to row 5 of the right column.
		/// </summary>
		public enum FaceType {
			Maou1,
			Maou2,
			Maou3,
			Maou4,
			Maou5,
			Daughter1,
			Daughter2,
			Daughter3,
			Daughter4,
			Daughter5,
			Both
		}

		/// <summary>
		/// PlaySound indexes every voice table with a random value % 10, so each table needs ten
		/// entries.
		/// </summary>
		private string[] sound_maou_normal = {
			"se382_mao11",
			"se383_mao12",
			"se384_mao13",
			"se385_mao14",
			"se386_mao15",
			"se387_mao16",
			"se388_mao17",
			"se389_mao18",
			"se390_mao19",
			"se391_mao20"
		};

		private string[] sound_maou_excite = {
			"se392_mao21",
			"se393_mao22",
			"se394_mao23",
			"se395_mao24",
			"se396_mao25",
			"se397_mao26",
			"se398_mao27",
			"se399_mao28",
			"se400_mao29",
			"se401_mao30"
		};

		private string[] sound_maou_blue = {
			"se402_mao31",
			"se403_mao32",
			"se404_mao33",
			"se405_mao34",
			"se406_mao35",
			"se407_mao36",
			"se408_mao37",
			"se409_mao38",
			"se410_mao39",
			"se411_mao40"
		};

		private string[] sound_daughter_normal = {
			"se767_musume",
			"se777_musume",
			"se769_musume",
			"se779_musume",
			"se771_musume",
			"se781_musume",
			"se773_musume",
			"se787_musume",
			"se775_musume",
			"se789_musume"
		};

		private string[] sound_daughter_excite = {
			"se777_musume",
			"se767_musume",
			"se779_musume",
			"se769_musume",
			"se781_musume",
			"se771_musume",
			"se783_musume",
			"se773_musume",
			"se785_musume",
			"se775_musume"
		};

		private string[] sound_daughter_blue = {
			"se787_musume",
			"se767_musume",
			"se789_musume",
			"se769_musume",
			"se791_musume",
			"se771_musume",
			"se793_musume",
			"se773_musume",
			"se795_musume",
			"se775_musume"
		};

		// コンストラクタ宣言
		public PuzzleMessage (FontSprite sp, float x, float y, float w = 0.0f, float h = 0.0f)
			: base (sp, wndPath, curPath, x, y, w, h)
		{
			// Once loaded, the sheet is cut into 2 columns and 6 rows and the sprite is sized and
			// centred on one cell; SetTextureUV uses that reduced TextureUV size as the cell size.
			faceSp = new Sprite2D ("/Application/C/messageData/maou_face.png", false);
			faceSp.SetOnLoadDelegate (delegate() {
				faceSp.SetDefaultSize ();
				faceSp.TextureUV.Width /= 2;
				faceSp.Width = faceSp.TextureUV.Width;
				faceSp.TextureUV.Height /= 6;
				faceSp.Height = faceSp.TextureUV.Height;
				faceSp.CenterX = faceSp.Width/2;
				faceSp.CenterY = faceSp.Height/2;
			});

			// Uses the base defaults: two lines per page and ScaleChar 1.
			bJapanese = true;
		}

		// 生成ウインドウ座標
		public PuzzleMessage (WindowType type, bool isJapanese) :
			this (GameScene.mellaviaFont, windowPos [(int)type].X, isJapanese ? windowPos [(int)type].Y : windowPos [(int)type].Y,
				windowSize [(int)type].X, isJapanese ? windowSize [(int)type].Y : windowSize [(int)type].Y)
		{
			// Non-Japanese text gets three lines per page, an unscaled font and tighter spacing;
			// Japanese text gets two larger lines.
			bJapanese = isJapanese;
			lineMax = bJapanese ? 2 : 3;
			ScaleChar = bJapanese ? 1.2f : 1.0f;
			SpaceChar = bJapanese ? 0 : -2;
			SpaceLine = bJapanese ? 12 : 8;
			MsgPosX = bJapanese ? 200 : 175;
			MsgPosY = bJapanese ? 20 : 12;
		}

		public PuzzleMessage (WindowType type)
			: this (GameScene.mellaviaFont, windowPos [(int)type].X, windowPos [(int)type].Y, windowSize [(int)type].X, windowSize [(int)type].Y)
		{
			bJapanese = true;
		}

		/// <summary>
		/// The face sprite is released before the base class releases the window and cursor.
		/// </summary>
		public override void Dispose ()
		{
			faceSp.Dispose ();
			faceSp = null;

			base.Dispose ();
		}

		public override void Update (float elapsedTime)
		{
			base.Update (elapsedTime);
		}

		/// <summary>
		/// After the base draws window, cursor and text, the face is placed 86 pixels right of the
		/// window's left edge and follows the slide offset.
		/// </summary>
		public override void Draw ()
		{
			if (this.stat == State.None) return;

			base.Draw ();

			faceSp.X = pos.X + ofs.X - wndSp.Width / 2.0f + 86;
			faceSp.Y = pos.Y + ofs.Y;
			faceSp.Z = Z - 1;
			faceSp.Draw ();
		}

		/// <summary>
		/// Sits two cursor widths in from the right edge and is hidden entirely while Fixed is set.
		/// </summary>
		public override void DrawCursor ()
		{
			if (cursorAnim.GetNowValue () == 1) {
				curSp.X = wndSp.X + wndSp.Width / 2.0f - curSp.Width*2;
				curSp.Y = wndSp.Y + wndSp.Height / 2.0f - curSp.Height;
				curSp.Z = Z - 1;
				if (!Fixed)
					curSp.Draw ();
			}
		}

		/// <summary>
		/// Same layout as the base, but ten characters advance half width and SpaceChar is scaled
		/// by each character's ScaleX.
		/// </summary>
		public override void DrawMessage ()
		{
			int point = 0;
			int i = 0;
			for (int j = 0; (j < curPage + lineMax) && (j < message.Count); j++) {
				string str = message [j];
				point += str.Length;
				if (j < curPage)
					continue;
				if (msgIndex < i)
					break;

				float x = wndSp.X + MsgPosX - wndSp.Width / 2.0f;
				float y = wndSp.Y + MsgPosY + (j % lineMax) * fontSprite.FontSize * ScaleChar - wndSp.Height / 2.0f + fontSprite.FontSize;
				y += (j % lineMax) * SpaceLine;

				for (int k = 0; k < str.Length; k++, i++) {
					if (msgIndex < i) {
						break;
					}
					MessageCharInfo info = new MessageCharInfo ();
					if (!msgInfo.GetInfo (point - str.Length + k, ref info))		// ここでTagが初期化される
						continue;
					fontSprite.Color = info.Color;
					fontSprite.SetDrawInfo (x, y + (fontSprite.FontSize * (info.ScaleY - 1)) / 2, fontSprite.FontSize * info.ScaleX * ScaleChar, fontSprite.FontSize * info.ScaleY * ScaleChar);
					fontSprite.Z = wndSp.Z - 1;
					fontSprite.Draw (info.Char);
					int next = (int)(fontSprite.FontSize * info.ScaleX);
					if (info.Char == ' ' ||
						info.Char == ',' ||
						info.Char == '.' ||
						info.Char == '!' ||
						info.Char == '\'' ||
						info.Char == '+' ||
						info.Char == '-' ||
						info.Char == '=' ||
						info.Char == '[' ||
						info.Char == ']') {
						next = next / 2;
					}
					x += next * ScaleChar;
					x += SpaceChar * info.ScaleX;
				} // k
			} // j
		}

		/// <summary>
		/// The face is set before the base call, which runs Analyze, so GetInfo(0) reads the new
		/// text and a tag on its first character can override the given face; the sound player is
		/// rebuilt only when that info exists.
		/// </summary>
		public void BeginMessage (string text, FaceType type, float _interval)
		{
			SetFaceType (type);
			BeginMessage (text, _interval);
			MessageCharInfo info = new MessageCharInfo ();
			if (msgInfo.GetInfo (0, ref info)) {
				SetFaceTag (info);
				MessageSoundEffect.DisposePlayer();
				MessageSoundEffect.CreatePlayer();
			}
		}

		// ここでTagをさがす
		public override void NextMessage ()
		{
			// The base call moves curPage first, so the search below checks the first character of
			// each line on the new page and stops at the first with info.
			base.NextMessage ();

			int point = 0;
			for (int j = 0; (j < curPage + lineMax) && (j < message.Count); j++) {
				string str = message [j];
				point += str.Length;
				if (j < curPage)
					continue;

				MessageCharInfo info = new MessageCharInfo (0, 0, 0, 1, 1);
				if (msgInfo.GetInfo (point - str.Length, ref info)) {
					SetFaceTag (info);
					MessageSoundEffect.DisposePlayer();
					MessageSoundEffect.CreatePlayer();
					break;
				}
			}
		}

		/// <summary>
		/// Maou2/Maou4 and Daughter2/Daughter4 share the excited table, and Maou3/Maou5 and
		/// Daughter3/Daughter5 share the blue one; Both flips a coin between the two normal tables.
		/// </summary>
		public override void PlaySound ()
		{
			switch (faceType) {
			case FaceType.Maou1:
				MessageSoundEffect.Play (sound_maou_normal [PuzzleBase.sRandom.GetI () % 10]);
				break;
			case FaceType.Maou2:
			case FaceType.Maou4:
				MessageSoundEffect.Play (sound_maou_excite [PuzzleBase.sRandom.GetI () % 10]);
				break;
			case FaceType.Maou3:
			case FaceType.Maou5:
				MessageSoundEffect.Play (sound_maou_blue [PuzzleBase.sRandom.GetI () % 10]);
				break;
			case FaceType.Daughter1:
				MessageSoundEffect.Play (sound_daughter_normal [PuzzleBase.sRandom.GetI () % 10]);
				break;
			case FaceType.Daughter2:
			case FaceType.Daughter4:
				MessageSoundEffect.Play (sound_daughter_excite [PuzzleBase.sRandom.GetI () % 10]);
				break;
			case FaceType.Daughter3:
			case FaceType.Daughter5:
				MessageSoundEffect.Play (sound_daughter_blue [PuzzleBase.sRandom.GetI () % 10]);
				break;
			case FaceType.Both:
				if (PuzzleBase.sRandom.GetI () % 2 == 0) {
					MessageSoundEffect.Play (sound_maou_normal [PuzzleBase.sRandom.GetI () % 10]);
				} else {
					MessageSoundEffect.Play (sound_daughter_normal [PuzzleBase.sRandom.GetI () % 10]);
				}
				break;
			}
		}

		/// <summary>
		/// Only the first face tag in the character's tags is used; a value outside "0" to "4"
		/// leaves the face unchanged.
		/// </summary>
		private void SetFaceTag (MessageCharInfo info)
		{
			for (int i = 0; i < info.Tags.Count; i++) {
				if (info.Tags [i] == "fm") {
					switch (info.Values [i]) {
					case "0":
						SetFaceType (FaceType.Maou1);
						break;
					case "1":
						SetFaceType (FaceType.Maou2);
						break;
					case "2":
						SetFaceType (FaceType.Maou3);
						break;
					case "3":
						SetFaceType (FaceType.Maou4);
						break;
					case "4":
						SetFaceType (FaceType.Maou5);
						break;
					}
					break;
				} else if (info.Tags [i] == "fd") {
					switch (info.Values [i]) {
					case "0":
						SetFaceType (FaceType.Daughter1);
						break;
					case "1":
						SetFaceType (FaceType.Daughter2);
						break;
					case "2":
						SetFaceType (FaceType.Daughter3);
						break;
					case "3":
						SetFaceType (FaceType.Daughter4);
						break;
					case "4":
						SetFaceType (FaceType.Daughter5);
						break;
					}
					break;
				} else if (info.Tags [i] == "fb") {
					SetFaceType(FaceType.Both);
					break;
				}
			}
		}

		private void SetFaceType (FaceType type)
		{
			faceType = type;
			SetTextureUV (faceType);
		}

		/// <summary>
		/// The column is 0 or one cell width, and the row offset is the row index times the cell
		/// height.
		/// </summary>
		private void SetTextureUV (FaceType type)
		{
			switch (type) {
			case FaceType.Maou1:
				faceSp.TextureUV.X = 0;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 0;
				break;
			case FaceType.Maou2:
				faceSp.TextureUV.X = 0;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 1;
				break;
			case FaceType.Maou3:
				faceSp.TextureUV.X = 0;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 2;
				break;
			case FaceType.Maou4:
				faceSp.TextureUV.X = 0;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 3;
				break;
			case FaceType.Maou5:
				faceSp.TextureUV.X = 0;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 4;
				break;
			case FaceType.Daughter1:
				faceSp.TextureUV.X = faceSp.TextureUV.Width;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 0;
				break;
			case FaceType.Daughter2:
				faceSp.TextureUV.X = faceSp.TextureUV.Width;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 1;
				break;
			case FaceType.Daughter3:
				faceSp.TextureUV.X = faceSp.TextureUV.Width;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 2;
				break;
			case FaceType.Daughter4:
				faceSp.TextureUV.X = faceSp.TextureUV.Width;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 3;
				break;
			case FaceType.Daughter5:
				faceSp.TextureUV.X = faceSp.TextureUV.Width;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 4;
				break;
			case FaceType.Both:
				faceSp.TextureUV.X = faceSp.TextureUV.Width;
				faceSp.TextureUV.Y = faceSp.TextureUV.Height * 5;
				break;
			}
		}
	}
}
