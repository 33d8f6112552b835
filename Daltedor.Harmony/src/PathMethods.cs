using System;
using System.IO;
using System.Linq;
using log4net;

namespace Daltedor.Harmony
{
    public static class PathMethods
    {
        /// <summary>
        /// Characters Windows does not allow in a file name.
        /// </summary>
        private static readonly char[] IllegalFileNameChars =
            "\\/:*?\"<>|".ToCharArray().Concat(Enumerable.Range(0, 32).Select(c => (char)c)).ToArray();

        /// <summary>
        /// A new, not yet existing path in the temp folder with the given extension; the leading
        /// dot may be left out.
        /// </summary>
        public static string GetTempFileNameWithExtension(string extension)
        {
            if (!string.IsNullOrEmpty(extension) && !extension.StartsWith("."))
                extension = "." + extension;
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// Deletes the file if it exists; a failure is logged and not thrown.
        /// </summary>
        public static void SafeDelete(this string path, ILog log)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception ex)
            {
                if (log != null) log.Warn(string.Format("Failed deleting file '{0}'", path), ex);
            }
        }

        /// <summary>
        /// Replaces each character a file name may not hold with '_', e.g. "Re: a/b" gives
        /// "Re_ a_b".
        /// </summary>
        public static string CreateLegalFileName(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;
            var chars = name.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                if (Array.IndexOf(IllegalFileNameChars, chars[i]) >= 0)
                    chars[i] = '_';
            return new string(chars);
        }
    }
}
