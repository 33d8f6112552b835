// Stand-in for Microsoft.Office.Core.IRibbonUI (the Office shared object model; Office is the host program).
// RibbonUIClass is the host's ribbon of a window: an add-in's invalidations are counted, as Office queues them for
// its next redraw.
namespace Microsoft.Office.Core
{
    public interface IRibbonUI
    {
        void Invalidate();
    }

    public class RibbonUIClass : IRibbonUI
    {
        private int _invalidations;

        public int Invalidations => _invalidations;
        public void Invalidate() => System.Threading.Interlocked.Increment(ref _invalidations);
    }
}
