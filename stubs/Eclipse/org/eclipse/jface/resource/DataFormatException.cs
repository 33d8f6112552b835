// Stand-in for org.eclipse.jface.resource.DataFormatException (JFace): a string that does not hold the expected value

namespace org.eclipse.jface.resource
{
    public class DataFormatException : java.lang.IllegalArgumentException
    {
        public DataFormatException() { }
        public DataFormatException(string message) : base(message) { }
    }
}
