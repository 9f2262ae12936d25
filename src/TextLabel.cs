/*
 * Lays out and draws multi-line text one glyph at a time through a shared FontSprite. Setting Text
 * splits it into lines and sets DrawNum to the total character count. Draw aligns the block
 * vertically and each line horizontally, then for each character sets the sprite's depth, color
 * and rectangle and calls Draw(char). Advances use half the font size for a few punctuation
 * characters and the space, and GetWidth measures with the same rule.
 */
using System;
using System.Collections.Specialized;
using Sce.PlayStation.Core;

namespace Mellavia
{
	/// <summary>
	/// テキストラベルクラスです
	/// </summary>
	public class TextLabel : libdef
	{
		protected FontSprite fontSprite;
	    protected Rgba color = new Rgba(128, 128, 128, 128);//色
		private StringCollection lines = new StringCollection();//テキスト
		private string labelText;
		
		/// <summary>
		/// テキスト位置のための列挙型です
		/// </summary>
		public enum TextAlign
		{
			Left  =0,
			Center=1,
			Right =2,
			
			/// <summary>
			/// Top shares the value of Left and Bottom that of Right, so the vertical switch in
			/// Draw handles Bottom through its Right case.
			/// </summary>
			Top	  =0,
			Bottom=2,
		};
		private TextAlign alignH; //テキスト位置（横）
		private TextAlign alignV; //テキスト位置（縦）
		private float charX;  	  //X座標
		private float charY;      //Y座標
		private float charZ;      //描画優先順位
		private float charScaleX; //X軸に関しての1ドットの大きさ
		private float charScaleY; //Y軸に関しての1ドットの大きさ
		private float charSpace;  //文字間隔
		private float lineSpace;  //行間隔
		
		
		//TEST
		int drawnum;
		
		//プロパティです
		public TextAlign AlignH   { get { return alignH;} set { alignH=value;}}
		public TextAlign AlignV   { get { return alignV;} set { alignV=value;}}
		public float X            { get { return charX;} set { charX=value;}}
		public float Y            { get { return charY;} set { charY=value;}}
		public float Z            { get { return charZ;} set { charZ=value;}}
		public float ScaleX       { get { return charScaleX;} set { charScaleX=value;}}
		public float ScaleY       { get { return charScaleY;} set { charScaleY=value;}}
		public float SpaceChar    { get { return charSpace;} set { charSpace=value;}}
		public float SpaceLine    { get { return lineSpace;} set { lineSpace=value;}}
		public byte R             { get { return color.R;} set { color.R=value;}}
		public byte G             { get { return color.G;} set { color.G=value;}}
		public byte B             { get { return color.B;} set { color.B=value;}}
		public byte A             { get { return color.A;} set { color.A=value;}}
		public int DrawNum		  { get { return drawnum;} set { drawnum = value;}}
		public Sce.PlayStation.Core.Rgba Color {
			get { return color; }
			set { color = value; 
				// Writes through to the sprite at once, so fontSprite must already be set.
				fontSprite.Color = color;}
		}
        public string Text { get{return labelText;} set{
                labelText = value;
                lines.Clear();
                // Line breaks are normalised first so a "\r\n" does not leave a '\r' at the end of
                // a line; DrawNum counts characters without the breaks, so "ab\ncd" gives 4.
                string text = labelText.Replace("\r\n", "\n"); 
                string[] _text = text.Split('\n');
				DrawNum = 0;
                for(var num = 0; num < _text.Length; num++){
                    lines.Add(_text[num]);
					DrawNum += _text[num].Length;
                }           
            }
        }
		
		/// <summary>
		/// テキストラベルクラスのインスタンスを生成します
		/// </summary>
		/// <param name="sprite">フォントスプライト</param>
		/// <param name="text">テキスト</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		public TextLabel(FontSprite sprite, string text, float x, float y)
		{	
			fontSprite = sprite;

            Text = text;

			X = x;
			Y = y;
			Z = 1;
			
			ScaleX = ScaleY = 1.0f;
			AlignH = TextAlign.Center;
			AlignV = TextAlign.Center;
		}
		
		/// <summary>
		/// 更新処理のメソッドです
		/// </summary>
		/// <param name="elapsedTime">経過時間</param>
		public virtual void Update(float elapsedTime)
		{}
		
