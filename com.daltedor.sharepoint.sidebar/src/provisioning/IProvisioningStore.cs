/*
 * Adds the stored check-in and content-type prompt settings to a provisioning source.
 */
namespace com.daltedor.sharepoint.sidebar.provisioning {

	public interface IProvisioningStore : IProvisioningSource {

		/// <summary>
		/// NOTSET and NOTSETSTR mark a setting with no stored value, as int and string.
		/// </summary>
		public const int NOTSET                = -1;
		public const string NOTSETSTR          = "notset";
		public const string AskForContentTypeKey = "Sidebar.AskForContentTypeKey";
		public const string AskForCheckinKey   = "Sidebar.AskForCheckinKey";
		public const string WarnAboutCheckinKey= "Sidebar.WarnAboutCheckinKey";

		int getAskForCheckin();
		int getAskForContentType();
		int getWarnAboutCheckin();
	}
}
