using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	/// <summary>
	/// Outlook item selection carrying the people of the item: e-mail addresses with their
	/// display names at the same index.
	/// </summary>
	public class PeopleSelectionEvent : OutlookItemSelectionEvent
	{
		private readonly string[] _emailAddresses;
		private readonly string[] _userNames;

		public PeopleSelectionEvent(string conversationIndex, string messageId, string subject, bool isDraftMail, int selectionCount, string outlookItemType, string[] emailAddresses, string[] userNames)
			: base(conversationIndex, messageId, subject, isDraftMail, selectionCount, outlookItemType)
		{
			_emailAddresses = emailAddresses;
			_userNames = userNames;
		}

		/// <summary>
		/// The joined addresses; null when the item has no people.
		/// </summary>
		public override string getSelectionKey()
		{
			return _emailAddresses.Length == 0 ? null : JTextUtil.join(";", (object[])_emailAddresses);
		}

		public override UserSelectionInfoResolver[] getUserResolvers()
		{
			UserSelectionInfoResolver[] resolvers = new UserSelectionInfoResolver[_emailAddresses.Length];
			for (int i = 0; i < resolvers.Length; i++)
			{
				string userName = i < _userNames.Length ? _userNames[i] : null;
				resolvers[i] = UserSelectionInfoResolverFactory.createProfileResolver(_emailAddresses[i], null, userName, true);
			}
			return resolvers;
		}
	}
}
