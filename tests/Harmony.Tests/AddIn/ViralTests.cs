using System;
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
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

        [Fact]
        public void ChosenReminderIsStoredAsThatManyDaysFromTodaysMidnight()
        {
            using (global::Harmony.Tests.Config.SettingsTests.KeepSharedProvider())
            {
                var strategy = new TimeBasedPopupStrategy(SidebarTests.NewHarmony(false, SidebarTests.NewSettings(_root)));
                strategy.SetNextPopupTime(NextPopupTime.NextWeek);

                Assert.Equal(DateTime.Today.AddDays(7), Module.GetRegDate("NextPopupTime", DateTime.MinValue));
            }
        }
    }
}
