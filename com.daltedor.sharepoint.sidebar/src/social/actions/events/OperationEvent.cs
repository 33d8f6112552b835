/*
 * Defines an event, typed by OperationEventType, that carries a notifying operation.
 */
namespace com.daltedor.sharepoint.sidebar.social.actions.events
{
	using global::com.daltedor.sharepoint.sidebar.events;
	using global::com.daltedor.sharepoint.sidebar.operations;
	using global::ikvm.@internal;
	using global::IKVM.Attributes;
	using global::java.lang;

	[global::IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/events/Event<Lcom/daltedor/sharepoint/sidebar/social/actions/events/OperationEventType;>;")]
	public class OperationEvent : global::com.daltedor.sharepoint.sidebar.events.Event
	{
		/// <summary>
		/// Passes the type and the operation unchanged to the base Event constructor and stores
		/// nothing of its own.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 130, 107 })]
		public OperationEvent(global::com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType type, global::com.daltedor.sharepoint.sidebar.operations.NotifyingOperation op)
            : base(type, op) {
		}
	}
}
