using System.Linq;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;
using Outlook = Harmony.Tests.AddIn.Outlook;

namespace Harmony.Tests.Engine
{
    // The listing's columns: on the SharePoint module's page of the add-in's preferences the user picks the visible
    // columns instead of each library's default view and has the sidebar's dialog choose them (EDITVISIBLECOLUMNS).
    public class VisibleColumnsTests
    {
        // The sidebar of Outlook's main window lists the sample library. The user opens the preferences from the ribbon,
        // picks "Use the visible columns", presses Columns..., checks Created By in the sidebar's dialog, presses OK there
        // and applies the preferences: the listing shows a Created By column. Then, in the visible columns already, the
        // user unchecks it the same way: the listing drops it (this time the dialog's OK alone tells the sidebar). The
        // choice, the column and the site are put back.
        [Fact]
        public void ColumnsInThePreferencesChooseTheListingsColumns()
        {
            EmbeddedEngine.Start();
            BrowsedSite.Open("/Shared Documents", true);
            var useDefaultView = ViewConfiguration.UseDefaultView;
            string stored = useDefaultView.keyExists() ? useDefaultView.getSettingsValue() : null, effective = useDefaultView.getValue();
            ListColumn createdBy = ExtensionsHelper.getConfigurationProvider().getListVisibleColumns().getColumn(ListVisibleColumns.CREATEDBY_COLUMN, "SharePoint");
            bool shown = createdBy.getVisible();
            System.Func<bool> listed = () =>
            {
                bool found = false;
                SidebarPart.OnUiThread(() => found = EmbeddedEngine.View().getSharepointExplorer().getTree().getColumns()
                    .Any(c => (c.getData() as TableVisibleColumn)?.getName(true) == ListVisibleColumns.CREATEDBY_COLUMN));
                return found;
            };
            try
            {
                Assert.False(listed());
                AddIn.PreferencesTests.InTheDialog(find =>
                {
                    // Columns... on the page, Created By checked or unchecked in the sidebar's dialog, OK there, Apply.
                    System.Action<bool> columns = check =>
                    {
                        using (var user = new SharingFromTheMenuTests.AtTheDialog())
                        {
                            JUIUtil.asyncExec(user);
                            Outlook.Post(() => ((System.Windows.Forms.Button)find("btnVisible")).PerformClick());
                            Shell dialog = BizcardTests.Shown(() => Display.getDefault().getShells().FirstOrDefault(s => s.getData() is VisibleColumnsDialog && !s.isDisposed()));
                            SidebarPart.OnUiThread(() =>
                            {
                                Table table = StandaloneSidebar.Find<Table>(dialog);
                                TableItem row = table.getItems().Single(r => r.getText() == createdBy.getDisplayName());
                                row.setChecked(check);
                                table.notifyListeners(SWT.Selection, new Event { item = row, detail = SWT.CHECK });
                                dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                            });
                            SidebarPart.OnUiThread(() => { }); // (the dialog closed)
                        }
                        Outlook.Run(() => ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick());
                    };
                    Outlook.Run(() =>
                    {
                        AddIn.PreferencesTests.OpenTabOf(find("btnVisible"));
                        ((System.Windows.Forms.RadioButton)find("rbUseVisibleColumns")).PerformClick();
                    });
                    columns(true);
                    Programs.Wait.Until(listed);
                    columns(false);
                    Programs.Wait.Until(() => !listed());
                });
            }
            finally
            {
                createdBy.setVisible(shown);
                useDefaultView.setValue(effective); // (the listing follows it back)
                if (stored == null) useDefaultView.deleteKey();
                SitesTests.removeAllSites();
            }
        }

