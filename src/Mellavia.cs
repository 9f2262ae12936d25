/*
 * Wraps a texture material and groups of resources so they can load all at once or one action at a
 * time through LittleByLittleData, and tests capsule and segment motion against triangles. A
 * GeomPrim stores a segment or capsule as a start point plus a delta, with the radius in the
 * start's W. Triangle.CollisionCapsule and CollisionSegment write into a shared CollisionResult
 * only when their hit ratio is below the one it already holds. Passing one Init'ed result through
 * many triangles therefore keeps the nearest hit, which GetPositionSegment or GetPositionCapsule
 * turns back into a resolved position.
 */
using Sce.PlayStation.Core;
using System;


namespace Mellavia
{
	/// <summary>
	/// Material stays null until Load runs, and the implicit conversion hands out whatever Material
	/// holds at that moment, so it yields null before Load or after Dispose.
	/// </summary>
	public class PMaterial : LittleByLittleData , IResource , IDisposable
	{
		public PMaterial ( string inTexturePath )
		{
			TexturePath = inTexturePath;
		}
		
		public string TexturePath { get; private set; }
		public Material Material { get; set; }
		
		
		public static implicit operator Material( PMaterial mat )
		{
			return mat.Material;
		}
		public void Load ()
		{
			// A second Load keeps the existing Material, so the texture is created at most once
			// until Dispose clears it.
			if ( this.Material == null )
			{
				this.Material = new Material ( TexturePath , false ) ;
				
			}
		}
		public void Dispose ()
		{
			if ( this.Material != null )
			{
				this.Material.Dispose() ;
				// Clearing the reference lets a later Load build a fresh Material and turns
				// repeated Dispose calls into no-ops.
				this.Material = null ;
			}
		}
		
		
		protected override Action[]	LoadActionList
		{
			// Each read builds a new one-entry list that calls Load, and values assigned through
			// the setter are ignored.
			get {
				
				return new Action[]{
					() => Load() ,
				};
			}
			set {
			}
		}
	}
	
	
	
	/// <summary>
	/// Members load either all at once through Load or one per action through LoadActionList, whose
	/// entries match ResourceList by index.
	/// </summary>
	public class ResourceGroup : LittleByLittleData  ,  IResource , IDisposable
	{
		public IResource[]		ResourceList;
		protected ResourceGroup()
		{}
		
		public ResourceGroup ( params IResource[] inResources )
		{
			ResourceList = inResources;
			LoadActionList = new Action[inResources.Length];
			for ( int i=0; i<inResources.Length; i++)
			{
				// Copying the counter gives each lambda its own index; a captured loop variable is
				// shared, so every action would read the final value, Length.
				int idx = i;
				// The action reads the ResourceList field when it runs, not when it is built, so
				// it loads whatever sits at that index at that time.
				LoadActionList[idx] = () => ResourceList[idx].Load();
			
			}
		}
		
		
		public void Load ()
		{
			foreach ( var resource	in ResourceList )
			{
				resource.Load();
			}
			
		}
		public void Dispose ()
		{
			foreach ( var resource	in ResourceList )
			{
				resource.Dispose();
			}
			
		}
		
		
		protected override Action[]	LoadActionList
		{
			
			get;
			set;
		}
		
		
	}
	
	public class GeomPrim : geometry
	{
		// 線分プリミティブ（pos:線分の始点　dir:始点から終点への差分）
		// カプセルプリミティブ（pos:軸分の下点　dir:下点から上点　への差分）

		public Vector4	pos;	// posのWに半径
		/// <summary>
		/// dir is a displacement, not a unit vector: its length is the segment or axis length, and
		/// ratio 1 in GetInterpolate lands on the end point.
		/// </summary>
		public Vector4  dir;
		public GeomPrim(){}
		
		public GeomPrim(Vector4 pos, Vector4 dir, float radius)
		{
			Set(pos,dir,radius);
		}
		
		/// <summary>
		/// The radius overwrites any W the caller put in __pos, while dir is stored exactly as
		/// given.
		/// </summary>
		public void Set(Vector4 __pos, Vector4 __dir, float  radius)
		{
			pos = __pos;
			pos.W = radius;
			
			dir = __dir;
		}
		
		public float GetRadius()
		{
			return pos.W;
		}
		
		public void SetRadius( float radius )
		{
			pos.W = radius;//半径
		}
		
