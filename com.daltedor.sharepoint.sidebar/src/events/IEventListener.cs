/*
 * Generic listener whose Signature attribute narrows handleEvent's parameter to the type argument
 * Evt, bound to Event.
 */
using System;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.events
{
	[Signature("<Evt:Lcom/daltedor/sharepoint/sidebar/events/Event;>Ljava/lang/Object;")]
	public interface IEventListener
	{
		[Signature("(TEvt;)V")]
		void handleEvent(global::com.daltedor.sharepoint.sidebar.events.Event e);
	}
}
