/*
 * Holds two forms of one path, both computed once by FsUtil at construction: the path without its
 * schema and the path as a URL.
 */
namespace com.daltedor.contentlibrary.fileSystem
{
    public class FsPath
    {
        public string PathWithoutSchema { get; private set; }
        public string PathUrl { get; private set; }

        public FsPath(string path)
        {
            PathWithoutSchema = FsUtil.RemoveSchemaFromPath(path);
            PathUrl = FsUtil.ConvertToUrl(path);
        }
    }
}
