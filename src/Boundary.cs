/*
 * Stores a bounding volume as two packed Vector4 values: a sphere with its center in XYZ and
 * radius in W, and half-extents in XYZ with the squared radius in W. Set fills both from box
 * corners plus a sphere, and the scale operator builds a scaled copy that keeps this packing.
 */
namespace Mellavia
{
    using Sce.PlayStation.Core;
    using Sce.PlayStation.HighLevel.Model;
    using Sce.PlayStation.HighLevel.UI;


    public class Boundary
    {
        public Vector4 sphere;
        public Vector4 extent;

        public void Init()
        {
            // 中心、半径、下限、上限が同一のバウンダリーを作成する
            sphere = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
            extent = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
        }

        public void Set(Vector4 min, Vector4 max, Vector4 center, float radius)
        {
            libdef.Log(5, "Boundary.Set", min, max, center, radius);

            sphere = center;
            sphere.W = radius;
            // Half the box size, so min (0,0,0) and max (4,2,2) give (2,1,1); with radius 3, W
            // then becomes 9.
            extent = (max - min) * 0.5f;
            extent.W = radius * radius;
        }

        public static Boundary operator *(Boundary a, float f)
        {
            Boundary b = new Boundary();
            b.sphere = a.sphere * f;
            b.extent = a.extent * f;
            // W is overwritten with the scaled radius squared, so a radius of 2 with f of 3
            // gives 36.
            b.extent.W = b.sphere.W * b.sphere.W;
            return b;
        }
    }

}
