/*
 * Base for drawable items listed in a Layer's NodeList, with id, visibility, position, size and a
 * free Tag. Setting Layer moves the node from its old layer's list to the new one, and Remove
 * detaches it. Canvas is taken from the layer, and Initialize, Draw and Dispose are empty hooks
 * for subclasses.
 */
using System;
using System.Collections.Generic;

namespace MeltaZo.NX
{
	public abstract class Node
	{
		public NodeType Type { get; set; }
		public Layer Layer
		{
			get { return layer; }
			set
			{
				// Assigning null only detaches; assigning the same layer again removes and re-adds
				// the node, moving it to the end of the list.
				Remove();
				if (value != null)
				{
					layer = value;
					layer.NodeList.Add(this);
				}
			}
		}
		public virtual Canvas Canvas
		{
			get
			{
				if (Layer == null) return null;
				return Layer.Canvas;
			}
		}
		public string Id { get; set; }
		public bool Visible { get; set; }
		public virtual float X { get; set; }
		public virtual float Y { get; set; }
		public virtual float Z { get; set; }
		public abstract float Width { get; set; }
		public abstract float Height { get; set; }
		public object Tag { get; set; }

		private Layer layer = null;

		public Node(NodeType type, Layer layer, string id, bool visible, float x, float y)
		{
			Type = type;
			// Goes through the setter, so constructing a node registers it in the layer's list.
			Layer = layer;
			Id = id;
			Visible = visible;
			X = x;
			Y = y;
			Z = 0;
		}
		public virtual void Initialize()
		{
		}

		public virtual void Draw()
		{
		}

		public virtual void Remove()
		{
			if (Layer == null) return;
			Layer.NodeList.Remove(this);
			layer = null;
		}
/// <summary>
/// デストラクタだけだと子のリソースも破棄できない
/// Dispose/virtualはReleaseリソースを継承するもの
/// </summary>
        public virtual void Dispose()
        {            
        }		
	}

}
