/*
 * Base for UI operations that use the social server's user profile cache; run fetches that cache
 * into a protected field that subclasses can read.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.social.cache;
using Object = java.lang.Object;

namespace com.daltedor.sharepoint.sidebar.social
{
	
	public class OperationWithSocialSite:UIOperationBase
	{
		
		protected internal UserProfilesCache _socialCache;

		[LineNumberTable(new byte[]{159, 139, 130, 106})]
		public OperationWithSocialSite(System.String name):base(name)
		{
		}

		[LineNumberTable(new byte[]{159, 138, 162, 108})]
		[Throws(new System.String[] {"java.lang.Throwable"})]
		protected internal override void  run()
		{
			// A subclass that overrides run should call this base first, or the cache field stays
			// unset.
			_socialCache = UserProfileHelper.getSocialServerCache();
		}
	}
}
