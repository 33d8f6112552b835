/*
 * Single-call usage reporter whose Report takes a force flag.
 */
namespace Daltedor.Harmony
{
    public interface IUsageReporter
    {
        void Report(bool force);
    }
}
