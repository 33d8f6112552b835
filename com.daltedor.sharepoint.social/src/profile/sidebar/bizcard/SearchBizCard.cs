/*
 * Business card variant whose only change from the dynamic card is turning off the status label.
 * Its class logger is set up the same way as in the other cards, with a lazily created caller
 * identity.
 */
using ikvm.@internal;
using IKVM.Attributes;
namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	public class SearchBizCard : DynamicBizCard
	{
		private static readonly java.util.logging.Logger Log;

		private static CallerID callerId;

		[LineNumberTable(new byte[]
		{
			159, 138, 66, 108
		})]
		public SearchBizCard(com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo userInfo, org.eclipse.swt.events.SelectionListener nameSelectionListener, org.eclipse.swt.widgets.Composite parent) : base(userInfo, nameSelectionListener, parent)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 139, 71, 26
		})]
		static SearchBizCard()
		{
			SearchBizCard.Log = java.util.logging.Logger.getLogger(ClassLiteral<SearchBizCard>.Value.getName(), SearchBizCard.getCallerId());
		}

		/// <summary>
		/// Returning false tells the base card not to show a status label for search results.
		/// </summary>
		[LineNumberTable(21)]
		protected internal override bool showStatusLabel()
		{
			return false;
		}

		/// <summary>
		/// Creates the caller identity on first call and returns the same instance afterwards.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (SearchBizCard.callerId == null)
			{
				SearchBizCard.callerId = new SearchBizCard.CallerIdImpl();
			}
			return SearchBizCard.callerId;
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
