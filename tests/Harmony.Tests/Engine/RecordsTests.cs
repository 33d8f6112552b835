using System.Linq;
using System.Xml.Linq;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using org.eclipse.core.runtime.jobs;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J22 records: once the library has the record column (_col_IsRecord, a choice field, added on the server and seen with the
    // user's refresh), Declare as Record in a document's context menu in the sidebar window (StandaloneSidebar) sets the
    // column to True on the server. The column is taken away again and refreshed out of the sidebar.
    public class RecordsTests
    {
        // The user's refresh (the navigation panel's button) in the library until the sidebar knows whether the library has
        // the record column (the server's change number moved on, so the library's schema is read again).
        private static void refreshed(bool recordColumn)
        {
            // (pressed once it is enabled: it takes no press while the library is still loading)
            bool pressed = false;
            StandaloneSidebar.Until(() =>
            {
                if (!pressed) StandaloneSidebar.OnUi(() => pressed = PeopleTabTests.Refresh(StandaloneSidebar.View));
                return pressed;
            });
            StandaloneSidebar.Until(() =>
            {
                string field = null;
                StandaloneSidebar.OnUi(() => field = StandaloneSidebar.Tree().getItems().Select(i => i.getData()).OfType<ViewItem>().Where(i => i.getName() == "a.docx")
                    .Select(i => ((IPropertiesBase)i.getLibrary()).getString("library.sp.VirtualRMSFieldName")).FirstOrDefault());
                return (field != null) == recordColumn && Job.getJobManager().find(null).Length == 0;
            });
        }

        [Fact]
        public void DeclareAsRecordFromTheMenuOfADocumentMarksItARecordOnTheServer() => StandaloneSidebar.Run(() =>
        {
            FakeSharePointSite site = FakeSharePointSite.Instance;
            XElement found = site.Data();
            bool changedOnTheServer = false;
            try
            {
                XElement changed = site.Data();
                changed.Elements("library").Single(l => (string)l.Attribute("path") == "a/Docs").Add(XElement.Parse(
                    "<Field Type=\"Choice\" ID=\"{0c7a3e21-5b1d-4f7e-9a44-2f6d0e8b1c35}\" Name=\"_col_IsRecord\" StaticName=\"_col_IsRecord\" DisplayName=\"Record\" " +
                    "Required=\"FALSE\"><CHOICES><CHOICE>True</CHOICE><CHOICE>False</CHOICE></CHOICES></Field>"));
                StandaloneSidebar.InLibrary();
                site.Restore(changed);
                changedOnTheServer = true;
                refreshed(true);
                StandaloneSidebar.OnUi(() =>
                {
                    TreeItem row = StandaloneSidebar.Select("a.docx");
                    StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2,
                        com.daltedor.sharepoint.sidebar.operations.Messages.DeclareVirtualRecordName);
                });
                StandaloneSidebar.Until(() => (string)site.Kept("/Docs/a.docx").Elements("field").SingleOrDefault(f => (string)f.Attribute("name") == "_col_IsRecord") == "True");
            }
            finally
            {
                // (a declaration still on its way ends first: put back and refreshed while it ran, the window kept the record
                // column and later tests found no Edit Properties on a.docx; the column is refreshed out only if the server had
                // it: a test stopped before the library has no refresh to press, and would fail on that instead)
                StandaloneSidebar.JobsEnded();
                site.Restore(found);
                if (changedOnTheServer) refreshed(false);
            }
        });
    }
}
