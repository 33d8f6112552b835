using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.daltedor.common;
using com.daltedor.contentlibrary.sharepoint.Metadata.Public;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.properties;
using com.daltedor.sharepoint.sidebar.properties.form;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J13 item properties, from a document's context menu in the sidebar window (StandaloneSidebar): View Properties
    // re-reads the item from the site and opens the properties form over the documents table, laid out as its model
    // asks; Edit Properties opens it with editors, and Save writes the edited values to the list item.
    public class PropertiesTests
    {
        public PropertiesTests()
        {
            EmbeddedEngine.Start();
        }

        // The form the menu opened, once the sidebar shows it.
        private static PropertiesForm shownForm()
        {
            PropertiesForm form = null;
            StandaloneSidebar.Until(() =>
            {
                StandaloneSidebar.OnUi(() => form = StandaloneSidebar.Find<PropertiesForm>(StandaloneSidebar.View.getSite().getShell(), f => f.isVisible()));
                return form != null;
            });
            return form;
        }

        // The form closed again, as its Cancel closes it.
        internal static void closeForms() => StandaloneSidebar.OnUi(() =>
        {
            PropertiesTabContainer container;
            while ((container = StandaloneSidebar.Find<PropertiesTabContainer>(StandaloneSidebar.View.getSite().getShell())) != null)
                container.close(null, null);
        });

        private static void chooseOn(string document, string menu) => StandaloneSidebar.OnUi(() =>
        {
            TreeItem row = StandaloneSidebar.Select(document);
            StandaloneSidebar.ChooseFromMenu(row.getBounds(1).x + 2, row.getBounds(1).y + 2, menu);
        });

        // The texts the controls below the composite show.
        private static IEnumerable<string> texts(Composite parent) => parent.getChildren().SelectMany(c =>
            c is Composite composite && !(c is Text) ? texts(composite) : new[] { (c as Label)?.getText() ?? (c as Text)?.getText() });

        // The panel of the form that holds the label.
        private static Composite panelWith(Composite parent, string label) =>
            parent.getChildren().OfType<Label>().Any(l => l.getText() == label) ? parent
                : parent.getChildren().OfType<Composite>().Select(c => panelWith(c, label)).FirstOrDefault(p => p != null);

        // The form shows budget.xlsx's title; its header has the version and size in one right-aligned row, its footer the
        // created/modified lines in rows of three cells (date, then who). budget.xlsx is checked out (to Bob): the header's
        // icon is the document's own with the check-out overlay the workbench's decorators (DocumentItemDecorator) put on it.
        [Fact]
        public void ViewPropertiesFromTheMenuOfADocumentShowsItsPropertiesReReadByItsId() => StandaloneSidebar.Run(() =>
        {
            StandaloneSidebar.InLibrary();
            try
            {
                FakeSharePointSite.Instance.Answer(r => null);
                chooseOn("budget.xlsx", SideBarMessages.ViewProperties);
                PropertiesForm form = shownForm();

                Assert.Contains(FakeSharePointSite.Instance.Taken(), r => (r.Action ?? "").EndsWith("GetListItems") &&
                    r.Body.Contains("<Eq><FieldRef Name=\"ID\" /><Value Type=\"Integer\">2</Value></Eq>"));
                StandaloneSidebar.OnUi(() =>
                {
                    Assert.Contains("Budget", texts(form));
                    var budget = (com.daltedor.sharepoint.view.BaseViewItem)StandaloneSidebar.Row("budget.xlsx").getData();
                    Assert.NotSame(budget.getImage(ImgType.General), StandaloneSidebar.Find<Label>(form, l => l.getImage() != null).getImage());
                    Composite header = panelWith(form, "Version"), footer = panelWith(form, "Modified");
                    Assert.Equal(header.getChildren().Length, ((GridLayout)header.getLayout()).numColumns);
                    Assert.Equal(SWT.END, ((GridData)header.getLayoutData()).horizontalAlignment);
                    Assert.Equal(3, ((GridLayout)footer.getLayout()).numColumns);
                });
            }
            finally
            {
                closeForms();
            }
        });

        // A document another user deleted after the sidebar listed it: re-reading it fails, the window says it could not be
        // opened, and no form opens. The listing's refresh that follows (its items count takes the message's place) is held
        // at the server until the message is seen.
        [Fact]
        public void ViewPropertiesOfADocumentGoneFromTheServerFailsWithoutAForm() => StandaloneSidebar.Run(() =>
        {
            new System.Net.WebClient().UploadString(FakeSharePointSite.Instance.Site + "/Docs/gone.txt", "PUT", "draft");
            var held = new System.Threading.ManualResetEventSlim();
            try
            {
                StandaloneSidebar.InLibrary();
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("gone.txt"));
                File.Delete(FakeSharePointSite.Instance.Disk("/Docs/gone.txt"));
                FakeSharePointSite.Instance.Answer(r =>
                {
                    if ((r.Action ?? "").EndsWith("GetListItemChangesSinceToken")) held.Wait();
                    return null;
                });
                chooseOn("gone.txt", SideBarMessages.ViewProperties);
                string message = JTextUtil.format(SideBarMessages.OpenItemOperationErrorMessage, "gone.txt");
                StandaloneSidebar.Until(() =>
                {
                    bool shown = false;
                    StandaloneSidebar.OnUi(() => shown = StandaloneSidebar.Find<org.eclipse.swt.custom.StyledText>(StandaloneSidebar.View.getSite().getShell(),
                        t => t.isVisible() && t.getText().Contains(message)) != null);
                    return shown;
                });

                StandaloneSidebar.OnUi(() => Assert.Null(StandaloneSidebar.Find<PropertiesForm>(StandaloneSidebar.View.getSite().getShell())));
            }
            finally
            {
                held.Set();
                FakeSharePointSite.Instance.Answer(r => null);
                File.Delete(FakeSharePointSite.Instance.Disk("/Docs/gone.txt"));
                closeForms();
            }
        });

        // The title typed into the form's Title editor is written to a.docx's list item on Save, and the form closes without
        // asking whether to discard the changes it saved (the server's data is put back).
        [Fact]
        public void EditPropertiesFromTheMenuWritesTheEditedTitleOnSave() => StandaloneSidebar.Run(() =>
        {
            var sp = FakeSharePointSite.Instance;
            XElement found = sp.Data();
            StandaloneSidebar.InLibrary();
            var boxes = new DocumentActionsTests.MessageBoxes();
            StandaloneSidebar.OnUi(() => Display.getDefault().addFilter(SWT.Show, boxes));
            try
            {
                chooseOn("a.docx", SideBarMessages.EditProperties);
                PropertiesForm form = shownForm();
                StandaloneSidebar.OnUi(() =>
                {
                    Text title = StandaloneSidebar.Find<Text>(form, t => t.getText() == "Plan" && t.getEditable());
                    title.setText("Plan B");
                    title.notifyListeners(SWT.Modify, new Event());
                    StandaloneSidebar.Find<Button>(form, b => b.getData() is CustomItemFormsEditModel.BaseSaveAction).notifyListeners(SWT.Selection, new Event());
                });
                StandaloneSidebar.Until(() => title() == "Plan B");
                StandaloneSidebar.JobsEnded();
                StandaloneSidebar.OnUi(() => { });
                Assert.DoesNotContain(boxes.Texts, t => t.Contains(com.daltedor.sharepoint.sidebar.properties.PropertyMessages.FullPropertiesVerifyBeforeCancel));
            }
            finally
            {
                StandaloneSidebar.OnUi(() => Display.getDefault().removeFilter(SWT.Show, boxes));
                closeForms();
                var doc = (com.daltedor.sharepoint.view.DocumentItem)sp.Item("/Docs/a.docx");
                if (sp.Kept("/Docs/a.docx").Attribute("checkout") != null) doc.getDocument().undoCheckOut();
                sp.Restore(found);
            }
        });

        // A library with a required column (Department), new on the server: in the form of its document the required value
        // emptied and the title changed, Save: "Required value missing." shows, nothing is written, and the form stays open
        // with the user's edits (the library goes again, the server's data is put back).
        [Fact]
        public void EditPropertiesWithARequiredValueEmptiedWritesNothingAndStaysOpen() => StandaloneSidebar.Run(() =>
        {
            var sp = FakeSharePointSite.Instance;
            XElement found = sp.Data(), required = sp.Data();
            required.Add(XElement.Parse("<library path=\"a/Req\" title=\"Reviews\"><Field Type=\"Text\" ID=\"{5a1e5a1e-0000-4000-8000-000000000039}\" " +
                                        "Name=\"Dept\" StaticName=\"Dept\" DisplayName=\"Department\" Required=\"TRUE\" /></library>"),
                XElement.Parse("<item path=\"a/Req/r.txt\" id=\"1\" uid=\"{5a1e5a1e-0000-4000-8000-000000000040}\" author=\"corp\\ann\" version=\"1.0\">" +
                               "<field name=\"Title\">Plan</field><field name=\"Dept\">Sales</field></item>"));
            var boxes = new DocumentActionsTests.MessageBoxes();
            StandaloneSidebar.OnUi(() => Display.getDefault().addFilter(SWT.Show, boxes));
            try
            {
                StandaloneSidebar.AtSite();
                Directory.CreateDirectory(sp.Disk("/Req"));
                File.WriteAllText(sp.Disk("/Req/r.txt"), "draft");
                sp.Restore(required);
                StandaloneSidebar.OnUi(() => Assert.True(PeopleTabTests.Refresh(StandaloneSidebar.View)));
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("Reviews"));
                StandaloneSidebar.OnUi(() => StandaloneSidebar.DoubleClick(StandaloneSidebar.Select("Reviews")));
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("r.txt"));
                chooseOn("r.txt", SideBarMessages.EditProperties);
                PropertiesForm form = shownForm();
                Text edited = null;
                StandaloneSidebar.OnUi(() =>
                {
                    Text dept = StandaloneSidebar.Find<Text>(form, t => t.getText() == "Sales" && t.getEditable());
                    dept.setText("");
                    dept.notifyListeners(SWT.Modify, new Event());
                    edited = StandaloneSidebar.Find<Text>(form, t => t.getText() == "Plan" && t.getEditable());
                    edited.setText("Plan B");
                    edited.notifyListeners(SWT.Modify, new Event());
                    StandaloneSidebar.Find<Button>(form, b => b.getData() is CustomItemFormsEditModel.BaseSaveAction).notifyListeners(SWT.Selection, new Event());
                });
                StandaloneSidebar.Until(() => boxes.Texts.Any(t => t.Contains("Required value missing.")));
                StandaloneSidebar.JobsEnded();
                Assert.Equal("Plan", (string)sp.Kept("/Req/r.txt").Elements("field").Single(f => (string)f.Attribute("name") == "Title"));
                StandaloneSidebar.OnUi(() => Assert.Equal("Plan B", edited.getText()));
            }
            finally
            {
                StandaloneSidebar.OnUi(() => Display.getDefault().removeFilter(SWT.Show, boxes));
                closeForms();
                if (Directory.Exists(sp.Disk("/Req"))) Directory.Delete(sp.Disk("/Req"), true);
                sp.Restore(found);
            }
        });

        // A library with a link column (Link), new on the server: its document's link, whose description holds a comma, is
        // confirmed in its dialog as it stands, and Save writes it whole (the library goes again, the server's data is put back).
        [Fact]
        public void EditPropertiesConfirmingALinkInItsDialogWritesItWhole() => StandaloneSidebar.Run(() =>
        {
            var sp = FakeSharePointSite.Instance;
            XElement found = sp.Data(), linked = sp.Data();
            linked.Add(XElement.Parse("<library path=\"a/Refs\" title=\"References\"><Field Type=\"URL\" ID=\"{5a1e5a1e-0000-4000-8000-000000000041}\" " +
                                      "Name=\"Link\" StaticName=\"Link\" DisplayName=\"Link\" Format=\"Hyperlink\" /></library>"),
                XElement.Parse("<item path=\"a/Refs/r.txt\" id=\"1\" uid=\"{5a1e5a1e-0000-4000-8000-000000000042}\" author=\"corp\\ann\" version=\"1.0\">" +
                               "<field name=\"Link\">https://example.com/plan, Plan, draft</field></item>"));
            try
            {
                StandaloneSidebar.AtSite();
                Directory.CreateDirectory(sp.Disk("/Refs"));
                File.WriteAllText(sp.Disk("/Refs/r.txt"), "draft");
                sp.Restore(linked);
                StandaloneSidebar.OnUi(() => Assert.True(PeopleTabTests.Refresh(StandaloneSidebar.View)));
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("References"));
                StandaloneSidebar.OnUi(() => StandaloneSidebar.DoubleClick(StandaloneSidebar.Select("References")));
                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("r.txt"));
                chooseOn("r.txt", SideBarMessages.EditProperties);
                PropertiesForm form = shownForm();
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    JUIUtil.asyncExec(user);
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        Control[] cells = panelWith(form, "Link").getChildren();
                        StandaloneSidebar.Find<Button>((Composite)cells[Array.FindIndex(cells, c => (c as Label)?.getText() == "Link") + 1]).notifyListeners(SWT.Selection, new Event());
                    }));
                    Shell dialog = SharingFromTheMenuTests.Shown(() => Display.getDefault().getShells().FirstOrDefault(s => s.getData() is URLInputDialog));
                    StandaloneSidebar.OnUi(() => dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event()));
                }
                StandaloneSidebar.OnUi(() => StandaloneSidebar.Find<Button>(form, b => b.getData() is CustomItemFormsEditModel.BaseSaveAction).notifyListeners(SWT.Selection, new Event()));
                StandaloneSidebar.Until(() => form.isDisposed());
                StandaloneSidebar.JobsEnded();
                Assert.Equal("https://example.com/plan, Plan, draft", (string)sp.Kept("/Refs/r.txt").Elements("field").Single(f => (string)f.Attribute("name") == "Link"));
            }
            finally
            {
                closeForms();
                if (Directory.Exists(sp.Disk("/Refs"))) Directory.Delete(sp.Disk("/Refs"), true);
                sp.Restore(found);
            }
        });

        // The library's managed metadata column Region (its term set Regions in the site's term store): the user types "EM"
        // in its editor, the term set read from the server suggests EMEA, and Enter takes it; Save writes the term (label
        // and id) to a.docx's list item, and the term set is kept for the site in the sidebar's store, in the user's language.
        [Fact]
        public void EditPropertiesSetsAManagedMetadataTermTakenFromTheSuggestions() => StandaloneSidebar.Run(() =>
        {
            var sp = FakeSharePointSite.Instance;
            XElement found = sp.Data();
            StandaloneSidebar.InLibrary();
            try
            {
                chooseOn("a.docx", SideBarMessages.EditProperties);
                PropertiesForm form = shownForm();
                StyledText typed = null;
                StandaloneSidebar.OnUi(() =>
                {
                    typed = StandaloneSidebar.Find<StyledText>(panelWith(form, "Region"), t => t.getEditable());
                    typed.setFocus();
                    typed.insert("EM");
                });
                Table suggestions = null;
                Button save = null;
                StandaloneSidebar.Until(() =>
                {
                    StandaloneSidebar.OnUi(() => suggestions = typed.getDisplay().getShells().Where(s => s.isVisible() && s.getParent() == typed.getShell()).Select(s => StandaloneSidebar.Find<Table>(s))
                        .FirstOrDefault(t => t != null && t.getItemCount() > 0));
                    return suggestions != null;
                });
                StandaloneSidebar.OnUi(() =>
                {
                    Assert.Equal(new[] { "EMEA" }, suggestions.getItems().Select(i => i.getText()));
                    typed.notifyListeners(SWT.KeyDown, new Event { character = '\r' });
                    save = StandaloneSidebar.Find<Button>(form, b => b.getData() is CustomItemFormsEditModel.BaseSaveAction);
                    save.setFocus();
                });
                // (the click on Save takes the focus first: the editor, losing it, applies the term it holds)
                StandaloneSidebar.OnUi(() => save.notifyListeners(SWT.Selection, new Event()));
                StandaloneSidebar.Until(() => (string)sp.Kept("/Docs/a.docx").Elements("field").SingleOrDefault(f => (string)f.Attribute("name") == "RegionTaxHTField0") ==
                                              "EMEA|219e7f3b-d844-4df9-9b9d-fc4899875efa");

                var store = BridgeContainer.GetBridge<IViewItemPersister>();
                var kept = new SPCustomTermSet("e8d0de09-8b88-46b3-b85f-e8aaeafa4a5d");
                StandaloneSidebar.Until(() => store.readTerms(kept, sp.Site + "/", System.Globalization.CultureInfo.CurrentUICulture.Name));
                Assert.Equal("Regions", kept.getName());
                Assert.Equal(new[] { "Americas", "EMEA" }, kept.getTermsData().Select(t => t.getLabel()).OrderBy(l => l));
            }
            finally
            {
                closeForms();
                var doc = (com.daltedor.sharepoint.view.DocumentItem)sp.Item("/Docs/a.docx");
                if (sp.Kept("/Docs/a.docx").Attribute("checkout") != null) doc.getDocument().undoCheckOut();
                sp.Restore(found);
            }
        });

        private static string title() =>
            FakeSharePointSite.Instance.Kept("/Docs/a.docx").Elements("field").Single(f => (string)f.Attribute("name") == "Title").Value;
    }
}
