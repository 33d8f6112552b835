/*
 * Supplies per-deployment branding for the Harmony add-in on top of the shared base branding
 * configuration: an edition name, a set of bitmap icons and images, and an about-dialog version
 * format. Every image property goes through one lookup. It turns a backslash-separated subkey into
 * a file path with the base class's getBrandingValue and loads it as a Bitmap, trying a Dark
 * variant first while the UI theme is dark. A missing path or a file that fails to load yields
 * null rather than an exception, so callers supply their own default image.
 */
using System;
using System.Drawing;
using com.daltedor.settings;
using com.daltedor.configurations;
using com.daltedor.utils.ui;

namespace Daltedor.Harmony.Preferences
{
    public class BrandingConfiguration : com.daltedor.configurations.BrandingConfiguration
    {
        public bool DisableRenameAttachment { get; set; }

        public bool HideDocumentsTab { get; set; }

        public BrandingConfiguration(ISettingsProvider settings, bool isEnterprise)
            : base(settings, isEnterprise)
        { }

        /// <summary>
        /// Static and independent of any instance settings: returns the Teams edition label when
        /// the Office 365 Teams support flag is true, and the plain enterprise label otherwise.
        /// </summary>
        public static string Edition
        {
            get 
            { 
                return Office365Configuration.SupportMicrosoftTeams.isTrue() 
                    ? Harmony.Properties.DisplayStrings.EnterpriseTeamsEdition 
                    : Harmony.Properties.DisplayStrings.EnterpriseEdition; 
            }
        }

        #region Images

        /// <summary>
        /// Looks up the image in two passes. In dark mode the Dark variant is tried first and the
        /// light one is the fallback, so an install that ships only light images still shows
        /// something. For example, Logo83x14 in dark mode asks for Logo\\83x14\\Dark, and if that
        /// is absent or unreadable, for Logo\\83x14.
        /// </summary>
        private Bitmap getBrandingImage(string subkey)
        {
            Bitmap img = null;
            if (ThemeUtils.IsDarkMode())
                img = getBrandingImage(subkey, true);
            if (img == null)
                img = getBrandingImage(subkey, false);
            return img;
        }

        /// <summary>
        /// Constructs a new Bitmap on each call, so every property read loads the file again and
        /// returns a separate object.
        /// </summary>
        private Bitmap getBrandingImage(string subkey, bool dark)
        {
            if (dark) subkey += "\\Dark";
            string path = getBrandingValue(subkey);
            if (path != null)
            {
                // A load failure, such as a missing file or an unsupported format, is swallowed
                // and becomes null, which lets the caller fall back to a built-in resource.
                try { return new Bitmap(path); }
                catch (Exception) { }
            }
            return null;
        }

        public Bitmap ObvaroIcon32x32
        {
            get { return getBrandingImage("ObvaroIcon\\32x32"); }
        }

        public Bitmap ObvaroIcon16x16
        {
            get { return getBrandingImage("ObvaroIcon\\16x16"); }
        }

        public Bitmap OpenInHarmonyIcon16x16
        {
            get { return getBrandingImage("OpenInObvaroIcon\\16x16"); }
        }

        public Bitmap SaveMessageIcon16x16
        {
            get { return getBrandingImage("SaveMessageIcon\\16x16"); }
        }

        public Bitmap SaveDraftMessageIcon16x16
        {
            get { return getBrandingImage("SaveDraftMessageIcon\\16x16"); }
        }

        public Bitmap SaveAttachmentIcon16x16
        {
            get { return getBrandingImage("SaveAttachmentIcon\\16x16"); }
        }

        public Bitmap SaveOnSendIcon16x16
        {
            get { return getBrandingImage("SaveOnSendIcon\\16x16"); }
        }

        public Bitmap SaveAndOpenOnSendIcon16x16
        {
            get { return getBrandingImage("SaveAndOpenOnSendIcon\\16x16"); }
        }

        public Bitmap ShowLocationIcon16x16
        {
            get { return getBrandingImage("ShowLocationIcon\\16x16"); }
        }

        public Bitmap VerifyLinksAccessIcon16x16
        {
            get { return getBrandingImage("VerifyLinksAccessIcon\\16x16"); }
        }

        public Bitmap ObvaroIconMask16x16
        {
            get { return getBrandingImage("ObvaroIconMask\\16x16"); }
        }

        public Bitmap Logo83x14
        {
            get { return getBrandingImage("Logo\\83x14"); }
        }

        public Bitmap Logo165x28
        {
            get { return getBrandingImage("Logo\\165x28"); }
        }

        public Bitmap Dialog255x270
        {
            get { return getBrandingImage("Dialog\\255x270"); }
        }

        public Bitmap Dialog255x339
        {
            get { return getBrandingImage("Dialog\\255x339"); }
        }

        public Bitmap Sidebar69x400
        {
            get { return getBrandingImage("Sidebar\\69x400"); }
        }

        public Bitmap SidebarLowerBlack47x317
        {
            get { return getBrandingImage("Sidebar\\LowerBlack\\47x317"); }
        }

        public Bitmap SidebarLowerBlack69x317
        {
            get { return getBrandingImage("Sidebar\\LowerBlack\\69x317"); }
        }

        public Bitmap SidebarLower47x317
        {
            get { return getBrandingImage("Sidebar\\Lower\\47x317"); }
        }

        public Bitmap SidebarLower69x317
        {
            get { return getBrandingImage("Sidebar\\Lower\\69x317"); }
        }

        public Bitmap SidebarUpper47x210
        {
            get { return getBrandingImage("Sidebar\\Upper\\47x210"); }
        }

        public Bitmap SidebarUpper69x210
        {
            get { return getBrandingImage("Sidebar\\Upper\\69x210"); }
        }

        public Bitmap Loading
        {
            get { return getBrandingImage("Loading"); }
        }
        #endregion

        #region Strings

        /// <summary>
        /// Read from the AboutDialog\\VersionFormat subkey through the base class, with the
        /// built-in AboutBox_Version display string passed as the second argument.
        /// </summary>
        public string VersionFormat
        {
            get { return getBrandingString("AboutDialog\\VersionFormat", Harmony.Properties.DisplayStrings.AboutBox_Version); }
        }
        #endregion
    }
}
