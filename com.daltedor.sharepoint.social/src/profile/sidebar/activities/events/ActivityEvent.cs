/*
 * Wraps a sidebar Event keyed by ActivityEventType and carrying an ActivityEventData as its
 * payload.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.events;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.events
{
	[Signature("Lcom/daltedor/sharepoint/sidebar/events/Event<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/events/ActivityEventType;>;")]
	public class ActivityEvent : Event
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			140,
			98,
			107
		})]
		public ActivityEvent(ActivityEventType type, ActivityEventData data) : base(type, data)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(14)]
		public virtual ActivityEventData getActivityData()
		{
			// Casts the base event's data back to the type this class's constructor takes.
			return (ActivityEventData)this.getData();
		}
	}
}
