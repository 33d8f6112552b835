/*
 * Listener notified, with no arguments, when an apply happens.
 */
namespace com.daltedor.common.controls
{
    public interface IApplyListener
    {
        void onApply();
    }
}
