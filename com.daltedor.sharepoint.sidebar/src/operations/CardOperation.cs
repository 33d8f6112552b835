/*
 * Binds a social operation to a profile card: the card is stored at construction, user info is
 * read from it, and operation events are forwarded to it before the base event handling runs.
 */
using System;
using System.Runtime.CompilerServices;

using com.daltedor.sharepoint.sidebar.social.actions.events;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public abstract class CardOperation : SocialOperation
	{
		[Serializable]
		public class CardException : java.lang.Exception
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CardException() : this("")
			{
			}
			/// <summary>
			/// Chains to the two-argument constructor with a null cause; the parameterless
			/// constructor in turn passes an empty message here.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CardException(string message) : this(message, null)
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CardException(string message, System.Exception cause) : base(message, cause)
			{
			}
            protected CardException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		}

		internal com.daltedor.sharepoint.sidebar.controls.BaseProfileCard profileCard;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CardOperation(global::System.String name, com.daltedor.sharepoint.sidebar.controls.BaseProfileCard profileCard) : base(name)
		{
			this.profileCard = profileCard;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo getUserInfo()
		{
			// Delegates to the card with no null check, so a card given as null at construction
			// throws here.
			return this.profileCard.getUserInfo();
		}

		protected internal override void fireEvent(com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType eventType)
		{
			// A disposed card gets no callbacks, and event types other than ivp, ivq and ivr skip
			// the card too; base.fireEvent still runs in every case, after any card notification.
			if (!this.profileCard.isDisposed())
			{
				if (eventType == OperationEventType.ivp)
				{
					this.profileCard.operationAttempted(this);
				}
				else if (eventType == OperationEventType.ivq)
				{
					this.profileCard.operationSucceeded(this);
				}
				else if (eventType == OperationEventType.ivr)
				{
					this.profileCard.operationFailed(this);
				}
			}
			base.fireEvent(eventType);
		}

        /// <summary>
        /// Reads and writes the same profileCard field; only this class can set it.
        /// </summary>
        protected internal com.daltedor.sharepoint.sidebar.controls.BaseProfileCard _profileCard { get { return profileCard; } private set { profileCard = value; } }
	}
}
