/*
 * Supplies a pass-through RepeaterFilter: start and end do nothing and select accepts every item,
 * so a subclass overrides only the hooks it needs.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	using LineNumberTable = global::IKVM.Attributes.LineNumberTableAttribute;
	using MethodImpl = global::System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = global::System.Runtime.CompilerServices.MethodImplOptions;
	using Signature = global::IKVM.Attributes.SignatureAttribute;

	[Signature("<Item::Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterItem;>Ljava/lang/Object;Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterFilter<TItem;>;")]
	public class RepeaterFilterAdapter : java.lang.Object, RepeaterFilter
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(3)]
		public RepeaterFilterAdapter()
		{
		}

		/// <summary>
		/// Empty, like start, so a subclass that overrides either hook alone needs no base call.
		/// </summary>
		[LineNumberTable(7)]
		public virtual void end()
		{
		}

		[Signature("(TItem;)Z")]
		[LineNumberTable(11)]
		public virtual bool select(RepeaterItem item)
		{
			return true;
		}

		[LineNumberTable(16)]
		public virtual void start()
		{
		}

	}

}
