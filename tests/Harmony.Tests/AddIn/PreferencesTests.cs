using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Daltedor.Harmony.AddIn.Preferences;
using Microsoft.Office.Core;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A3 preferences dialog, opened from the ribbon's preferences button of the add-in's start (see Outlook): the
    /// save-message-on-send choice of its Advanced tab, applied with the dialog's Apply button, is stored with the send
    /// button state it implies. The settings it changes are put back.
    /// </summary>
    public class PreferencesTests
    {
        private class Control : IRibbonControl
        {
            public string Id => "PreferencesLauncher";
            public object Context => Outlook.Explorer;
            public string Tag => null;
        }

        [Fact]
        public void ApplyStoresTheSaveOnSendChoiceAndTheButtonStateItImplies()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
            var email = Outlook.AddIn.ConfigurationProvider.EmailConfiguration;
            using (Outlook.Settings("PromptToSaveEmailOnSend", @"PromptToSaveEmailOnSend\ButtonState"))
            {
                Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Enabled(new Control())));
                Outlook.Post(() => Outlook.AddIn.Button_Action(new Control()));
                HarmonyPreferncesForm form = null;
                for (int i = 0; i < 200 && form == null; i++, Thread.Sleep(50))
                    form = Outlook.Run(() => Application.OpenForms.OfType<HarmonyPreferncesForm>().SingleOrDefault());
                Assert.NotNull(form);
                Func<string, System.Windows.Forms.Control> find = name => form.Controls.Find(name, true).Single();
                try
                {
                    var choice = (ComboBox)Outlook.Run(() => find("cmbSaveOnSend"));
                    Outlook.Run(() => // the user opens the Advanced tab
                    {
                        var tab = choice.Parent;
                        while (!(tab is TabPage)) tab = tab.Parent;
                        ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
                    });
                    Action<string> apply = value => Outlook.Run(() =>
                    {
                        choice.SelectedItem = choice.Items.Cast<SaveOnSendValues>().Single(v => v.RegValue == value);
                        ((Button)find("propertiesApply")).PerformClick();
                    });

                    apply("always");
                    Assert.Equal("always", email.PromptToSaveEmailOnSend);
                    Assert.True(email.SaveOnSendButtonState);

                    apply("never");
                    Assert.Equal("never", email.PromptToSaveEmailOnSend);
                    Assert.False(email.SaveOnSendButtonState);
                }
                finally
                {
                    Outlook.Run(() => ((Button)find("propertiesCancel")).PerformClick());
                }
            }
        }
    }
}
