/*
 * Two-value bitness enum; X64 is 0, so an unset Bitness field reads as X64.
 */
namespace Daltedor.Harmony
{
    public enum Bitness
    {
        X64,
        X86
    }
}
