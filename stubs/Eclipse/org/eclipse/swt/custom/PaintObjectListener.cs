// Stand-in for org.eclipse.swt.custom.PaintObjectListener.
namespace org.eclipse.swt.custom
{
    public interface PaintObjectListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void paintObject(PaintObjectEvent @event);
    }
}
