/*
 * Holds the repeater's items as a java.util.List of the generic Item type and manages
 * RepeaterModelChangedListener registrations. The Signature attributes record the element and
 * listener type parameters that the raw .NET signatures drop.
 */
using IKVM.Attributes;
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	[Signature("<Item::Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterItem;>Ljava/lang/Object;")]
	public interface RepeaterModel
	{
		[Signature("()Ljava/util/List<TItem;>;")]
		global::java.util.List getItems();

		[Signature("(Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterModelChangedListener<TItem;>;)V")]
		void addModelChangedListener(RepeaterModelChangedListener listener);

		[Signature("(Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterModelChangedListener<TItem;>;)V")]
		void removeModelChangedListener(RepeaterModelChangedListener listener);
	}
}
