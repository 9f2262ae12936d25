/*
 * Kind of object a curve animates: none, bone, material or texture.
 */
namespace Sce.PlayStation.HighLevel.Model
{
    public enum BasicFCurveTargetType : int
    {
        None = 0,  

        Bone = 1,

        Material = 2,

        Texture = 3,
    }
}
