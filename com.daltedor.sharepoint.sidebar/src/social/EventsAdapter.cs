/*
 * Gives an implementation of the Events callbacks in which every handler does nothing, so a
 * subclass overrides only the notifications it needs: profile additions, modifications and
 * removals, the end signal, and query errors.
 */
namespace com.daltedor.sharepoint.sidebar.social
{
	
	/// <summary>
	/// Abstract even with no abstract members, so callers must subclass it, even without overrides.
	/// </summary>
	public abstract class EventsAdapter : global::java.lang.Object, global::com.daltedor.sharepoint.sidebar.social.Events
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
		[global::IKVM.Attributes.LineNumberTable(5)]
		public EventsAdapter() : base()
		{
		}

		[global::IKVM.Attributes.LineNumberTable(9)]
		public virtual void onAdd(global::com.daltedor.contentlibrary.UserProfile2 p)
		{
		}

		[global::IKVM.Attributes.LineNumberTable(13)]
		public virtual void onEnd()
		{
		}

		/// <summary>
		/// Left as is, errors from the query are silently dropped.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(17)]
		public virtual void onError(global::com.daltedor.sharepoint.sidebar.social.QueryOperator query, global::System.Exception cause)
		{
		}

		/// <summary>
		/// Gets both the previous and the current profile.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(21)]
		public virtual void onModify(global::com.daltedor.contentlibrary.UserProfile2 prev, global::com.daltedor.contentlibrary.UserProfile2 curr)
		{
		}

		[global::IKVM.Attributes.LineNumberTable(25)]
		public virtual void onRemove(global::com.daltedor.contentlibrary.UserProfile2 p)
		{
		}
	}
}
