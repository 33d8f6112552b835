/*
 * A link in an activity: display text, a URL, an optional Runnable and a bold flag, all fixed at
 * construction.
 */
using System.Runtime.CompilerServices;
using java.lang;
using IKVM.Attributes;
using Enum = java.lang.Enum;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public class LinkActivityParam : ActivityParam
	{
		/// <summary>
		/// url and runnable are stored unchecked, so callers reading them must allow for null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 138, 131, 68, 138, 104, 104, 104, 104
				})]
		public LinkActivityParam(string text, string url, Runnable runnable, bool bold)
			: base(text)
		{
			this._url = url;
			this._bold = bold;
			this._runnable = runnable;
		}

		/// <summary>
		/// A plain link with no Runnable that is not bold, so getRunnable returns null for params
		/// built this way.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
						 {
					161, 140, 163, 109
				})]
		public LinkActivityParam(string text, string url)
			: this(text, url, null, false)
		{
		}

		[LineNumberTable(25)]
		public virtual string getUrl()
		{
			return _url;
		}

		[LineNumberTable(30)]
		public virtual bool isBold()
		{
			return _bold;
		}

		[LineNumberTable(35)]
		public virtual Runnable getRunnable()
		{
			return _runnable;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _url;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private bool _bold;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Runnable _runnable;
	}
}
