/*
 * Listener for a RepeaterModel. itemAdded gets one new item, itemModified gets the old and new
 * item, itemRemoved gets the item with its index, and modelChanged gets the whole model.
 */
using IKVM.Attributes;
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	[Signature("<Item::Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterItem;>Ljava/lang/Object;")]
	public interface RepeaterModelChangedListener
	{
		[Signature("(TItem;)V")]
		void itemAdded(RepeaterItem item);

		[Signature("(TItem;TItem;)V")]
		void itemModified(RepeaterItem oldItem, RepeaterItem newItem);

		[Signature("(TItem;I)V")]
		void itemRemoved(RepeaterItem item, int index);

		[Signature("(Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterModel<TItem;>;)V")]
		void modelChanged(RepeaterModel model);
	}
}
