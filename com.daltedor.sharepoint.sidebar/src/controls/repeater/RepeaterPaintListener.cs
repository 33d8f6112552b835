/*
 * Receives an item and the Composite that shows it through onItemPaint, typed by the generic Item
 * parameter.
 */
using IKVM.Attributes;
using org.eclipse.swt.widgets;
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	[Signature("<Item::Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterItem;>Ljava/lang/Object;")]
	public interface RepeaterPaintListener
	{
		[Signature("(TItem;Lorg/eclipse/swt/widgets/Composite;)V")]
		void onItemPaint(RepeaterItem item, Composite control);
	}
}
