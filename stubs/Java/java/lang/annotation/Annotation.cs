// Stand-in for java.lang.annotation.Annotation (the Java class library, served by IKVM in the product).
namespace java.lang.annotation
{
    public interface Annotation
    {
        Class annotationType();
    }
}