		/// <summary>
		/// Index 1 gives the end, pos + dir, and any other index gives the start; W is forced to 1
		/// so the radius stays out of point math, e.g. pos (0,0,0,r) with dir (0,2,0,0) and i 1
		/// gives (0,2,0,1).
		/// </summary>
		public Vector4 GetPosition(int i)
		{	// 線分LineSegmentの位置取得
			Vector4 pos = this.pos;
			if (i==1) {
				pos+=dir;
			}
			pos.W = 1;
			return pos;
		}

		public Vector4 GetInterpolate( float ratio )
		{
			// Ratio 0 is the start, 1 the end and 0.5 the midpoint; nothing clamps ratio, so
			// values outside 0..1 extrapolate.
			Vector4 pos= this.pos+this.dir*ratio;
			pos.W = 1;
			return pos;
		}
		
		
		
		public void ApplyMatrix( Matrix4	matrix)
		{
			// The start is transformed as a point with W 1, then gets its radius back unchanged;
			// dir is transformed with W 0 as a direction.
			float radius = pos.W ;
			pos.W = 1 ;
			geometry.ApplyMatrix( out pos,  pos, matrix );	// 位置
			pos.W = radius ;
			dir.W = 0 ;
			geometry.ApplyMatrix( out dir , dir ,  matrix );	// ベクトル
		}
	}
	
	// 判定の構造体
	public class CollisionResult : CPPCompatible
	{
		/// <summary>
		/// Identifies a triangle by owner, node index and vertices; == compares all five, and
		/// object_ is compared by reference because it is typed object.
		/// </summary>
		public class TriInfo 
		{
			public object object_;
			public int nodeIndex;
			public Vector4[] vertex = new Vector4[3];
			
			public void Set (object __object , int __nodeIndex ,Vector4 vertex0, Vector4 vertex1, Vector4 vertex2)
			{
				object_ = __object;
				nodeIndex = __nodeIndex;
				vertex[ 0 ] = vertex0;
				vertex[ 1 ] = vertex1;
				vertex[ 2 ] = vertex2;
			}
			
			public static bool operator == (TriInfo v1 , TriInfo v2)
			{
				return( v1.vertex[0] == v2.vertex[0] 
				     	&& v1.vertex[1] == v2.vertex[1] 
				     	&& v1.vertex[2] == v2.vertex[2] 
				     	&& v1.nodeIndex == v2.nodeIndex 
				     	&& v1.object_ == v2.object_);
			}
			public static bool operator != (TriInfo v1 , TriInfo v2)
			{
				return !(v1 == v2);
			}
			public override bool Equals (object obj)
			{
				var ref_ = obj as TriInfo;
				if ( (object)ref_ != null )
				{	
					return this == ref_ ;
				}
				return base.Equals (obj);
			}
			public override int GetHashCode ()
			{
				return base.GetHashCode ();
			}

		}

		/// <summary>
		/// position is the primitive's centre at the hit and point is the contact on the triangle;
		/// a segment hit sets both to the same value.
		/// </summary>
		public Vector4 position;
		public Vector4 point;
		public Vector4 normal;

		/// <summary>
		/// ratio is the hit fraction along dir, float.MaxValue meaning none yet; ratioR is negative
		/// when the capsule start is already sunk in, measured in radii.
		/// </summary>
		public float ratio;
		public float ratioR;

		public int attrCode = 0;
		public int attrCodeZero = 0;

		public object userParam;

		public TriInfo triInfo = new TriInfo();
		
