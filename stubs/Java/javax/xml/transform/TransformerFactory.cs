// Stand-in for javax.xml.transform.TransformerFactory (the Java class library, served by IKVM in the product).
namespace javax.xml.transform
{
    public class TransformerFactory : java.lang.Object
    {
        protected TransformerFactory() { }

        public static TransformerFactory newInstance() => new TransformerFactory();

        // The identity transformer.
        public virtual Transformer newTransformer() => new Transformer();
    }
}
