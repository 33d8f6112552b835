using System.Linq;
using com.daltedor.configurations;
using org.eclipse.jface.action;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J18 preference pages: Preferences... in the File menu of the sidebar window's menu bar (StandaloneSidebar) opens the
    // sidebar's preferences page, which saves what the user set when the dialog's OK runs its performOk.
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
                StandaloneSidebar.OnUi(() =>
                {
                    // What the user does in the dialog while it is open.
                    Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Shell dialog = Display.getCurrent().getActiveShell();
                        Spinner interval = StandaloneSidebar.Find<Spinner>(dialog);
                        Assert.Equal(60, interval.getSelection());
                        interval.setSelection(2);
                        interval.notifyListeners(SWT.Selection, new Event());
                        dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    }));
                    MenuItem file = StandaloneSidebar.View.getSite().getShell().getMenuBar().getItems()
                        .First(i => (i.getData() as MenuManager)?.getId() == org.eclipse.ui.IWorkbenchActionConstants.M_FILE);
                    StandaloneSidebar.Choose(file.getMenu(), "Preferences...");
                });
                StandaloneSidebar.Until(() => SocialConfiguration.ActivitiesInterval.getInt() == 5);
            }
            finally
            {
                SocialConfiguration.ActivitiesInterval.setValue(stored);
            }
        });
    }
}
