/*
 * A Rect node whose type is fixed to NodeType.Box.
 */
namespace MeltaZo.NX
{
	public class Box : Rect
	{
		public Box(Layer layer, string id, bool visible, float x, float y, float w, float h) : base(NodeType.Box, layer, id, visible, x, y, w, h)
		{
		}

	}
}
