using System;
using System.Threading;
using com.daltedor.configurations;
using com.daltedor.sharepoint.preferences.preferences;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J18 preference pages: the sidebar's preferences page, shown on the engine's UI thread, saves what the user set
    // when the dialog's OK runs its performOk.
    public class PreferencesTests
    {
        public PreferencesTests()
        {
            EmbeddedEngine.Start();
        }

        private sealed class Runner : java.lang.Object, java.lang.Runnable
        {
            private readonly Action _action;
            internal Runner(Action action) { _action = action; }
            public void run() => _action();
        }

        private static void onUi(Action action)
        {
            Exception failure = null;
            PlatformUI.getWorkbench().getDisplay().syncExec(new Runner(() => { try { action(); } catch (Exception e) { failure = e; } }));
            if (failure != null) throw new Exception("Failed on the UI thread", failure);
        }

        private static T find<T>(Composite parent) where T : Control
        {
            foreach (Control child in parent.getChildren())
            {
                T found = child as T ?? (child is Composite composite ? find<T>(composite) : null);
                if (found != null) return found;
            }
            return null;
        }

        // The refresh interval of the activities feed: an interval below five minutes (other than "never") is saved as
        // five minutes.
        [Fact]
        public void ActivitiesInterval_SetOnThePage_IsSavedOnOkWithinItsLimits()
        {
            SocialConfiguration.ActivitiesInterval.setValue(60);
            Shell shell = null;
            onUi(() =>
            {
                shell = new Shell(Display.getCurrent());
                var page = new SharePointPreferencePage();
                page.init(PlatformUI.getWorkbench());
                page.createControl(shell);
                Spinner interval = find<Spinner>(shell);
                Assert.Equal(60, interval.getSelection());
                interval.setSelection(2);
                interval.notifyListeners(SWT.Selection, new Event());
                Assert.True(page.performOk());
            });
            try
            {
                for (int i = 0; i < 100 && SocialConfiguration.ActivitiesInterval.getInt() == 60; i++) Thread.Sleep(50);
                Assert.Equal(5, SocialConfiguration.ActivitiesInterval.getInt());
            }
            finally
            {
                onUi(() => shell.dispose());
                SocialConfiguration.ActivitiesInterval.setValue(60);
            }
        }
    }
}
