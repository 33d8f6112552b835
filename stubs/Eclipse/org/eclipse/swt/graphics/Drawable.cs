// Stand-in for org.eclipse.swt.graphics.Drawable (something a GC can draw on).
namespace org.eclipse.swt.graphics
{
    public interface Drawable
    {
    }
}
