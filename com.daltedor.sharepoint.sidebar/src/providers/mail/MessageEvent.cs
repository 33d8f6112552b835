/*
 * Carries a mail message source type up to the sidebar's generic Event, boxed as a
 * java.lang.Integer to match the Integer type argument, and can optionally carry an array of
 * contacts.
 */
using com.daltedor.obvaro.data;


namespace com.daltedor.sharepoint.sidebar.providers.mail
{
	[IKVM.Attributes.Signature("Lcom/daltedor/sharepoint/sidebar/events/Event<Ljava/lang/Integer;>;")]
	public class MessageEvent : com.daltedor.sharepoint.sidebar.events.@Event
	{
		/// <summary>
		/// The same boxed source type is passed as both base constructor arguments.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			140,
			130,
			117
		})]
		public MessageEvent(int messageSourceType) : 
			base(java.lang.Integer.valueOf(messageSourceType), java.lang.Integer.valueOf(messageSourceType))
		{
		}

		/// <summary>
		/// Here the contacts array goes to the base constructor in place of the repeated source
		/// type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			112
		})]
		public MessageEvent(int messageSourceType, com.daltedor.obvaro.data.IContact[] contacts) : 
			base(java.lang.Integer.valueOf(messageSourceType), contacts)
		{
		}
	}
}