		public CollisionResult(){Init(0);}
		public CollisionResult(int __attrCodeZero){Init(__attrCodeZero);}
		
		
		
		
		public void Init()      {Init(0);}
		/// <summary>
		/// Resets ratio, ratioR, attrCodeZero and userParam; the other fields keep stale values,
		/// and userParam becomes a boxed int 0 rather than null.
		/// </summary>
		public void Init(int __attrCodeZero)	// 衝突判定に使用する変数のリセット
		{
			ratio	= float.MaxValue;
			ratioR	= 0;

			attrCodeZero = __attrCodeZero;

			userParam = 0;	
		}
		public bool IsCollided()
		{
			return (ratio != float.MaxValue);
		}
		/// <summary>
		/// Axes where dir is exactly zero copy pos, so interpolation cannot add float drift there;
		/// e.g. pos (1,0,0), dir (0,4,0), ratio 0.25 gives (1,1,0,1). Without a hit the full end
		/// point is returned.
		/// </summary>
		public Vector4 GetPositionSegment( GeomPrim segment )
		{
			Vector4 position;
			if ( IsCollided() )
			{
				position = segment.pos + segment.dir * ratio ;
				if ( segment.dir.X == 0)
				{   position.X = segment.pos.X;}
				if ( segment.dir.Y == 0)
				{   position.Y = segment.pos.Y;}
				if ( segment.dir.Z == 0)
				{   position.Z = segment.pos.Z;}
				if ( segment.dir.W == 0)
				{   position.W = segment.pos.W;}
			}
			else
			{
				position = segment.pos + segment.dir;
			}
			position.W = 1;
			return position;

		}
		public Vector4 GetPositionCapsule( GeomPrim capsule  )
		{
			Vector4 position;
			
			if ( IsCollided() )
			{
				if (ratioR<0)	// めり込み時は法線方向に押し出す
				{
					// -ratioR is positive here, so the start moves along normal; e.g. ratioR -0.2
					// with radius 0.5 moves it 0.1.
					position = capsule.pos-ratioR*capsule.GetRadius()*normal;
				}else
				{
					if (ratio==0) {
						position= capsule.pos;
					} else {
						// dst backs ratio off by 0.5% of a radius in ratio units, floored at 95%
						// of ratio, and only decides whether to move; e.g. r 1, |dir| 10, ratio
						// 0.3 gives 0.2995.
						float dst = ratio - capsule.GetRadius() * 0.005f / capsule.dir.Length();
						dst=Math.Max(dst,ratio*0.95f);
						if (dst<=0) {
							position= capsule.pos;
						} else {
							position=capsule.pos+capsule.dir*ratio;
							if (capsule.dir.X == 0)
							{
								position.X = capsule.pos.X;
							}
							if (capsule.dir.Y == 0)
							{
								position.Y = capsule.pos.Y;
							}
							if (capsule.dir.Z == 0)
							{
								position.Z = capsule.pos.Z;
							}
							if (capsule.dir.W == 0)
							{
								position.W = capsule.pos.W;
							}
						}
					}
					
				}
			}
			else
			{
				position = capsule.pos + capsule.dir;
			}
			position.W = 1;
			return position;
			
		}
		
		
	}
	
	// 衝突判定に使用する三角形
	public partial class Triangle : geometry
	{
		// Constant
		const float sinksAdj = 0.98f;

		// Variables
		public Vector4[] 	vertex = new Vector4[3];
		public struct INFO {}
		public INFO[]        info  = new INFO[3];
		public char wrapS = (char)0;
		public char wrapT = (char)0;

		public int nodeIndexC = 0;
		public int nodeIndexR = 0;
		public int groupNo = 0;

		public Triangle(){}
		public Triangle( Vector4 v0 , Vector4 v1 , Vector4 v2)
		{
			vertex[0] = v0 ;
			vertex[1] = v1 ;
			vertex[2] = v2 ;
		}

