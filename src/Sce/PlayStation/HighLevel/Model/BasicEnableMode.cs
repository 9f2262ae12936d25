/*
 * Flag bits for lighting and fog, combinable with bitwise OR into one uint.
 */
using System;

namespace Sce.PlayStation.HighLevel.Model
{
    [Flags]
    public enum BasicEnableMode : uint
    {
        Lighting = 0x1,

        Fog = 0x2,
    }
}
