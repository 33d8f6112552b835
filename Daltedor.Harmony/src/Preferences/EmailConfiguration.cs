using com.daltedor.settings;

namespace Daltedor.Harmony.Preferences
{
    /// <summary>
    /// Extends the shared email configuration with the add-in's save-on-send button state.
    /// </summary>
    public class EmailConfiguration : com.daltedor.configurations.EmailConfiguration
    {
        private const string SaveOnSendButtonStateKey = "PromptToSaveEmailOnSend\\ButtonState";
        private const string SaveAndOpenOnSendKey = "PromptToSaveEmailOnSend\\SaveAndOpen";

        public EmailConfiguration(ISettingsProvider settings)
            : base(settings)
        { }

        /// <summary>
        /// Set by modules that offer no versioning; the save dialog then hides the option.
        /// </summary>
        public static bool HideAddNewVersion { get; set; }

        /// <summary>
        /// Last pressed state of the save-on-send toggle.
        /// </summary>
        public bool SaveOnSendButtonState
        {
            get { return getBooleanValue(SaveOnSendButtonStateKey, false); }
            set { setValue(SaveOnSendButtonStateKey, value.ToString()); }
        }

        /// <summary>
        /// Whether the last save-on-send choice was save-and-open.
        /// </summary>
        public bool SaveAndOpenOnSend
        {
            get { return getBooleanValue(SaveAndOpenOnSendKey, false); }
            set { setValue(SaveAndOpenOnSendKey, value.ToString()); }
        }
    }
}
