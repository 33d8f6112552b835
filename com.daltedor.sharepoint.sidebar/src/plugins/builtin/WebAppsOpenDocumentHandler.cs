/*
 * Builds browser URLs that open, edit or create SharePoint documents in the web Office apps, then
 * hands them to WebUtils.browseTo. open and create are the entry points. Each asks getOpenUrl or
 * getCreateUrl for a URL, returns false when none can be built, and otherwise browses to it under
 * the owner's or folder's title. The URL starts as a template from DocumentType, or a fixed create
 * template for Office 365 sites, and its angle-bracket placeholders are filled from the item, its
 * site and its folder. Two regex patterns, compiled once in the static initializer, are shared by
 * these helpers.
 */
namespace com.daltedor.sharepoint.sidebar.plugins.builtin
{
	using System;
	using ikvm.runtime;
	
	
	public class WebAppsOpenDocumentHandler : java.lang.Object
	{
		
		/// <summary>
		/// Query parameter value for document links; the same literal is passed to
		/// replaceOrAddQueryParam in getOpenUrl.
		/// </summary>
		private const string OpenInOwaParam = "Web=1";
		
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.logging.Logger Log;
		
		private const string Create365 = "office365.create";
		
		private const string Create = ".create";
		
		private const string Edit = ".edit";
		
		private const string View = ".view";
		
		private const string sitePrefixRegex = "^http[s]?://[^/]+(.*)$";
		
		/// <summary>
		/// Matches an existing Web parameter up to the next ampersand, e.g. Web=0 in
		/// ?Web=0&amp;x=1. It is compiled case-insensitively, so WEB=0 matches too.
		/// </summary>
		private const string webParamRegex = "Web=[^&]+";
		
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.regex.Pattern sitePrefixPattern;
		
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.regex.Pattern webParamPattern;
		
