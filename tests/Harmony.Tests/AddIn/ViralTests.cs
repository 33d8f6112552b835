using System;
using Daltedor.Harmony.Viral;
using Harmony.Tests.Programs;
using Xunit;

namespace Harmony.Tests.AddIn
{
    // The viral popup's reminder choice, for the add-in as Outlook started it. Nothing in the tree shows the popup (031
    // has no module for the add-in to load and nothing implements IInviteFriendsForms, which the popup's reminder list
    // calls), so the strategy the choice goes to is made here.
    public class ViralTests
    {
        [Fact]
        public void ChosenReminderIsStoredAsThatManyDaysFromTodaysMidnight()
        {
            Outlook.Start();
            using (new KeptKey(@"Software\Daltedor\Harmony\Viral", "NextPopupTime"))
            {
                new TimeBasedPopupStrategy(Outlook.AddIn).SetNextPopupTime(NextPopupTime.NextWeek);

                Assert.Equal(DateTime.Today.AddDays(7), Module.GetRegDate("NextPopupTime", DateTime.MinValue));
            }
        }
    }
}