		/// <summary>
		/// Treats the capsule as a sphere of its radius moving from start to end and tests three
		/// stages in turn: face, each edge, then each vertex. A stage that hits returns before the
		/// next runs. Distances are signed along the unit normal from vertex[0], and cr adds 0.5%
		/// tolerance to the radius.
		/// </summary>
		public bool CollisionCapsule(ref CollisionResult result , GeomPrim capsule)
		{
			Vector4 normal = CalcNormal();
			normal = normal.Normalize();
			float r = capsule.GetRadius();
			float cr = r * 1.005f;
			
			
			Vector4 p1 = capsule.GetPosition(1);
			float capDist1 = libdef.Dot(normal, p1 - vertex[ 0 ]);	// カプセルの先端の距離
			if ( capDist1 > cr )
			{
				return false;	// ポリゴン平面との距離がカプセル半径より大きければ衝突してないので終了
			}
			
			Vector4 p0 = capsule.GetPosition( 0 );
			float capDist0 = libdef.Dot(normal, p0 - vertex[ 0 ] );	// カプセルの根本の距離
			if ( capDist0 < -cr )
			{
				return false;	// ポリゴンの裏側
			}
			
			else if ( capDist1 - capDist0 > r * 0.005f ) 
			{
				// The end lies more than 0.5% of a radius farther in front than the start, so the
				// motion leaves the face and is not a hit.
				return false;
			}
			else if ( r < capDist1 && r < capDist0 )
			{
				return false;
			}
			else if ( -r > capDist1 && -r > capDist0 )
			{
				return false;
			}
			else 
			{
				float ratio;
				Vector4 pos;
				
				// 根本が球の内側にあるか
				if ( capDist0 >= r * sinksAdj ) 
				{
					// The face stage runs only when the start is at least 98% of a radius in
					// front. If the start is beyond r, ratio is where the sphere surface meets the
					// plane, e.g. r 1, capDist0 3, capDist1 -1 gives (1-3)/(-1-3) = 0.5.
					if ( r < capDist0 )
					{
						ratio = ( r - capDist0 ) / ( capDist1 - capDist0 ) ;
						if ( ratio <= 0)
						{
							ratio = 0;
						}
						else if ( ratio > 1 )
						{
							ratio = 1 ;
						}
					}
					else
					{	// 根元がめり込んでいる
						// A start between 0.98r and r already touches the plane, which is marked
						// with ratio -1.
						ratio= -1f;
					}
					
					
					if ( result.ratio  > ratio )
					{
						if     ( ratio >  0 ) {	pos = capsule.GetInterpolate( ratio )    ; }
						else if( ratio < 0 ) 
						{
							pos = p0 + (r - capDist0 ) * normal ;   // めり込み値なので r  -  距離
						}
						else               {	pos = p0  ;}	// ratio = 0
						
						
						
						// Projecting the candidate centre along -normal tests that the touch point
						// lies within the triangle's edges.
						if ( IsInside( pos , -normal ) )
						{	// 球と重なった位置が範囲内 
							// A sunk or very close start records its depth as a negative fraction
							// of the radius and zeroes ratio, e.g. r 1, capDist0 0.99 gives ratioR
							// -(1.005-0.99) = -0.015.
							if (ratio==-1 || cr>capDist0)
							{
								result.ratioR 			= -(cr-capDist0)/r ;
								ratio=0;
							}
							
							// result設定
							result.ratio 			= ratio ;		// ポジション算出の割合
							result.normal 			= normal ;		// 衝突箇所のポリゴンの法線
							pos.W = 1;
							result.position		= pos ;			// 衝突計算にかかった位置
							result.point			= pos - result.normal * r ;	// カプセルの半径分を引いた位置
							result.point.W = 1 ;
							
							
							return true ;
							
						}
					}
				}
				
				
				// The edge stage uses, for each edge, the plane through it parallel to the motion:
				// t is the start's distance from that plane, u the sphere's cross-section radius
				// in it, and euv and v the end's and start's distances from the edge line.
				bool collided = false ;	// 衝突判定
				// カプセルと稜線との衝突を取る
				Vector4 hosei = capsule.dir;

				// Repeating vertex[0] at the end lets edge[0] and edge[1] form v0-v1, v1-v2 and
				// v2-v0 as edge steps forward.
				CPPCompatible.ArrayPointer<Vector4> loopVertices = new CPPCompatible.ArrayPointer<Vector4>(0 , new Vector4[]{ vertex[0] , vertex[1] , vertex[2] , vertex[0] });
				CPPCompatible.ArrayPointer<Vector4> edge = new CPPCompatible.ArrayPointer<Vector4>(0 , loopVertices );
				for ( int edgeCount = 0 ; edgeCount < 3 ; edgeCount ++ )
				{
					Vector4 ab = edge[1].Entity - edge[0].Entity;
					{
						Vector4 cd = OuterProduct( hosei , ab ) ; cd = Normalize( cd ) ;
						float t = InnerProduct( cd , p0 - edge[0].Entity ) ;
						if ( -r <= t && t <= r )
						{
							float u = ( float )System.Math.Sqrt( r * r - t * t ) ;
							Vector4 ef = OuterProduct( cd , ab ) ; ef = Normalize( ef ) ;
							float euv = libdef.Dot( ef , p1 - edge[0].Entity ) ;
							if ( euv <= u )
							{
								float v = libdef.Dot( ef , p0 - edge[0].Entity ) ;
								// The start must clear the edge by 98% of u; e.g. u 1, v 3, euv -1
								// gives ratio (1-3)/(-1-3) = 0.5.
								if ( v >= u * sinksAdj )
								{
									if ( euv == v )
									{
										ratio = 1;
									}
									else
									{
										ratio = (u - v) / (euv - v);
										if (ratio > 1) ratio = 1;
									}
									
									
									if (result.ratio  > ratio )
									{
										// 押し出された point
										Vector4 quitPoint
											= cd * t + ef * u ;
										// The contact normal is the unit direction from the edge
										// line to the sphere centre in that plane, with W cleared
										// so it acts as a direction.
										quitPoint = Normalize(quitPoint) ;
										quitPoint.W = 0 ;
										if ( ratio <= 0 )
										{
											pos = p0 + r * 0.005f * quitPoint ;
										}
										else
										{
											pos = capsule.GetInterpolate( ratio ) ;
										}
										
										
										// Accepted only when pos projects between the edge's
										// endpoints; otherwise the vertex stage can still catch
										// the hit.
										if (InnerProduct( ab , pos - edge[0].Entity ) >= 0 &&
										    InnerProduct( ab , pos - edge[1].Entity ) <= 0  )
										{
											collided = true ;
											
											if (ratio <= 0)
											{
												result.ratioR 		= -0.005f;	// PREラティオ
												ratio = 0;	// めり込み回収
											}
											result.ratio 		= ratio ;		// ポジション算出の割合
											result.normal 	= quitPoint ;		// 法線
											pos.W = 1;
											result.position = pos ;		// 衝突計算にかかった位置
											Vector4 nab = Normalize(ab)  ;
											result.point = InterVector( edge[0].Entity , edge[1].Entity ,
											                           InnerProduct( nab , pos - edge[0].Entity ) /
											                           InnerProduct( nab , edge[1].Entity - edge[0].Entity ) ) ;
											result.point.W = 1 ;
										
										}
					  
									}
								}
							}
						}
						
					}
					// Every edge is tried even after a hit, and a later edge replaces an earlier
					// one only with a smaller ratio.
					edge ++;
				}
				
				
				if (collided) return true;
				
				/////////////////////////////
				
				hosei = hosei.Normalize() ;
				for ( int i = 0 ; i < 3 ; i ++)
				{
					// The vertex must lie ahead of the start along the motion (cap at most 0) and
					// no more than r beyond the end.
					float capDist = libdef.Dot(hosei , p1 - vertex[ i ]);
					if ( capDist < -r )
					{
						continue;
					}
					float cap = libdef.Dot(hosei , p0 - vertex[ i ]);
					if ( cap > 0)
					{
						continue;
					}
					// 根本が近すぎたら
					Vector4 diff = p0 - vertex[ i ];
					diff.W = 0;
					// Skips a vertex already within 98% of a radius of the start, comparing
					// squared lengths.
					if (mathmisc.Length2(diff) < r * r * ( 0.98f * 0.98f))
					{
						continue;
					}
					float cr2;
					// cr2 is how far off the motion line the vertex may sit: a full r, or the
					// sphere's cross-section when the end stops short, e.g. r 1, capDist -0.6
					// gives 0.8.
					if (capDist < 0)
					{
						cr2 = ( float )System.Math.Sqrt( r * r - capDist * capDist );
					}
					else
					{
						cr2 = r ;
					}
					// 射影点と線分vertex[i]-p0点までの長さを求める
					Vector4 direction =(vertex[ i ] - p0);
					direction -= InnerProduct(direction,hosei) * hosei;
					direction.W = 0;
					float directionLength = direction.Length();
					if (directionLength>cr2)
					{
						continue;
					}
					// cr2 becomes the distance short of the vertex where the centre first touches
					// it, so e.g. cap -3, capDist 1, cr2 1 gives ratio (-1+3)/(1+3) = 0.5.
					cr2 = ( float )System.Math.Sqrt(r*r - directionLength*directionLength ) ;

					if ( capDist == cap )
					{
						ratio = 1;
					}
					else
					{
						ratio = ( - cr2 - cap ) / ( capDist - cap );

						if (ratio > 1) ratio = 1 ;
					}

					// ratioが最小値かどうか
					if ( ratio < result.ratio )
					{
						collided 		= true ;
						result.point 	= vertex[i];
						result.point.W = 1;
						result.position 	= capsule.GetInterpolate( ratio ) ;
						result.normal		= result.position - result.point ;
						result.normal		= Normalize( result.normal )  ;
						result.normal.W =0;

						// A non-positive ratio nudges the start 0.5% of a radius out along the
						// normal, as in the edge stage.
						if ( ratio <= 0 )
						{
							result.position = p0 + r * 0.005f * result.normal ;
							result.position.W = 1;
							result.ratioR 		= -0.005f;	// PREラティオ
							ratio = 0;	// めり込み回収
						}

						result.ratio 	= ratio ;		// ポジション算出の割合
					}
					
				}
				
				return collided ;
			}
			
		}
		public bool CollisionSegment(ref CollisionResult result , GeomPrim segment)
		{
			// 三角形の範囲内かチェック
			if (!IsInside(segment.pos, segment.dir))
			{
				return false;
			}
			
			Vector4 normal = CalcNormal();
			
			float newSubS = libdef.Dot(normal , segment.GetPosition(1) - vertex[ 0 ]);
			if ( newSubS > 0) /* 線分の終点が表側 */
			{
				return false;
			}
			
			float oldSubS = libdef.Dot(normal , segment.GetPosition(0) - vertex[ 0 ]);
			if ( oldSubS < -0) /* 線分の始点が裏側 */
			{
				return false;
			}
			
			// 線分と三角形平面の交点
			float ratio;
			// Crossing fraction from the signed distances, e.g. start 2 in front, end 6 behind
			// gives 2/(2+6) = 0.25; both on the plane gives 1.
			if ( newSubS < oldSubS )
			{
				ratio = oldSubS/ (oldSubS - newSubS);
				if ( ratio > 1) ratio = 1 ;
			}
			else
			{
				ratio = 1 ;
			}
			
			// すでに近い値が求められているかチェック
			
			if ( result.ratio <= ratio )
			{
				// An equal ratio does not replace the stored hit, so the first of two equal hits
				// is kept.
				return false ;
			}
			result.ratio 		= ratio ;
			result.position 		= segment.GetInterpolate( ratio );
			result.point		= result.position ;
			result.normal 		= normal.Normalize();
			
			return true ;
		                        
			
		}
		
		
		public Vector4 CalcNormal()
		{
			// Unnormalized cross product of two edges; its side follows the vertex winding, and
			// callers normalize it before measuring distances with it.
			return libdef.Cross( vertex[ 1 ] - vertex[ 0 ] , vertex[ 2 ] - vertex[ 1 ] ) ;
		}
		
		
		private bool IsInside( Vector4 pos , Vector4 dir )
		{
			// Walks the edges v2-v0, v0-v1 and v1-v2 with c trailing d, returning false as soon as
			// pos falls outside one edge relative to dir; a 0.0005 tolerance lets points on an
			// edge pass.
			CPPCompatible.ArrayPointer<Vector4> c = new CPPCompatible.ArrayPointer<Vector4>(2 , vertex);
			CPPCompatible.ArrayPointer<Vector4> d = new CPPCompatible.ArrayPointer<Vector4>(0 , vertex);
			int count = 3;
			while ( count-- != 0 )
			{
				
				Vector4 outer = geometry.OuterProduct( dir , d.Entity - c.Entity ) ;
				if ( geometry.InnerProduct( outer , c . Entity - pos ) < -( 0.5f * 0.001f ) )
				{
					return false ;
				}
				
				c.CopyIdxFrom( d );
				
				d ++;
			}
			
			return true ;
		}
	}
	
	
	/// <summary>
	/// Two wrappers are equal under == when their values CompareTo as 0, even if they are different
	/// instances.
	/// </summary>
	public  class ValueBase<ValueType> : IComparable<ValueType> where ValueType : IComparable<ValueType>
	{
					protected ValueType Value { get; set; }
		public ValueBase()
		{
			Value = default ( ValueType );
		}
		
		
		public ValueBase( ValueType inDefaultValue )
		{
			Value = inDefaultValue;
		}

			public int CompareTo( ValueType other )
			{
			    // Compares the wrapped value with a raw value of the same type, not with another
			    // wrapper.
			    return Value.CompareTo( other );
			}
			
			public static bool operator == ( ValueBase<ValueType> a , ValueBase<ValueType>  b )
			{
			    return a.Value.CompareTo(b.Value) == 0;
			}
			public static bool operator != (ValueBase<ValueType> a , ValueBase<ValueType>  b )
			{
			        return !(a.Value.CompareTo(b.Value) == 0);
			}
			
			public override bool Equals(object obj)
			{
			    var ref_ = obj as ValueBase<ValueType>;
			    if ( (object)ref_ != null )
			    {	
			        return this == ref_ ;
			    }
			    return base.Equals (obj);
			}
			
			
			public override int GetHashCode()
			{
			    return base.GetHashCode();
			}
	}
	
	
}
