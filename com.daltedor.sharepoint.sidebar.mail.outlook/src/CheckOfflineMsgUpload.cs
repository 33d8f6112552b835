/*
 * Refuses uploads of message items whose destination folder belongs to an offline site, showing an
 * error when one is found; the check runs only while the offline-message setting and the base
 * adapter are both enabled.
 */
namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	using IKVM.Attributes;
	using Obvaro.SDK;
	using com.daltedor.sharepoint.sidebar.services;
	using com.daltedor.configurations;
	using java.util;
	using com.daltedor.contentlibrary;
	using com.daltedor.utils;
	
	public class CheckOfflineMsgUpload:UploadFilesAdapter
	{
		
		[LineNumberTable(14)]
		public CheckOfflineMsgUpload()
		{
		}
		
		[LineNumberTable(18)]
		public override  bool isEnabled()
		{
			if (UploadConfiguration.DisableOfflineMsgUpload.isTrue() && base.isEnabled())
			{
				return true;
			}
			return false;
		}
		
		[LineNumberTable(new byte[]{ 159, 137, 162, 104, 118, 127, 9, 113, 227, 61, 233, 69})]
		public override bool onBeforeUpload(IWrappedList items)
		{
			List uploadItems = items.GetJavaWrappedList();

			Iterator it = uploadItems.iterator();
			while (it.hasNext())
			{
				IUploadItemData item = (IUploadItemData) it.next();
				// Only message items are checked, so other upload items never cause a refusal.
				if (item is UploadMsgData)
				{
					// Items with no destination folder are skipped rather than refused.
					if (getDestinationFolder(item) != null && getDestinationFolder(item).getSite().isTrue("site.IsOffline"))
					{
						Sidebar.ShowErrorMessageBox(MailMessages.UploadOfflineMsgError);
						// Returns false at the first offline destination, without checking the
						// remaining items.
						return false;
					}
				}
				
			}
			return true;
		}
		
		[LineNumberTable(32)]
		public override int getPriority()
		{
			return 401;
		}
	}
}