		/// <summary>
		/// Chooses the edit template only when item is a DocumentItem owned by the current user and
		/// its extension supports the EditWebApps executer. Every other case, including a null
		/// item, uses the view template, and a null template means the type has no web app. The
		/// extension comes from docDownloadUrl when that is non-empty, otherwise from the item's
		/// access URL. docItemSiteUrl is read only when item is null.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 124, 98, 126, 104, 105, 110, 18, 194, 115, 
				100, 131, 108, 105, 114, 125, 108, 127, 29, 127, 
				16, 116, 116, 116, 190, 189, 112, 127, 44, 127, 
				41, 191, 39})]
		public static string getOpenUrl(global::com.daltedor.sharepoint.view.IDownloadableItem item, string docDownloadUrl, string docItemSiteUrl)
		{
			string extension = global::com.daltedor.common.JTextUtil.toLower(global::com.daltedor.common.JFileUtil.getFileExtension((!global::com.daltedor.common.JTextUtil.notEmpty(docDownloadUrl) ? item.getAccessUrl(false) : docDownloadUrl)));
			global::com.daltedor.utils.DocumentType documentType = global::com.daltedor.utils.DocumentType.fromExtension(extension);
			int documentBehavior = ((!(item is global::com.daltedor.sharepoint.view.DocumentItem) || !global::com.daltedor.sharepoint.sidebar.SideBarViewPart.supportsExecuter(extension, global::com.daltedor.utils.ShellExecuter.EditWebApps) || !((global::com.daltedor.sharepoint.view.DocumentItem)item).isOwnedByCurrentUser()) ? 0 : 1);
			string openUrl = ((documentBehavior == 0) ? documentType.ViewURL : documentType.EditURL);
			if (openUrl == null)
			{
				return null;
			}
			if (item is global::com.daltedor.sharepoint.view.DocumentItem)
			{
				global::com.daltedor.sharepoint.view.DocumentItem documentItem = (global::com.daltedor.sharepoint.view.DocumentItem)item;
				// Regular documents fill the template; document links reuse their own download URL
				// instead.
				if (documentItem.isFalse("document.IsDocumentLink"))
				{
					// Office 365 sites skip the template entirely and use the item's own OWA URL.
					if (documentItem.getSite() != null && ((global::com.daltedor.utils.IPropertiesBase)documentItem.getSite()).isTrue("PropIsOffice365"))
					{
						return documentItem.getOWAUrl(false);
					}
					// <site> is replaced as raw text, while the remaining placeholders go through
					// encodeAndreplace and are URL-encoded. <docUrl> is the site path prefix from
					// getSitePrefix, such as /sites/team/, followed by the item's path.
					string withSite = openUrl.Replace("<site>", documentItem.getSiteUrlFromSP());
					openUrl = encodeAndreplace(withSite, "<docUrl>", (new global::java.lang.StringBuilder()).append(getSitePrefix(documentItem)).append(documentItem.getPath()).toString());
					openUrl = encodeAndreplace(openUrl, "<location>", documentItem.getFolderPath());
					openUrl = encodeAndreplace(openUrl, "<showlocation>", documentItem.getParentUrl());
					openUrl = encodeAndreplace(openUrl, "<libraryId>", documentItem.getLibraryId());
					openUrl = encodeAndreplace(openUrl, "<documentId>", documentItem.getIdAsInt().ToString());
				}
				else
				{
					// A link is opened only when SiteHelper recognizes it, with its Web parameter
					// set to 1 through webParamPattern; unrecognized links yield null.
					return (!global::com.daltedor.sharepoint.sidebar.SiteHelper.isKnownLink(docDownloadUrl)) ? null : global::com.daltedor.common.JFileUtil.replaceOrAddQueryParam(docDownloadUrl, webParamPattern, "Web=1");
				}
			}
			else
			{
				// Non-document items, and a null item given only URLs, reach here always with the
				// view template. Here placeholders are replaced without encoding, and <location>
				// is not filled.
				string url = ((item == null) ? docDownloadUrl : item.getAccessUrl(true));
				object siteUrl = ((item == null) ? ((object)docItemSiteUrl) : ((global::com.daltedor.contentlibrary.ContentNode)item.getOwner().getSite()).getUrl());
				string withSite = openUrl.Replace("<site>", siteUrl.ToString());
				// Keeps the part of url after its top-level site URL.
				object docPath = url.Substring(global::com.daltedor.common.JWebUtil.getTopLevelSiteURL(url).Length);
				openUrl = withSite.Replace("<docUrl>", docPath.ToString());
				object folderUrl = url.Substring(0, url.LastIndexOf('/'));
				openUrl = openUrl.Replace("<showlocation>", folderUrl.ToString());
			}
			return openUrl;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 131, 98, 105, 100, 99, 114})]
		public static bool open(global::com.daltedor.sharepoint.view.IDownloadableItem item, string docDownloadUrl)
		{
			// Passes an empty site URL, which getOpenUrl reads only when item is null.
			string openUrl = getOpenUrl(item, docDownloadUrl);
			if (openUrl == null)
			{
				return false;
			}
			openInWeb(openUrl, item.getOwner().getTitle());
			return true;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 128, 162, 105, 100, 99, 109})]
		public static bool create(global::com.daltedor.contentlibrary.Folder target, string templateUrl)
		{
			string createUrl = getCreateUrl(target, templateUrl);
			if (createUrl == null)
			{
				return false;
			}
			openInWeb(createUrl, target.getTitle());
			return true;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(68)]
		public static string getOpenUrl(global::com.daltedor.sharepoint.view.IDownloadableItem item, string docDownloadUrl)
		{
			return getOpenUrl(item, docDownloadUrl, "");
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 129, 130, 111})]
		private static void openInWeb(string url, string title)
		{
			global::com.daltedor.sharepoint.sidebar.WebUtils.browseTo(url, title, Log);
		}
		
		/// <summary>
		/// Office 365 sites always get the fixed CreateNewDocument.aspx template. Other sites take
		/// CreateURL for the template file's extension, and null there means the type cannot be
		/// created in the browser. All four placeholders are replaced as raw text from the site,
		/// template, folder and library access URLs. A placeholder absent from the chosen template
		/// is left as is.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 110, 130, 127, 1, 109, 119, 100, 99, 127, 
				31, 127, 19, 127, 26, 127, 29})]
		private static string getCreateUrl(global::com.daltedor.contentlibrary.Folder target, string templateUrl)
		{
			int createBehavior = ((target.getSite() != null && ((global::com.daltedor.utils.IPropertiesBase)target.getSite()).isTrue("PropIsOffice365")) ? 1 : 0);
			string extension = global::com.daltedor.common.JTextUtil.toLower(global::com.daltedor.common.JFileUtil.getFileExtension(templateUrl));
			string createUrl = ((createBehavior == 0) ? global::com.daltedor.utils.DocumentType.fromExtension(extension).CreateURL : "<site>/_layouts/CreateNewDocument.aspx?id=<docUrl>&SaveLocation=<location>&Source=<library>/Forms/AllItems.aspx&DefaultItemOpen=1");
			if (createUrl == null)
			{
				return null;
			}
			object siteUrl = ((global::com.daltedor.contentlibrary.ContentNode)target.getSite()).getAccessUrl();
			object obj2 = createUrl.Replace("<site>", siteUrl.ToString());
			string withSite = obj2.ToString();
			object obj3 = templateUrl;
			object obj4 = withSite.Replace("<docUrl>", obj3.ToString());
			string withTemplate = obj4.ToString();
			object folderUrl = ((global::com.daltedor.contentlibrary.ContentNode)target).getAccessUrl();
			object obj6 = withTemplate.Replace("<location>", folderUrl.ToString());
			string withLocation = obj6.ToString();
			object libraryUrl = ((global::com.daltedor.contentlibrary.ContentNode)target.getLibrary()).getAccessUrl();
			object obj8 = withLocation.Replace("<library>", libraryUrl.ToString());
			return obj8.ToString();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(110)]
		private static string getSitePrefix(global::com.daltedor.sharepoint.view.ViewItem docItem)
		{
			return (new global::java.lang.StringBuilder()).append(match(docItem.getSiteUrlFromSP(), sitePrefixPattern)).append("/").toString();
		}
		
		/// <summary>
		/// The placeholder is compiled as a regex, which matches it literally because the
		/// placeholders passed in contain no metacharacters. Every occurrence is then replaced with
		/// the URL-encoded value.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 112, 130, 105, 104, 121})]
		private static string encodeAndreplace(string input, string template, string replacement)
		{
			replacement = global::com.daltedor.utils.Utils.URLEncode(replacement);
			global::java.util.regex.Pattern pattern = global::java.util.regex.Pattern.compile(template);
			global::java.util.regex.Matcher matcher = pattern.matcher(global::java.lang.CharSequence.Cast(input));
			return matcher.replaceAll(replacement);
		}
		
		/// <summary>
		/// Callers must pass input that matches the whole pattern, since group(1) throws
		/// IllegalStateException after a failed match.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 114, 162, 121, 104})]
		private static string match(string input, global::java.util.regex.Pattern pattern)
		{
			global::java.util.regex.Matcher matcher = pattern.matcher(global::java.lang.CharSequence.Cast(input));
			matcher.matches();
			return matcher.group(1);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 135, 162, 250, 72, 112, 241, 52})]
		static WebAppsOpenDocumentHandler()
		{
			// Runs once before first use, so the logger and both patterns are ready for every
			// static call.
			Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<WebAppsOpenDocumentHandler>.Value.getName());
			sitePrefixPattern = global::java.util.regex.Pattern.compile("^http[s]?://[^/]+(.*)$");
			webParamPattern = global::java.util.regex.Pattern.compile("Web=[^&]+", global::java.util.regex.Pattern.CASE_INSENSITIVE);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(28)]
		public WebAppsOpenDocumentHandler()
		{
		}
	}
}
