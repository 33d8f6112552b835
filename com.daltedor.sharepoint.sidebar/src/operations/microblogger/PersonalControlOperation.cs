/*
 * Shared flow for posts launched from a personal control. onUIStart opens a MicroBloggerDialog
 * just below the control's parent; on OK it keeps the text in _message and fires ivp. fireEvent
 * turns operation event types into activity update events on the manager, then passes the type to
 * the inherited handler. Subclasses give the dialog's starting text through getOldStatus and may
 * fill postResult in run so it travels with the posted event.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.events.personal;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.actions.events;
using com.daltedor.social;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using org.eclipse.jface.window;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;


namespace com.daltedor.sharepoint.sidebar.operations.microblogger
{
	public abstract class PersonalControlOperation : MicroBloggerManagerOperation
	{
		internal PersonalControl _control;

		protected internal string _message;

		protected internal IListEntry postResult;

		private static int[] _eventTypeOrdinals;

		protected internal abstract string getOldStatus();

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static new void initializeClass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void fireEvent(OperationEventType eventType)
		{
			// Only ivp reaches case 1. Every other type, whether mapped to 2, 3 or left at 0,
			// takes the default branch.
			switch (getEventTypeOrdinals()[eventType.ordinal()])
			{
			case 1:
				_manager.fireEvent(new ActivityUpdateEvent(ActivityUpdateEventType.StatusUpdating, new ActivityUpdateEventData(_control)));
				break;
			default:
				{
					_manager.fireEvent(new ActivityUpdateEvent(ActivityUpdateEventType.StatusUpdated, new ActivityUpdateEventData(_control)));
					// With microblogger info, the event data carries the updated location, the
					// post result and an id made of the message plus the current time in
					// milliseconds. For example, "hi" at 1700000000000 gives "hi1700000000000",
					// and a null message gives a "null" prefix.
					ActivityUpdateEventData activityUpdateEventData = (_microBloggerInfo == null) ? new ActivityUpdateEventData(_control) : new ActivityUpdateEventData(_control, _microBloggerInfo.getUpdatedLocation(), new StringBuilder(String.valueOf(_message)).append(new Date().getTime()).toString(), postResult, null);
					_manager.fireEvent(new ActivityUpdateEvent(ActivityUpdateEventType.StatusUpdatePosted, activityUpdateEventData));
					break;
				}
			}
			base.fireEvent(eventType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int[] getEventTypeOrdinals()
		{
			int[] array = _eventTypeOrdinals;
			if (array != null)
			{
				return array;
			}
			// The table is built once and cached. It is sized to the enum so any ordinal indexes
			// it, and types not set below stay 0.
			int[] array2 = new int[OperationEventType.values().Length];
			try
			{
				// If this constant is missing at run time, NoSuchFieldError is swallowed and its
				// slot stays 0.
				array2[OperationEventType.ivp.ordinal()] = 1;
			}
			catch (NoSuchFieldError)
			{
			}
			try
			{
				array2[OperationEventType.ivr.ordinal()] = 3;
			}
			catch (NoSuchFieldError)
			{
			}
			try
			{
				array2[OperationEventType.ivq.ordinal()] = 2;
			}
			catch (NoSuchFieldError)
			{
			}
			return _eventTypeOrdinals = array2;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PersonalControlOperation(string name, IMicroBloggerInfo microBloggerInfo, PersonalControl personalControl)
			: base(name, microBloggerInfo, personalControl.getShell())
		{
			_control = personalControl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool onUIStart()
		{
			// The base start must succeed first because it sets _manager, which fireEvent below
			// uses.
			if (!base.onUIStart())
			{
				return false;
			}
			SideBarViewPart sidebarForShell = SideBarViewPart.getSidebarForShell(getShell());
			Composite parent = _control.getParent();
			Point point = parent.toDisplay(0, 0);
			// Places the dialog 25 pixels below the parent's top-left corner, in display
			// coordinates.
			point.y += 25;
			MicroBloggerDialog.ClassInit();
			MicroBloggerDialog microBloggerDialog = new MicroBloggerDialog(sidebarForShell.getDialogsShell(), point, getOldStatus(), _microBloggerInfo);
			if (microBloggerDialog.open() == Window.OK)
			{
				_message = microBloggerDialog.getText();
				fireEvent(OperationEventType.ivp);
				return true;
			}
			return false;
		}

		[HideFromJava]
		static PersonalControlOperation()
		{
			MicroBloggerManagerOperation.initializeClass();
		}

		protected internal PersonalControl _personalControl
		{
			[HideFromJava]
			get
			{
				return _control;
			}
			[HideFromJava]
			private set
			{
				_control = value;
			}
		}
	}
}
