/*
 * Carries a FiltersEventType through the sidebar event system; ActionsManager creates one with
 * FiltersChanged whenever its tool bar contents are replaced.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.externaltabs.actions
{
	
	[Signature("Lcom/daltedor/sharepoint/sidebar/events/Event<Lcom/daltedor/sharepoint/sidebar/externaltabs/actions/FiltersEventType;>;")]
	public class FiltersEvent : global::com.daltedor.sharepoint.sidebar.events.Event
	{
		/// <summary>
		/// The event holds no state of its own; the type passed here is its only payload.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 140, 98, 106
		})]
		public FiltersEvent(global::com.daltedor.sharepoint.sidebar.externaltabs.actions.FiltersEventType type) : base(type)
		{
		}
	}
}
