/*
 * Builds a 2D scene as a canvas of named layers, which hold positioned nodes and can nest further
 * layers. Canvas.Initialize binds each layer and initializes it, and that cascades to its nodes. A
 * Sprite created from an image id then resolves the id through the canvas's GetImagePath and
 * creates its Sprite2D. Drawing walks layers then nodes in list order and skips invisible ones.
 * Lookups by id search depth first, and moving a layer shifts every child by the same delta.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.UI;

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;

namespace MeltaZo.NX
{
	public class Canvas
	{
		private const string ImageFolder = "Image/";

		public string Id { get; set; }
        private string BasePath { get; set; }
        private string FolderPath { get; set; }
        /// <summary>
        /// Maps an image id to a file name under the Image folder; GetImagePath returns an unmapped
        /// id unchanged as the path.
        /// </summary>
        private Dictionary<string, string> ImageDic { get; set; }
		public List<Layer> LayerList { get; set; }
		public bool LoadTextureOnInitialize { get; set; }

		public Canvas(string id, bool loadTextureOnInitialize = true)
		{
			Id = id;

			LayerList = new List<Layer>();

			LoadTextureOnInitialize = loadTextureOnInitialize;
		}

		public void Initialize(string basePath, string folderPath, Dictionary<string, string> imageDic, Layer[] layers)
		{
			BasePath = basePath;
            FolderPath = folderPath;
			ImageDic = imageDic;

			if (LayerList == null)
				LayerList = new List<Layer>();
			// Layers already in the list are dropped without being disposed, so reinitializing
			// replaces the whole layer set.
			LayerList.Clear();
			foreach (var layer in layers) {
				// Binding the layer also initializes its nodes, so sprites may load textures here.
				layer.Initialize(this);
				LayerList.Add(layer);
			}
		}
        public void Initialize(string basePath, Dictionary<string, string> imageDic, Layer[] layers)
        {
            Initialize(basePath, "", imageDic, layers);
        }

		public void Draw()
		{
			foreach (var layer in LayerList) {
				if (layer.Visible)
					layer.Draw();
			}
		}

		Node FindNode(NodeType type, string id)
		{
			// Each top-level layer is matched first and then searched inside, so the first match
			// in list order wins and NodeType.Unknown matches any type.
			foreach (var layer in LayerList) {
				if ((type == NodeType.Unknown || type == layer.Type) && id == layer.Id) {
					return layer;
				}

				var node = layer.FindNode(type, id);
				if (node != null)
					return node;
			}

			return null;
		}

		public Node FindNode(string id)
		{
			return FindNode(NodeType.Unknown, id);
		}

		public Layer FindLayer(string id)
		{
			return FindNode(NodeType.Layer, id) as Layer;
		}

		public Pointer FindPointer(string id)
		{
			return FindNode(NodeType.Pointer, id) as Pointer;
		}

		public Box FindBox(string id)
		{
			return FindNode(NodeType.Box, id) as Box;
		}

		public Sprite FindSprite(string id)
		{
			return FindNode(NodeType.Sprite, id) as Sprite;
		}

		public Layer CreateLayer(string id, int idx)
		{
			// The id must be unused anywhere in the canvas. A negative idx appends, and any other
			// value inserts into the top-level list, where List.Insert throws for idx beyond
			// Count.
			if (FindNode(id) != null)
				return null;

			var layer = new Layer(id, true);

			if (idx < 0)
				LayerList.Add(layer);
			else
				LayerList.Insert(idx, layer);
			
			layer.Initialize(this);

			return layer;
		}

		public Layer CreateLayer(string id)
		{
			return CreateLayer(id, -1);
		}

		public bool AddNode(string layerId, Node node)
		{
			var layer = FindLayer(layerId);
			if (layer == null)
				return false;

			// The node is not initialized here, so a sprite added this way gets no Sprite2D until
			// it or its layer is initialized.
			layer.NodeList.Add(node);

			return true;
		}

		public bool InsertNode(string layerId, int idx, Node node)
		{
			var layer = FindLayer(layerId);
			if (layer == null)
				return false;

			layer.NodeList.Insert(idx, node);

			return true;
		}

		public Node RemoveNode(string id)
		{
			// Returns the detached node, or null for an unknown id; the node is not disposed.
			var node = FindNode(id);

			if (node != null)
				node.Remove();

			return node;
		}

		public string GetImagePath(string imageId)
		{
			// With no folder the path is BasePath/Image/file, e.g. base Data and file bg.png give
			// Data/Image/bg.png; with a folder it becomes BasePath/folder/Image/file, passed
			// through IntlPath.GetFilePath.
			if (ImageDic.ContainsKey(imageId))
			{
                if (FolderPath == "")
                    return Path.Combine(BasePath, ImageFolder, ImageDic[imageId]);
                else
                    return Mellavia.IntlPath.GetFilePath(Path.Combine(BasePath, FolderPath, ImageFolder, ImageDic[imageId]), false);
			}
			else
				return imageId;
		}

		public void Dispose()
		{
			// Afterwards LayerList and ImageDic are null, and Initialize must run again before the
			// canvas can draw or resolve images.
			foreach (var layer in LayerList) {
				layer.Dispose();
			}

			LayerList.Clear();
			LayerList = null;
			ImageDic = null;
		}
	}

	public class Layer : Node
	{
		private Canvas canvas;

		public override Canvas Canvas
		{
			// Prefers the canvas the base node reports and falls back to the one stored by
			// Initialize(Canvas) for top-level layers.
			get
			{
                var returnValue = base.Canvas;
                if (returnValue == null)
                {
                    return canvas;
                }
                else
                {
                    return returnValue;
                }
			}
		}

		
		public int Index
		{
			// Position among siblings: in the parent layer when nested, otherwise in the canvas
			// list; -1 when unbound or not found.
			get
			{
                if (this.Layer == null)
                {
                    if (canvas == null)
                        return -1;

                    return canvas.LayerList.IndexOf(this);
                }
                else
                {
                    return this.Layer.NodeList.IndexOf(this);
                }
			}
		}
		
		public List<Node> NodeList { get; set; }
		
		public override float X
		{
			get
			{
				return base.X;
			}
			
			set
			{				
				// Children move by the same delta instead of taking value, which keeps their
				// offsets: a layer at 10 with a child at 15, moved to 30, puts the child at 35.
				var diff = value - X;
				
				base.X = value;
				
				if (NodeList == null)
					return;
				
				foreach (var node in NodeList) {
					node.X += diff;
				}
			}
		}
		
		public override float Y
		{
			get
			{
				return base.Y;
			}
			
			set
			{				
				var diff = value - Y;
				
				base.Y = value;
				
				if (NodeList == null)
					return;
				
				foreach (var node in NodeList) {
					node.Y += diff;
				}
			}
		}

		public override float Z
		{
			get
			{
				return base.Z;
			}
			set
			{
				var diff = value - Z;
				
				base.Z = value;
				
				if (NodeList == null)
					return;
				
				foreach (var node in NodeList) {
					node.Z += diff;
				}
			}
		}
		
		public override float Width
		{
			// A layer has no size of its own, and writes are ignored.
			get
			{
				return 0;
			}
			
			set
			{
			}
		}
		
		public override float Height
		{
			get
			{
				return 0;
			}
			
			set
			{
			}
		}

		public Layer(string id, bool visible) : this(null, id, visible)
		{
		}
		
		public Layer(Layer layer, string id, bool visible) : base(NodeType.Layer, layer, id, visible, 0, 0)
		{
			NodeList = new List<Node>();
		}

		public void Initialize(Canvas canvas)
		{
			// Storing the canvas first means this layer's Canvas already returns it while its
			// children initialize.
			this.canvas = canvas;

			Initialize();
		}

		public override void Initialize()
		{
			base.Initialize();

			foreach (var node in NodeList) {
				node.Initialize();
			}
		}
		
		public override void Draw()
		{
			foreach (var node in NodeList) {
				if (node.Visible)
					node.Draw();
			}
		}
		
		internal Node FindNode(NodeType type, string id)
		{
			foreach (var node in NodeList) {
				
				if ((type == NodeType.Unknown || type == node.Type) && id == node.Id) {
					return node;
				}
				if (NodeType.Layer == node.Type) {
					var findNode = (node as Layer).FindNode(type, id);
					if (findNode != null) {
						return findNode;
					}
				}
			}
			
			return null;
		}
		
		public Node FindNode(string id)
		{
			return FindNode(NodeType.Unknown, id);
		}
		
		public Layer FindLayer(string id)
		{
			return FindNode(NodeType.Layer, id) as Layer;
		}
		
		public Pointer FindPointer(string id)
		{
			return FindNode(NodeType.Pointer, id) as Pointer;
		}
		
		public Box FindBox(string id)
		{
			return FindNode(NodeType.Box, id) as Box;
		}
		
		public Sprite FindSprite(string id)
		{
			return FindNode(NodeType.Sprite, id) as Sprite;
		}

		public float SetZOrder(float z, float dist)
		{
			// Writes base.Z so the Z setter's child shift does not run. Each non-layer node in
			// order gets a Z that drops by dist, and nested layers continue the count. For
			// example, z 10 with nodes A, L{B}, C gives A 10, L 9, B 9, C 8 and returns 7.
			base.Z = z;

			foreach (var node in NodeList) {
				if (NodeType.Layer == node.Type) {
					var layer = node as Layer;
					z = layer.SetZOrder(z, dist);
				} else {
					node.Z = z;
					z -= dist;
				}
			}

			return z;
		}

		public float SetZOrder(float z)
		{
			return SetZOrder(z, 1);
		}

		public override void Remove()
		{
			// A top-level layer removes itself from the canvas list and forgets the canvas, while
			// a nested one goes through Node.Remove.
			if (this.Layer == null) {
				if (canvas == null)
					return;
					
				canvas.LayerList.Remove(this);
				canvas = null;
			} else
				base.Remove();
		}

		public override void Dispose()
		{
			base.Dispose();

			foreach (var node in NodeList) {
				node.Dispose();
			}

			NodeList.Clear();
			NodeList = null;
		}
	}
	
	public class Pointer : Node
	{
		public override float Width
		{
			get
			{
				return 0;
			}
			
			set
			{
			}
		}
		
		public override float Height
		{
			get
			{
				return 0;
			}			
			
			set
			{
			}
		}
		
		public Pointer(Layer layer, string id, bool visible, float x, float y) : base(NodeType.Pointer, layer, id, visible, x, y)
		{
		}
	}

	public class Sprite : Node
	{
		private Mellavia.Sprite2D sprite2D;
		
		public override float X
		{
			get
			{
				return base.X;
			}
			
			set
			{
				// An attached Sprite2D follows the node's position as soon as it changes.
				base.X = value;
				
				if (sprite2D != null)
					sprite2D.X = X;
			}
		}
		
		public override float Y
		{
			get
			{
				return base.Y;
			}
			
			set
			{
				base.Y = value;
				
				if (sprite2D != null)
					sprite2D.Y = Y;
			}
		}
		
		public override float Z
		{
			get
			{
				return base.Z;
			}
			
			set
			{
				base.Z = value;
				
				if (sprite2D != null)
					sprite2D.Z = Z;
			}
		}
		
		public override float Width
		{
			// Size comes from the Sprite2D and is 0 before one exists; writes are ignored.
			get
			{
				if (Sprite2D == null)
					return 0;
				else
					return Sprite2D.Width;
			}
			
			set
			{
			}
		}
		
		public override float Height
		{
			get
			{
				if (Sprite2D == null)
					return 0;
				else
					return Sprite2D.Height;
			}	
			
			set
			{
			}
		}
		
		public string ImageId { get; set; }
		
		public Mellavia.Sprite2D Sprite2D
		{
			get 
			{ 
				return sprite2D; 
			}
			
			set
			{ 
				sprite2D = value;

				// Attaching copies the node's X and Y onto the Sprite2D but not Z, which reaches
				// it on the next Z write.
				if (Sprite2D != null) {
					Sprite2D.X = X;
					Sprite2D.Y = Y;
				}
			}
		}
		
		public Sprite(Layer layer, string id, bool visible, float x, float y, string imageId) : base(NodeType.Sprite, layer, id, visible, x, y)
		{
			ImageId = imageId;
		}
		
		public Sprite(Layer layer, string id, bool visible, float x, float y, Mellavia.Sprite2D sprite2D) : base(NodeType.Sprite, layer, id, visible, x, y)
		{
			Sprite2D = sprite2D;
		}

		public override void Initialize()
		{
			base.Initialize();

			// Only sprites with an image id, a reachable canvas and LoadTextureOnInitialize get a
			// Sprite2D here; sprites built with a Sprite2D keep it.
			if (string.IsNullOrEmpty(ImageId))
				return;

			var canvas = Canvas;

			if (canvas == null)
				return;

			if (canvas.LoadTextureOnInitialize)
				Sprite2D = new Mellavia.Sprite2D(canvas.GetImagePath(ImageId), 1.0f, Mellavia.BLEND_MODE.MUL, false);
		}

		public override void Draw()
		{
			if (Sprite2D != null)
				Sprite2D.Draw();
		}

		public override void Dispose()
		{
			base.Dispose();

			if (Sprite2D != null)
				Sprite2D.Dispose();
			// Assigning null goes through the setter, which skips the position copy.
			Sprite2D = null;
		}
	}
}
