/*
 * A Node whose Width and Height are plain stored values set by the constructor.
 */
namespace MeltaZo.NX
{
	public class Rect : Node
	{
		public override float Width { get; set; }
		public override float Height { get; set; }
		public Rect(NodeType type, Layer layer, string id, bool visible, float x, float y, float w, float h) : base(type, layer, id, visible, x, y)
		{
			Width = w;
			Height = h;
		}
	}
}
