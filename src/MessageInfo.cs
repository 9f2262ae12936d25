using System.Collections.Generic;
using System.Text;
using Sce.PlayStation.Core;

namespace Mellavia
{
	/// <summary>
	/// Reads the tags of a string-table text. A tag opens with &lt;@name=value&gt; and &lt;/@&gt;
	/// closes the latest one. Up to its close, c=colour tints the text and s=colour tints it at
	/// double size. Every tag, the face tags fm, fd and fb (closed at once) too, is also listed on
	/// the next shown character. Line breaks stay in the returned text but get no entry, as the
	/// wrapped lines drop them.
	/// </summary>
	public class MessageInfo
	{
		private static readonly Dictionary<string, Rgba> colorTable = new Dictionary<string, Rgba> {
			{ "red", new Rgba (128, 0, 0, 128) },
			{ "green", new Rgba (0, 128, 0, 128) },
			{ "yellow", new Rgba (128, 128, 0, 128) },
		};

		private List<MessageCharInfo> charList = new List<MessageCharInfo> ();

		public string Analyze (string text)
		{
			StringBuilder conv = new StringBuilder ();
			Stack<MessageCharInfo> stack = new Stack<MessageCharInfo> ();
			MessageCharInfo now = new MessageCharInfo ();
			List<string> tags = new List<string> ();
			List<string> values = new List<string> ();
			charList.Clear ();
			for (int i = 0; i < text.Length; i++) {
				if (string.CompareOrdinal (text, i, "</@>", 0, 4) == 0) {
					now = stack.Pop ();
					i += 3;
				} else if (string.CompareOrdinal (text, i, "<@", 0, 2) == 0) {
					int end = text.IndexOf ('>', i);
					string[] tag = text.Substring (i + 2, end - i - 2).Split ('=');
					tags.Add (tag [0]);
					values.Add (tag [1]);
					stack.Push (now);
					if (tag [0] == "c" || tag [0] == "s") {
						Rgba col = colorTable [tag [1]];
						float scale = (tag [0] == "s") ? 2.0f : 1.0f;
						now = new MessageCharInfo (col.R, col.G, col.B, scale, scale);
					}
					i = end;
				} else {
					conv.Append (text [i]);
					if (text [i] == '\n')
						continue;
					MessageCharInfo info = new MessageCharInfo (now.Color.R, now.Color.G, now.Color.B, now.ScaleX, now.ScaleY);
					info.Char = text [i];
					info.Tags = tags;
					info.Values = values;
					charList.Add (info);
					tags = new List<string> ();
					values = new List<string> ();
				}
			}
			return conv.ToString ();
		}

		/// <summary>
		/// index counts the shown characters without line breaks, as the wrapped lines do.
		/// </summary>
		public bool GetInfo (int index, ref MessageCharInfo info)
		{
			if (index < 0 || index >= charList.Count)
				return false;
			info = charList [index];
			return true;
		}
	}
}
