/*
 * Shows and saves the ad hoc sharing preferences. On load it reads the sharing mode, the
 * team-sites flag and the default access from settings into the controls, and OK writes them back.
 * The scope combo box controls the other options, which are disabled while sharing is off.
 */
using System;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using log4net;
using Daltedor.Harmony.AddIn.Properties;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.Preferences;
using Daltedor.Native;
using Daltedor.Utils;
using Daltedor.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Attachment = Microsoft.Office.Interop.Outlook.Attachment;
using BrandingConfiguration = Daltedor.Harmony.Preferences.BrandingConfiguration;
using EmailConfiguration = Daltedor.Harmony.Preferences.EmailConfiguration;

namespace Daltedor.Harmony.AddIn.Preferences
{
    public partial class AdHocShareSettings : BiDiForm
    {
        /// <summary>
        /// These values are item indices of cmbShareScope, so they must follow the order of its
        /// three items.
        /// </summary>
        private const int ShareOneDrive = 0;
        private const int ShareTeamSite = 1;
        private const int DontShare = 2;

        private readonly EmailConfiguration _emailConfiguration;

        public AdHocShareSettings( EmailConfiguration emailConfiguration, BrandingConfiguration brandingConfiguration )
        {
            _emailConfiguration = emailConfiguration;
            InitializeComponent();
        }

        private void AdHocShareSettings_Load(object sender, System.EventArgs e)
        {
            // ToOrdinal is used directly as the list index, so the ordinals must line up with the
            // two items of ddPermissions.
            ddPermissions.SelectedIndex = AdHocShareDefaultAccess.FromSettings().ToOrdinal();
            AdHocShareEnum shareMode = AdHocShareEnum.FromSettings();
	        InitiallizeShareScopeDropDown(
                shareMode,
                EmailConfiguration2.AdHocShareFromTeamSites.isTrue());
	        // The checkbox is ticked only for Auto. Prompt and No both leave it clear.
	        chkShareAutomatically.Checked = ReferenceEquals(shareMode, AdHocShareEnum.Auto);
            SetOptionsEnabled(cmbShareScope.SelectedIndex != DontShare);
        }

        private void InitiallizeShareScopeDropDown(AdHocShareEnum adHocShareMode, bool adHocShareFromTeamSites)
        {
            // For example, mode Prompt with the team-sites flag on selects ShareTeamSite. Mode No
            // selects DontShare whatever the flag says.
            bool shareOn = adHocShareMode != AdHocShareEnum.No;
            if (shareOn && adHocShareFromTeamSites)
                cmbShareScope.SelectedIndex = ShareTeamSite;
            else if( shareOn )
                cmbShareScope.SelectedIndex = ShareOneDrive;
            else 
                cmbShareScope.SelectedIndex = DontShare;
        }

        private void SetOptionsEnabled( bool enabled )
        {
            chkShareAutomatically.Enabled = enabled;
            lblPermissions.Enabled = enabled;
            ddPermissions.Enabled = enabled;
        }

        private void btnOK_Click( object sender, EventArgs e )
        {
            int shareScope = cmbShareScope.SelectedIndex;
            bool shareAutomatically = chkShareAutomatically.Checked;
            // Team site and OneDrive differ only in the team-sites flag. Both save Auto when the
            // box is ticked and Prompt when it is not, while DontShare saves No whatever the
            // checkbox shows. The default access is saved for every scope and falls back to View
            // when FromOrdinal returns null.
            switch ( shareScope )
            {
                case ShareTeamSite:
                    EmailConfiguration2.AdHocShareFromTeamSites.setValue(true);
                    ( shareAutomatically ? AdHocShareEnum.Auto : AdHocShareEnum.Prompt ).ToSettings();
                    break;
                case ShareOneDrive:
                    EmailConfiguration2.AdHocShareFromTeamSites.setValue(false);
                    ( shareAutomatically ? AdHocShareEnum.Auto : AdHocShareEnum.Prompt ).ToSettings();
	                break;
                case DontShare:
                    EmailConfiguration2.AdHocShareFromTeamSites.setValue(false);
                    AdHocShareEnum.No.ToSettings();
                    break;
            }

            ( AdHocShareDefaultAccess.FromOrdinal( ddPermissions.SelectedIndex ) ??
              AdHocShareDefaultAccess.View ).ToSettings();
        }

        private void cmbShareScope_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Keeps the options enabled or disabled as the user changes the scope, by the same
            // rule that Load applies when the dialog opens.
            SetOptionsEnabled( cmbShareScope.SelectedIndex != DontShare );
        }
    }
}
