// Stand-in for org.w3c.dom.NamedNodeMap (the Java class library, served by IKVM in the product).
namespace org.w3c.dom
{
    public interface NamedNodeMap
    {
        int getLength();
        Node item(int index);
    }
}
