using com.daltedor.sharepoint.social.dialogs;
using BaseProfileCard = com.daltedor.sharepoint.sidebar.controls.BaseProfileCard;
using OperationEventType = com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType;
using Point = org.eclipse.swt.graphics.Point;
using Shell = org.eclipse.swt.widgets.Shell;
using Window = org.eclipse.jface.window.Window;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using Messages = com.daltedor.sharepoint.social.profile.Messages;

	/// <summary>
	/// Adds the card's person to the user's colleagues (or follows the person where the server
	/// follows people). With colleagues the group and privacy are asked in a dialog opened at the
	/// given point first.
	/// </summary>
	public class AddColleagueOperation : ColleagueOperation
	{
		private readonly Point _location;

		protected internal string _group;

		protected internal int _privacy;

		protected internal bool _addToMyTeam;

		public AddColleagueOperation(BaseProfileCard profileCard, Point location, Shell shell)
			: this("AddColleagueOperation", profileCard, location, shell)
		{
		}

		protected internal AddColleagueOperation(string name, BaseProfileCard profileCard, Point location, Shell shell)
			: base(name, profileCard, shell)
		{
			_location = location;
		}

		/// <summary>The colleague being edited, null when adding.</summary>
		protected internal virtual com.daltedor.contentlibrary.UserProperties getColleague()
		{
			return null;
		}

		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			if (!_useFollowNotation)
			{
				AddEditColleagueDialog dialog = new AddEditColleagueDialog(getShell(), _location, this, getColleague());
				if (dialog.open() != Window.OK)
				{
					return false;
				}
				_group = dialog.getGroup();
				_privacy = dialog.getPrivacy();
				_addToMyTeam = dialog.getAddToMyTeam();
			}
			fireEvent(OperationEventType.OperationAttempted);
			return true;
		}

		protected internal override void run()
		{
			_manager.addColleague(getUserInfo().getUserName(), _group, _privacy, _addToMyTeam);
		}

		protected internal override string getFailureMessage()
		{
			return !_useFollowNotation ? Messages.FailedToAddColleague : Messages.FailedToFollow;
		}

		public override string getAttemptedMessage()
		{
			return !_useFollowNotation ? Messages.Adding : Messages.Following;
		}

		public override string getSucceededMessage()
		{
			return !_useFollowNotation ? Messages.Added : Messages.Followed;
		}
	}
}
