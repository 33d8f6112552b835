using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.settings;
using Daltedor.Harmony.AddIn.Preferences;
using Daltedor.Harmony.Preferences;
using Microsoft.Win32;
using BrandingConfiguration = Daltedor.Harmony.Preferences.BrandingConfiguration;
using EmailConfiguration = Daltedor.Harmony.Preferences.EmailConfiguration;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A3 preferences dialog: its built-in Advanced tab, applied with the dialog's Apply button,
    /// stores the save-message-on-send choice and the send button state it implies. Settings live
    /// under a scratch HKCU key. (The dialog is shown modeless; Outlook opens it modally. From the
    /// add-in's start, see Outlook, its ribbon button stays disabled until the engine has initialized
    /// a sidebar window, which the Eclipse stand-in does not open yet.)
    /// </summary>
    public class PreferencesTests : IDisposable
    {
        private readonly string _root = @"Software\HarmonyTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            BaseConfigurationElement.InitializeSettingsProvider(new EmptySettings(), false);
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

        [Fact]
        public void ApplyStoresTheSaveOnSendChoiceAndTheButtonStateItImplies()
        {
            var settings = SidebarTests.NewSettings(_root);
            var email = new EmailConfiguration(settings);
            var config = Fake.Of<IConfigurationProvider>(new Dictionary<string, object> {
                { "BrandingConfiguration", new BrandingConfiguration(settings, false) }, { "EmailConfiguration", email }, { "Settings", settings } });

            using (var form = new HarmonyPreferncesForm(config))
            {
                form.Show();
                var prefs = (Control)typeof(HarmonyPreferncesForm).GetField("_advancedPrefs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                var choice = (ComboBox)prefs.GetType().GetField("cmbSaveOnSend", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(prefs);
                var apply = typeof(HarmonyPreferncesForm).GetMethod("propertiesApply_Click", BindingFlags.Instance | BindingFlags.NonPublic);

                choice.SelectedItem = FindValue(choice, "always");
                apply.Invoke(form, new object[] { form, EventArgs.Empty });
                Assert.Equal("always", email.PromptToSaveEmailOnSend);
                Assert.True(email.SaveOnSendButtonState);

                choice.SelectedItem = FindValue(choice, "never");
                apply.Invoke(form, new object[] { form, EventArgs.Empty });
                Assert.Equal("never", email.PromptToSaveEmailOnSend);
                Assert.False(email.SaveOnSendButtonState);
            }
        }

        private static SaveOnSendValues FindValue(ComboBox box, string value)
        {
            foreach (SaveOnSendValues item in box.Items)
                if (item.RegValue == value) return item;
            throw new ArgumentException(value);
        }
    }
}
