/*
 * Shows paged text in a window sprite that slides in, reveals the text one character at a time,
 * waits for a tap or an auto-page timer, and slides out after the last page. BeginMessage parses
 * the text through MessageInfo, wraps it into lines with Hyphenation and starts the slide-in.
 * Update then drives the states None → FadeIn → Disp ↔ Wait → FadeOut → None, and Draw renders the
 * window, the blinking cursor and the revealed characters. Update, DrawMessage and NextMessage
 * share msgIndex, curPage and curMsgCount: a page is lineMax lines starting at line curPage.
 * Subclasses hook in through PlaySound, DrawMessage, DrawCursor and NextMessage.
 */
using System;
using System.Collections.Specialized;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace Mellavia
{
	public class MessageWindow : IDisposable
	{
		/// <summary>
		/// Lifecycle of the window; None means hidden and idle, and stat stays None until
		/// BeginMessage sets FadeIn.
		/// </summary>
		public enum State
		{
			None,
			FadeIn,
			Disp,
			Wait,
			FadeOut
		};

		public State stat = State.None;
		protected Sprite2D wndSp;
		protected Sprite2D curSp;
		protected Vector2 pos;
		/// <summary>
		/// Added to pos on every Draw; its Y is driven by moveAnim so the window slides vertically
		/// during FadeIn and FadeOut.
		/// </summary>
		protected Vector2 ofs;
		protected Animation moveAnim;
		/// <summary>
		/// Steps through values 0, 1, 2 while waiting; DrawCursor shows the cursor only on value 1,
		/// which makes it blink.
		/// </summary>
		protected IntAnimation cursorAnim;
		/// <summary>
		/// Counts AutoPage frames in the Wait state before the page advances by itself.
		/// </summary>
		protected Animation waitAnim;
		private Hyphenation hyphen;
		protected FontSprite fontSprite;
		protected MessageInfo msgInfo;

		private OnFinishFadeOutMessageWindow onFinishFadeOut = null;
		private OnFinishMessage onFinishMessage = null;

		private Vector2 msgPos = new Vector2();
		/// <summary>
		/// Wrapped lines from Hyphenation; page n holds lines n*lineMax to n*lineMax+lineMax-1.
		/// </summary>
		protected StringCollection message = null;
		/// <summary>
		/// Index of the last revealed character on the current page; DrawMessage draws characters
		/// 0..msgIndex, and reaching curMsgCount switches Update to Wait.
		/// </summary>
		protected int msgIndex = 0;
		protected int curPage = 0;
		protected int lineMax = 2;
		/// <summary>
		/// Total character count of the lines on the current page, recomputed by BeginMessage and
		/// NextMessage.
		/// </summary>
		private int curMsgCount = 0;

		/// <summary>
		/// Counts down by elapsedTime; each time it reaches zero one more character is revealed and
		/// interval is added back, so leftover time carries over.
		/// </summary>
		private float timer = 0.0f;
		private float interval = 5.0f;

		private Rgba defaultColor = new Rgba (128, 128, 128, 128);

		/// <summary>
		/// Slide length in animation frames and vertical slide distance used by both fades.
		/// </summary>
		private const int fadeInterval = 15;
		private const int fadeOffset = 300;

		/// <summary>
		/// Zero or less turns auto-advance off, so only a touch leaves the Wait state.
		/// </summary>
		public int AutoPage { get; set; }
		/// <summary>
		/// When true, the Wait state never ends, whether by touch or by AutoPage.
		/// </summary>
		public bool Fixed { get; set; }
		public float MsgPosX { get { return msgPos.X; } set { msgPos.X = value; } }
		public float MsgPosY { get { return msgPos.Y; } set { msgPos.Y = value; } }
		public float Z { get; set; }

		public float SpaceChar { get; set; }
		public float SpaceLine { get; set; }
		public float ScaleChar { get; set; }

		/// <summary>
		/// Repeating timer that calls PlaySound while characters are being revealed; it is
		/// suspended in Wait.
		/// </summary>
		private Animation soundAnim = null;

		public MessageWindow (FontSprite sp, string windowPath, string cursorPath, float x, float y, float w = 0.0f, float h = 0.0f)
		{
			pos = new Vector2 (x, y);
			ofs = new Vector2 (0, 150);
			moveAnim = new Animation (2, true, false, -2);
			cursorAnim = new IntAnimation (3, true, 0);
			// Kept suspended until a page is fully shown, because Draw skips the cursor while it
			// is suspended.
			cursorAnim.Suspend ();
			waitAnim = new Animation (2, true, false, 0);

			wndSp = new Sprite2D (windowPath, 1.0f, BLEND_MODE.MUL, false);
			wndSp.SetOnLoadDelegate (delegate() {
				this.wndSp.SetDefaultSize();
			});
			wndSp.X = pos.X;
			wndSp.Y = pos.Y;

			curSp = new Sprite2D (cursorPath, 1.0f, BLEND_MODE.MUL, false);
			curSp.SetOnLoadDelegate( delegate() {
				this.curSp.SetDefaultSize();
			});
			curSp.X = curSp.Y = 0.0f;

			// A width or height of zero keeps the size set from the texture when it loads.
			if (w != 0.0f)
				wndSp.Width = w;
			if (h != 0.0f)
				wndSp.Height = h;

			ScaleChar = 1.0f;
			msgInfo = new MessageInfo ();
			// Line wrapping is fixed here from the font size, SpaceChar and the window width at
			// this point; later SetSize or SpaceChar changes do not rewrap.
			hyphen = new Hyphenation(sp.FontSize + (int)SpaceChar, (int)wndSp.Width);
			hyphen.ScaleChar = ScaleChar;
			fontSprite = sp;

			soundAnim = new Animation (2, true, false, 0);
			soundAnim.Suspend ();
		}

		public void SetPosition (float x, float y)
		{
			pos.X = x;
			pos.Y = y;

			wndSp.X = pos.X;
			wndSp.Y = pos.Y;
		}

		/// <summary>
		/// Values of zero or less leave that dimension as it is; the wrapping width in hyphen is
		/// not updated.
		/// </summary>
		public void SetSize (float w, float h)
		{
			if (w > 0)
				wndSp.Width = w;
			if (h > 0)
				wndSp.Height = h;
		}

		/* window class for fade */
		public MessageWindow (FontSprite sp, float x, float y, float w, float h)
		{
			stat = State.None;

			pos = new Vector2 (x, y);
			ofs = new Vector2 (0, 100);
			moveAnim = new Animation (2, true, false, -2);
			cursorAnim = new IntAnimation (3, true, 0);
			cursorAnim.Suspend ();

			wndSp = new Sprite2D ("/Application/C/UI/Common/bg_fade.png", 1.0f, BLEND_MODE.MUL, false);
			wndSp.X = pos.X;
			wndSp.Y = pos.Y;
			wndSp.Width = w;
			wndSp.Height = h;
			// Samples only a 3×3 texel corner of the fade texture and stretches it over w×h.
			wndSp.TextureUV.Width = 3;
			wndSp.TextureUV.Height = 3;
			wndSp.TextureUV.X = 0;
			wndSp.TextureUV.Y = 0;

			curSp = new Sprite2D ("/Application/C/UI/Common/bg_fade.png", 1.0f, BLEND_MODE.MUL, false);
			curSp.SetOnLoadDelegate( delegate() {
				this.curSp.SetDefaultSize();
				this.curSp.Width = 32;
				this.curSp.Height = 32;
			});
			curSp.X = curSp.Y = 0.0f;

			hyphen = new Hyphenation(sp.FontSize, (int)w);
			fontSprite = sp;
		}

		/// <summary>
		/// Releases only the two sprites; fontSprite is supplied by the caller and is not disposed
		/// here.
		/// </summary>
		public virtual void Dispose ()
		{
			wndSp.Dispose ();
			wndSp = null;
			curSp.Dispose();
			curSp = null;
		}

		public virtual void Update (float elapsedTime)
		{
			if (this.stat == State.None) return;

			switch (stat) {
			case State.FadeIn:
			case State.FadeOut:
				// When the slide ends, FadeOut calls onFinishFadeOut before stat becomes None, and
				// FadeIn moves to Disp and starts the voice loop right away.
				if (moveAnim.IsEndAnimation ()) {
					if (stat == State.FadeOut && onFinishFadeOut != null) onFinishFadeOut();
					stat = (stat == State.FadeIn) ? State.Disp : State.None;
					if (stat == State.Disp) {
						soundAnim.Resume();
						soundAnim.Reset();
						soundAnim.SetFrame(0, 0.0f, 5);
						soundAnim.SetFrame(1, 0.0f, 0, -99999999);
						PlaySound();
					}
				} else {
					moveAnim.Process (elapsedTime);
					ofs.Y = moveAnim.GetNowValue ();
				}
				break;
			default:
				// Entered once per page when every character is revealed; the cursor blinks at 20
				// frames per step and waitAnim counts down AutoPage.
				if (msgIndex >= curMsgCount && stat != State.Wait) {
					//	Animation開始
					stat = State.Wait;
					cursorAnim.Resume ();
					cursorAnim.Reset ();
					cursorAnim.SetFrame (0, 0, 20);
					cursorAnim.SetFrame (1, 1, 20);
					cursorAnim.SetFrame (2, 2, 0);
					cursorAnim.SetForward ();
					waitAnim.Reset ();
					waitAnim.SetFrame (0, 0.0f, AutoPage, 0);
					waitAnim.SetFrame (1, 0.0f, 0, 0);
					waitAnim.SetForward ();
					soundAnim.Suspend ();
				}
				timer -= elapsedTime;
				// With interval 5 and elapsedTime 1 per frame, one character appears every 5
				// frames.
				if (timer <= 0.0f) {
					msgIndex++;
					timer += interval;
				}

				if (stat == State.Disp) {
					soundAnim.Process (elapsedTime);
					if (!soundAnim.IsSuspend () && soundAnim.IsEndAnimation()) {
						PlaySound ();
						soundAnim.Reset ();
						soundAnim.SetFrame (0, 0.0f, 5);
						soundAnim.SetFrame (1, 0.0f, 0, -99999999);
					}
					// A tap during reveal jumps msgIndex to the last character, so the whole page
					// shows; the next timer tick pushes it to curMsgCount and Update enters Wait.
					if (libdef.g_Touch.touchScreen (TouchStatus.Down)) {
						msgIndex = curMsgCount - 1;
					}
				} else if (stat == State.Wait) {
					cursorAnim.Process (elapsedTime);
					waitAnim.Process (elapsedTime);
					if (!Fixed && ((AutoPage > 0 && waitAnim.IsEndAnimation ()) || libdef.g_Touch.touchScreen (TouchStatus.Down))) {
						// More lines remain, so the next page starts and the voice restarts;
						// otherwise the window slides out and onFinishMessage fires as the fade
						// begins, before onFinishFadeOut.
						if (!IsEndMessage ()) {
							NextMessage ();
							soundAnim.Resume ();
							soundAnim.Reset ();
							soundAnim.SetFrame (0, 0.0f, 5);
							soundAnim.SetFrame (1, 0.0f, 0, -99999999);
						} else {
							stat = State.FadeOut;
							moveAnim.Reset ();
							moveAnim.SetFrame (0, 0.0f, fadeInterval, -2);
							moveAnim.SetFrame (1, fadeOffset, 0, -99999999);
							moveAnim.SetForward ();
							if (onFinishMessage != null) onFinishMessage();
						}

						cursorAnim.Suspend ();
					}
				}
				break;
			}
		}

		public virtual void Draw ()
		{
			if (this.stat == State.None) return;

			// wndSp.X and Y act as the window centre; DrawMessage and DrawCursor subtract or add
			// half the size to reach its edges.
			wndSp.X = pos.X + ofs.X;
			wndSp.Y = pos.Y + ofs.Y;
			wndSp.Z = Z;
			wndSp.Draw ();

			if (!cursorAnim.IsSuspend ()) {
				DrawCursor ();
			}
			// Text is drawn only in Disp and Wait, never while sliding.
			if (stat == State.None || stat == State.FadeIn || stat == State.FadeOut) return;
			
			DrawMessage ();
		}

		/// <summary>
		/// Walks all lines from 0 so point tracks each line's offset in the parsed text, which is
		/// what msgInfo indexes; lines before curPage only advance point. Example: lines "abc" and
		/// "de" on page 0 with msgIndex 3 draws a, b, c and d.
		/// </summary>
		public virtual void DrawMessage() {
			int point = 0;
			int i = 0;
			for (int j = 0; (j < curPage + lineMax) && (j < message.Count); j++) {
				string str = message[j];
				float patHoriz = 0.0f;
				point += str.Length;
				if (j < curPage)
					continue;
				if (msgIndex < i)
					break;

				float x = wndSp.X + MsgPosX - wndSp.Width / 2.0f;
				// The row inside the page is j % lineMax, which is correct because curPage is
				// always a multiple of lineMax.
				float y = wndSp.Y + MsgPosY + (j % lineMax) * fontSprite.FontSize * ScaleChar - wndSp.Height / 2.0f + fontSprite.FontSize;
				y += (j % lineMax) * SpaceLine;

				for (int k = 0; k < str.Length; k++, i++) {
					if (msgIndex < i) {
						break;
					}
					MessageCharInfo info = new MessageCharInfo (0, 0, 0);
					// Characters with no info are skipped but still count toward i, so they take
					// up reveal time.
					if (!msgInfo.GetInfo (point - str.Length + k, ref info))
						continue;
					fontSprite.Color = info.Color;
					fontSprite.SetDrawInfo (x, y + (fontSprite.FontSize * (info.ScaleY - 1)) / 2, fontSprite.FontSize * info.ScaleX * ScaleChar, fontSprite.FontSize * info.ScaleY * ScaleChar);
					fontSprite.Z = wndSp.Z - 1;
					fontSprite.Draw (info.Char);
					patHoriz += (fontSprite.FontSize + SpaceChar) * (info.ScaleX - 1);
					int next = (int)(fontSprite.FontSize * info.ScaleX);
					// These punctuation marks advance only half the scaled font width.
					if (info.Char == ' ' ||
						info.Char == ',' ||
						info.Char == '.' ||
						info.Char == '!' ||
						info.Char == '\'') {
						next = next / 2;
					}
					x += next * ScaleChar;
					x += SpaceChar;
				} // k
			} // j
		}

		/// <summary>
		/// Places the cursor in the window's bottom-right corner, inset by its own size.
		/// </summary>
		public virtual void DrawCursor ()
		{
			if (cursorAnim.GetNowValue () == 1) {
				curSp.X = wndSp.X + wndSp.Width / 2.0f - curSp.Width;
				curSp.Y = wndSp.Y + wndSp.Height / 2.0f - curSp.Height;
				curSp.Z = Z - 1;
				curSp.Draw ();
			}
		}

		/// <summary>
		/// Hook called at the start of each page and every voice timer tick; the base window plays
		/// nothing.
		/// </summary>
		public virtual void PlaySound()
		{
		}

		public void BeginMessage (string text, float _interval)
		{
			stat = State.FadeIn;
			// Tags are stripped by Analyze before wrapping, so character offsets in the wrapped
			// lines match msgInfo's indices.
			string messageConv = msgInfo.Analyze(text);

			if (message != null)
				message.Clear ();

			message = hyphen.DoHyphenation (messageConv);

			interval = _interval;
			this.msgIndex = 0;
			curPage = 0;
			curMsgCount = 0;
			for (int i = curPage; i < curPage + lineMax && i < message.Count; i++) {
				curMsgCount += message [i].Length;
			}

			moveAnim.Reset ();
			// Slides ofs.Y from fadeOffset up to 0 over fadeInterval frames.
			moveAnim.SetFrame (0, fadeOffset, fadeInterval, -2);
			moveAnim.SetFrame (1, 0, 0, -99999999);
			moveAnim.SetForward ();
		}

		/// <summary>
		/// Moves to the next lineMax lines; timer 0 makes the next Update reveal the first
		/// character at once.
		/// </summary>
		public virtual void NextMessage ()
		{
			msgIndex = 0;
			curPage += lineMax;
			timer = 0;
			curMsgCount = 0;
			for (int i = curPage; i < curPage + lineMax && i < message.Count; i++) {
				curMsgCount += message [i].Length;
			}
			stat = State.Disp;
		}

		private bool IsEndMessage ()
		{
			// True when the current page holds the last line; with 5 lines and lineMax 2, page
			// start 4 gives 5 <= 6.
			return (message.Count <= curPage + lineMax);
		}

		// see IsEndMessage()
		public bool IsEndMessageWindow ()
		{
			// True only after the last page has finished sliding out.
			return IsEndMessage () && stat == State.None;
		}

		public void SetFinishFadeOutDelegate (OnFinishFadeOutMessageWindow proc)
		{
			onFinishFadeOut = proc;
		}

		public void SetFinishMessageDelegate (OnFinishMessage proc)
		{
			onFinishMessage = proc;
		}
	} // MessageWindow {}
} // namespace Mellavia {}
