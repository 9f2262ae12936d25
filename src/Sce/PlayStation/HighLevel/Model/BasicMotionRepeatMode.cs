/*
 * Whether a motion holds at its end or cycles; Hold, zero, is the default.
 */
namespace Sce.PlayStation.HighLevel.Model
{
    public enum BasicMotionRepeatMode : int
    {
        Hold = 0,

        Cycle = 1,
    }
}
