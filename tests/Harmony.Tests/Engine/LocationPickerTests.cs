using System;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J9 pick a location: the location dialog's tree lists the configured sites; the one the user clicks becomes the
    // dialog's choice (its path field and the location it hands back).
    public class LocationPickerTests
    {
        private static Tree findTree(Composite parent)
        {
            foreach (Control child in parent.getChildren())
            {
                Tree tree = child as Tree ?? (child is Composite ? findTree((Composite)child) : null);
                if (tree != null) return tree;
            }
            return null;
        }

        [Fact]
        public void TheSiteClickedInTheTreeIsTheDialogsChoice()
        {
            EmbeddedEngine.Start();
            SitesTests.addSite();
            BaseViewItem chosen = null;
            try
            {
                SidebarPart.OnUiThread(() =>
                {
                    var shell = new Shell();
                    var dialog = new Navigate2LocationDialog((string)null, null, shell, shell, new SidebarTreeContentProvider.SelectUploadLocationProvider());
                    dialog.setBlockOnOpen(false);
                    dialog.open();
                    Tree tree = findTree(dialog.getShell());
                    for (DateTime end = DateTime.Now.AddSeconds(20); !(tree.getItemCount() > 0 && tree.getItem(0).getData() is ISiteConfiguration) && DateTime.Now < end;)
                        if (!shell.getDisplay().readAndDispatch()) System.Threading.Thread.Sleep(20);
                    tree.setSelection(tree.getItem(0));
                    tree.notifyListeners(SWT.Selection, new Event { item = tree.getItem(0) });
                    chosen = dialog.getSelectedItem();
                    shell.dispose();
                });
            }
            finally
            {
                SitesTests.removeAllSites();
            }
            Assert.Equal("Team A", Assert.IsType<SiteConfigViewItem>(chosen).getConfiguration().getFriendlyName());
        }
    }
}
