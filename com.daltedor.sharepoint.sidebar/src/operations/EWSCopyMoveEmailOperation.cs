/*
 * Copies or moves a set of mail items into a folder of a group's mailbox through Exchange Web
 * Services. The constructor only stores the folder id, the group, the items and the move flag. run
 * turns each item into its EWS id with the nested transformer and then makes one copyItem or
 * moveItem call, addressed by the group's email address. A failure is passed to the sidebar with
 * extra details added.
 */
using System;
using com.daltedor.common;
using com.daltedor.social;
using com.daltedor.sharepoint.services.EWS;
using com.daltedor.common.collections;


namespace com.daltedor.sharepoint.sidebar.operations
{
	public class EWSCopyMoveEmailOperation : SidebarOperation
	{
		private string _targetFolderId;

		private IOffice365Group _team;

		protected internal MailDocument[] _items;

		private bool _move;

		/// <summary>
		/// Chooses the moving or the copying progress text by the flag and fills in the group's
		/// display name, without needing an instance.
		/// </summary>
		public static string getTaskName(IOffice365Group team, bool move)
		{
			string format = !move ? SideBarMessages.CopyingEmailToTeamMailboxProgressMessage : SideBarMessages.MovingEmailToTeamMailboxProgressMessage;
			return JTextUtil.format(format, new object[]
			{
				team.getDisplayName()
			});
		}

		public EWSCopyMoveEmailOperation(string name, SideBarViewPart sidebar, string targetFolderId, IOffice365Group team, MailDocument[] items, bool move) : base(name, sidebar, 8, true, true)
		{
			this._targetFolderId = targetFolderId;
			this._team = team;
			this._items = items;
			this._move = move;
		}

		protected internal override void run()
		{
			base.run();
			// Maps each MailDocument to its EWS id, keeping the item order, and builds the typed
			// array that the Exchange call expects.
			ExchangeWebServices.EWSID[] ewsids = (ExchangeWebServices.EWSID[])JColl.collect(_items, new EWSIdTransformer(this)).toArray(new ExchangeWebServices.EWSID[0]);
			// One request carries all the ids, so the whole batch is copied or moved together.
			if (_move)
			{
				ExchangeWebServices.moveItem(_team.getEmailAddress(), _targetFolderId, ewsids);
			}
			else
			{
				ExchangeWebServices.copyItem(_team.getEmailAddress(), _targetFolderId, ewsids);
			}
		}

		protected internal override void onUIError(Exception ez)
		{
			_sidebar.informOnFailure(ez, JTextUtil.getMoreDetails(ez, SideBarMessages.FailedToMoveItemToGroupMailbox));
		}

		internal class EWSIdTransformer : java.lang.Object, Transformer
		{
			public virtual ExchangeWebServices.EWSID transform(MailDocument val)
			{
				return val.getEWSId();
			}

			internal EWSIdTransformer(EWSCopyMoveEmailOperation ewscmeo)
			{
				this._ewscmeo = ewscmeo;
			}

			/// <summary>
			/// The untyped Transformer entry point casts to MailDocument, so any other element type
			/// throws InvalidCastException.
			/// </summary>
			public virtual object transform(object obj)
			{
				return this.transform((MailDocument)obj);
			}

			internal EWSCopyMoveEmailOperation _ewscmeo;
		}
	}
}
