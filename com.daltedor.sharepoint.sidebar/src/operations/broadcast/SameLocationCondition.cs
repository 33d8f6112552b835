/*
 * Decides whether a target sidebar's navigation points at the same place as a stored source
 * navigation. Query navigation on either side never matches, and location URLs that are equal
 * ignoring case match at once. Otherwise both sides need a URL, the same site URL and a library,
 * and one side must use a recursive view whose URL is a prefix of the other side's URL.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.broadcast;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using java.lang;
using java.util;
using IKVM.Attributes;

using System.Runtime.CompilerServices;


namespace com.daltedor.sharepoint.sidebar.operations.broadcast
{
	public class SameLocationCondition : Object, IOperationCondition
	{
		private INavigationData _sourceData;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SameLocationCondition(INavigationData sourceData)
		{
			_sourceData = sourceData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string getUrl(INavigationData data)
		{
			ViewItem location = data.getLocation();
			// A missing location becomes an empty string, so match treats it as having no URL.
			return location == null ? "" : location.getFullUrl();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool match(SidebarModel targetModel)
		{
			INavigationData navigationData = targetModel.getNavigationContent().getNavigationData();
			if (navigationData.isQuery() || _sourceData.isQuery())
			{
				return false;
			}
			string url = getUrl(_sourceData);
			string url2 = getUrl(navigationData);
			// Two empty URLs are not counted as equal here; they fall through to the empty check
			// below and fail.
			if (JTextUtil.notEmpty(url) && String.instancehelper_equalsIgnoreCase(url, url2))
			{
				return true;
			}
			if (JTextUtil.IsNullOrEmpty(url) || JTextUtil.IsNullOrEmpty(url2))
			{
				return false;
			}
			if (!String.instancehelper_equalsIgnoreCase(_sourceData.getSite().getUrl(), navigationData.getSite().getUrl()))
			{
				return false;
			}
			if (_sourceData.getLibrary() == null || navigationData.getLibrary() == null)
			{
				return false;
			}
			int num = 0;
			// A recursive source view covers targets below it: source /a/Docs and target
			// /a/Docs/Sub set the flag if urlStartsWith accepts that prefix. The reverse test
			// covers a recursive target view.
			if (NavigationContent.isRecursiveView(_sourceData.getView()))
			{
				num |= (JFileUtil.urlStartsWith(url2, url) ? 1 : 0);
			}
			if (NavigationContent.isRecursiveView(navigationData.getView()))
			{
				num |= (JFileUtil.urlStartsWith(url, url2) ? 1 : 0);
			}
			return num != 0;
		}
	}
}
