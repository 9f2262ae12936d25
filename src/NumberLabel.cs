/*
 * Shows a number in a TextLabel as a fixed row of digitNum digits. The Num and UNum setters turn
 * the value into zero-padded Text, clamped to all nines when it has too many digits, and Draw
 * places each digit in its own fixed-width column, optionally hiding leading zeros.
 */
using Sce.PlayStation.Core;

namespace Mellavia
{
	/// <summary>
	/// 数値ラベルクラスです
	/// </summary>
	public class NumberLabel : TextLabel
	{
		protected int digitNum = 6; //null文字で表現される桁数（０で处理する桁数）描画される数に関わらず、ここで設定される桁数分描画される
		protected int num = 0; 		//数（int)
		protected uint unum = 0; 	//数（uint)
		
		/// <summary>
		/// Num のプロパティです
		/// </summary>
		public virtual int Num
		{
			get	{return num;}
			set	{
				// Negatives become 0. With digitNum 6, 42 becomes "000042" and 1234567 becomes
				// "999999".
				num = value; if(num < 0) num = 0;
				
				Text = num.ToString();
				for(var i = Text.Length; i < digitNum; i++)
				{
					Text = Text.Insert(0, "0");
				}
				
				if(Text.Length > digitNum) Text = new string('9', digitNum);
			}
		}
		
		/// <summary>
		/// UNum のプロパティです
		/// </summary>
		public virtual uint UNum
		{
			get	{return unum;}
			set	{
				unum = value; if(unum < 0) unum = 0;
				
				Text = unum.ToString();
				
				//ゼロで埋める
				int i = Text.Length;
				for(; i < digitNum; i++){
					Text = Text.Insert(0, "0");
				}
				
				//桁数内に収める　例：数が増えたスコアとか表示しきれないので　ハイスコアとかにできる
				if(Text.Length > digitNum)
				{
					Text = "";
					i = 0;
					
					for(; i < digitNum; i++){
						Text = Text.Insert(0, "9");
					}
				}
			}
		}
		
		//TEST
		private bool drawZero = true;
		public bool DrawZero { get{ return drawZero;} set{drawZero = value;}}

		/// <summary>
		/// 数値ラベルクラスのインスタンスを生成します
		/// </summary>
		/// <param name="sprite">フォントスプライト</param>
		/// <param name="digit">桁数</param>
		/// <param name="num">数</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		public NumberLabel(FontSprite sprite, int digit, int num, float x, float y) : base(sprite, "", x, y)
		{	
			fontSprite	= sprite;
			// digitNum has to be set before Num so that the padding uses the given digit count.
			digitNum	= digit;
			
			X			= x;
			Y			= y;
			Z			= 1;
			Num			= num;
			
			ScaleX		= ScaleY = 1.0f;
			DrawZero	= true;
		}
		
		/// <summary>
		/// 描画処理のメソッドです
		/// </summary>
		public override void Draw()
		{
			// FontSize/2 is integer division: a font size of 15 adds 7.
			float xOffset = X + fontSprite.FontSize/2;
			switch(AlignH)
			{
				default:
					break;
				case TextAlign.Center:
					xOffset -= GetWidth(Text) / 2;
					break;
				case TextAlign.Right:
					xOffset -= GetWidth(Text);
					break;
			}
			
			bool nzflag = false; //ゼロ以外の数が出力されたことを示すフラグ
			for (var i=0; i<digitNum; i++){
				if (Text[i] != '0') nzflag =true; //ゼロ以外の数が検出されたよ
				// Hidden leading zeros still keep their column, because each position is i times
				// the pitch. With "000042" and DrawZero off, 4 and 2 are drawn in columns 4 and 5,
				// and the last digit is drawn even when it is zero.
				if(!DrawZero && Text[i] == '0' && !nzflag && i != digitNum-1) continue; //i != digitNum-1は一番下の桁はゼロでも表示してあげる
						
			    fontSprite.Z					= Z;
				
				fontSprite.Color				= color;
				fontSprite.SetDrawInfo(xOffset + i*(fontSprite.FontSize + SpaceChar) * ScaleX,
									Y,
									fontSprite.FontSize * ScaleX,
									fontSprite.FontSize * ScaleY);
				fontSprite.Draw(Text[i]);
			}
		}
	}
}
