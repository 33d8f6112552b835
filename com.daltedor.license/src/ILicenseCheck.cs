/*
 * Defines the possible results of checking a jar's license and the contract for checking a feature
 * code's license, either directly or from a cached result, optionally collecting user messages.
 */
namespace com.daltedor.license
{
    public enum JarLicenseStatus
    {
        NoLicenseRequired,
        LicenseOk,
        LicenseNotFound,
        LicenseInvalid,
        FeatureInfoInvalid,
        LicenseExpired,
        MissingDependency
    }

    public interface ILicenseCheck
	{
        int CheckLicense(string featureCode, string[] usrMsg);
        int CheckCachedLicense(string featureCode);
        int CheckCachedLicense(string featureCode, string[] usrMsg);
    }
}
