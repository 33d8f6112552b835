/*
 * Base for the params that fill an activity's template text, with text that is never null after
 * construction and shown by default.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.lang;
using Obvaro.SDK.Social.Internal;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public abstract class ActivityParam : java.lang.Object, IActivityParam
	{
		internal string _text;

		[LineNumberTable(20)]
		public virtual string getText()
		{
			return this._text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			139,
			98,
			137,
			114
		})]
		public ActivityParam(string text)
		{
			// A null text becomes the empty string, so getText and toString return "" rather than
			// null.
			this._text = ((text == null) ? "" : text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(25)]
		public override string toString()
		{
			return this.getText();
		}

		[LineNumberTable(30)]
		public virtual bool isDisplayable()
		{
			// Virtual; this default makes every param shown unless a subclass overrides it.
			return true;
		}
	}
}
