/*
 * Describes a downloadable view item with a size, an owning ViewItem and a flag for forcing a
 * local open. The Adapter makes getUnderlyingDownloadable and getRefreshedDownloadable return the
 * item itself, so subclasses override them only when another source must be fetched.
 */
using org.eclipse.core.runtime;
namespace com.daltedor.sharepoint.view
{
	public interface IDownloadableItem : IAccessibleItem
	{
		public abstract class Adapter : java.lang.Object, IDownloadableItem
		{
			public abstract string getName();
			public abstract string getAccessUrl(bool option);
			public abstract string getFullUrl();
			public abstract long getSize();
			public abstract ViewItem getOwner();
			public abstract bool forceOpenLocally();

			/// <summary>
			/// The progress monitor is not used here.
			/// </summary>
			public virtual IDownloadableItem getUnderlyingDownloadable(IProgressMonitor monitor)
			{
				return this;
			}

			public virtual IDownloadableItem getRefreshedDownloadable()
			{
				return this;
			}
		}

		bool forceOpenLocally();
		ViewItem getOwner();
		long getSize();
		IDownloadableItem getRefreshedDownloadable();

		IDownloadableItem getUnderlyingDownloadable(IProgressMonitor ipm);
	}
}
