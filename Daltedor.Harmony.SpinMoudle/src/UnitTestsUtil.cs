using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Daltedor.Harmony.Utils;
using System.Windows.Forms;
using Daltedor.Harmony.SpinMoudle.OutlookRules;
using Daltedor.Native;
using com.daltedor.utils;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// This class is used by QA to automate several scenarios by using our API.
    /// This class is maintained by QA and should be updated when building new features or scenarios.
    /// </summary>
    class UnitTestsUtil
    {
        /// <summary>
        /// Mock IRibbonControl component.
        /// </summary>
        internal class MockControl : IRibbonControl
        {
            /// <summary>
            /// Stands in for a real ribbon control so GetEnabled callbacks can be called directly.
            /// Context is the window passed in, and Tag is always "Tag".
            /// </summary>
            private object activeWindow;
            private string id;
            public MockControl(object activeWindow, string id)
            {
                this.activeWindow = activeWindow;
                this.id = id;
            }
            public string Id
            {
                get { return id; }
            }
            public object Context
            {
                get { return activeWindow; }
            }
            public string Tag
            {
                get { return "Tag"; }
            }
        }

        /// <summary>
        /// Get mail from the outlook (test)
        /// </summary>
        public static void SelectMail()
        {
            // Keys go to whichever window has focus, so Outlook must be in front. SendWait blocks
            // until each key is processed. The run ends by copying with Ctrl+C.
            SendKeys.SendWait("^{e}");
            SendKeys.SendWait("^e");
            SendKeys.SendWait("^{e}");
            SendKeys.SendWait("^e");
            SendKeys.SendWait("^{e}");
            SendKeys.SendWait("^e");
            SendKeys.SendWait("^{e}");
            SendKeys.SendWait("^e");
            SendKeys.SendWait("{ESC}");
            SendKeys.SendWait("{ESC}");
            SendKeys.SendWait("{DOWN}");
            SendKeys.SendWait("{DOWN}");
            SendKeys.SendWait("^{c}");
        }

        /// <summary>
        /// Check the restricted permissions (test).
        /// </summary>
        /// <param name="app">Harmony's application.</param>
        /// <param name="obvaro">IObvaro implementations.</param>
        /// <returns>The true if the save button is enabled.</returns>
        public static string RestictedMailTest(Application app, IHarmony obvaro)
        {
            // Builds a saved mail with an embedded message attachment and Do Not Forward
            // permission, then asks the save button whether it is enabled.
            using (RefDisposer<MailItem> mail = ((MailItem)app.CreateItem(OlItemType.olMailItem)).RefDisposer())
            {
                try
                {
                    mail.Item.Subject = "Test";
                    mail.Item.To = "Test";
                    mail.Item.Body = "Test";
                    mail.Item.Permission = OlPermission.olDoNotForward;
                    mail.Item.Attachments.Add(@"\\files.example\Testing\Outlook\TestMails\1.msg", OlAttachmentType.olEmbeddeditem, 1, "TestAttachment");
                    mail.Item.Save();
                    string id = "SaveMessageButton";
                    IRibbonItem button = obvaro.GetRibbonItemById(id);
                    // Display is non-modal and comes before ActiveWindow is read, so the mock
                    // carries the window showing this mail.
                    mail.Item.Display(false);
                    // Returns "True" or "False" as text.
                    return button.GetEnabled(new MockControl(app.ActiveWindow(), id)).ToString();
                }
                finally
                {
                    // Runs even if a step throws. It discards the inspector and deletes the saved
                    // mail so runs leave no test items behind.
                    mail.Item.Close(OlInspectorClose.olDiscard);
                    mail.Item.Delete();
                }
            }
        }

        /// <summary>
        /// Check if the selected item is marked (test).
        /// </summary>
        /// <param name="app">Harmony's application.</param>
        /// <param name="obvaro">IObvaro implementations.</param>
        /// <returns>The true if the selected item from the active explorer is marked.</returns>
        public static bool IsSelectionMarked(Application app, IHarmony obvaro)
        {
            using (RefDisposer<MailItem> selectedItem = MailUtils.GetSelectedItemFromActiveExplorer(app).RefDisposer())
            {
                using (IOutlookItem item = obvaro.CreateOutlookItem(selectedItem.Item))
                {
                    // Short-circuits, so a null item is never read. The item counts as marked only
                    // when icon index 514, a SharePoint location and the save category all hold.
                    return item != null &&
                           item.IconIndex == 514 &&
                           item.SharePointLocation != null &&
                           MailUtils.HasSaveToOutlookCategory(selectedItem.Item);
                }
            }
        }

        /// <summary>
        /// Get the enabled of save buttons (test).
        /// </summary>
        /// <param name="app">Harmony's application.</param>
        /// <param name="obvaro">IObvaro implementations.</param>
        /// <returns>The true if the save buttons is enabled.</returns>
        public static string MailWithAttachmentsTest(Application app, IHarmony obvaro)
        {
            using (RefDisposer<MailItem> mail = ((MailItem)app.CreateItem(OlItemType.olMailItem)).RefDisposer())
            {
                try
                {
                    mail.Item.Subject = "Test";
                    mail.Item.To = "Test";
                    mail.Item.Body = "Test";
                    mail.Item.Attachments.Add(@"\\files.example\Testing\Outlook\TestMails\1.msg", OlAttachmentType.olEmbeddeditem, 1, "TestAttachment"); // new attachment
                    mail.Item.Save();
                    string idSave = "SaveMessageButton";
                    string idSaveAttachment = "SaveAttachmentsButton";
                    IRibbonItem saveButton = obvaro.GetRibbonItemById(idSave);
                    IRibbonItem saveAttachmentButton = obvaro.GetRibbonItemById(idSaveAttachment);
                    mail.Item.Display(false);
                    // The && short-circuits, so the attachment button is queried only when the
                    // save button is enabled. Each query gets a mock with its own id.
                    return (saveButton.GetEnabled(new MockControl(app.ActiveWindow(), idSave)) && saveAttachmentButton.GetEnabled(new MockControl(app.ActiveWindow(), idSaveAttachment))).ToString();
                }
                finally
                {
                    mail.Item.Close(OlInspectorClose.olDiscard);
                    mail.Item.Delete();
                }
            }
        }

        /// <summary>
        /// Check the save-message context menu on the active explorer's selection (test).
        /// </summary>
        /// <param name="app">Harmony's application.</param>
        /// <param name="obvaro">IObvaro implementations.</param>
        /// <returns>True if the menu item shows for the selection.</returns>
        public static bool ContextMenuTest(Application app, IHarmony obvaro)
        {
            string id = "SaveMessageMenuItem";
            // The menu item takes the selection as its control's context and releases it.
            return obvaro.GetRibbonItemById(id).GetVisible(new MockControl(app.ActiveExplorer().Selection, id));
        }

        /// <summary>
        /// Upload from outlook rules folder on demand (test).
        /// </summary>
        /// <param name="app">The Outlook application.</param>
        /// <param name="module">Spin instance.</param>
        /// <param name="folderName">The target folder to upload to.</param>
        /// <returns>True if the upload was done.</returns>
        public static bool UploadFromOutlookRulesFolderOnDemand(Application app, Module module, string folderName)
        {
            FolderTracker tracker = module.FolderTracker;
            FolderTracker.FollowedFolder ff = tracker.GetFollowedFolderByName(folderName);
            ff.FollowFavorite(false, false, 0);
            using (RefDisposer<MailItem> mail = ((MailItem)app.CreateItem(OlItemType.olMailItem)).RefDisposer())
            {
                mail.Item.Subject = "Test";
                mail.Item.To = "Test";
                mail.Item.Body = "Test";
                // Saving assigns the EntryID that the upload takes, so Save must come first.
                mail.Item.Save();
                ff.UploadItem(mail.Item.EntryID, null);
            }
            // Always true when reached. A failure shows only as an exception.
            return true;
        }

        /// <summary>
        /// Get links from body.
        /// </summary>
        /// <param name="app">Harmony's application.</param>
        /// <param name="harmony">IObvaro implementations.</param>
        /// <param name="body">The body text</param>
        /// <returns>The list of the links.</returns>
        public static string GetLinksFromBody(Application app, IHarmony harmony, string body)
        {
            using (RefDisposer<MailItem> mail = ((MailItem)app.CreateItem(OlItemType.olMailItem)).RefDisposer())
            {
                mail.Item.Subject = "Test";
                mail.Item.To = "Test";
                mail.Item.Body = body;
                // The mail is never saved, so links are read from the unsaved item.
                using (IOutlookItem item = harmony.CreateOutlookItem(mail.Item))
                {
                        Dictionary<string, List<string>> links = MailUtils.GetItemLinks(item, MailUtils.LinkRegExp);
                        // Dictionary keys are unique, so a link found twice appears once. No links
                        // gives an empty string.
                        return String.Join(";", Coll.toArray<string>(links.Keys));
                }
            }
        }
    }
}
