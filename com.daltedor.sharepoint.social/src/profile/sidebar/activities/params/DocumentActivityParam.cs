/*
 * A document reference inside an activity: a display title, a URL and an optional IFavorite. Each
 * shorter constructor ends in the four-argument one, which fills fixTitle with false, the favorite
 * with null, or the URL from fav.getFullUrl().
 */
using com.daltedor.sharepoint.sidebar.favorites;
using ikvm.runtime;
using java.lang;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using Enum = java.lang.Enum;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public partial class DocumentActivityParam : ActivityParam
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
					 {
					161, 138, 143, 130, 109
				})]
		public DocumentActivityParam(string title, string url, IFavorite fav)
			: this(title, false, url, fav)
		{
		}

		/// <summary>
		/// It is static because it runs inside the base-constructor argument, before the instance
		/// exists.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
					 {
					161, 131, 195, 151, 67, 133, 250, 181, 99, 110,
					100, 120, 136
				})]
		private static string fixTitleIfRequired(string title, bool fixTitle)
		{
			// lastIndexOf returns -1 when there is no slash, so Substring(0) keeps the whole
			// title. "Docs/Q1/report.docx" becomes "report.docx", and a title ending in '/'
			// becomes empty.
			if (fixTitle)
			{
				int slash = String.instancehelper_lastIndexOf(title, '/');
				return title.Substring(slash + 1);
			}
			return title;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
					 {
					161, 139, 131, 109
				})]
		public DocumentActivityParam(string title, string url)
			: this(title, url, null)
		{
		}

		/// <summary>
		/// fav must be non-null, because getFullUrl is called on it while the base call is being
		/// built.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
					 {
					161, 137, 155, 117
				})]
		public DocumentActivityParam(string title, IFavorite fav)
			: this(title, false, fav.getFullUrl(), fav)
		{
		}

		/// <summary>With fixTitle a title given as a path keeps only its last part.</summary>
		public DocumentActivityParam(string title, bool fixTitle, string url, IFavorite fav)
			: base(fixTitleIfRequired(title, fixTitle))
		{
			_url = url;
			_fav = fav;
		}

		[LineNumberTable(35)]
		public virtual string getUrl()
		{
			return _url;
		}

		[LineNumberTable(40)]
		public virtual IFavorite getFavorite()
		{
			return _fav;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _url;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IFavorite _fav;
	}
}
