/*
 * Defines the event object for repeater notifications. Its only constructor takes a
 * RepeaterEventType and hands it to the base Event as a plain object, so that type is the event's
 * whole payload.
 */
namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	using Event = com.daltedor.sharepoint.sidebar.events.Event;
	using LineNumberTable = global::IKVM.Attributes.LineNumberTableAttribute;
	using MethodImpl = global::System.Runtime.CompilerServices.MethodImplAttribute;
	using MethodImplOptions = global::System.Runtime.CompilerServices.MethodImplOptions;
	using Signature = global::IKVM.Attributes.SignatureAttribute;

	[Signature("Lcom/daltedor/sharepoint/sidebar/events/Event<Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterEventType;>;")]
	public class RepeaterEvent : Event
	{

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 140, 130, 106 })]
		public RepeaterEvent(RepeaterEventType type) : base((object)type)
		{
		}

	}

}
