/*
 * Draws two pieces of the dungeon screen: a vertical progress meter on the right edge, and batched
 * block sprites. DungeonMeter moves a hero icon down toward a fixed bottom icon as the time passed
 * to Update nears Limit. It grows a backing strip behind the icon, and switches to a pulsing tint
 * with its own BGM once the icon passes a threshold. BlockSprite cuts a 6×2 sheet into cells. In
 * bulk mode each Draw queues a depth-sorted quad into a static vertex list, which is flushed in
 * one call at EndDraw with the last assigned material.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Mellavia
{
	/// <summary>
	/// Call order: construct, then call Update before Draw each frame. Initialize restores the
	/// start state for a new run, and Dispose releases the four sprites, after which no other
	/// method may be called.
	/// </summary>
	public class DungeonMeter : libdef, IDisposable
	{
		private EndlessMain parent;
		private Sprite2D guageBack;	// ゲージの背景スプライト
		private Sprite2D guageTime;	// ゲージの背景スプライト
		private Sprite2D guageHero;	// ゲージの背景スプライト
		private Sprite2D guageMaou;	// ゲージの背景スプライト
		/// <summary>
		/// Pulse source with keyframes 128 and 0, 15 each. Its current value drives the warning
		/// tint, or the hero alpha outside the warning zone.
		/// </summary>
		private IntAnimation gAnim;
		/// <summary>
		/// Sum of elapsedTime spent in the warning zone. The loop track may start only after it
		/// exceeds 1000.
		/// </summary>
		private float intro;
		private float z;
		private bool enableHero;
		/// <summary>
		/// False until the first Update inside the warning zone, which requests the intro track.
		/// Later warning frames may start the loop track instead.
		/// </summary>
		private bool isWarning;
		/// <summary>
		/// Time at which the hero icon reaches the end of its travel. It is used as a divisor, so
		/// it must be nonzero.
		/// </summary>
		private int limit;

		/// <summary>
		/// z値をセットまたは取得
		/// </summary>
		public float Z
		{
			get { return this.z; }
			set { this.z = value; }
		}

		public bool EnableHero
		{
			get { return this.enableHero; }
			set { this.enableHero = value; }
		}

		private bool IsWarning
		{
			get { return this.isWarning; }
			set { this.isWarning = value; }
		}
		
		public int Limit
		{
			get { return this.limit; }
			set { this.limit = value; }
		}

		public DungeonMeter(EndlessMain p)
		{
			this.parent = p;
			
			// ゲージの外枠
			this.guageTime = new Sprite2D("/Application/C/puzzleData/puz_dist_back.png", PuzzleMain.asyncLoad);
			// Loading may be asynchronous, so sizing waits for the load callback. Positions do not
			// depend on the texture and are set at once.
			this.guageTime.SetOnLoadDelegate(delegate { this.guageTime.SetDefaultSize(); });
			this.guageTime.X = Display.Width2D - 28;
			this.guageTime.Y = Display.Height2D / 2;

			// ゲージの下敷き
			this.guageBack = new Sprite2D("/Application/C/puzzleData/puz_dist_dot.png", PuzzleMain.asyncLoad);
			// The strip starts at zero height and UV height, and Update lengthens it every frame.
			this.guageBack.SetOnLoadDelegate(delegate { this.guageBack.SetDefaultSize(); this.guageBack.Height = this.guageBack.TextureUV.Height = 0; });
			this.guageBack.X = Display.Width2D - 28;
			this.guageBack.Y = Display.Height2D / 2;
			
			// 増殖石
			this.guageMaou = new Sprite2D("/Application/C/puzzleData/puz_dist_maou.png", PuzzleMain.asyncLoad);
			this.guageMaou.SetOnLoadDelegate(delegate { this.guageMaou.SetDefaultSize(); this.guageMaou.Width = this.guageMaou.Height = 56; });
			this.guageMaou.X = Display.Width2D - 28;
			this.guageMaou.Y = Display.Height2D - 28;
			
			// 勇者
			this.guageHero = new Sprite2D("/Application/C/puzzleData/puz_dist_hero.png", PuzzleMain.asyncLoad);
			this.guageHero.SetOnLoadDelegate(delegate { this.guageHero.SetDefaultSize(); this.guageHero.Width = this.guageHero.Height = 56; });
			this.guageHero.X = Display.Width2D - 28;
			this.guageHero.Y = 28;
			
			this.gAnim = new IntAnimation(2, true, 0);
			this.gAnim.SetFrame(0, 128, 15);		// 開始位置を登録
			this.gAnim.SetFrame(1, 0, 15);		// 終了位置を登録
			this.gAnim.SetForward();					// 正方向で演出開始

			this.EnableHero = true;
			this.IsWarning = false;
			this.intro = 0;

			this.Limit = parent.GetHeroTime();
		}

		/// <summary>
		/// データの削除
		/// </summary>
		public void Dispose()
		{
			this.guageTime.Dispose();	// ゲージスプライトを削除
			this.guageTime = null;
			
			this.guageBack.Dispose();	// ゲージスプライトを削除
			this.guageBack = null;
			
			this.guageMaou.Dispose();	// ゲージスプライトを削除
			this.guageMaou = null;
			
			this.guageHero.Dispose();	// ゲージスプライトを削除
			this.guageHero = null;
		}
		
		public void Update(float elapsedTime, float time)
		{
			// Y = 28 + time × (Height2D − 84) / Limit, so the icon runs from 28 at time 0 to
			// Height2D − 56 at Limit. With Height2D 544 and Limit 60, time 30 gives 28 + 230 =
			// 258.
			this.guageHero.Y = 28 + time * (Display.Height2D - 84) / this.Limit;
			
			gAnim.Process(elapsedTime);
			// The warning zone is the last 180 pixels above the bottom. With Height2D 544 and
			// Limit 60, Y passes 364 after time 43.8.
			if (guageHero.Y > Display.Height2D - 180)
			{
				// Only G and B follow the pulse and R is left untouched, so the strip and both
				// icons pulse toward red while the hero alpha stays fixed at 128.
				this.guageBack.G = this.guageBack.B = this.guageMaou.G = this.guageMaou.B = this.guageHero.B = this.guageHero.G = (byte)gAnim.GetNowValue();
				this.guageHero.A = 128;
				// The intro is requested only on the first warning frame. The loop replaces it
				// once intro exceeds 1000 and SoundDef reports nothing playing.
				if (!IsWarning)
				{
					SoundDef.PlayBGM("/Application/SoundData/bgm/17_MaouDangerous_(091021)_INTRO.mp3", 0);
				}
				else if (IsWarning && intro > 1000 && !SoundDef.IsPlayBGM())
				{
					SoundDef.PlayBGM("/Application/SoundData/bgm/17_MaouDangerous_(091021)_LOOP.mp3", 0, true);
				}
				intro += elapsedTime;
				
				// Set after the music checks so that the first frame in the zone takes the intro
				// branch.
				IsWarning = true;
			}
			else
			{
				this.guageHero.A = (byte)gAnim.GetNowValue();
			}
				
			int hei = (int)guageHero.Y;
			// Truncates Y down to a multiple of 24, so the strip grows in 24-pixel steps; for
			// example, Y 258 gives 240.
			hei = hei / 24 * 24;
			this.guageBack.Height = this.guageBack.TextureUV.Height = hei;
			// Y is set to half the height, so the strip's midpoint follows at half the rounded
			// icon Y.
			this.guageBack.Y = hei / 2;
		}
		
		/// <summary>
		/// Layers the frame at Z, the strip at Z − 1 and both icons at Z − 2. The hero icon is
		/// skipped while EnableHero is false.
		/// </summary>
		public void Draw()
		{
		    this.guageTime.Z = this.Z;	// Z値をセット
		    this.guageBack.Z = this.Z - 1;	// Z値をセット
		    this.guageMaou.Z = this.Z - 2;	// Z値をセット
		    this.guageHero.Z = this.Z - 2;	// Z値をセット
			
			this.guageTime.Draw();
			this.guageBack.Draw();
			this.guageMaou.Draw();
			
			if (EnableHero)
				this.guageHero.Draw();
		}
		
		/// <summary>
		/// Puts every colour channel back to 128 and the icons back to their start positions, sets
		/// the strip height to 0, clears the warning state and re-reads Limit. The hero alpha is
		/// not reset here, but the next Update overwrites it.
		/// </summary>
		public void Initialize()
		{
			this.guageMaou.X = Display.Width2D - 28;
			this.guageMaou.Y = Display.Height2D - 28;
			this.guageMaou.R = this.guageMaou.G = this.guageMaou.B = (byte)128;
			this.guageHero.X = Display.Width2D - 28;
			this.guageHero.Y = 28;
			this.guageHero.R = this.guageHero.G = this.guageHero.B = (byte)128;
			this.guageBack.Height = this.guageBack.TextureUV.Height = 0;
			this.guageBack.R = this.guageBack.G = this.guageBack.B = (byte)128;
			this.EnableHero = true;
			this.IsWarning = false;
			this.intro = 0;
			this.Limit = parent.GetHeroTime();
		}
	}

	/// <summary>
	/// ブロック画像用スプライト
	/// </summary>
	public class BlockSprite : Sprite2D
	{
		/// <summary>
		/// The sheet is 6 cells wide and 2 high, and each sprite is sized to one cell; a 384×128
		/// texture, for example, gives 64×64 cells.
		/// </summary>
		const int BLOCK_WIDTH_COUNT = 6;
		const int BLOCK_HEIGHT_COUNT = 2;
		/// <summary>
		/// Shared by all bulk BlockSprites. It holds quads of six vertices kept in ascending z, and
		/// EndDraw renders them in list order.
		/// </summary>
		static private LinkedList<Display.VertexXYZUVC> VertexList = null;
		/// <summary>
		/// Copy target for the draw call. At 1024 entries it fits 170 quads (1020 vertices), and
		/// LinkedList.CopyTo throws if the list holds more.
		/// </summary>
		static private Display.VertexXYZUVC[] VertexArray = null;
		static private Material sTargetMaterial = null;
		static int vertexListSize = 1024;
		private bool IsBulkDraw;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="inMaterial"></param>
		/// <param name="inZ"></param>
		/// <param name="inBulkDraw"></param>
		/// <param name="inBLEND_MODE"></param>
		public BlockSprite(Material inMaterial, float inZ = 0, bool inBulkDraw = true, BLEND_MODE inBLEND_MODE = BLEND_MODE.MUL)
			: base(inMaterial, inZ, inBLEND_MODE)
		{
			this.TextureUV.Width = this.Width = inMaterial.GetTextureWidth() / BLOCK_WIDTH_COUNT;		// マテリアルから横幅を取得
			this.TextureUV.Height = this.Height = inMaterial.GetTextureHeight() / BLOCK_HEIGHT_COUNT;	// マテリアルから高さを取得
			this.CenterX = this.Width / 2;
			this.CenterY = this.Height / 2;

			// Assigning the shared material here means that a sprite built with a different
			// material discards everything already queued this frame.
			TargetMaterial = inMaterial;

			IsBulkDraw = inBulkDraw;
		}

		public BlockSprite(Material inMaterial, bool inBulkDraw = true, bool bAsync = false)
			: base(inMaterial, bAsync)
		{
			this.TextureUV.Width = this.Width = inMaterial.GetTextureWidth() / BLOCK_WIDTH_COUNT;		// マテリアルから横幅を取得
			this.TextureUV.Height = this.Height = inMaterial.GetTextureHeight() / BLOCK_HEIGHT_COUNT;	// マテリアルから高さを取得
			this.CenterX = this.Width / 2;
			this.CenterY = this.Height / 2;
			
			TargetMaterial = inMaterial;
			
			IsBulkDraw = inBulkDraw;
		}

		/// <summary>
		/// Sizes the sprite to one 6×2 cell of the current material rather than the whole texture.
		/// </summary>
		public override void SetDefaultSize()
		{
			this.TextureUV.Width = this.Width = this.Material.GetTextureWidth() / BLOCK_WIDTH_COUNT;		// マテリアルから横幅を取得
			this.TextureUV.Height = this.Height = this.Material.GetTextureHeight() / BLOCK_HEIGHT_COUNT;	// マテリアルから高さを取得
			this.CenterX = this.Width / 2;
			this.CenterY = this.Height / 2;
		}

		/// <summary>
		/// マテリアルをセットしドローバッチを開始
		/// </summary>
		static public Material TargetMaterial
		{
			// Assigning the same material does nothing. The first real change creates the list and
			// the array and subscribes the clear and flush handlers once.
			set
			{
				if (sTargetMaterial != value)
				{
					if (null == VertexList)
					{
						VertexList = new LinkedList<Display.VertexXYZUVC>();
						VertexArray = new Display.VertexXYZUVC[vertexListSize];

						GameMain.BeginDraw += delegate
						{
							VertexList.Clear();
						};

						GameMain.EndDraw += delegate
						{
							// Nothing is drawn when no bulk sprite queued anything this frame.
							// Otherwise all vertices go out as one triangle list.
							if (0 < VertexList.Count)
							{
								Display.OpenMaterial(sTargetMaterial);
								VertexList.CopyTo(VertexArray, 0);
								Display.DrawPrimitive2D(DrawMode.Triangles, (ushort)VertexList.Count, VertexArray);
								Display.CloseMaterial();
							}
						};
					}
					// The flush draws with a single material, so vertices queued for the old
					// material are dropped.
					VertexList.Clear();
					sTargetMaterial = value;
				}
			}
		}

		/// <summary>
		/// テクスチャのuvをセットする。
		/// </summary>
		/// <param name="type">セットするタイプ</param>
		public void SetTextureUV(BlockType type)
		{
			this.TextureUV.X = GetTextureU(type);
			this.TextureUV.Y = GetTextureV(type);
		}

		/// <summary>
		/// テクスチャのＵＶの値を返す。
		/// </summary>
		/// <param name="type">識別</param>
		/// <returns>値</returns>
		static public float GetTextureU(BlockType type)
		{
			float textureU = 0;

			switch (type)
			{
				case BlockType.Lizard:
					textureU = PuzzleBase.blockImgSize.X * 0;
					break;

				case BlockType.Insect:
					textureU = PuzzleBase.blockImgSize.X * 1;
					break;

				case BlockType.Moss:
					textureU = PuzzleBase.blockImgSize.X * 2;
					break;

				case BlockType.Element:
					textureU = PuzzleBase.blockImgSize.X * 3;
					break;

				case BlockType.Demon:
					textureU = PuzzleBase.blockImgSize.X * 4;
					break;

				case BlockType.Dragon:
					textureU = PuzzleBase.blockImgSize.X * 5;
					break;

				case BlockType.Lilith:
					textureU = PuzzleBase.blockImgSize.X * 0;
					break;

				case BlockType.Golem:
					textureU = PuzzleBase.blockImgSize.X * 1;
					break;

				case BlockType.Lady:
					textureU = PuzzleBase.blockImgSize.X * 2;
					break;

				case BlockType.Clay:
					textureU = PuzzleBase.blockImgSize.X * 3;
					break;

				case BlockType.Ojama:
					textureU = PuzzleBase.blockImgSize.X * 4;
					break;

				default:
					break;
			}

			return textureU;
		}

		/// <summary>
		/// テクスチャのＶＶの値を返す。
		/// </summary>
		/// <param name="type">識別</param>
		/// <returns>値</returns>
		static public float GetTextureV(BlockType type)
		{
			float textureV = 0;

			switch (type)
			{
				case BlockType.Lizard:
					textureV = PuzzleBase.blockImgSize.Y * 0;
					break;

				case BlockType.Insect:
					textureV = PuzzleBase.blockImgSize.Y * 0;
					break;

				case BlockType.Moss:
					textureV = PuzzleBase.blockImgSize.Y * 0;
					break;

				case BlockType.Element:
					textureV = PuzzleBase.blockImgSize.Y * 0;
					break;

				case BlockType.Demon:
					textureV = PuzzleBase.blockImgSize.Y * 0;
					break;

				case BlockType.Dragon:
					textureV = PuzzleBase.blockImgSize.Y * 0;
					break;

				case BlockType.Lilith:
					textureV = PuzzleBase.blockImgSize.Y * 1;				
					break;

				case BlockType.Golem:
					textureV = PuzzleBase.blockImgSize.Y * 1;
					break;

				case BlockType.Lady:
					textureV = PuzzleBase.blockImgSize.Y * 1;
					break;

				case BlockType.Clay:
					textureV = PuzzleBase.blockImgSize.Y * 1;
					break;

				case BlockType.Ojama:
					textureV = PuzzleBase.blockImgSize.Y * 1;
					break;

				default:
					break;
			}

			return textureV;
		}

		/// <summary>
		/// 頂点情報登録
		/// </summary>
		private void DrawInternal()
		{
			// Bulk sprites only queue vertices here and appear at EndDraw, while non-bulk sprites
			// draw immediately.
			if (IsBulkDraw)
			{
				this.RegistVertex();
			}
			else
			{
				base.Draw();
			}
		}

		/// <summary>
		/// Walks back from the tail, testing only every sixth node, which is the last vertex of
		/// each contiguous quad with one shared z. It returns the first quad with a smaller z so
		/// the new quad follows it. Equal z does not stop the walk, so a new quad lands before
		/// older ones of the same z. Null means the quad goes first.
		/// </summary>
		static private LinkedListNode<Display.VertexXYZUVC> getInsertNode(float z)
		{
			int no = -1;
			for (LinkedListNode<Display.VertexXYZUVC> it = VertexList.Last; it != null; it = it.Previous)
			{
				no++;
				if ((no % 6) != 0)
				{
					continue;
				}

				if (it.Value.z < z)
				{
					return it;
				}
			}

			return null;
		}

		/// <summary>
		/// 描画
		/// </summary>
		public override void Draw()
		{
			this.DrawInternal();
		}

		/// <summary>
		/// 頂点情報登録
		/// </summary>
		private void RegistVertex()
		{
			this.SetMaterialPriority();

			this.CalcMatrix();				// 行列を作成
			this.CalcPoint();				// 点を作成
			float u, next, v, h;
			this.GetUV(out u, out next, out v, out h);	// テクスチャUVを得る

			// The list ascends in z, so negating Z draws higher-Z quads earlier.
			float z = -Z;

			// Dividing by the texture size turns the pixel UV bounds into 0–1 coordinates.
			u /= this.Material.Texture.Width;
			next /= this.Material.Texture.Width;
			v /= this.Material.Texture.Height;
			h /= this.Material.Texture.Height;

			// 四隅の座標
			float x1 = this.LeftUpPoint.X;
			float x2 = this.LeftDownPoint.X;
			float x3 = this.RightUpPoint.X;
			float x4 = this.RightDownPoint.X;
			float y1 = this.LeftUpPoint.Y;
			float y2 = this.LeftDownPoint.Y;
			float y3 = this.RightUpPoint.Y;
			float y4 = this.RightDownPoint.Y;

			// 頂点AのXYZとUV座標
			Display.VertexXYZUVC vertex1 = new Display.VertexXYZUVC();
			vertex1.x = x1;
			vertex1.y = y1;
			vertex1.z = z;
			vertex1.u = u;		// テクスチャUV座標
			vertex1.v = v;
			vertex1.c = Color;

			// 頂点BのXYZとUV座標
			Display.VertexXYZUVC vertex2 = new Display.VertexXYZUVC();
			vertex2.x = x2;
			vertex2.y = y2;
			vertex2.z = z;
			vertex2.u = next;	// テクスチャUV座標
			vertex2.v = v;
			vertex2.c = Color;

			// 頂点CのXYZとUV座標
			Display.VertexXYZUVC vertex3 = new Display.VertexXYZUVC();
			vertex3.x = x3;
			vertex3.y = y3;
			vertex3.z = z;
			vertex3.u = u;		// テクスチャUV座標
			vertex3.v = h;
			vertex3.c = Color;

			// 頂点DのXYZとUV座標
			Display.VertexXYZUVC vertex4 = new Display.VertexXYZUVC();
			vertex4.x = x4;
			vertex4.y = y4;
			vertex4.z = z;
			vertex4.u = next;	// テクスチャUV座標
			vertex4.v = h;
			vertex4.c = Color;

			// Every AddAfter targets the same node, so the six calls land reversed as 1,2,3,3,4,2.
			// That gives triangles (1,2,3) and (3,4,2) and ends the quad on a vertex with its z,
			// which getInsertNode relies on.
			LinkedListNode<Display.VertexXYZUVC> inserted = getInsertNode(z);
			if (inserted != null)
			{
				VertexList.AddAfter(inserted, vertex2);
				VertexList.AddAfter(inserted, vertex3);
				VertexList.AddAfter(inserted, vertex4);

				VertexList.AddAfter(inserted, vertex3);
				VertexList.AddAfter(inserted, vertex2);
				VertexList.AddAfter(inserted, vertex1);
			}
			else
			{
				// Prepending reverses the calls the same way, giving 1,2,3,3,4,2 at the head.
				VertexList.AddFirst(vertex2);
				VertexList.AddFirst(vertex3);
				VertexList.AddFirst(vertex4);

				VertexList.AddFirst(vertex3);
				VertexList.AddFirst(vertex2);
				VertexList.AddFirst(vertex1);
			}
		}
	}
}
