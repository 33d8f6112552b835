/*
 * Lets the user install a license file and reports the module's license state as display text.
 * InstallLicense hands the chosen file to MSGWrapper. Only on success does it clear the evaluation
 * notice, mark the sidebar licensed and raise LicenseChanged. ShouldBeDisabled and
 * GetLicenseInformation both read ProductLicenseInformation through GetLicenseInfo, which returns
 * null while Spin is not loaded, and each handles that null as its own case. GetLicenseInformation
 * builds its text from the licensed, evaluation and downgraded flags and an expiry date computed
 * from DaysToExpire.
 */
using System;
using System.Windows.Forms;
using Daltedor.Harmony.AddIn;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using Daltedor.Utils;
using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.SpinMoudle.Properties;


namespace Daltedor.Harmony.SpinMoudle
{
    class LicenseManager : ILicenseManager
    {
        /// <summary>
        /// Stores the module value "NotifyEvaluation" after a successful install.
        /// </summary>
        readonly IRegistrationManager _registrationManager;
        /// <summary>
        /// Module name inserted into the license-is-valid message.
        /// </summary>
        readonly string _name;
        /// <summary>
        /// Read once at construction; supplies ProductName for the messages built outside the About
        /// box.
        /// </summary>
        readonly Daltedor.Harmony.Preferences.BrandingConfiguration _branding;

        /// <summary>
        /// Raised when license is changed
        /// </summary>
        public event EventHandler LicenseChanged;

        internal LicenseManager(IHarmony harmony, IRegistrationManager registrationManager, string name)
        {
            _name = name;
            _registrationManager = registrationManager;
            _branding = harmony.ConfigurationProvider.BrandingConfiguration;
        }

        /// <summary>
        /// Raises the <see cref="E:LicenseChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnLicenseChanged(EventArgs e)
        {
            EventHandler handler = LicenseChanged;
            // The event is cleared after copying, so each handler runs at most once per
            // subscription and must subscribe again to hear later changes.
            LicenseChanged = null;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region ILicenseManager Members

        /// <summary>
        /// Installs the license.
        /// </summary>
        /// <returns>true if installation succeeded; otherwise false</returns>
        public bool InstallLicense()
        {
            // The system dialog theme is switched on only around ShowDialog and switched back off
            // whatever the dialog returns.
            ThemeUtils.SetCurrentDialogAsSystem(true);
            OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = DisplayStrings.LicenseFilter;
                dialog.Multiselect = false;

            DialogResult result = dialog.ShowDialog();
            ThemeUtils.SetCurrentDialogAsSystem(false);
            // Cancelling or an empty file name returns false and changes no state.
            if (result == DialogResult.OK && !String.IsNullOrEmpty(dialog.FileName))
            {
                string err = MSGWrapper.InstallLicense(dialog.FileName);
                // A non-empty string from MSGWrapper.InstallLicense means failure; the message
                // shown drops as many leading characters as "***FAILED***" has.
                if (err.NotEmpty())
                {
                    BiDiMessageBox.Show(err.Remove(0, "***FAILED***".Length),
                          DisplayStrings.SharepointPrefs_LicenseConfirmation, MessageBoxButtons.OK,
                         MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }

                // Reached only on success: resets NotifyEvaluation to "0", sets Licensed and
                // raises LicenseChanged after the confirmation box closes.
                _registrationManager.SetValueToModule("NotifyEvaluation", "0");
                BiDiMessageBox.Show(MiscExts.format(DisplayStrings.LicenseIsValid, _name, Edition),
                        DisplayStrings.SharepointPrefs_LicenseConfirmation, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

                SidebarConfiguration.Licensed.setValue(true);
                OnLicenseChanged(EventArgs.Empty);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Call this function to know if a module needs to be disabled.
        /// </summary>
        /// <returns>true is the module should be disabled</returns>
        public bool ShouldBeDisabled()
        {
            ProductLicenseInformation licenseInfo = GetLicenseInfo();
            // Missing information, as when Spin is not loaded, counts as disabled.
            return licenseInfo == null || licenseInfo.ShouldBeDisabled();
        }

        /// <summary>
        /// Gets the license info.
        /// </summary>
        private static ProductLicenseInformation GetLicenseInfo()
        {
            if (!SpinManager.IsSpinLoaded())
            {
                return null;
            }
            return MSGWrapper.GetProdcutLicenseInformation();
        }

        private string Edition
        {
            get
            {
                // Reads a static member of the BrandingConfiguration type, not the _branding
                // instance.
                return Daltedor.Harmony.Preferences.BrandingConfiguration.Edition;
            }
        }


        /// <summary>
        /// Returns the license information. This information can be a message e.g. "trial expired"
        /// </summary>
        public string GetLicenseInformation(bool fromAboutBox)
        {
            ProductLicenseInformation licenseInfo = GetLicenseInfo();
            // Without license information the About box shows just the edition and other callers
            // get an empty string.
            if (licenseInfo == null)
                return fromAboutBox ? Edition : string.Empty;

            DateTime unlimittedAL_ExpDate_AL_bug = new DateTime(2019, 12, 1);
            // Expiry is now plus DaysToExpire: 10 days gives a date ten days ahead, and a negative
            // count gives a past date.
            DateTime expDate = DateTime.Now.AddDays(licenseInfo.DaysToExpire);

            // About box: unlicensed shows expired text; licensed non-evaluation shows the edition,
            // adding the until-date only when expDate is before unlimittedAL_ExpDate_AL_bug;
            // evaluation shows the free-trial end date.
            if (fromAboutBox)
            {
                if (!licenseInfo.IsProdcutLicensed)
                {
                    return MiscExts.format(DisplayStrings.LicenseExpired, Edition);
                }

                if (!licenseInfo.IsEvaluationLicense)
                {
                    string editionAL = Edition;
                    // Temporary workaround for AL issue with not showing correct licensed until date on About Box.
                    if (expDate < unlimittedAL_ExpDate_AL_bug)
                        editionAL += DisplayStrings.LlicensedUntil + expDate.ToShortDateString();
                    return editionAL;
                }

                return MiscExts.format(DisplayStrings.FreeTrialUntill, Edition, expDate.ToShortDateString());
            }

            string trialLicense = MiscExts.format(DisplayStrings.HasTrialLicense, _branding.ProductName, Edition);
            string notRegistredLicense = MiscExts.format(DisplayStrings.IsNotRegistred, _branding.ProductName, Edition);
            string registredLicense = MiscExts.format(DisplayStrings.Registred, _branding.ProductName, Edition);

            // Licensed: trial or registered text, with the expiry date appended only when expDate
            // is before the unlimittedAL_ExpDate_AL_bug cutoff.
            if (licenseInfo.IsProdcutLicensed)
            {
                string license = licenseInfo.IsEvaluationLicense ? trialLicense : registredLicense;
                return expDate < unlimittedAL_ExpDate_AL_bug ? MiscExts.format(DisplayStrings.LicenseExpiresOn, license, expDate.ToShortDateString()) : license;
            }

            // Unlicensed with expDate still ahead: downgraded licenses read as not registered,
            // others as trial; with expDate passed, always not registered.
            return expDate > DateTime.Now ? MiscExts.format(DisplayStrings.LicenseHasExpired, licenseInfo.IsDowngraded ? notRegistredLicense : trialLicense)
                                          : MiscExts.format(DisplayStrings.LicenseHasExpired, notRegistredLicense);
        }

        #endregion
    }
}
