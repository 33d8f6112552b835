/*
 * Builds the Composite that shows one repeater item inside a given parent. The Signature attribute
 * types the item as the generic Item, bound to RepeaterItem.
 */
using IKVM.Attributes;
using org.eclipse.swt.widgets;
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	[Signature("<Item::Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterItem;>Ljava/lang/Object;")]
	public interface RepeaterItemTemplate
	{
		[Signature("(Lorg/eclipse/swt/widgets/Composite;TItem;)Lorg/eclipse/swt/widgets/Composite;")]
		Composite createControl(Composite parent, RepeaterItem item);
	}
}
