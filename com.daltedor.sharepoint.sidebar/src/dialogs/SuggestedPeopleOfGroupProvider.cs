/*
 * Supplies people-or-community suggestions for a type-ahead field. It returns nothing
 * synchronously and delivers results through the callback passed to getStartWithLabels. Each call
 * turns the input into a term via the view model, stores it and schedules a SearchJob, which calls
 * searchPeopleOrCommunity with the current scope and fastList flag. The hits go to a
 * ResultsRunnable through JUIUtil.syncExec, which appends a search-directory row or a not-found
 * row before calling the callback. A new term resets fastList from the scope, and searchDirectory
 * clears it.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public partial class SuggestedPeopleOfGroupProvider : global::java.lang.Object, com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider
	{
		private SuggestedViewModel viewModel;

		private ShareDialogBaseViewModel.ShareWithScope searchScope;

		/// <summary>
		/// While true, searches run in the scope's fast-list mode, and only then can a
		/// search-directory row be offered.
		/// </summary>
		private bool fastList;

		/// <summary>
		/// This is the last term from the view model. When it is null, no search is scheduled.
		/// </summary>
		private string term;

		public SuggestedPeopleOfGroupProvider(SuggestedViewModel viewModel, ShareDialogBaseViewModel.ShareWithScope searchScope)
		{
			this.viewModel = viewModel;
			this.searchScope = searchScope;
		}

		public virtual void setSearchScope(ShareDialogBaseViewModel.ShareWithScope searchScope)
		{
			this.searchScope = searchScope;
		}

		/// <summary>
		/// SearchDirectoryEntry, TextDummyEntry and NotFoundEntry also count as dummies, since all
		/// derive from DummyListEntry.
		/// </summary>
		public virtual bool isDummy(com.daltedor.social.ISharingAssignment item)
		{
			return item is SuggestedPeopleOfGroupProvider.DummyListEntry;
		}

		public virtual bool isTextDummyEntry(com.daltedor.social.ISharingAssignment item)
		{
			return item is SuggestedPeopleOfGroupProvider.TextDummyEntry;
		}

		public virtual bool isSearchDirectoryEntry(com.daltedor.social.ISharingAssignment item)
		{
			return item is SuggestedPeopleOfGroupProvider.SearchDirectoryEntry;
		}

		public virtual void searchDirectory()
		{
			// This only clears the flag. A later getStartWithLabels call with an unchanged term
			// keeps it false, so that search runs in full mode and offers no search-directory row.
			fastList = false;
		}

		public virtual SuggestedPeopleOfGroupProvider.SearchDirectoryEntry createSearchDirectoryEntry(string text)
		{
			return new SuggestedPeopleOfGroupProvider.SearchDirectoryEntry(this, text);
		}

		/// <summary>
		/// These static accessors let the nested SearchJob and ResultsRunnable read the provider's
		/// fields.
		/// </summary>
		internal static bool accessFastList(SuggestedPeopleOfGroupProvider spogp)
		{
			return spogp.fastList;
		}

		/// <summary>
		/// A subclass can override this hook to suppress the search-directory row. Here it always
		/// returns true.
		/// </summary>
		protected internal virtual bool shouldAddSearchDirectoryEntry()
		{
			return true;
		}

		internal static string accessTerm(SuggestedPeopleOfGroupProvider spogp)
		{
			return spogp.term;
		}

		internal static SuggestedViewModel accessViewModel(SuggestedPeopleOfGroupProvider spogp)
		{
			return spogp.viewModel;
		}

		internal static ShareDialogBaseViewModel.ShareWithScope accessSearchScope(SuggestedPeopleOfGroupProvider spogp)
		{
			return spogp.searchScope;
		}

		public virtual string getLabel(com.daltedor.social.ISharingAssignment term)
		{
			// Example: Title "Team" with an empty PROP_EMAIL gives "Team", and with a non-empty
			// value gives "Team <value>".
			string @string = term.Properties.getString("PROP_EMAIL");
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(@string))
			{
				return term.Title;
			}
			return com.daltedor.common.JTextUtil.format("{0} <{1}>", new object[]
			{
				term.Title,
				@string
			});
		}

		public virtual global::org.eclipse.swt.graphics.Image getImage(com.daltedor.social.ISharingAssignment term)
		{
			return null;
		}

		/// <summary>
		/// userInput and withPath are ignored.
		/// </summary>
		public virtual string getLabel(com.daltedor.social.ISharingAssignment term, string userInput, bool withPath)
		{
			return getLabel(term);
		}

		public virtual com.daltedor.social.ISharingAssignment[] toArray(global::java.util.List items)
		{
			// The sized, typed array lets List.toArray return an ISharingAssignment[] that the
			// cast accepts.
			com.daltedor.social.ISharingAssignment[] array = new com.daltedor.social.ISharingAssignment[items.size()];
			return (com.daltedor.social.ISharingAssignment[])items.toArray((object[])array);
		}

		public virtual com.daltedor.social.ISharingAssignment[] getStartWithLabels(string startsWith, com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.Callback cb)
		{
			// fastList is recomputed from the scope only when a non-null term differs from the
			// stored one, so repeating a term keeps a reset made by searchDirectory. A null term
			// is stored as null and schedules nothing.
			string term = viewModel.getTerm(startsWith);
			if (term != null && !global::java.lang.String.instancehelper_equals(term, this.term))
			{
				fastList = searchScope.supportsFastList();
			}
			this.term = term;
			if (this.term != null)
			{
				// Results arrive later through cb, and the empty array returned below is only the
				// synchronous answer.
				new SuggestedPeopleOfGroupProvider.SearchJob(this, true, cb).schedule();
			}
			return new com.daltedor.social.ISharingAssignment[0];
		}

		public virtual com.daltedor.social.ISharingAssignment[] getMatchLabels(string label)
		{
			// There is no synchronous matching, so results come only through getStartWithLabels.
			return new com.daltedor.social.ISharingAssignment[0];
		}

		public virtual com.daltedor.social.ISharingAssignment getDummyItem(string label)
		{
			// Typed text is wrapped so that isTextDummyEntry can tell it apart from real
			// assignments.
			return new SuggestedPeopleOfGroupProvider.TextDummyEntry(this, label);
		}

		public virtual bool isSingleLabel()
		{
			return true;
		}

		public virtual bool isNotFoundEntry(com.daltedor.social.ISharingAssignment item)
		{
			return item is SuggestedPeopleOfGroupProvider.NotFoundEntry;
		}

		public virtual bool initialize()
		{
			return true;
		}

		public virtual bool hasImages()
		{
			return false;
		}

		public virtual bool isDummy(object obj)
		{
			// These object overloads cast to ISharingAssignment, so any other argument throws
			// InvalidCastException.
			return isDummy((com.daltedor.social.ISharingAssignment)obj);
		}

		public virtual global::org.eclipse.swt.graphics.Image getImage(object obj)
		{
			return getImage((com.daltedor.social.ISharingAssignment)obj);
		}

		public virtual string getLabel(object obj, string str, bool b)
		{
			return getLabel((com.daltedor.social.ISharingAssignment)obj, str, b);
		}

		public virtual string getLabel(object obj)
		{
			return getLabel((com.daltedor.social.ISharingAssignment)obj);
		}

		object[] com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.getStartWithLabels(string a, com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.Callback b)
		{
			// The explicit interface members forward to the typed versions, and array covariance
			// lets ISharingAssignment[] serve as object[].
			return getStartWithLabels(a, b);
		}

		object[] com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.getMatchLabels(string a)
		{
			return getMatchLabels(a);
		}

		object com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.getDummyItem(string a)
		{
			return getDummyItem(a);
		}

		object[] com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.toArray(global::java.util.List a)
		{
			return toArray(a);
		}

		internal partial class SearchJob : com.daltedor.common.SecondJob
		{
			internal SuggestedPeopleOfGroupProvider provider;

			private com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.Callback callback;

			internal static SuggestedPeopleOfGroupProvider accessProvider(SuggestedPeopleOfGroupProvider.SearchJob spogp)
			{
				return spogp.provider;
			}

			protected internal override void run()
			{
				// The term is read once: the UI thread may clear it while this job runs.
				string term = SuggestedPeopleOfGroupProvider.accessTerm(provider);
				// A null term yields an empty list without a query. Arrays.asList is fixed-size,
				// so the hits are copied into an ArrayList that ResultsRunnable can add rows to.
				global::java.util.ArrayList arrayList = new global::java.util.ArrayList((global::java.util.Collection)global::java.util.Arrays.asList((object[])(term == null ? new com.daltedor.social.ISharingAssignment[0] : SuggestedPeopleOfGroupProvider.accessViewModel(provider).searchPeopleOrCommunity(term, SuggestedPeopleOfGroupProvider.accessSearchScope(provider).getScope(), SuggestedPeopleOfGroupProvider.accessFastList(provider)))));
				// The list is handed over together with this job's callback.
				com.daltedor.common.JUIUtil.syncExec((global::java.lang.Runnable)new SuggestedPeopleOfGroupProvider.SearchJob.ResultsRunnable(this, arrayList, callback));
			}

			internal class ResultsRunnable : global::java.lang.Object, global::java.lang.Runnable
			{
				internal SuggestedPeopleOfGroupProvider.SearchJob job;

				private global::java.util.List results;

				private com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.Callback callback;

				internal ResultsRunnable(SuggestedPeopleOfGroupProvider.SearchJob spogp, global::java.util.List l, com.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider.Callback islpc)
				{
					job = spogp;
					results = l;
					callback = islpc;
				}

				public virtual void run()
				{
					// The search-directory row needs fast-list mode, the subclass hook, a term at
					// least getMinSuggestionLength long and non-empty option text. These checks
					// read the provider's current term, which may differ from the one searched.
					if (SuggestedPeopleOfGroupProvider.accessFastList(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job)) && SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job).shouldAddSearchDirectoryEntry() && SuggestedPeopleOfGroupProvider.accessTerm(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job)) != null && global::java.lang.String.instancehelper_length(SuggestedPeopleOfGroupProvider.accessTerm(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job))) >= SuggestedPeopleOfGroupProvider.accessViewModel(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job)).getMinSuggestionLength() && com.daltedor.common.JTextUtil.notEmpty(SuggestedPeopleOfGroupProvider.accessViewModel(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job)).getSearchDirectoryOptionText()))
					{
						results.add(new SuggestedPeopleOfGroupProvider.SearchDirectoryEntry(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job), SuggestedPeopleOfGroupProvider.accessViewModel(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job)).getSearchDirectoryOptionText()));
					}
					// This runs after the directory row may have been added, so not-found appears
					// only when nothing was found and no directory row was offered. Example: with
					// a minimum of 3, "ab" with no hits gives an empty array, while "abc" with no
					// hits and fastList false gives one NotFoundEntry.
					if (results.size() == 0 && SuggestedPeopleOfGroupProvider.accessTerm(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job)) != null && global::java.lang.String.instancehelper_length(SuggestedPeopleOfGroupProvider.accessTerm(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job))) >= SuggestedPeopleOfGroupProvider.accessViewModel(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job)).getMinSuggestionLength())
					{
						results.add(new SuggestedPeopleOfGroupProvider.NotFoundEntry(SuggestedPeopleOfGroupProvider.SearchJob.accessProvider(job)));
					}
					// The list is converted to a typed array for the callback.
					callback.done((com.daltedor.social.ISharingAssignment[])results.toArray((object[])new com.daltedor.social.ISharingAssignment[0]));
				}
			}
		}

		/// <summary>
		/// This is the base of every placeholder row. The label becomes the Title, which getLabel
		/// shows when the entry has no PROP_EMAIL.
		/// </summary>
		public class DummyListEntry : com.daltedor.social.SharingAssignment
		{
			internal SuggestedPeopleOfGroupProvider owner;

			public DummyListEntry(SuggestedPeopleOfGroupProvider spogp, string label)
				: base((string)null, 1, 4, 0)
			{
				owner = spogp;
				base.Title = label;
			}
		}

		/// <summary>
		/// isSearchDirectoryEntry recognizes this row, and ResultsRunnable labels it with the view
		/// model's option text.
		/// </summary>
		public class SearchDirectoryEntry : SuggestedPeopleOfGroupProvider.DummyListEntry
		{
			internal SuggestedPeopleOfGroupProvider searchOwner;

			public SearchDirectoryEntry(SuggestedPeopleOfGroupProvider spogp, string label)
				: base(spogp, label)
			{
				searchOwner = spogp;
			}
		}

		/// <summary>
		/// This wraps typed text from getDummyItem, and isTextDummyEntry recognizes it by type.
		/// </summary>
		internal class TextDummyEntry : SuggestedPeopleOfGroupProvider.DummyListEntry
		{
			internal SuggestedPeopleOfGroupProvider textOwner;

			public TextDummyEntry(SuggestedPeopleOfGroupProvider spogp, string label)
				: base(spogp, label)
			{
				textOwner = spogp;
			}
		}

		internal partial class NotFoundEntry : SuggestedPeopleOfGroupProvider.DummyListEntry
		{
			/// <summary>
			/// NotFoundEntry is the row ResultsRunnable adds when a long-enough term finds nothing,
			/// and isNotFoundEntry matches it by type.
			/// </summary>
			internal SuggestedPeopleOfGroupProvider notFoundOwner;
		}
	}
}
