/*
 * Declares one parameterless callback, licenseChanged, which returns nothing.
 */
namespace com.daltedor.sharepoint.sidebar
{
	public interface ILicenseChanged
	{
		void licenseChanged();
	}
}
