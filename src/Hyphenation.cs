using System;
using System.Collections.Specialized;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace Mellavia
{
	/// <summary>
	/// テキストの折り返しを行うクラスです
	/// </summary>
	public class Hyphenation
	{
		//改行しないほうがいい文字
		private const string CharEnd   = "\"([{<（「〔［｛〈《『【＜"; 	//改行しないほうがいい文字のリスト（文末に表示されてほしくないカッコが「”(」の場合、改行する
		/// <summary>
		/// CharStart holds closing marks and punctuation that must not start a line; CharEnd holds
		/// opening marks that must not end one.
		/// </summary>
		private const string CharStart = "\"),.>]}、。，＞）」〕］｝〉》』】";	//改行しないほうがいい文字のリスト（文頭に表示されてほしくないカッコが「）。」の場合、改行する
		
		private StringCollection stringCollection;		//改行後のリストを格納するプロパティ
		
		//改行時に使用するフォント
		private Font font;
		
		//改行後で表示する幅
		private int dispWidth;
		
		//改行処理は1文字置きに文字を足していくのですが…前からだと遅いはずです　なので　最小 何文字以上表示されるとは見込んでおきます
		private int minCharNum;
		
		//fontとuifontではUIfontの方しか文字送りということをしなかったので、特定の法則を見つけ、自前計算による文字送りを実装
		private int	charWidth;
		
		//TEST用
		//設定フォントの〇に対する1キャラの大きさの比 (旧)文字ごとに1文字当たりの大きさも調べて比率を計算するのがベストか？
		private float scaleChar;
		public float ScaleChar {
			get { return scaleChar;}
			set { scaleChar = value;}
		}
		
		/// <summary>
		/// Font 使用のインスタンスを生成します
		/// </summary>
		/// <param name="_font">フォント</param>
		/// <param name="width">幅</param>
		public Hyphenation(Font _font, int width)
		{
            font = _font;
			dispWidth = width;
			
			//TEST
			ScaleChar = 1.0f;
			
			//中身を生成しないとDoHyphenationで警告で怒られる
			stringCollection = new StringCollection();
		}
		
		/// <summary>
		/// UIFont 使用のインスタンスを生成します
		/// </summary>
		/// <param name="_font">UIフォント</param>
		/// <param name="width">幅</param>
		public Hyphenation(UIFont _font, int width) : this(_font.GetFont(), width)
		{
		}
		
		
		/// 自前、オンリーオリジナル改行サポートです fontとuifontでは定義が違う・・・
        public Hyphenation(int _charWidth, int width) : this((Font)null, width) 
		{
			charWidth  = _charWidth;
		}
		
		/// <summary>
		/// 禁則処理の判定 前方を禁則する
		/// </summary>
		/// <param name="c">文字</param>
		/// <return>bool</return>
		private bool CheckCharEnd(char c)
		{
			return CharEnd.IndexOf(c) < 0 ? false : true;
		}
		
		/// <summary>
		/// 禁則処理の判定 後方を禁則する
		/// </summary>
		/// <param name="c">文字</param>
		/// <return>bool</return>
		private bool CheckCharStart(char c)
		{
			return CharStart.IndexOf(c) < 0 ? false : true;
		}
		
		/// <summary>
		/// 改行文字を解析し、文字列の配列を返します
		/// </summary>
		/// <param name="_text">テキスト</param>
		/// <return>String[]</return>
		private String[] GetStringArray(string _text)
		{
			string _str = _text.Replace("\r\n", "\n");
			return _str.Split('\n');
		}
		
		/// <summary>
		/// 文字列の横幅を返します
		/// </summary>
		/// <param name="text">テキスト</param>
		/// <return>int</return>
		private int GetTextWidth(string text)
		{
			if(font == null){
				// With no font, width is the scaled per-character width times length, truncated
				// once before multiplying, e.g. 10 * 1.5 = 15 per char.
				return (int)(charWidth * ScaleChar) * text.Length;
			}else{
				return font.GetTextWidth(text);
			}
		}
		
		/// <summary>
		/// 改行処理の本体です
		/// </summary>
		/// <param name="text">改行前のテキスト</param>
		/// <return>StringCollection</return>
		public StringCollection DoHyphenation(string text)
		{
			string	_str;
			stringCollection = new StringCollection();
			string[] _listBase = GetStringArray(text);
			
			int width;		//最小文字数の確定　無理に文字数増やしても計算に時間がかかるだけ
			// The width of one full-width character sets the search start: width 300 and 20 per
			// char gives 300/20 - 2 = 13 characters.
			width 	= GetTextWidth("あ");	//
			// A zero-width measure would divide by zero here.
			minCharNum	= (int)((float)dispWidth / width - 2);	//(+2:オマケ、未確定なので-2)
			
			for(int i=0; i<_listBase.Length; i++) //各行をループ
			{
				_str 	= _listBase[i];			//_str変数にリストのi行目が格納される
				width 	= GetTextWidth(_str); 	//テキストの横幅の大きさを調べる
				
				if(width <= dispWidth) 			//文字の大きさが基準値以下であればそのまま表示する
				{
					// Each call fills a fresh collection, so earlier results are not appended to.
					stringCollection.Add(_str);	//まずは無条件で表示する
				} else {
					ProcHyphenation(_str);		//表示できなければ改行功
				}
			}
			// Clearing the split array only nulls its entries; the lines are already in the
			// collection.
			Array.Clear(_listBase, 0, _listBase.Length);
			return stringCollection;
		}
		
		/// <summary>
		/// 改行処理用のメソッドです
		/// </summary>
		/// <param name="text">改行前のテキスト</param>
		private void ProcHyphenation(string text)
		{
			//改行処理用作業用変数　
			string 	workStr=null;			//表示テストを行う作業用 
			string	returnStr;				//作業が確定した場合、ストリングコレクションに入れる文字列
			char	ch, chBefore;	 		//文字検査用
			int width;						//表示テストで判明した横幅を格納する
			int len 		= text.Length;	//text.Lengthをlenに格納 今後も表示テストを行うため、長さは変わるので、わかりやすい変数名にして　
			int workIndex 	= 0;			//加工用の作業データ
			
			do
			{
				//最小保証数（minCharNum)1文字づつ追加をかける。基準値を逸脱した場合、その文字の手前で改行する
				//これにより、minCharNum未満の数以下の改行が発生しない どんなに表示できるとしても、minCharNum文字以下の場合は改行しない
				for(int i=Math.Max(Math.Min(minCharNum, len), 1); i<=len; i++)
				{
					// The search starts at minCharNum characters, so lines shorter than that are
					// never produced by a break.
					workStr = text.Substring(0, i);		//最初の1文字以上を取り出す（無限ループ防止に　len(文字列の終端まで）気がした）
					width 	= GetTextWidth(workStr);	//1文字以上で出力できる文字を表示する
					
					// The first prefix wider than dispWidth sets the break one character earlier.
					if(width>dispWidth) {				//横幅の限界値(dispWidth)に達したので、1文字前を改行の親文字とする
						workIndex = Math.Max(i-1, 1);				//基準値を超えたので-1 改行処理で若干作業を余分に行うが確実性を重視する。重視は重要だ
						break;
					}
				}

				// The search always reaches the whole remainder, so workIndex is at least 1 here.
				ch		= text[workIndex-1];				//ひとつ前の文字	CheckCharEndを使う際の比較用文字
				chBefore= workIndex < len ? text[workIndex] : ' ';					//	CheckCharStartを使う際の比較用文字				
				
				//改行するための親文字が禁則に引っかかる場合は文字を調整する
				if(CheckCharStart(chBefore))		//文頭にすると困る文字は
				{
                    // A closing mark at the break is pulled onto the current line, so that line
                    // may run one character past dispWidth.
                    returnStr   = text.Substring(0, workIndex+1);	//文字格納remove入りそうな文字を切り抜きコレクションへ格納
					stringCollection.Add(returnStr);
					
					if(workIndex+1 >= len) break;
					text = text.Substring(workIndex+1, len-workIndex-1);// 　作業用変数から入りそうになった文字を外して、改行用の文字を新たに用意(末尾判定)
					
				}
				else if(workIndex > 1 && CheckCharEnd(ch))			//文末になると困る文字は
				{
					// An opening mark before the break is pushed down to the next line, making
					// this line one character shorter.
					returnStr = text.Substring(0, workIndex-1);		//文字格納
					stringCollection.Add(returnStr);
					
					if(workIndex-1 >= len) break;
					text = text.Substring(workIndex-1, len-workIndex+1);	// 作業用変数
				}
				else							//普通の文字は、文字を取り出されても特に問題がないので　「,.」には使わず
				{
					returnStr = text.Substring(0, workIndex);		//文字格納
					stringCollection.Add(returnStr);
					
					if(workIndex+1 > len) break;
					text= text.Substring(workIndex, len-workIndex);	// 作業用変数
					
				}
				
				// Once the remainder fits it is added whole and the loop ends; otherwise the loop
				// repeats on the shorter text.
				width = GetTextWidth(text);
				if(width <= dispWidth)					//残りもすっきり出力できるようになったので、残りを追加
				{
					stringCollection.Add(text);
					break;
				}else{									//作業用変数の中身がまだ出力できない場合

					//作業用変数を使って、新たに改行処理を行うためのデータ準備			
					len 	= text.Length;
				}
			}while (len > 0);

		}
	}
}
