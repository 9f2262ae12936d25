using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace Mellavia
{
	/// <summary>
	/// What MessageInfo found for one shown character: the character, its colour and scale, and
	/// the tags (names and values, in order) written just before it.
	/// </summary>
	public class MessageCharInfo
	{
		public char Char;
		public Rgba Color;
		public float ScaleX;
		public float ScaleY;
		public List<string> Tags;
		public List<string> Values;

		public MessageCharInfo () : this (128, 128, 128)
		{
		}

		public MessageCharInfo (int r, int g, int b) : this (r, g, b, 1, 1)
		{
		}

		public MessageCharInfo (int r, int g, int b, float scaleX, float scaleY)
		{
			Color = new Rgba (r, g, b, 128);
			ScaleX = scaleX;
			ScaleY = scaleY;
		}
	}
}
