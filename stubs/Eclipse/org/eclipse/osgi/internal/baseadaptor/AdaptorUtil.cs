// Stand-in for org.eclipse.osgi.internal.baseadaptor.AdaptorUtil (Equinox): file helpers of the base adaptor.
namespace org.eclipse.osgi.@internal.baseadaptor
{
    public class AdaptorUtil : java.lang.Object
    {
        /// <summary>Copies the stream into the file and closes the stream.</summary>
        public static void readFile(java.io.InputStream @in, java.io.File file)
        {
            var output = new java.io.FileOutputStream(file);
            try
            {
                var buffer = new byte[8192];
                int count;
                while ((count = @in.read(buffer)) > 0) output.write(buffer, 0, count);
            }
            finally
            {
                output.close();
                @in.close();
            }
        }
    }
}
