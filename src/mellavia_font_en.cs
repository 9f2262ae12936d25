/*
 * Builds a fixed table mapping each supported character to the top-left pixel corner of its glyph
 * in one bitmap atlas. It exposes that table, the atlas path and a cell size of 24 through
 * overridden ImageFont properties. The constructor fills a local dictionary one entry at a time,
 * moving 24 pixels right per glyph and wrapping to the next 24-pixel row after x reaches 552. It
 * then hands the finished table to fontDic in one assignment. All three property setters discard
 * their value, so the font's data can only change through the public field. The coordinates only
 * mean something against the image at FontPath, so the table, that image's layout and FontSize
 * have to change together.
 */
using Sce.PlayStation.Core;
using System.Collections.Generic;

namespace Mellavia
{
	/// <summary>
	/// Supplies its glyph data only through the three overridden properties; fontDic is its only
	/// field, and nothing here reads or draws the image itself.
	/// </summary>
	public class mellavia_font_en : ImageFont
	{
		/// <summary>
		/// Set once, at the end of the constructor, and returned as-is by FontDic. Each value is a
		/// glyph's top-left corner in pixels, not a cell index. Because the field is public, any
		/// caller can replace or mutate it directly, and this goes around the FontDic setter, which
		/// ignores assignments.
		/// </summary>
		public Dictionary<char, Vector2> fontDic;
		public override int FontSize
		{
			get
			{
				// Equals the step between neighbouring x and y coordinates in the table below.
				// Changing it without also rewriting those coordinates leaves the stored corners
				// off a grid of this size.
				return 24;
			}
			// Empty setter: assigning FontSize compiles but has no effect, so the value read back
			// is always 24.
			set { }
		}
		
		public override string FontPath
		{
			get
			{
				// The coordinates index into this image. With 24 columns per row (x from 0 to 552)
				// and the last entry on the row at y 408, every stored cell only lies inside it if
				// the image is at least 576 by 432 pixels.
				return "/Application/Font/mellavia_font.png";
			}
			// Ignores assignments, like the other two setters; the path is fixed at compile time.
			set { }
		}
		
		public override Dictionary<char, Vector2> FontDic
		{
			get
			{
				// Returns the same dictionary instance on every call, so a change one caller makes
				// to it is seen by every later lookup. Reading a character that was never added
				// through the Dictionary indexer, such as the ASCII double quote, throws
				// KeyNotFoundException; TryGetValue returns false instead.
				return fontDic;
			}
			// Discards the value; replacing the table only works by writing fontDic itself.
			set { }
		}
		
