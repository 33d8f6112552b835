/*
 * A suggestions event whose payload is a string, passed as the second argument to the base Event
 * constructor with null as the first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
namespace com.daltedor.sharepoint.sidebar.suggestions
{
	[Signature("Lcom/daltedor/sharepoint/sidebar/events/Event<Ljava/lang/String;>;")]
	[SourceFile("SuggestionEvent.java")]
	public class SuggestionEvent : global::com.daltedor.sharepoint.sidebar.events.Event
	{
		[LineNumberTable(new byte[]
		{
			159,
			140,
			98,
			107
		})]
		public SuggestionEvent(string data) : base(null, data)
		{
		}
	}
}
