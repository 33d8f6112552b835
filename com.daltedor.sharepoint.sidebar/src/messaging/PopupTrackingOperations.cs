/*
 * Handles two direct messages that pass popup events to DisplayMessagesHandler. Created parses the
 * first two message parameters as long values, and Destroyed parses only the first.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public class PopupTrackingOperations
	{
		public class Created : DirectMessage.Void
		{
			public override void vHandle(string[] msgParams)
			{
				com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler.popupCreated(com.daltedor.common.ExtLONG.parseLONG(msgParams[0]), com.daltedor.common.ExtLONG.parseLONG(msgParams[1]));
			}
		}

		public class Destroyed : DirectMessage.Void
		{
			public override void vHandle(string[] msgParams)
			{
				com.daltedor.sharepoint.sidebar.toolkit.DisplayMessagesHandler.popupDestroyed(com.daltedor.common.ExtLONG.parseLONG(msgParams[0]));
			}
		}
	}
}
