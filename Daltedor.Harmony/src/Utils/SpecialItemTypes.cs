/*
 * Bit flags: Evault is 1 and SMime 2, so 3 means both and 0 neither.
 */
using System;

namespace Daltedor.Harmony.Utils
{
    [Flags]
    public enum SpecialItemTypes 
    {
        Evault = 1,
        SMime = 2
    }
}
