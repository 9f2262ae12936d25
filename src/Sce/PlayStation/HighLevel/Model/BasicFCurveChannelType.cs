/*
 * Channel an animation curve drives, from visibility and transform to material colours, opacity,
 * shininess and UV transform; None is zero.
 */
namespace Sce.PlayStation.HighLevel.Model
{
    public enum BasicFCurveChannelType : int
    {
        None = 0,

        Visibility = 1,

        Translation = 2,

        Rotation = 3,

        Scaling = 4,

        Diffuse = 5,

        Specular = 6,

        Emission = 7,

        Ambient = 8,

        Opacity = 9,

        Shininess = 10,

        UVTranslation = 11,

        UVScaling = 12,
    }
}
