using System.Linq;
using com.daltedor.configurations;
using org.eclipse.jface.action;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J18 preference pages: Preferences... in the File menu of the sidebar window's menu bar (StandaloneSidebar) opens the
    // sidebar's preferences page, which saves what the user set when the dialog's OK runs its performOk; its other pages
    // are picked in the dialog's page tree.
    public class PreferencesTests
    {
        // The sites table of a new user's window (a trial, kept in the configuration area that the window's start makes):
        // a click on the site's row offers Edit... and Remove for it. The dialog is cancelled.
        [Fact]
        public void SiteClickedInTheSitesTable_CanBeEditedOrRemoved() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.AtSite();
            bool[] enabled = null;
            StandaloneSidebar.OnUi(() =>
            {
                Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() =>
                {
                    Shell dialog = Display.getCurrent().getActiveShell();
                    Table sites = StandaloneSidebar.Find<Table>(dialog);
                    sites.setSelection(0);
                    sites.notifyListeners(SWT.Selection, new Event { item = sites.getItem(0) });
                    enabled = new[] { "Edit...", "Remove" }.Select(t => StandaloneSidebar.Find<Button>(dialog, b => b.getText().Replace("&", "") == t).isEnabled()).ToArray();
                    StandaloneSidebar.Find<Button>(dialog, b => b.getText() == org.eclipse.jface.dialogs.IDialogConstants.CANCEL_LABEL).notifyListeners(SWT.Selection, new Event());
                }));
                MenuItem file = StandaloneSidebar.View.getSite().getShell().getMenuBar().getItems()
                    .First(i => (i.getData() as MenuManager)?.getId() == org.eclipse.ui.IWorkbenchActionConstants.M_FILE);
                StandaloneSidebar.Choose(file.getMenu(), "Preferences...");
            });
            Assert.Equal(new[] { true, true }, enabled);
        });

        // The refresh interval of the activities feed: an interval below five minutes (other than "never") is saved as
        // five minutes. The stored interval is put back.
        [Fact]
        public void ActivitiesInterval_SetOnThePage_IsSavedOnOkWithinItsLimits() => StandaloneSidebar.Run(() =>
        {
            string stored = SocialConfiguration.ActivitiesInterval.getSettingsValue();
            SocialConfiguration.ActivitiesInterval.setValue(60);
            try
            {
                AtTheDialog(dialog =>
                {
                    Spinner interval = StandaloneSidebar.Find<Spinner>(dialog);
                    Assert.Equal(60, interval.getSelection());
                    interval.setSelection(2);
                    interval.notifyListeners(SWT.Selection, new Event());
                    dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                });
                StandaloneSidebar.Until(() => SocialConfiguration.ActivitiesInterval.getInt() == 5);
            }
            finally
            {
                SocialConfiguration.ActivitiesInterval.setValue(stored);
            }
        });

        // A check box of the page ("Only messages sent directly to me") ticked, OK: the page's apply, a job that here runs
        // once the dialog has disposed its widgets (as it did for the user), saves it. The stored value is put back.
        [Fact]
        public void CheckBoxTickedOnThePage_IsSavedOnOkOnceTheDialogClosed() => StandaloneSidebar.Run(() =>
        {
            string stored = SocialConfiguration.OnlyDirectEmails.getSettingsValue();
            SocialConfiguration.OnlyDirectEmails.setValue(false);
            var held = new HeldUntilDisposed();
            org.eclipse.core.runtime.jobs.Job.getJobManager().addJobChangeListener(held);
            try
            {
                AtTheDialog(dialog =>
                {
                    Button box = StandaloneSidebar.Find<Button>(dialog, b => b.getText() == com.daltedor.sharepoint.preferences.PreferenceMessages.SharePointPreferencePage_OnlyDirectMessages);
                    box.setSelection(true);
                    box.notifyListeners(SWT.Selection, new Event());
                    held.Box = box;
                    dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                });
                StandaloneSidebar.Until(() => SocialConfiguration.OnlyDirectEmails.isTrue());
            }
            finally
            {
                held.Box = null;
                SocialConfiguration.OnlyDirectEmails.setValue(stored);
            }
        });

        // Holds a job that starts while the box is shown until the box is disposed.
        private class HeldUntilDisposed : org.eclipse.core.runtime.jobs.JobChangeAdapter
        {
            internal volatile Button Box;

            public override void running(org.eclipse.core.runtime.jobs.IJobChangeEvent e)
            {
                Button box = Box;
                if (box != null) System.Threading.SpinWait.SpinUntil(box.isDisposed, 10000);
            }
        }

        // The License page picked in the dialog's page tree (below the sidebar's page): it shows the licence's state, here
        // the evaluation's days left. The dialog is cancelled.
        [Fact]
        public void LicensePage_PickedInThePageTree_ShowsTheLicencesState() => StandaloneSidebar.Run(() =>
        {
            string shown = null;
            AtTheDialog(dialog =>
            {
                Tree pages = StandaloneSidebar.Find<Tree>(dialog);
                TreeItem license = pages.getItems().SelectMany(i => i.getItems()).Single(i => i.getText() == "License");
                pages.setSelection(license);
                pages.notifyListeners(SWT.Selection, new Event { item = license });
                shown = StandaloneSidebar.Find<Label>(dialog, l => l.isVisible() && l.getText().Contains("evaluation"))?.getText();
                StandaloneSidebar.Find<Button>(dialog, b => b.getText() == org.eclipse.jface.dialogs.IDialogConstants.CANCEL_LABEL).notifyListeners(SWT.Selection, new Event());
            });
            Assert.Contains("The evaluation period expires in", shown);
        });

        // Preferences... chosen in the window's File menu, and what the user does in the dialog while it is open.
        private static void AtTheDialog(System.Action<Shell> user) => StandaloneSidebar.OnUi(() =>
        {
            Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() => user(Display.getCurrent().getActiveShell())));
            MenuItem file = StandaloneSidebar.View.getSite().getShell().getMenuBar().getItems()
                .First(i => (i.getData() as MenuManager)?.getId() == org.eclipse.ui.IWorkbenchActionConstants.M_FILE);
            StandaloneSidebar.Choose(file.getMenu(), "Preferences...");
        });
    }
}
