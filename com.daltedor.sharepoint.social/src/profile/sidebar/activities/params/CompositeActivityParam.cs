/*
 * Groups a template and its own params into one param whose isDisplayable returns false.
 * ActivityParamsBuilder.append therefore lists it without placing a placeholder in the outer
 * template.
 */
using System.Runtime.CompilerServices;
using Obvaro.SDK.Social.Internal;
using ikvm.runtime;
using java.lang;
using IKVM.Attributes;
using Enum = java.lang.Enum;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	[Implements("Obvaro.SDK.Social.Internal.IActivityParam", "Obvaro.SDK.Social.Internal.IActivityParamsProvider")]
	public class CompositeActivityParam : Object, IActivityParam, IActivityParamsProvider
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(24)]
		public CompositeActivityParam(string template, IActivityParam[] @params, string target)
		{
			this.template = template;
			this.@params = @params;
			this.target = target;
		}

		[LineNumberTable(22)]
		public virtual string getText()
		{
			// It has no plain text of its own; its content comes from getTemplateText and
			// getParams.
			return null;
		}

		[LineNumberTable(27)]
		public virtual string getTemplateText()
		{
			return template;
		}

		[LineNumberTable(32)]
		public virtual IActivityParam[] getParams()
		{
			// Returns the array given to the constructor, not a copy, so changes to its elements
			// show through.
			return @params;
		}

		[LineNumberTable(37)]
		public virtual string getTarget()
		{
			return target;
		}

		[LineNumberTable(42)]
		public virtual bool isDisplayable()
		{
			return false;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string template;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IActivityParam[] @params;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string target;
	}
}
