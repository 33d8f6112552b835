using com.daltedor.obvaro.data;

namespace com.daltedor.sharepoint.sidebar.providers.mail
{
	/// <summary>
	/// The profile values of a contact found through document updates: as for mail contacts, but
	/// its count is the documents activity count.
	/// </summary>
	public class DocumentUpdateUserProperties : MailUserProperties
	{
		public DocumentUpdateUserProperties(IContact contact) : base(contact)
		{
		}

		protected internal override string getActivityCountName()
		{
			return "DocumentsActivityCount";
		}
	}
}
