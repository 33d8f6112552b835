/*
 * Holds one page of results from an activity source: the fetched items, any error messages and a
 * descriptor for asking for the next page. Values are set once by a constructor and read back
 * through getters. The items-only constructor passes to the full one, leaving errors and the
 * next-page descriptor null.
 */
using System;

using System.Runtime.CompilerServices;

using com.daltedor.sharepoint.sidebar;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	[Signature("<TCollection:Ljava/lang/Object;>Ljava/lang/Object;")]
	public class ActivitySourceResult : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final), Signature("TTCollection;")]
		private object items;

		/// <summary>
		/// Null, not an empty array, when built with the items-only constructor, so callers of
		/// getErrors must allow for null.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string[] errors;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private object nextPageDescriptor;

		[Signature("()TTCollection;"), LineNumberTable(29)]
		public virtual object getItems()
		{
			return items;
		}

		[LineNumberTable(34)]
		public virtual string[] getErrors()
		{
			return errors;
		}

		[LineNumberTable(24)]
		public virtual object getNextPageDescriptor()
		{
			return nextPageDescriptor;
		}

		/// <summary>
		/// Stores the arguments as given, keeping the caller's errors array reference and checking
		/// nothing for null.
		/// </summary>
		[Signature("(TTCollection;[Ljava/lang/String;Ljava/lang/Object;)V"), LineNumberTable(new byte[]
		{
			159, 139, 162, 137, 104,
			104, 104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ActivitySourceResult(object items, string[] errors, object nextPageDescriptor)
		{
			this.items = items;
			this.errors = errors;
			this.nextPageDescriptor = nextPageDescriptor;
		}

		[Signature("(TTCollection;)V"), LineNumberTable(new byte[]
		{
			159, 139, 66, 108
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ActivitySourceResult(object items)
			: this(items, null, null)
		{
		}
	}
}
