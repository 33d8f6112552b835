// Stand-in for java.beans.PropertyChangeListener (the Java class library, served by IKVM in the product).
namespace java.beans
{
    public interface PropertyChangeListener : java.util.EventListener
    {
        void propertyChange(PropertyChangeEvent evt);
    }
}
