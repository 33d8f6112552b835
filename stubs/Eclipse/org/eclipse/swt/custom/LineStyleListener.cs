// Stand-in for org.eclipse.swt.custom.LineStyleListener.
namespace org.eclipse.swt.custom
{
    public interface LineStyleListener : org.eclipse.swt.@internal.SWTEventListener
    {
        void lineGetStyle(LineStyleEvent @event);
    }
}
