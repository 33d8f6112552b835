/*
 * Generic over an Item type bound to RepeaterItem. start and end enclose a filtering pass, and
 * select returns whether one item passes.
 */
using IKVM.Attributes;
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	[Signature("<Item::Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterItem;>Ljava/lang/Object;")]
	public interface RepeaterFilter
	{
		void start();

		void end();

		[Signature("(TItem;)Z")]
		bool select(RepeaterItem item);
	}
}
