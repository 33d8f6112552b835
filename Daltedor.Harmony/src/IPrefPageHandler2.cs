/*
 * Adds an integer Priority to a preference page handler.
 */
namespace Daltedor.Harmony
{
    public interface IPrefPageHandler2 : IPrefPageHandler
    {
        int Priority { get; }
    }
}
