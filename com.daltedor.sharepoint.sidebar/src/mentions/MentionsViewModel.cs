/*
 * Feeds mention suggestions from the share manager of a content site. Searches reach
 * getShareWithMatch only once the term has at least three characters. Messages come from
 * ShareDialogMessages, and getTerm defers to the helper so the term is read from its text up to
 * the caret.
 */
using com.daltedor.contentlibrary;
using com.daltedor.social;
using com.daltedor.sharepoint.sidebar.dialogs;

namespace com.daltedor.sharepoint.sidebar.mentions
{
	public class MentionsViewModel : java.lang.Object, SuggestedViewModel
	{
		private MentionsHelper _helper;

		private IFileShareManager _fileShareManager;

		public MentionsViewModel(MentionsHelper helper, ContentSite location)
		{
			_helper = helper;
			_fileShareManager = SiteHelper.getFileShareManager(location);
		}

		public virtual int getMinSuggestionLength()
		{
			return 3;
		}

		public virtual ISharingAssignment[] searchPeopleOrCommunity(string term, string scope, bool fastList)
		{
			// Shorter terms, including the empty term, return an empty array without querying the
			// share manager.
			if (term.Length >= getMinSuggestionLength())
			{
				return _fileShareManager.getShareWithMatch(scope, term, fastList, false);
			}
			else
			{
				return new ISharingAssignment[0];
			}
		}

		public virtual string getSearchDirectoryOptionText()
		{
			return ShareDialogMessages.SearchDirectory;
		}

		public virtual string getNoResultFoundMessage()
		{
			return ShareDialogMessages.NoResultFound;
		}

		public virtual string getTerm(string startsWith)
		{
			return _helper.getTerm(startsWith);
		}
	}
}
