/*
 * Builds an activity's display template and its parameter list together. Each displayable
 * parameter puts a numbered placeholder into the template, and that number is the parameter's
 * index in the list. Text is appended as given between placeholders. Callers interleave
 * append(string) and append(param) in display order, then read getTemplate and getParams.
 */
using System.Runtime.CompilerServices;
using ikvm.runtime;
using Obvaro.SDK.Social.Internal;
using com.daltedor.common;
using java.lang;
using java.util;
using IKVM.Attributes;
using Enum = java.lang.Enum;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	public class ActivityParamsBuilder : Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public ActivityParamsBuilder()
		{
			template = "";
			this.@params = new ArrayList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(28)]
		public virtual void append(IActivityParam param)
		{
			// Non-displayable params still take a list slot but get no placeholder, so numbers can
			// skip: a displayable param, then a non-displayable one, then a displayable one give
			// placeholders 0 and 2.
			if (param.isDisplayable())
			{
				string current = template;
				template = new StringBuilder(String.valueOf((object)current)).append("vmw__openparam__").append(@params.size()).append("vmw__closeparam__").toString();
			}
			this.@params.add(param);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(39)]
		public virtual void append(string text)
		{
			string current = template;
			template = new StringBuilder(String.valueOf((object)current)).append(text).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(48)]
		public virtual void appendNewLine(IActivityParam param)
		{
			// A newline separates this param from earlier content only when
			// JTextUtil.IsNullOrEmpty reports that the template already holds text.
			if (!JTextUtil.IsNullOrEmpty(template))
			{
				string current = template;
				template = new StringBuilder(String.valueOf((object)current)).append("\n").toString();
			}
			this.append(param);
		}

		[LineNumberTable(37)]
		public virtual string getTemplate()
		{
			return template;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(42)]
		public virtual IActivityParam[] getParams()
		{
			return (IActivityParam[])@params.toArray(new IActivityParam[0]);
		}

		[Modifiers(Modifiers.Family)]
		internal string template;
		[Modifiers(Modifiers.Family)]
		[Signature("Ljava/util/List<LObvaro/SDK/Social/Internal/IActivityParam;>;")]
		internal List @params;
	}
}