        // Visible Columns... from a column header's menu in the sidebar window at the library: the dialog lists the built-in
        // columns by their names (the search results' Icon and Site among them, the mail's Original Subject too), and no
        // setting of the columns' list (its upgrade mark, CallUpgrade, which Mono's registry names in lower case) as a
        // column. Cancel leaves them as they were.
        [Fact]
        public void VisibleColumnsFromTheHeaderMenuListTheColumnsByName() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            string[] listed = null;
            StandaloneSidebar.OnUi(() =>
            {
                Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() =>
                {
                    Shell dialog = Display.getCurrent().getActiveShell();
                    listed = StandaloneSidebar.Find<Table>(dialog).getItems().Select(r => r.getText()).ToArray();
                    StandaloneSidebar.Find<Button>(dialog, b => b.getText() == org.eclipse.jface.dialogs.IDialogConstants.CANCEL_LABEL).notifyListeners(SWT.Selection, new Event());
                }));
                StandaloneSidebar.ChooseFromMenu(StandaloneSidebar.Row("a.docx").getBounds(0).x + 2, 2, SideBarMessages.VisibleColumns);
            });
            StandaloneSidebar.Until(() => listed != null);
            Assert.Subset(new System.Collections.Generic.HashSet<string>(listed), new System.Collections.Generic.HashSet<string> { "Icon", "Site", "Created By", "Original Subject" });
            Assert.Empty(listed.Intersect(new[] { "hrmAppIcon", "hrmSiteName", "callupgrade", "OriginalSubject" }, System.StringComparer.OrdinalIgnoreCase));
        });

        // In the same dialog the user selects Created By, types 123 as its width, moves it up and down again and presses
        // OK: the column is 123 wide. Its width is put back.
        [Fact]
        public void AWidthTypedBeforeMovingTheColumnIsKept() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            ListColumn createdBy = ExtensionsHelper.getConfigurationProvider().getListVisibleColumns().getColumn(ListVisibleColumns.CREATEDBY_COLUMN, "SharePoint");
            int width = createdBy.getWidth();
            bool closed = false;
            try
            {
                StandaloneSidebar.OnUi(() =>
                {
                    Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Shell dialog = Display.getCurrent().getActiveShell();
                        Table table = StandaloneSidebar.Find<Table>(dialog);
                        TableItem row = table.getItems().Single(r => r.getText() == createdBy.getDisplayName());
                        table.setSelection(row);
                        table.notifyListeners(SWT.Selection, new Event { item = row });
                        StandaloneSidebar.Find<Text>(dialog, t => t.getEditable()).setText("123");
                        foreach (string move in new[] { VisibleColumnsMessages.DialogMoveUp, VisibleColumnsMessages.DialogMoveDown })
                            StandaloneSidebar.Find<Button>(dialog, b => b.getText().Replace("&", "") == move).notifyListeners(SWT.Selection, new Event());
                        dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                        closed = true;
                    }));
                    StandaloneSidebar.ChooseFromMenu(StandaloneSidebar.Row("a.docx").getBounds(0).x + 2, 2, SideBarMessages.VisibleColumns);
                });
                StandaloneSidebar.Until(() => closed);
                Assert.Equal(123, createdBy.getWidth());
            }
            finally
            {
                createdBy.setWidth(width);
                ExtensionsHelper.getConfigurationProvider().raiseVisibleColumnsChanged();
            }
        });

        // In the same dialog the user adds a column Budget, selects it and removes it: no row is selected any more, and Up
        // is off (Up with no row ended the dialog). Cancel leaves the columns as they were.
        [Fact]
        public void UpIsOffOnceTheSelectedColumnIsRemoved() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            bool? up = null;
            StandaloneSidebar.OnUi(() =>
            {
                Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() =>
                {
                    Shell dialog = Display.getCurrent().getActiveShell();
                    System.Func<string, Button> button = text => StandaloneSidebar.Find<Button>(dialog, b => b.getText().Replace("&", "") == text);
                    Display.getCurrent().asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Shell add = Display.getCurrent().getActiveShell();
                        StandaloneSidebar.Find<Text>(add).setText("Budget");
                        add.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    }));
                    button(VisibleColumnsMessages.DialogAdd).notifyListeners(SWT.Selection, new Event());
                    Table table = StandaloneSidebar.Find<Table>(dialog);
                    TableItem row = table.getItems().Single(r => r.getText() == "Budget");
                    table.setSelection(row);
                    table.notifyListeners(SWT.Selection, new Event { item = row });
                    button(VisibleColumnsMessages.DialogRemove).notifyListeners(SWT.Selection, new Event());
                    up = button(VisibleColumnsMessages.DialogMoveUp).isEnabled();
                    button(org.eclipse.jface.dialogs.IDialogConstants.CANCEL_LABEL).notifyListeners(SWT.Selection, new Event());
                }));
                StandaloneSidebar.ChooseFromMenu(StandaloneSidebar.Row("a.docx").getBounds(0).x + 2, 2, SideBarMessages.VisibleColumns);
            });
            StandaloneSidebar.Until(() => up != null);
            Assert.False(up.Value);
        });
    }
}
