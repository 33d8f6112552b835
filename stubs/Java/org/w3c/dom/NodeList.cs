// Stand-in for org.w3c.dom.NodeList (the Java class library, served by IKVM in the product).
namespace org.w3c.dom
{
    public interface NodeList
    {
        int getLength();
        Node item(int index);
    }
}
