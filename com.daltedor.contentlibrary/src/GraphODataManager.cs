/*
 * Base for managers that talk to Graph: the constructor stores the site and looks up a client id
 * from the site's URL once, for subclasses to reuse.
 */
using com.daltedor.utils;
using com.daltedor.configurations;
using com.daltedor.utils.log;
using com.daltedor.sharepoint.services.microsoftgraph;

namespace com.daltedor.contentlibrary
{
	abstract class GraphODataManager
	{
		protected readonly sharepoint.SPSite Site;
		protected readonly object ClientId;

		internal GraphODataManager(sharepoint.SPSite site)
		{
			Site = site;
			ClientId = MicrosoftGraphAuthentication.getClientId(site.getUrl());
		}
	}
}
