using BaseProfileCard = com.daltedor.sharepoint.sidebar.controls.BaseProfileCard;
using UserProperties = com.daltedor.contentlibrary.UserProperties;
using Point = org.eclipse.swt.graphics.Point;
using Shell = org.eclipse.swt.widgets.Shell;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using Messages = com.daltedor.sharepoint.social.profile.Messages;

	/// <summary>
	/// Changes the group and privacy of a colleague, chosen in the dialog: the colleague is removed
	/// quietly (edit mode) and added again with the new values.
	/// </summary>
	public class EditColleagueOperation : AddColleagueOperation
	{
		private readonly UserProperties _colleague;

		public EditColleagueOperation(BaseProfileCard profileCard, UserProperties colleague, Point location, Shell shell)
			: base("EditColleagueOperation", profileCard, location, shell)
		{
			_colleague = colleague;
		}

		protected internal override UserProperties getColleague()
		{
			return _colleague;
		}

		protected internal override void run()
		{
			string userName = getUserInfo().getUserName();
			_manager.removeColleague(userName, _colleague, true);
			_manager.addColleague(userName, _group, _privacy, _addToMyTeam);
		}

		protected internal override string getFailureMessage()
		{
			return Messages.FailedToEditColleague;
		}

		public override string getAttemptedMessage()
		{
			return Messages.Editing;
		}

		public override string getSucceededMessage()
		{
			return Messages.Edited;
		}
	}
}
