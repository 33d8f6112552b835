using com.daltedor.common;
using com.daltedor.sharepoint.view;
using org.eclipse.core.runtime;

namespace com.daltedor.sharepoint.sidebar.services
{
	/// <summary>
	/// Downloads documents of a server's libraries to local files (the resource provider of the
	/// server type hands it out).
	/// </summary>
	public class DownloadManager : java.lang.Object
	{
		public DownloadManager()
		{
		}

		/// <summary>
		/// Downloads the item from downloadUrl into targetPath, or into a temporary file named
		/// after the item when no path is given; returns the path written.
		/// </summary>
		public virtual string downloadDocument(IDownloadableItem item, string downloadUrl, string targetPath, IProgressMonitor monitor)
		{
			if (JTextUtil.IsNullOrEmpty(targetPath))
			{
				targetPath = JFileUtil.getTempFileName(item.getName());
			}
			return SharepointServices.downloadFile(item.getOwner().getLibrary(), downloadUrl, targetPath, item.getSize(), monitor);
		}
	}
}
