/*
 * Gives a library's root directory its own type while keeping all FsFolder behaviour unchanged.
 */
namespace com.daltedor.contentlibrary.fileSystem
{
	public class FsRootFolder : FsFolder
	{
		public FsRootFolder(string path, Folder parent, FsLibrary library)
		: base(path, parent, library)
		{
		}
	}
}
