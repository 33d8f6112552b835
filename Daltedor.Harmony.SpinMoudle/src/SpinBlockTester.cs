/*
 * Contract exposing an allowed flag, a block test and a hook.
 */
namespace Daltedor.Harmony.SpinMoudle {
    public interface SpinBlockTester {
        bool IsAllowed { get; }

        void RunBlockTest();

        void RunHook();
    }
}
