/*
 * Notified when the check-in or content-type prompt settings change.
 */
namespace com.daltedor.sharepoint.sidebar.provisioning {

	public interface IProvisioningListener {
		
		void AskForCheckedInChanged();
		
		void WarnAboutCheckinChanged();
		
		void AskForContentTypeChanged();
	}
}
