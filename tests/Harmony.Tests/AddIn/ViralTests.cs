using System;
using com.daltedor.configurations;
using com.daltedor.settings;
using Daltedor.Harmony.Viral;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    public class ViralTests : IDisposable
    {
        private readonly string _root = @"Software\HarmonyTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            BaseConfigurationElement.InitializeSettingsProvider(new EmptySettings(), false);
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

        [Theory]
        [InlineData(NextPopupTime.NextOutlookStartup, 0)]
        [InlineData(NextPopupTime.NextWeek, 7)]
        [InlineData(NextPopupTime.Never, 5000)]
        public void ChosenReminderIsStoredAsThatManyDaysFromTodaysMidnight(NextPopupTime choice, int days)
        {
            var strategy = new TimeBasedPopupStrategy(SidebarTests.NewHarmony(false, SidebarTests.NewSettings(_root)));
            strategy.SetNextPopupTime(choice);

            Assert.Equal(DateTime.Today.AddDays(days), Module.GetRegDate("NextPopupTime", DateTime.MinValue));
            Assert.False(strategy.NeedToShowPopup);
        }
    }
}
