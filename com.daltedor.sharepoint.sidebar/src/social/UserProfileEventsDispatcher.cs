/*
 * Notifies listeners, registered through the EventDispatcher base, that a user profile was
 * updated. A caller asks for the update, and the dispatcher wraps the profile in a runnable that
 * JUIUtil.asyncExec runs later. When that runnable runs, it fires a ProfileUpdateEvent to the
 * listeners.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.events;
using com.daltedor.sharepoint.sidebar.social.cache;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.social
{
	[Signature("Lcom/daltedor/sharepoint/sidebar/events/EventDispatcher<Lcom/daltedor/sharepoint/sidebar/social/ProfileUpdateEvent;Lcom/daltedor/sharepoint/sidebar/events/IEventListener<Lcom/daltedor/sharepoint/sidebar/social/ProfileUpdateEvent;>;>;")]
	public class UserProfileEventsDispatcher : EventDispatcher
	{
		[LineNumberTable(9)]
		public UserProfileEventsDispatcher()
		{
		}

		[LineNumberTable(new byte[] { 159, 139, 98, 143 })]
		public virtual void fireUpdateProfileEvent(UserProfile2 profile)
		{
			// The event is not fired here. A runnable holding this dispatcher and the profile is
			// handed to JUIUtil.asyncExec, and listeners are notified when it runs.
			JUIUtil.asyncExec(new ProfileUpdateRunnable(this, profile));
		}

		[EnclosingMethod(null, "fireUpdateProfileEvent", "(Lcom.daltedor.contentlibrary.UserProfile2;)V")]
		internal class ProfileUpdateRunnable : java.lang.Object, java.lang.Runnable
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal UserProfileEventsDispatcher dispatcher;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private UserProfile2 profile;

			[LineNumberTable(new byte[] { 159, 142, 98, 239, 76 })]
			internal ProfileUpdateRunnable(UserProfileEventsDispatcher uped, UserProfile2 up)
			{
				dispatcher = uped;
				profile = up;
			}

			[LineNumberTable(14)]
			public virtual void run()
			{
				// The profile is always sent as an Update event, and listeners get the same
				// profile reference that was passed to fireUpdateProfileEvent.
				dispatcher.fireEvent(new ProfileUpdateEvent(ProfileEventType.Update, profile));
			}
		}
	}
}
