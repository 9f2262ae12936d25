/*
 * Interpolation kinds for curve keys: Constant, Linear, Hermite, Cubic and Slerp.
 */
namespace Sce.PlayStation.HighLevel.Model
{
    public enum BasicFCurveInterpType : int
    {
        Constant = 0,

        Linear = 1,

        Hermite = 2,

        Cubic = 3,

        Slerp = 4,
    }
}
