using System.IO;

namespace com.daltedor.utils.ui
{
    /// <summary>
    /// Base of the image providers: finds the size to ask for and opens PNGs embedded under
    /// com.daltedor.utils.ui.Resources (the folder of Resources.Marker).
    /// </summary>
    public class BaseProvider
    {
        /// <summary>
        /// The largest of sizes (listed largest first) not above size; the smallest when size is
        /// below them all.
        /// </summary>
        public static int getImageSize(int[] sizes, int size)
        {
            foreach (int s in sizes)
            {
                if (s <= size)
                    return s;
            }
            return sizes[sizes.Length - 1];
        }

        public static string getImageName(string format, int size, string name)
        {
            return string.Format(format, size, name);
        }

        /// <summary>
        /// Null when no such image is embedded.
        /// </summary>
        public static Stream getImageStream(string name)
        {
            return typeof(Resources.Marker).Assembly.GetManifestResourceStream(typeof(Resources.Marker), name);
        }

        public static java.io.InputStream getJavaInputStream(Stream stream)
        {
            return stream == null ? null : new ikvm.io.InputStreamWrapper(stream);
        }
    }
}
