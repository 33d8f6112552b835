/*
 * Adapts ShareDialogBaseViewModel to the SuggestedViewModel interface that the suggestion provider
 * uses. Searches convert the scope string with ShareWithScope.toScope. The message and
 * minimum-length queries forward unchanged.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class SearchViewModelAdapter : java.lang.Object, SuggestedViewModel
	{
		internal ShareDialogBase owner;

		private ShareDialogBaseViewModel viewModel;

		internal SearchViewModelAdapter(ShareDialogBase owner, ShareDialogBaseViewModel viewModel)
		{
			this.owner = owner;
			this.viewModel = viewModel;
		}

		public virtual com.daltedor.social.ISharingAssignment[] searchPeopleOrCommunity(string term, string scope, bool fastList)
		{
			return viewModel.searchPeopleOrCommunity(term, ShareDialogBaseViewModel.ShareWithScope.toScope(scope), fastList);
		}

		public virtual string getSearchDirectoryOptionText()
		{
			return viewModel.getSearchDirectoryOptionText();
		}

		public virtual string getNoResultFoundMessage()
		{
			return viewModel.getNoResultFoundMessage();
		}

		public virtual int getMinSuggestionLength()
		{
			return viewModel.getMinSuggestionLength();
		}

		/// <summary>
		/// No prefix processing is done: the given text is the search term.
		/// </summary>
		public virtual string getTerm(string startsWith)
		{
			return startsWith;
		}
	}
}