		/// <summary>
		/// 描画処理のメソッドです
		/// </summary>
		public virtual void Draw()
		{
			float yOffset = Y + fontSprite.FontSize/2;
			switch(AlignV)
			{
				default:
					break;
				case TextAlign.Center:
					// Centering subtracts half the block height: FontSize 32, three lines,
					// SpaceLine 4 and ScaleY 1 give Y + 16 − 48 − 4 = Y − 36 for the first line.
					yOffset-= fontSprite.FontSize * lines.Count * ScaleY/2;
					yOffset-= (lines.Count-1) * SpaceLine * ScaleY/2;
					break;
				case TextAlign.Right:
					yOffset-= fontSprite.FontSize * lines.Count * ScaleY;
					yOffset-= (lines.Count-1) * SpaceLine * ScaleY;
					break;
			}

			//TEST
			int drawnum = 0;
			
			float ypos = yOffset;
			for(var num = 0; num < lines.Count; num++)
			{
				string str = lines[num];
				
				float xOffset = X + fontSprite.FontSize/2;
				switch(AlignH)
				{
					default:
						break;
					case TextAlign.Center:
						xOffset-= GetWidth(str) / 2;
						break;
					case TextAlign.Right:
						xOffset-= GetWidth(str);
						break;
				}
				
				float xpos = xOffset;
				for(int i = 0; i < str.Length; i++)
				{
					//--> TEST
					if(drawnum >= DrawNum) continue;
					// <-- TEST
					
					int fontSize = fontSprite.FontSize;
					if(IsHalf(str[i])) fontSize /= 2;
					
					fontSprite.Z = Z;
					fontSprite.Color = color;
					// The quad is always FontSize wide, even for a half-width character; only the
					// advance below is halved. With FontSize 32, SpaceChar 0 and ScaleX 1, "A,"
					// advances 32 and then 16.
					fontSprite.SetDrawInfo(xpos, ypos, fontSprite.FontSize * ScaleX, fontSprite.FontSize * ScaleY);
					fontSprite.Draw(str[i]);
					
					//TEST
					drawnum++;
					
					xpos+= (fontSize + SpaceChar) * ScaleX;
				}
				
				// Line pitch is the font size plus the line spacing, both scaled by ScaleY.
				ypos+= fontSprite.FontSize * ScaleY + SpaceLine * ScaleY;
			}
		}
		
		/// <summary>
		/// テキストの横幅を返すメソッドです
		/// </summary>
		/// <return>float</return>
		public float GetWidth()
		{
			float width = 0;
			// Measures the whole Text, including any line-break characters, which count as full
			// width.
			for(int i = 0; i < Text.Length; i++)
			{
				int fontSize = fontSprite.FontSize;
				if(IsHalf(Text[i])) fontSize /= 2;
				width+= fontSize * ScaleX;
			}
			
			width += SpaceChar * (Text.Length-1) * ScaleX;
			return width;
		}
		
		/// <summary>
		/// テキスト文字列の横幅を返すメソッドです
		/// </summary>
		/// <param name="str">テキスト文字列</param>
		/// <return>float</return>
		public float GetWidth(string str)
		{
			float width = 0;
			for(int i = 0; i < str.Length; i++)
			{
				int fontSize = fontSprite.FontSize;
				if(IsHalf(str[i])) fontSize /= 2;
				width+= fontSize * ScaleX;
			}
			
			// Gaps are counted only between characters, matching Draw's advances without the
			// trailing gap; an empty string gives −SpaceChar × ScaleX.
			width += SpaceChar * (str.Length-1) * ScaleX;
			return width;
		}
		
		/// <summary>
		/// 文字が半角か返すメソッドです
		/// </summary>
		/// <param name="c">文字</param>
		/// <return>bool</return>
		private bool IsHalf(char c)
		{
			// Only these ten characters count as half width; letters and digits take the full font
			// size.
			if(c == ' '
			|| c == ','
			|| c == '.'
			|| c == '!'
			|| c == '\''
			|| c == '+'
			|| c == '-'
			|| c == '='
			|| c == '['
			|| c == ']')
			{
				return true;
			}
			return false;
		}

	}
}
