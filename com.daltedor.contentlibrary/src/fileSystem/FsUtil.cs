using System;
using System.IO;
using System.Security.Principal;
using System.Text.RegularExpressions;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.fileSystem
{
    public static class FsUtil
    {
        public const string FsCurrentUserStub = "CurrentFileSystemUser";
        public const string FsUriSchema = "file:///";
        public static void CopyStream(Stream input, Stream output)
        {
            // Copies in 8192-byte chunks until Read returns 0; neither stream is flushed, closed
            // or rewound.
            byte[] buffer = new byte[8192];
            int len = 0;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }
        }

        public static byte[] ConvertFilePathToByteArray(String path)
        {
            // A missing file gives an empty array, while a read failure is logged and gives null,
            // so callers can tell the two apart.
            if (!File.Exists(path))
                return new byte[0];

            byte[] binaryReader = null;
            try
            {

                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                using (BinaryReader br = new BinaryReader(fileStream))
                {
                long numBytes = new FileInfo(path).Length;
                // Reads the whole file in one call, using the length from FileInfo.
                binaryReader = br.ReadBytes((int)numBytes);
                fileStream.Close();
                fileStream.Dispose();
                br.Close();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error converting File {0} to byte array", path);
            }
            return binaryReader;
        }



        public static string GetCreator(string path)
        {
            // Reads the owner from the file's access control list and translates it to an account
            // name; any failure propagates to the caller.
            return File.GetAccessControl(path)
                .GetOwner(typeof (NTAccount))
                .ToString();
                
        }

        public static string RemoveSchemaFromPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            
            if (path.StartsWith(FsUriSchema))
            {
                // Replace removes every occurrence of the scheme, not only the leading one.
                var retVal = path.Replace(FsUriSchema, string.Empty);
                return retVal;
            }
            return path;
        }
        public static string AddSchemaToPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            
            if (path.StartsWith(FsUriSchema))
            {
                return path;
            }
            if (path.StartsWith(@"\"))
            {
                path = path.Substring(1);
            }
            else if (path.StartsWith("/"))
            {
                path = path.Substring(1);
            }
            return FsUriSchema + path;
        }
        public static string ConvertToUrl(string path)
        {
            path = AddSchemaToPath(path);
            path = path.Replace('\\', '/');
            return path;
        }
        public static string CombinePath(string firstSegment, string secondSegment)
        {
            secondSegment = secondSegment.TrimStart('/', '\\');
            if (firstSegment.Contains("\\"))
            {
                var retVal = firstSegment + "\\" + secondSegment.Replace('/', '\\');
                return retVal;
            }
            else
            {
                var retVal = firstSegment + "/" + secondSegment.Replace('\\', '/');
                return retVal;
            }
        }
        public static string replaceIllegalCharsFromFileName(string fileName, string replaceWith)
        {
            string invalidChars = new string(Path.GetInvalidFileNameChars());
            // Escaped invalid characters form a regex character class, so each invalid character
            // is replaced separately.
            var illegalInFileName = new Regex(string.Format(@"[{0}]", System.Text.RegularExpressions.Regex.Escape(invalidChars)));
            var newName = illegalInFileName.Replace(fileName, replaceWith);
            return newName;
        }
    }
}
