/*
 * License contract: get information text, install a license, check whether to disable, and a
 * change event.
 */
using System;

namespace Daltedor.Harmony
{
    public interface ILicenseManager
    {
        event EventHandler LicenseChanged;

        String GetLicenseInformation(Boolean fromAboutBox);
        Boolean InstallLicense();
        Boolean ShouldBeDisabled();
    }
}