		/// <summary>
		/// Runs the whole table build on every construction, so each instance gets its own
		/// dictionary with the same contents.
		/// </summary>
		public mellavia_font_en()
		{	
			// Filled as a local and stored in fontDic only on the last line, so a failed build
			// never leaves a half-filled table in the field. Dictionary.Add throws
			// ArgumentException for a key that is already present, which means each character
			// below may appear only once.
			Dictionary<char, Vector2> dic = new Dictionary<char, Vector2>();
				
			// Entries advance 24 pixels along x and wrap back to x 0, with y increased by 24,
			// after x 552, giving 24 cells per row. Blank lines between groups do not affect
			// positions; only the coordinates written in each call do.
			dic.Add('ぁ',new Vector2(0,0));
			dic.Add('あ',new Vector2(24,0));
			dic.Add('ぃ',new Vector2(48,0));
			dic.Add('い',new Vector2(72,0));
			dic.Add('ぅ',new Vector2(96,0));
			dic.Add('う',new Vector2(120,0));
			dic.Add('ぇ',new Vector2(144,0));
			dic.Add('え',new Vector2(168,0));
			dic.Add('ぉ',new Vector2(192,0));
			dic.Add('お',new Vector2(216,0));

			dic.Add('か',new Vector2(240,0));
			dic.Add('が',new Vector2(264,0));
			dic.Add('き',new Vector2(288,0));
			dic.Add('ぎ',new Vector2(312,0));
			dic.Add('く',new Vector2(336,0));
			dic.Add('ぐ',new Vector2(360,0));
			dic.Add('け',new Vector2(384,0));
			dic.Add('げ',new Vector2(408,0));
			dic.Add('こ',new Vector2(432,0));
			dic.Add('ご',new Vector2(456,0));

			dic.Add('さ',new Vector2(480,0));
			dic.Add('ざ',new Vector2(504,0));
			dic.Add('し',new Vector2(528,0));
			dic.Add('じ',new Vector2(552,0));
			// Worked example of the wrap: the 24 entries from ぁ to じ fill row 0 from x 0 to 552,
			// so す, the 25th entry, restarts at (0,24).
			dic.Add('す',new Vector2(0,24));
			dic.Add('ず',new Vector2(24,24));
			dic.Add('せ',new Vector2(48,24));
			dic.Add('ぜ',new Vector2(72,24));
			dic.Add('そ',new Vector2(96,24));
			dic.Add('ぞ',new Vector2(120,24));

			dic.Add('た',new Vector2(144,24));
			dic.Add('だ',new Vector2(168,24));
			dic.Add('ち',new Vector2(192,24));
			dic.Add('ぢ',new Vector2(216,24));
			dic.Add('っ',new Vector2(240,24));
			dic.Add('つ',new Vector2(264,24));
			dic.Add('づ',new Vector2(288,24));
			dic.Add('て',new Vector2(312,24));
			dic.Add('で',new Vector2(336,24));
			dic.Add('と',new Vector2(360,24));

			dic.Add('ど',new Vector2(384,24));
			dic.Add('な',new Vector2(408,24));
			dic.Add('に',new Vector2(432,24));
			dic.Add('ぬ',new Vector2(456,24));
			dic.Add('ね',new Vector2(480,24));
			dic.Add('の',new Vector2(504,24));
			dic.Add('は',new Vector2(528,24));
			dic.Add('ば',new Vector2(552,24));
			dic.Add('ぱ',new Vector2(0,48));
			dic.Add('ひ',new Vector2(24,48));

			dic.Add('び',new Vector2(48,48));
			dic.Add('ぴ',new Vector2(72,48));
			dic.Add('ふ',new Vector2(96,48));
			dic.Add('ぶ',new Vector2(120,48));
			dic.Add('ぷ',new Vector2(144,48));
			dic.Add('へ',new Vector2(168,48));
			dic.Add('べ',new Vector2(192,48));
			dic.Add('ぺ',new Vector2(216,48));
			dic.Add('ほ',new Vector2(240,48));
			dic.Add('ぼ',new Vector2(264,48));

			dic.Add('ぽ',new Vector2(288,48));
			dic.Add('ま',new Vector2(312,48));
			dic.Add('み',new Vector2(336,48));
			dic.Add('む',new Vector2(360,48));
			dic.Add('め',new Vector2(384,48));
			dic.Add('も',new Vector2(408,48));
			dic.Add('ゃ',new Vector2(432,48));
			dic.Add('や',new Vector2(456,48));
			dic.Add('ゅ',new Vector2(480,48));
			dic.Add('ゆ',new Vector2(504,48));

			dic.Add('ょ',new Vector2(528,48));
			dic.Add('よ',new Vector2(552,48));
			dic.Add('ら',new Vector2(0,72));
			dic.Add('り',new Vector2(24,72));
			dic.Add('る',new Vector2(48,72));
			dic.Add('れ',new Vector2(72,72));
			dic.Add('ろ',new Vector2(96,72));
			dic.Add('わ',new Vector2(120,72));
			dic.Add('を',new Vector2(144,72));
			dic.Add('ん',new Vector2(168,72));

			// Katakana begin mid-row at (192,72), directly after ん, with no row break between
			// scripts. Position in the sequence alone decides each corner.
			dic.Add('ァ',new Vector2(192,72));
			dic.Add('ア',new Vector2(216,72));
			dic.Add('ィ',new Vector2(240,72));
			dic.Add('イ',new Vector2(264,72));
			dic.Add('ゥ',new Vector2(288,72));
			dic.Add('ウ',new Vector2(312,72));
			dic.Add('ェ',new Vector2(336,72));
			dic.Add('エ',new Vector2(360,72));
			dic.Add('ォ',new Vector2(384,72));
			dic.Add('オ',new Vector2(408,72));

			dic.Add('カ',new Vector2(432,72));
			dic.Add('ガ',new Vector2(456,72));
			dic.Add('キ',new Vector2(480,72));
			dic.Add('ギ',new Vector2(504,72));
			dic.Add('ク',new Vector2(528,72));
			dic.Add('グ',new Vector2(552,72));
			dic.Add('ケ',new Vector2(0,96));
			dic.Add('ゲ',new Vector2(24,96));
			dic.Add('コ',new Vector2(48,96));
			dic.Add('ゴ',new Vector2(72,96));

			dic.Add('サ',new Vector2(96,96));
			dic.Add('ザ',new Vector2(120,96));
			dic.Add('シ',new Vector2(144,96));
			dic.Add('ジ',new Vector2(168,96));
			dic.Add('ス',new Vector2(192,96));
			dic.Add('ズ',new Vector2(216,96));
			dic.Add('セ',new Vector2(240,96));
			dic.Add('ゼ',new Vector2(264,96));
			dic.Add('ソ',new Vector2(288,96));
			dic.Add('ゾ',new Vector2(312,96));

			dic.Add('タ',new Vector2(336,96));
			dic.Add('ダ',new Vector2(360,96));
			dic.Add('チ',new Vector2(384,96));
			dic.Add('ヂ',new Vector2(408,96));
			dic.Add('ッ',new Vector2(432,96));
			dic.Add('ツ',new Vector2(456,96));
			dic.Add('ヅ',new Vector2(480,96));
			dic.Add('テ',new Vector2(504,96));
			dic.Add('デ',new Vector2(528,96));
			dic.Add('ト',new Vector2(552,96));

			dic.Add('ド',new Vector2(0,120));
			dic.Add('ナ',new Vector2(24,120));
			dic.Add('ニ',new Vector2(48,120));
			dic.Add('ヌ',new Vector2(72,120));
			dic.Add('ネ',new Vector2(96,120));
			dic.Add('ノ',new Vector2(120,120));
			dic.Add('ハ',new Vector2(144,120));
			dic.Add('バ',new Vector2(168,120));
			dic.Add('パ',new Vector2(192,120));
			dic.Add('ヒ',new Vector2(216,120));

			dic.Add('ビ',new Vector2(240,120));
			dic.Add('ピ',new Vector2(264,120));
			dic.Add('フ',new Vector2(288,120));
			dic.Add('ブ',new Vector2(312,120));
			dic.Add('プ',new Vector2(336,120));
			dic.Add('ヘ',new Vector2(360,120));
			dic.Add('ベ',new Vector2(384,120));
			dic.Add('ペ',new Vector2(408,120));
			dic.Add('ホ',new Vector2(432,120));
			dic.Add('ボ',new Vector2(456,120));

			dic.Add('ポ',new Vector2(480,120));
			dic.Add('マ',new Vector2(504,120));
			dic.Add('ミ',new Vector2(528,120));
			dic.Add('ム',new Vector2(552,120));
			dic.Add('メ',new Vector2(0,144));
			dic.Add('モ',new Vector2(24,144));
			dic.Add('ャ',new Vector2(48,144));
			dic.Add('ヤ',new Vector2(72,144));
			dic.Add('ュ',new Vector2(96,144));
			dic.Add('ユ',new Vector2(120,144));

			dic.Add('ョ',new Vector2(144,144));
			dic.Add('ヨ',new Vector2(168,144));
			dic.Add('ラ',new Vector2(192,144));
			dic.Add('リ',new Vector2(216,144));
			dic.Add('ル',new Vector2(240,144));
			dic.Add('レ',new Vector2(264,144));
			dic.Add('ロ',new Vector2(288,144));
			dic.Add('ワ',new Vector2(312,144));
			dic.Add('ヲ',new Vector2(336,144));
			dic.Add('ン',new Vector2(360,144));

			// Punctuation from here on. The ',' key is the ASCII comma; the ideographic comma '、'
			// is a different key with its own cell at (72,408).
			dic.Add('ー',new Vector2(384,144));
			dic.Add(',',new Vector2(408,144));
			dic.Add('。',new Vector2(432,144));
			dic.Add('！',new Vector2(456,144));
			dic.Add('？',new Vector2(480,144));
			dic.Add('・',new Vector2(504,144));
			dic.Add('…',new Vector2(528,144));
			dic.Add('「',new Vector2(552,144));
			dic.Add('」',new Vector2(0,168));
			dic.Add('(',new Vector2(24,168));

			dic.Add(')',new Vector2(48,168));
			dic.Add('/',new Vector2(72,168));
			// The digits are contiguous on one row, so digit d sits at x = 96 + 24 × d, y = 168.
			// For example, '7' gives 96 + 168 = 264, which matches its entry.
			dic.Add('0',new Vector2(96,168));
			dic.Add('1',new Vector2(120,168));
			dic.Add('2',new Vector2(144,168));
			dic.Add('3',new Vector2(168,168));
			dic.Add('4',new Vector2(192,168));
			dic.Add('5',new Vector2(216,168));
			dic.Add('6',new Vector2(240,168));
			dic.Add('7',new Vector2(264,168));

			dic.Add('8',new Vector2(288,168));
			dic.Add('9',new Vector2(312,168));
			// Uppercase letters run to the end of the row at 'J' (552,168). 'K' then wraps to
			// (0,192), and 'Z' ends at (360,192).
			dic.Add('A',new Vector2(336,168));
			dic.Add('B',new Vector2(360,168));
			dic.Add('C',new Vector2(384,168));
			dic.Add('D',new Vector2(408,168));
			dic.Add('E',new Vector2(432,168));
			dic.Add('F',new Vector2(456,168));
			dic.Add('G',new Vector2(480,168));
			dic.Add('H',new Vector2(504,168));

			dic.Add('I',new Vector2(528,168));
			dic.Add('J',new Vector2(552,168));
			dic.Add('K',new Vector2(0,192));
			dic.Add('L',new Vector2(24,192));
			dic.Add('M',new Vector2(48,192));
			dic.Add('N',new Vector2(72,192));
			dic.Add('O',new Vector2(96,192));
			dic.Add('P',new Vector2(120,192));
			dic.Add('Q',new Vector2(144,192));
			dic.Add('R',new Vector2(168,192));

			dic.Add('S',new Vector2(192,192));
			dic.Add('T',new Vector2(216,192));
			dic.Add('U',new Vector2(240,192));
			dic.Add('V',new Vector2(264,192));
			dic.Add('W',new Vector2(288,192));
			dic.Add('X',new Vector2(312,192));
			dic.Add('Y',new Vector2(336,192));
			dic.Add('Z',new Vector2(360,192));

			// Full-width and ASCII forms are separate keys with separate cells: '％' here and '%'
			// at (72,240), '～' and '~' at (336,216), '？' and '?' at (552,216). Text only finds a
			// glyph for the exact form that was added.
			dic.Add('％',new Vector2(384,192));
			dic.Add('滅',new Vector2(408,192));
			dic.Add('仝',new Vector2(432,192));
			dic.Add('～',new Vector2(456,192));
			dic.Add('『',new Vector2(480,192));
			dic.Add('』',new Vector2(504,192));
			// U+3000 is the ideographic space. The ASCII space ' ' is a separate key at (120,408),
			// so each kind of space has its own cell.
			dic.Add('\u3000',new Vector2(528,192));
			dic.Add('♪',new Vector2(552,192));
			dic.Add('+',new Vector2(0,216));
			dic.Add('-',new Vector2(24,216));

			dic.Add('=',new Vector2(48,216));
			dic.Add('[',new Vector2(72,216));
			dic.Add(']',new Vector2(96,216));
			dic.Add('＊',new Vector2(120,216));
			dic.Add('_',new Vector2(144,216));
			dic.Add('江',new Vector2(168,216));
			dic.Add('ゑ',new Vector2(192,216));
			dic.Add('ゐ',new Vector2(216,216));
			dic.Add('ヰ',new Vector2(240,216));
			dic.Add('ヱ',new Vector2(264,216));

			dic.Add('♂',new Vector2(288,216));
			dic.Add('♀',new Vector2(312,216));
			dic.Add('~',new Vector2(336,216));
			dic.Add('芯',new Vector2(360,216));
			dic.Add('雫',new Vector2(384,216));
			dic.Add('碑',new Vector2(408,216));
			dic.Add('笑',new Vector2(432,216));
			dic.Add('怒',new Vector2(456,216));
			dic.Add('汗',new Vector2(480,216));
			// Escaped ASCII single quote. The double-quote key on the next line is the typographic
			// closing mark, not the ASCII character, which has no entry.
			dic.Add('\'',new Vector2(504,216));

			dic.Add('”',new Vector2(528,216));
			dic.Add('?',new Vector2(552,216));
			dic.Add('.',new Vector2(0,240));
			dic.Add('!',new Vector2(24,240));
			dic.Add('♯',new Vector2(48,240));
			dic.Add('%',new Vector2(72,240));
			dic.Add('驚',new Vector2(96,240));
			dic.Add('愕',new Vector2(120,240));
			dic.Add('一',new Vector2(144,240));
			dic.Add('二',new Vector2(168,240));

			dic.Add('三',new Vector2(192,240));
			dic.Add('四',new Vector2(216,240));
			dic.Add('五',new Vector2(240,240));
			dic.Add('六',new Vector2(264,240));
			dic.Add('→',new Vector2(288,240));
			dic.Add('←',new Vector2(312,240));
			dic.Add('↓',new Vector2(336,240));
			dic.Add('↑',new Vector2(360,240));
			// The full-width letters 'Ｌ' and 'Ｒ' are distinct keys from ASCII 'L' and 'R' above,
			// and they map to different cells.
			dic.Add('Ｌ',new Vector2(384,240));
			dic.Add('Ｒ',new Vector2(408,240));

			dic.Add('×',new Vector2(432,240));
			dic.Add('□',new Vector2(456,240));
			dic.Add('○',new Vector2(480,240));
			dic.Add('△',new Vector2(504,240));
			dic.Add('▼',new Vector2(528,240));
			dic.Add('▲',new Vector2(552,240));
			dic.Add('<',new Vector2(0,264));
			dic.Add('>',new Vector2(24,264));
			dic.Add('段',new Vector2(48,264));
			dic.Add('■',new Vector2(72,264));

			dic.Add('兵',new Vector2(96,264));
			dic.Add('僧',new Vector2(120,264));
			dic.Add('斧',new Vector2(144,264));
			dic.Add('雷',new Vector2(168,264));
			dic.Add('簿',new Vector2(192,264));
			dic.Add('真',new Vector2(216,264));
			dic.Add(':',new Vector2(240,264));
			dic.Add(';',new Vector2(264,264));
			dic.Add('遠',new Vector2(288,264));
			dic.Add('匹',new Vector2(312,264));

			dic.Add('魔',new Vector2(336,264));
			dic.Add('摩',new Vector2(360,264));
			dic.Add('王',new Vector2(384,264));
			dic.Add('様',new Vector2(408,264));
			dic.Add('破',new Vector2(432,264));
			dic.Add('壊',new Vector2(456,264));
			dic.Add('神',new Vector2(480,264));
			dic.Add('勇',new Vector2(504,264));
			dic.Add('者',new Vector2(528,264));
			dic.Add('掘',new Vector2(552,264));
	
			dic.Add('土',new Vector2(0,288));
			dic.Add('通',new Vector2(24,288));
			dic.Add('路',new Vector2(48,288));
			dic.Add('養',new Vector2(72,288));
			dic.Add('分',new Vector2(96,288));
			dic.Add('力',new Vector2(120,288));
			dic.Add('食',new Vector2(144,288));
			dic.Add('死',new Vector2(168,288));
			dic.Add('生',new Vector2(192,288));
			dic.Add('体',new Vector2(216,288));

			dic.Add('大',new Vector2(240,288));
			dic.Add('小',new Vector2(264,288));
			dic.Add('卵',new Vector2(288,288));
			dic.Add('発',new Vector2(312,288));
			dic.Add('時',new Vector2(336,288));
			dic.Add('間',new Vector2(360,288));
			dic.Add('場',new Vector2(384,288));
			dic.Add('所',new Vector2(408,288));
			dic.Add('多',new Vector2(432,288));
			dic.Add('少',new Vector2(456,288));

			dic.Add('上',new Vector2(480,288));
			dic.Add('下',new Vector2(504,288));
			dic.Add('左',new Vector2(528,288));
			dic.Add('右',new Vector2(552,288));
			dic.Add('音',new Vector2(0,312));
			dic.Add('量',new Vector2(24,312));
			dic.Add('操',new Vector2(48,312));
			dic.Add('作',new Vector2(72,312));
			dic.Add('伝',new Vector2(96,312));
			dic.Add('説',new Vector2(120,312));

			dic.Add('進',new Vector2(144,312));
			dic.Add('化',new Vector2(168,312));
			dic.Add('羽',new Vector2(192,312));
			dic.Add('的',new Vector2(216,312));
			dic.Add('勝',new Vector2(240,312));
			dic.Add('負',new Vector2(264,312));
			dic.Add('明',new Vector2(288,312));
			dic.Add('暗',new Vector2(312,312));
			dic.Add('動',new Vector2(336,312));
			dic.Add('思',new Vector2(360,312));

			dic.Add('気',new Vector2(384,312));
			dic.Add('名',new Vector2(408,312));
			dic.Add('中',new Vector2(432,312));
			dic.Add('西',new Vector2(456,312));
			dic.Add('林',new Vector2(480,312));
			dic.Add('本',new Vector2(504,312));
			dic.Add('山',new Vector2(528,312));
			// The entry after 山 restarts at (0,336) instead of taking (552,312). That cell is
			// therefore not mapped to any character, and every later entry sits one cell further
			// on than a plain count of Add calls would give.
			dic.Add('創',new Vector2(0,336));
			dic.Add('造',new Vector2(24,336));
			dic.Add('物',new Vector2(48,336));

			dic.Add('言',new Vector2(72,336));
			dic.Add('入',new Vector2(96,336));
			dic.Add('最',new Vector2(120,336));
			dic.Add('初',new Vector2(144,336));
			dic.Add('軍',new Vector2(168,336));
			dic.Add('未',new Vector2(192,336));
			dic.Add('来',new Vector2(216,336));
			dic.Add('詰',new Vector2(240,336));
			dic.Add('区',new Vector2(264,336));
			dic.Add('別',new Vector2(288,336));

			dic.Add('弱',new Vector2(312,336));
			dic.Add('軽',new Vector2(336,336));
			dic.Add('見',new Vector2(360,336));
			dic.Add('目',new Vector2(384,336));
			dic.Add('私',new Vector2(408,336));
			dic.Add('今',new Vector2(432,336));
			dic.Add('回',new Vector2(456,336));
			dic.Add('変',new Vector2(480,336));
			dic.Add('守',new Vector2(504,336));
			dic.Add('当',new Vector2(528,336));

			dic.Add('曲',new Vector2(552,336));
			dic.Add('宿',new Vector2(0,360));
			dic.Add('命',new Vector2(24,360));
			dic.Add('知',new Vector2(48,360));
			dic.Add('恵',new Vector2(72,360));
			dic.Add('男',new Vector2(96,360));
			dic.Add('法',new Vector2(120,360));
			dic.Add('陣',new Vector2(144,360));
			dic.Add('心',new Vector2(168,360));
			dic.Add('切',new Vector2(192,360));

			dic.Add('押',new Vector2(216,360));
			dic.Add('何',new Vector2(240,360));
			dic.Add('図',new Vector2(264,360));
			dic.Add('行',new Vector2(288,360));
			dic.Add('止',new Vector2(312,360));
			dic.Add('良',new Vector2(336,360));
			dic.Add('営',new Vector2(360,360));
			dic.Add('子',new Vector2(384,360));
			dic.Add('世',new Vector2(408,360));
			dic.Add('界',new Vector2(432,360));

			dic.Add('手',new Vector2(456,360));
			dic.Add('復',new Vector2(480,360));
			dic.Add('日',new Vector2(504,360));
			dic.Add('考',new Vector2(528,360));
			dic.Add('巣',new Vector2(552,360));
			// Lowercase letters start a fresh row at (0,384) and wrap after 'x', so 'y' and 'z'
			// land at (0,408) and (24,408). Upper and lower case are separate keys with separate
			// glyphs.
			dic.Add('a',new Vector2(0,384));
			dic.Add('b',new Vector2(24,384));
			dic.Add('c',new Vector2(48,384));
			dic.Add('d',new Vector2(72,384));
			dic.Add('e',new Vector2(96,384));

			dic.Add('f',new Vector2(120,384));
			dic.Add('g',new Vector2(144,384));
			dic.Add('h',new Vector2(168,384));
			dic.Add('i',new Vector2(192,384));
			dic.Add('j',new Vector2(216,384));
			dic.Add('k',new Vector2(240,384));
			dic.Add('l',new Vector2(264,384));
			dic.Add('m',new Vector2(288,384));
			dic.Add('n',new Vector2(312,384));
			dic.Add('o',new Vector2(336,384));

			dic.Add('p',new Vector2(360,384));
			dic.Add('q',new Vector2(384,384));
			dic.Add('r',new Vector2(408,384));
			dic.Add('s',new Vector2(432,384));
			dic.Add('t',new Vector2(456,384));
			dic.Add('u',new Vector2(480,384));
			dic.Add('v',new Vector2(504,384));
			dic.Add('w',new Vector2(528,384));
			dic.Add('x',new Vector2(552,384));
			dic.Add('y',new Vector2(0,408));

			dic.Add('z',new Vector2(24,408));
			dic.Add('&',new Vector2(48,408));
			dic.Add('、',new Vector2(72,408));
			dic.Add('$',new Vector2(96,408));	
			// Because the ASCII space has an entry, looking it up succeeds like any other
			// character, and it points at the cell at (120,408).
			dic.Add(' ',new Vector2(120,408));
			dic.Add('喚',new Vector2(144,408));
			dic.Add('習',new Vector2(168,408));
			dic.Add('性',new Vector2(192,408));
			dic.Add('先',new Vector2(216,408));
			dic.Add('含',new Vector2(240,408));


			dic.Add('彼',new Vector2(264,408));
			dic.Add('実',new Vector2(288,408));
			dic.Add('践',new Vector2(312,408));
			dic.Add('態',new Vector2(336,408));
			dic.Add('緊',new Vector2(360,408));
			dic.Add('急',new Vector2(384,408));
			dic.Add('妄',new Vector2(408,408));
			dic.Add('想',new Vector2(432,408));
			dic.Add('寝',new Vector2(456,408));

			dic.Add('効',new Vector2(480,408));
			dic.Add('果',new Vector2(504,408));
			dic.Add('吸',new Vector2(528,408));
			// Last entry, in the final column of row 17 (408 / 24). A glyph appended after it
			// would go to (0,432), so the atlas would have to be at least 456 pixels tall.
			dic.Add('収',new Vector2(552,408));

			// This single assignment is the point where FontDic stops returning null. Every Add
			// above must have succeeded to get here.
			fontDic = dic;

		}
	}
}
