/*
 * A person mentioned in an activity, held as display text, an optional email, a user name, a
 * ContentSite and a bold flag. The three- and four-argument constructors both end in the
 * five-argument one with a null email, and the three-argument one also sets bold to false.
 */
using java.lang;
using IKVM.Attributes;
using System.Runtime.CompilerServices;
using Enum = java.lang.Enum;

using ContentSite = com.daltedor.contentlibrary.ContentSite;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public partial class ProfileActivityParam : ActivityParam
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 136, 131, 68, 138, 104, 104, 105, 104
				})]
		public ProfileActivityParam(string text, string email, string userName, ContentSite site, bool bold)
			: base(text)
		{
			// Nothing is checked here. _email is null whenever a shorter constructor was used, so
			// callers of getEmail must allow for that.
			this._email = email;
			this._userName = userName;
			this._site = site;
			this.bold = bold;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 139, 163, 109
				})]
		public ProfileActivityParam(string text, string userName, ContentSite site)
			: this(text, userName, site, false)
		{
		}

		/// <summary>A profile known by user name only.</summary>
		public ProfileActivityParam(string text, string userName, ContentSite site, bool bold)
			: this(text, null, userName, site, bold)
		{
		}

		[LineNumberTable(35)]
		public virtual string getEmail()
		{
			return _email;
		}

		[LineNumberTable(40)]
		public virtual string getUserName()
		{
			return _userName;
		}

		/// <summary>
		/// Returns the site reference given to the constructor; it is neither copied nor replaced.
		/// </summary>
		[LineNumberTable(45)]
		public virtual ContentSite getSite()
		{
			return _site;
		}

		[LineNumberTable(50)]
		public virtual bool isBold()
		{
			return bold;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _email;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _userName;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ContentSite _site;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool bold;
	}
}
