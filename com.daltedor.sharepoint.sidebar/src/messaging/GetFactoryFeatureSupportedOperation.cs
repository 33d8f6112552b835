/*
 * Answers whether a named feature, given in the first message argument, is supported by some
 * content-site factory. The second argument picks the scope. If it is true, only the factories
 * matching the server types of configured sites are checked. Otherwise every registered factory is
 * checked. The search stops at the first factory whose property bag marks the feature true.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;
using IKVM.Runtime;
using java.util;
namespace com.daltedor.sharepoint.sidebar.messaging
{
	public class GetFactoryFeatureSupportedOperation : DirectMessage.Bool
	{
		public GetFactoryFeatureSupportedOperation()
		{
		}
		public override bool bHandle(string[] msg)
		{
			string feature = msg[0];
			// A true flag limits the check to configured sites, so a duplicate server type is
			// simply checked twice.
			if (com.daltedor.common.JTextUtil.isTrue(msg[1]))
			{
				List sitesConfigurationList = SiteHelper.getSitesConfigurationList();
				Iterator iterator = sitesConfigurationList.iterator();
				while (((global::java.util.Iterator)iterator).hasNext())
				{
					ISiteConfiguration siteConfiguration = (ISiteConfiguration)((global::java.util.Iterator)iterator).next();
					ContentSiteFactory factory = ContentSiteConnection.getFactory(siteConfiguration.getServerType());
					if (((PropertyBag)(ContentSiteFactory)(object)factory).isTrue(feature))
					{
						return true;
					}
				}
			}
			else
			{
				ContentSiteFactory[] factories = ContentSiteConnection.getFactories();
				ContentSiteFactory[] array = factories;
				foreach (ContentSiteFactory item in array)
				{
					if (((PropertyBag)item).isTrue(feature))
					{
						return true;
					}
				}
			}
			// Also reached when the list or array is empty.
			return false;
		}
	}
}
