/*
 * Posts a comment on an existing post. The constructor wraps the post URI in a
 * CommentMicroBloggerInfo, and onUIStart opens an empty MicroBloggerDialog below the parent
 * control and keeps the entered text. run sends that text through the manager with the activity
 * type. onUISuccess shows a balloon when the server holds the comment for moderation. A 404 error
 * maps to an item-not-found message, and other errors are left to the configured resource
 * provider.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.actions.events;
using com.daltedor.social;
using com.daltedor.utils;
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
	public class PostCommentOperation : MicroBloggerManagerOperation
	{
		/// <summary>
		/// Text entered in the dialog; onUIStart sets it before run reads it.
		/// </summary>
		protected internal string _comment;

		private Control _parent;

		/// <summary>
		/// Entry returned by postComment; null until run assigns it.
		/// </summary>
		protected internal IListEntry postResult;

		private string activityType;

		/// <summary>
		/// When true, the branding provider may alter the dialog before it opens.
		/// </summary>
		private bool _shouldCustomizeMicroBloggerDialog;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static new void initializeClass()
		{
		}

		/// <summary>
		/// The dialog opens just below the parent control, on the post at postUri.
		/// </summary>
		public PostCommentOperation(string postUri, Control parent, string activityType, bool shouldCustomizeMicroBloggerDialog)
			: base("PostCommentOperation", createMicroBloggerInfo(postUri), parent.getShell())
		{
			_parent = parent;
			this.activityType = activityType;
			_shouldCustomizeMicroBloggerDialog = shouldCustomizeMicroBloggerDialog;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IMicroBloggerInfo createMicroBloggerInfo(string postUri)
		{
			// Supplies only the post URI and the dialog title; other members come from
			// IMicroBloggerInfo.Adapter.
			return new CommentMicroBloggerInfo(postUri);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			SideBarViewPart sidebarForShell = SideBarViewPart.getSidebarForShell(getShell());
			Control parent = _parent;
			Point point = parent.toDisplay(0, 0);
			point.y += 25;
			MicroBloggerDialog.ClassInit();
			// Null initial text opens the dialog empty, unlike UpdateStatusOperation, which starts
			// from the old status.
			MicroBloggerDialog microBloggerDialog = new MicroBloggerDialog(sidebarForShell.getDialogsShell(), point, null, _microBloggerInfo);
			if (_shouldCustomizeMicroBloggerDialog)
			{
				BrandingProvider.instance().customizeMicroBloggerDialog(microBloggerDialog);
			}
			// Cancelling returns false without storing any text or firing ivp.
			if (microBloggerDialog.open() == Window.OK)
			{
				_comment = microBloggerDialog.getText();
				fireEvent(OperationEventType.ivp);
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getFailureMessage()
		{
			return Messages.PostCommentOperation_Failed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void run()
		{
			postResult = _manager.postComment(_comment, _microBloggerInfo.getPostUri(), activityType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void onUISuccess()
		{
			base.onUISuccess();
			// The balloon appears only when the result's moderationStatus property equals
			// "pending". A null result shows nothing.
			if (postResult != null && JTextUtil.nullEquals(postResult.getStringProperty("moderationStatus"), "pending"))
			{
				SideBarViewPart sidebarForShell = SideBarViewPart.getSidebarForShell(getShell());
				sidebarForShell.showBalloonTip(Messages.Moderation, Messages.CommentPending, 2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string getErrorDetailsMessage(System.Exception e)
		{
			// A 404 status gets the item-not-found message. Every other error is described by the
			// resource provider for the social server configuration.
			if (ExceptionUtils.getStatusCode(e) == 404)
			{
				return Messages.ItemNotFoundMessage;
			}
			return ResourceProvider.instance(UserProfileHelper.getSocialServerConfiguration()).getErrorMessage(e, null);
		}

		public override string getAttemptedMessage()
		{
			return "PostCommentOperation Attempted Message";
		}

		public override string getSucceededMessage()
		{
			return "PostCommentOperation Succeeded Message";
		}

		[HideFromJava]
		static PostCommentOperation()
		{
			MicroBloggerManagerOperation.initializeClass();
		}

		/// <summary>
		/// Minimal microblogger info for comments: a fixed add-comment title and the URI of the
		/// post being commented on.
		/// </summary>
		internal class CommentMicroBloggerInfo : IMicroBloggerInfo.Adapter
		{
			private string _postUri;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal CommentMicroBloggerInfo(string str)
			{
				_postUri = str;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string getDialogTitle()
			{
				return Messages.PostCommentOperation_AddComment;
			}

			public override string getPostUri()
			{
				return _postUri;
			}
		}
	}
}
