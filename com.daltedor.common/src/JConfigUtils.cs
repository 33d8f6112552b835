using java.io;
using java.util;

namespace com.daltedor.common
{
    /// <summary>Loads .properties configuration files.</summary>
    public class JConfigUtils : java.lang.Object
    {
        private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger("com.daltedor.common.JConfigUtils");

        /// <summary>The properties of a class resource (e.g. "/usage.properties"); empty when it is missing.</summary>
        public static Properties loadProperties(java.lang.Class clazz, string resource)
        {
            InputStream input = clazz.getResourceAsStream(resource);
            if (input == null)
            {
                Log.warning("Configuration resource not found: " + resource);
                return new Properties();
            }
            return loadProperties(input);
        }

        /// <summary>The properties read from the stream, which is closed afterwards; empty for no stream.</summary>
        public static Properties loadProperties(InputStream input)
        {
            Properties properties = new Properties();
            if (input == null) return properties;
            try
            {
                properties.load(input);
            }
            finally
            {
                input.close();
            }
            return properties;
        }
    }
}
