/*
 * Bridges Outlook and the sidebar engine. String messages arrive in OnMessage and are split into a
 * command name and arguments. Each command goes either to a handler whose result is discarded or
 * to OnMessageWithResult, whose string result can be sent back to a window handle. Drag-and-drop
 * out of Outlook is tracked per drag id: InternalStartDnDToObvaro captures the selection or
 * inspector item and the window's attachment session, the IMailPropertiesBridge methods read items
 * from those captures while the drag is in progress, and InternalProcessItemsAfterDnDToObvaro
 * applies post-upload actions before InternalFinishDnDToObvaro releases the entries for that id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Harmony.SpinMoudle;
using Daltedor.Harmony.SpinMoudle.Properties;
using Daltedor.Harmony.Utils;
using Daltedor.Native;
using Daltedor.Utils;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.data;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Selection = Microsoft.Office.Interop.Outlook.Selection;
using Exception = System.Exception;
using log4net;
using com.daltedor.utils;
using Daltedor.Harmony.SpinMoudle.OutlookRules;
using Daltedor.Harmony.Config;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// All per-drag state lives in two dictionaries keyed by the same drag id string. Start adds to
    /// both when a selection and an Outlook window are found, and finish removes the id from both.
    /// </summary>
    public class InboundMessageListener : MessageListener, IMailPropertiesBridge, IAdvancedInfoTip
    {
        /// <summary>
        /// Set to null in DisposeManaged, so handlers that read this field instead of
        /// _harmony.Application see null after disposal.
        /// </summary>
        private Application _application;
        private readonly Module _module;
        private readonly IHarmony _harmony;
        /// <summary>
        /// Values are COM objects: a whole Explorer Selection, or an Inspector's current item,
        /// which is why the type is object. They are released with RefRelease when their drag id is
        /// finished or the listener is disposed.
        /// </summary>
        private readonly Dictionary<String, Object> _dndSelections;//containing selections we dragged FROM
        /// <summary>
        /// Sessions are only dropped from this map on finish; unlike the selections, they are not
        /// released here.
        /// </summary>
        private readonly Dictionary<String, IAttachmentsProcessingSession3> _dndSessions;//containing sessions we dragged TO
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        

        #region IMailPropertiesBridge Members

        /// <summary>
        /// Returns one MailProperty per recognised bit set in the properties mask. The order is
        /// always EntryId, HtmlBody, BodyFormat, IsMailItem, whatever the bit order, and other set
        /// bits are ignored. Example: properties 288 (256 + 32) yields EntryId followed by
        /// HtmlBody.
        /// </summary>
        public MailProperty[] resolveFields(string olContext, string internetMessageId, int properties)
        {
            // An unknown drag context, an empty message id, or a mask outside 1..2047 gives an
            // empty array rather than null.
            if (olContext.isEmpty() || !_dndSelections.ContainsKey(olContext) || internetMessageId.isEmpty() || properties <= 0 || properties > 2047)
                return new MailProperty[0];
            List<MailProperty> fields = new List<MailProperty>();
            // The item is found by Internet message id inside the selection captured when the drag
            // started, and it is disposed when the block ends.
            using (IOutlookItem item = MailUtils.GetItemFromSelection(_harmony, _dndSelections[olContext] as Selection, internetMessageId))
            {
                if (item == null) return new MailProperty[0];
                if ((properties & 256) != 0)
                {
                    fields.Add(new MailProperty() { Id = 256, Name = "EntryId", Value = item.EntryId });
                }
                if ((properties & 32) != 0)
                {
                    // Value is null for non-HTML bodies, so a caller can tell "not HTML" apart
                    // from an empty HTML body.
                    fields.Add(new MailProperty()
                    {
                        Id = 32,
                        Name = "HtmlBody",
                        Value = item.BodyFormat == OlBodyFormat.olFormatHTML ? item.HTMLBody : null
                    });
                }
                if ((properties & 128) != 0)
                {
                    // Only HTML and RichText get their own labels; every other body format is
                    // reported as "Text".
                    fields.Add(new MailProperty()
                    {
                        Id = 128,
                        Name = "BodyFormat",
                        Value = item.BodyFormat == OlBodyFormat.olFormatHTML ? "HTML" :
                                item.BodyFormat == OlBodyFormat.olFormatRichText ? "RTF" : "Text"
                    });
                }
                if ((properties & 512) != 0)
                {
                    // Tests the underlying COM object, so any item that is not a MailItem reports
                    // "False".
                    fields.Add(new MailProperty()
                    {
                        Id = 512,
                        Name = "IsMailItem",
                        Value = (item.NativeItem is MailItem).ToString()
                    });
                }
            }
            return fields.ToArray();
        }

        /// <summary>
        /// Returns only the file names of uploadables whose type is Attachment and skips other
        /// uploadable types. An unknown context or a missing item gives an empty array.
        /// </summary>
        public string[] getVisibleAttachments(string olContext, string internetMessageId)
        {
            if (olContext.isEmpty() || !_dndSelections.ContainsKey(olContext) || internetMessageId.isEmpty())
                return new string[0];
            List<string> res = new List<string>();
            using (IOutlookItem item = MailUtils.GetItemFromSelection(_harmony, _dndSelections[olContext] as Selection, internetMessageId))
            {
                if (item == null) return new string[0];
                IUploadable[] uploadables = item.GetUserVisibleUploadables();
                try
                {
                    foreach (IUploadable uploadable in uploadables)
                    {
                        if (uploadable.Type == UploadableType.Attachment)
                        {
                            res.Add(uploadable.FileName);
                        }
                    }
                }
                finally
                {
                    // Releases the whole COM array even when reading a FileName throws partway
                    // through the loop.
                    ComUtils.Release(uploadables);
                }
            }
            return res.ToArray();
        }

        /// <summary>
        /// Replaces the named attachments of a dragged item through the drag session's active
        /// service. When saveConvertedMsg is set it returns the path of a temporary .msg file.
        /// Otherwise it returns the new body as Id 32 HTMLBody or Id 64 Body, chosen by the
        /// original item's format. Any exception is logged and gives null.
        /// </summary>
        public MailProperty replaceAttachments(string olContext, string internetMessageId, string serializedLocation, string[] attNames, string[] htmlFiles, bool saveConvertedMsg)
        {
            try
            {
                // An olContext that was never captured throws a KeyNotFoundException here. The
                // outer catch logs it and the method returns null.
                using (IOutlookItem olItem = MailUtils.GetItemFromSelection(_harmony, _dndSelections[olContext] as Selection, internetMessageId))
                {
                    // Returns null for a missing item, for an RTF item when no converted message
                    // is wanted, and for an empty list of attachment names.
                    if (olItem == null || olItem.NativeItem == null ||
                        (!saveConvertedMsg && olItem.BodyFormat == OlBodyFormat.olFormatRichText) ||
                        Enumerable2.IsEmpty(attNames))
                        return null;

                    var modifyEmail = EmailConfiguration2.DnDReplaceWithLinksModifiesEmail.isTrue();
                    
                    // A separate copy is needed only when a converted .msg is wanted and the
                    // configuration says email must not be modified. Traced: save true with modify
                    // false uses the copy; save true with modify true, or save false, uses a
                    // Clone() of the wrapper.
                    var useCopy = saveConvertedMsg && !modifyEmail;
                    IOutlookItem olWorkItem = null;
                    if (useCopy)
                        _harmony.Invoke(new MethodInvoker(() => olWorkItem = olItem.CopyTo(((_NameSpace)_harmony.Application.Session).GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems))));
                    else
                        olWorkItem = (IOutlookItem)((ICloneable)olItem).Clone();
                    try
                    {
                        var session = _dndSessions[olContext];
                        // Points the drag's session at the drop target before replacing. The
                        // target is built from the module name, the fixed "AllUsers" value and the
                        // serialized location supplied by the caller.
                        session.TargetLocation =
                            session.CreateLocation(MailUtils.SerializeLocationData(_module.Name, "AllUsers", serializedLocation));

                        // The service saves the item itself only when neither conversion nor email
                        // modification is requested. In every other case the Save below is done
                        // here instead.
                        var saveOn = !saveConvertedMsg && !modifyEmail;
                        var newMessageBody = session.ActiveService.ReplaceAttachments(olWorkItem, attNames, htmlFiles, saveOn);

                        if (!saveOn)
                            olWorkItem.Save();

                        if (saveConvertedMsg)
                        {
                            // The temporary .msg path is handed to the caller, and the file is not
                            // removed in this method.
                            var outStr = PathMethods.GetTempFileNameWithExtension(".msg");
                            olWorkItem.SaveAs(outStr, OlSaveAsType.olMSGUnicode);
                            return new MailProperty() {Value = outStr};
                        }
                        // The original item's format decides the property, not the work item's.
                        return olItem.BodyFormat == OlBodyFormat.olFormatHTML ? new MailProperty() { Id = 32, Name = "HTMLBody", Value = newMessageBody } : new MailProperty() { Id = 64, Name = "Body", Value = newMessageBody };
                    }
                    finally
                    {
                        // Runs on every exit, including the returns above. It deletes the Deleted
                        // Items copy when one was made and always disposes the work item wrapper.
                        if (useCopy)
                            olWorkItem.Delete();
                        olWorkItem.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("MailPropertiesBridge.replaceAttachments failed.", e);
            }
            return null;
        }

        private static string[] ToStringArray(string res)
        {
            return res.NotEmpty() ? res.Split(new[] { "\uFFF0" }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
        }

        #endregion

        #region IAdvancedInfoTip Members

        /// <summary>
        /// With a callback, the tip gets a delegate that forwards its argument to callback.execute.
        /// Without one, the tip is shown from the arguments alone.
        /// </summary>
        public void handle(BridgeVoidCallback callback, params string[] args)
        {
            var p = callback != null ? new InfoTipParams(a => callback.execute(a), args) : new InfoTipParams(args);
            InfoTipManager.Instance().showTip(p);
        }

        #endregion

        /// <summary>
        /// Registers this instance as the IAdvancedInfoTip bridge during construction, so it is
        /// reachable from the bridge container as soon as it exists.
        /// </summary>
        public InboundMessageListener(Module module)
            : base("Obvaro.InboundMessageListener")
        {
            _harmony = module.Harmony;
            _module = module;
            _application = _harmony.Application;
            _dndSelections = new Dictionary<String, Object>();
            _dndSessions = new Dictionary<String, IAttachmentsProcessingSession3>();
            BridgeContainer.Register<IAdvancedInfoTip>(this);
        }
        /// <summary>
        /// Releases every captured selection before clearing both maps. It is used when the
        /// listener is disposed.
        /// </summary>
        private void DisposeCurDnDSelection()
        {
            _dndSelections.Values.RefRelease();
            _dndSelections.Clear();
            _dndSessions.Clear();
        }

        /// <summary>
        /// An unknown id does nothing, because both lookups handle missing keys.
        /// </summary>
        private void DisposeCurDnDSelection(String id)
        {

            Log.DebugFormat("DisposeCurDnDSelection id={0}", id);
            if (_dndSelections.ContainsKey(id))
            {
                _dndSelections[id].RefRelease();
                _dndSelections.Remove(id);
            }
            _dndSessions.Remove(id);
        }

        /// <summary>
        /// Drops the Application reference, then releases all drag captures, then lets the base
        /// class finish disposing.
        /// </summary>
        protected override void DisposeManaged()
        {
            _application = null;
            DisposeCurDnDSelection();
            base.DisposeManaged();
        }

        /// <summary>
        /// The message is split on U+FFF1: field 0 is the command name and the rest are its
        /// arguments. Example: "FinishDnDToObvaro" + U+FFF1 + "7" becomes the name
        /// FinishDnDToObvaro with args ["7"]. A string without the separator becomes the name, with
        /// no arguments.
        /// </summary>
        protected override void OnMessage(string str)
        {
            var message = str.Split('\uFFF1');
            var newArgs = new string[message.Length - 1];
            Array.Copy(message, 1, newArgs, 0, newArgs.Length);
            OnMessage(message[0], newArgs);
        }

        /// <summary>
        /// Runs one engine command. "MessageWithResult" carries the command name, the reply
        /// message name and the engine listener id before the command's own arguments; its result
        /// is sent back under the reply name. Names without a case here are answered by
        /// OnMessageWithResult, with the result dropped.
        /// </summary>
        protected virtual void OnMessage(string name, string[] args)
        {
            Log.DebugFormat("OnMessage {0}", name);
            switch (name)
            {
                case "MessageWithResult":
                    // Needs at least three leading arguments. Example: args [X, Reply, 1234, a, b]
                    // runs X with [a, b] and sends the result under Reply to handle 1234.
                    var rest = new string[args.Length - 3];
                    Array.Copy(args, 3, rest, 0, rest.Length);
                    string result = OnMessageWithResult(args[0], rest);
                    // The handle is parsed with the invariant culture from its decimal string
                    // form.
                    MSGWrapper.SafeSendToSidebar(new IntPtr(CultureUtils.InvParseLong(args[2])), args[1], result);
                    break;
                case "StartDnDToObvaro":
                    // args[0] is the drag id; args[1] says whether the drag started in an
                    // inspector rather than an explorer.
                    InternalStartDnDToObvaro(_harmony, args[0], com.daltedor.utils.Utils.IsTrue(args[1]));
                    break;
                case "FinishDnDToObvaro":
                    InternalFinishDnDToObvaro(args[0]);
                    break;
                case "ProcessItemsAfterDnDToObvaro":
                    // Arguments in order: the id file path, the ProcessItemAction name, the drag
                    // id and the folder-drag flag.
                    InternalProcessItemsAfterDnDToObvaro(args[0], args[1], args[2], com.daltedor.utils.Utils.IsTrue(args[3]));
                    break;
                case "UpdateGraphData":
                    UpdateGraphData(_harmony, _module, args[0], args[1]);
                    break;
                case "OpenFromSharePoint":
                    OpenFromObvaro(_application, args[0]);
                    break;
                case "AddCategoryById":
                    MailUtils.AddCategoryById(_harmony, args[0], args[1]);
                    break;
                case "SaveMessageToFile":
                    MailUtils.SaveMessageToFile(_application, args[0], args[1], args[2]);
                    break;
                case "SaveFileToFile":
                    MailUtils.SaveFileToFile(_application, args[0], args[1], args[2]);
                    break;
                case "GetOutlookFolderContent":
                    // The synchronizer setting is read on every call, so a configuration change
                    // applies to the next request.
                    MailUtils.GetOutlookFolderContent(_application, args[0], args[1], args[2], SidebarConfiguration.UseExchangeSynchonizer.isTrue());
                    break;
                case "UploadutlookRulesFolderNow":
                    // args[1] is parsed as an invariant-culture integer and passed to the folder
                    // tracker together with args[0].
                    _module.FolderTracker.RunNow(args[0], CultureUtils.InvParseInt(args[1]));
                    break;
                case "OpenMessage":
                case "SendMessage":
                    // subject, recipient, file to attach, HTML body, attachment name
                    var mail = MailUtils.InterceptCommand((MailItem)_application.CreateItem(OlItemType.olMailItem), args[0], args[1], args[2], args[3], args[4]);
                    // Both commands build the same message; the only difference is whether it is
                    // displayed or sent.
                    if (name == "OpenMessage")
                        MailUtils.OpenMessage(mail);
                    else
                        MailUtils.SafeSend(mail);
                    break;
                default:
                    // Commands without a case here fall through to the result handler, and its
                    // return value is dropped.
                    OnMessageWithResult(name, args);
                    break;
            }
        }


        /// <summary>
        /// Finishing any earlier drag with the same id first releases its stale COM references. It
        /// also keeps the Add calls below from throwing on a duplicate key.
        /// </summary>
        private void InternalStartDnDToObvaro(IHarmony harmony, string id, bool isInspector)
        {
            Log.DebugFormat("On InternalStartDnDToObvaro id={0} inspector={1}", id, isInspector);
            InternalFinishDnDToObvaro(id);
            IOutlookWindow interceptor = null;
                if (isInspector)
                {
                    // The Inspector reference is released when the block ends. The current item
                    // stored from it stays owned by _dndSelections until the drag id is finished.
                    using (RefDisposer<Inspector> ins = _application.ActiveInspector().RefDisposer())
                    {
                        if (ins.Item != null)
                            _dndSelections[id] = ins.Item.CurrentItem;
                        interceptor = harmony.GetOutlookWindow(ins.Item);
                    }
                }
                else
                {
                    using (RefDisposer<Explorer> exp = _application.ActiveExplorer().RefDisposer())
                    {
                        Selection currSel = exp.Item.Selection;
                        // Stores the whole Selection rather than individual items; later calls
                        // pick one item out of it by message id. A null selection stores nothing.
                        if (currSel != null)
                            _dndSelections.Add(id, currSel);
                        Log.DebugFormat("InternalStartDnDToObvaro adding dndSelection id={0}, curDnDSelection={1}", id, currSel);

                        interceptor = harmony.GetOutlookWindow(exp.Item);
                    }
                }
            Log.DebugFormat("InternalStartDnDToObvaro interceptor={0}", interceptor);
            // With no Outlook window, no session is recorded, so
            // InternalProcessItemsAfterDnDToObvaro returns early for this id. A session that is
            // not IAttachmentsProcessingSession3 is stored as null.
            if (interceptor != null)
            {
                var session = interceptor.CurrentSession as IAttachmentsProcessingSession3;
                Log.DebugFormat("InternalStartDnDToObvaro session={0}", session);
                _dndSessions.Add(id, session);
            }
        }

        private void InternalFinishDnDToObvaro(String id)
        {
            Log.DebugFormat("InternalFinishDnDToObvaro id={0}", id);
            DisposeCurDnDSelection(id);
        }

        private IAttachmentsService GetActiveService()
        {
            using (RefDisposer<Explorer> exp = _application.ActiveExplorer().RefDisposer())
            {
                var interceptor = _harmony.GetOutlookWindow(exp.Item);
                return interceptor != null && interceptor.CurrentSession != null ? interceptor.CurrentSession.ActiveService : null;
            }
        }

        /// <summary>
        /// Reads the id file written after upload, maps each uploaded item's entry id to an
        /// ILocation, deletes the file, and then applies the requested action to the items. The
        /// finally block always finishes the drag id. If more than 100 items were collected and the
        /// configuration asks for it, it also minimizes the footprint.
        /// </summary>
        private void InternalProcessItemsAfterDnDToObvaro(string fileWithItemIds, string actions, string id, bool isFolderDnD)
        {
            Log.DebugFormat("InternalProcessItemsAfterDnDToObvaro fileWithItemIds={0}, actions={1}, id={2}, isFolderDnd={3}",fileWithItemIds,actions, id, isFolderDnD);
            
            int itemsCount = 0;
            try
            {
                Log.DebugFormat("InternalProcessItemsAfterDnDToObvaro looking for Selection & Service");
                // The early return still runs the finally block, so the drag id is finished even
                // when nothing is processed.
                if (!_dndSessions.ContainsKey(id) || !_dndSelections.ContainsKey(id))
                    return;

                var locationsByFolder = new Dictionary<string, ILocation>(StringComparer.OrdinalIgnoreCase);
                var uploadedItemsId = new Dictionary<String, ILocation>(StringComparer.OrdinalIgnoreCase);

                StreamReader idStream = new StreamReader(fileWithItemIds);
                string entryIdData;
                while((entryIdData = idStream.ReadLine()) != null)
                {
                    // Each line has the form origEntryId;serializedLocation[;newEntryId], and
                    // lines with fewer than two fields are skipped. Example: "A;loc1;B" records B
                    // on a folder drag and A otherwise, both mapped to loc1's location.
                    var entryIdDataParts = entryIdData.Split(';');
                    if (entryIdDataParts.Length < 2) continue;
                    var origEntryId = entryIdDataParts[0];
                    var newEntryId = (isFolderDnD && entryIdDataParts.Length >= 3) ? entryIdDataParts[2] : null;
                    var rawLocation = entryIdDataParts[1];

                    ILocation location;
                    // Locations are cached per raw location string, ignoring case, so each
                    // distinct folder is created only once through the module's service in the
                    // drag session.
                    if (!locationsByFolder.TryGetValue(rawLocation, out  location))
                    {
                        location = locationsByFolder[rawLocation] = Daltedor.Harmony.AddIn.AttachmentsLocations.GetServiceByName(_dndSessions[id].Services, _module.Name).CreateAttachmentsLocation(string.Empty, rawLocation);
                        Log.DebugFormat("InternalProcessItemsAfterDnDToObvaro addedLocation serLoc={0}, location={1}", rawLocation, location == null ? null : location.BreadCrumb);
                    }
                    // The new entry id wins when present. When the same id appears on several
                    // lines, the last line's location is kept.
                    if (newEntryId.NotEmpty())
                        uploadedItemsId[newEntryId] = location;
                    else if (origEntryId.NotEmpty())
                        uploadedItemsId[origEntryId] = location;
                }
                idStream.Close();

                Log.DebugFormat("InternalProcessItemsAfterDnDToObvaro uploadedItemsId={0}",uploadedItemsId);

                // The id file is deleted once it has been read, whether or not processing later
                // succeeds.
                PathMethods.SafeDelete(fileWithItemIds, Log);

                Log.DebugFormat("InternalProcessItemsAfterDnDToObvaro file with ids deleted");

                ProcessItemAction act = ProcessItemAction.SaveToObvaro;
                try
                {
                    // An unparseable action string falls back to SaveToObvaro rather than
                    // aborting processing.
                    act = (ProcessItemAction)Enum.Parse(typeof(ProcessItemAction), actions);
                }
                catch (Exception ex)
                {
                    Daltedor.Utils.LogMethods.Error(Log, ex, "Failed getting actions for processing outlook DnD items after upload.");
                }
                // Counted before processing so that the finally block can apply the footprint
                // threshold even after a failure.
                itemsCount = uploadedItemsId.Count;

                // Folder drags are processed by entry id, and a captured Selection is processed
                // against the id map. An inspector item is only marked, and only when the action
                // includes Mark.
                if (isFolderDnD)
                    MailUtils.ProcessItemsByIds(_harmony, uploadedItemsId, act);
                else if (_dndSelections[id] is Selection)
                    MailUtils.ProcessSelection(_harmony, _dndSelections[id] as Selection,
                                               uploadedItemsId,
                                               act);
                else if (((act & ProcessItemAction.Mark) != 0))
                {
                    var olItem = _harmony.CreateOutlookItem(_dndSelections[id]);
                    try
                    {
                        // Marking uses the first cached location. If no lines were read there is
                        // no location, and nothing is marked.
                        if (olItem != null && locationsByFolder.notEmpty())
                            MailUtils.MarkItemAndSave(_harmony, olItem, locationsByFolder.First().Value,true);
                    }
                    finally
                    {
                        if (olItem != null) olItem.Dispose();
                    }
                }


            }
            catch (Exception ex)
            {
                Daltedor.Utils.LogMethods.Error(Log, ex, "Failed processing outlook DnD items after upload.");
            }
            finally
            {
                InternalFinishDnDToObvaro(id);

                // The threshold is strict: 100 items do not trigger minimization, but 101 do.
                if (itemsCount > 100 && SidebarConfiguration.MinimizeFootprint.isTrue())
                    com.daltedor.utils.Utils.MinimizeFootprint();
            }
        }

        /// <summary>
        /// If either string is empty, all graph data is cleared. Otherwise one SharepointLocation
        /// is added, built from the module name and data.
        /// </summary>
        private void UpdateGraphData(IHarmony obvaro, IModule module, String url, String data)
        {
            if (String.IsNullOrEmpty(url) || String.IsNullOrEmpty(data))
            {
                obvaro.GraphData.Clear();
            }
            else
            {
                var res = new SharepointLocation(module.Name, data);
                obvaro.GraphData.Add(res);
            }
        }

        /// <summary>
        /// Returns a wrapper that the caller must dispose. It uses a clone of the window's own item
        /// when there is one and otherwise wraps the inline response item. A null window gives
        /// null.
        /// </summary>
        private IOutlookItem GetOutlookItemClone(IOutlookWindow outlookWindow)
        {
            if (outlookWindow == null)
                return null;
            if (outlookWindow.OutlookItem != null)
                return (IOutlookItem) ((ICloneable) outlookWindow.OutlookItem).Clone();
            // The raw inline response reference is released when the using block ends; only the
            // wrapper built from it is returned.
            using (var inlineResponse = ((object) outlookWindow.InlineResponseItem).RefDisposer())
                return _harmony.CreateOutlookItem(inlineResponse.Item);
        }

        private void OpenFromObvaro(Application application, string msgFile)
        {
            // The owner handle is taken before the open attempt, so the error box appears over the
            // window that was active when the command arrived.
            IntPtr owner = _harmony.ActiveWindowWrapper.Handle;
            try
            {
                MailUtils.DisplayItem(application.Session.OpenSharedItem(msgFile));
            }
            catch (Exception e)
            {
                Log.Warn("Failed to open " + msgFile, e);
                owner.ShowError(DisplayStrings.FailedToOpen + '\n' + String.Format(DisplayStrings.MoreDetails, e.Message));
            }
        }

        /// <summary>
        /// Every result is a string: booleans come back as "True" or "False", and names without a
        /// case give an empty string. Arguments are read by position without length checks.
        /// </summary>
        protected virtual string OnMessageWithResult(string msgName, String[] args)
        {
            var folderTracker = _module.FolderTracker;
            switch (msgName)
            {
                case "AddLinkAttachment":
                case "AddAttachment":
                    // Success returns "True". Any failure returns "False" followed by U+FFF1 and
                    // the exception message.
                    try
                    {
                        var outlookWindow = _harmony.ActiveWidgetHost.OutlookWindow;
                        using (var olItem = GetOutlookItemClone(outlookWindow))
                        {
                            if (olItem != null)
                            {
                                using (var doc = (olItem.WordEditor as Document).RefDisposer())
                                {
                                    // The attachment goes one position past the start of the first
                                    // Word selection, or at position 1 when there is none.
                                    // Example: a cursor at offset 10 inserts at 11.
                                    var sel = doc.Item != null ? MailUtils.GetFirstSelection(doc.Item.Windows.RefSave(doc)) : null;
                                    // The last argument is true only for AddAttachment, so
                                    // AddLinkAttachment passes false. The returned attachment is
                                    // released straight away.
                                    olItem.CreateAttachment(args[0], args[1], sel != null ? sel.Start + 1 : 1, msgName == "AddAttachment").RefRelease();
                                }
                                return bool.TrueString;
                            }
                            // Thrown inside the try block, so a window without an item is reported
                            // as "False" plus U+FFF1 plus "Unexpected error".
                            throw new Exception("Unexpected error");
                        }
                    }
                    catch (Exception e)
                    {
                        return bool.FalseString + "\uFFF1" + e.Message;
                    }
                case "OutlookWindowHasAttachment":
                    // args[0] is a window handle in decimal form; args[1] is the attachment file
                    // name to look for.
                    using (var olItem = GetOutlookItemClone(GetResponseOutlookWindow(args[0])))
                        return HasAttachment(olItem, args[1]).ToString();
                case "ActiveOutlookWindowHasAttachment":
                    using (var d = new RefDisposer())
                        return (HasAttachment((_application.ActiveExplorer().RefSave(d)), args[0], d) || HasAttachment(_application.ActiveInspector().RefSave(d), args[0], d)).ToString();
                case "GetResponseOutlookWindow":
                    var responseWindow = GetResponseOutlookWindow(args[0]);
                    // Gives null when no response window is found; otherwise the main window
                    // handle is returned as a decimal string.
                    return responseWindow == null ? null : responseWindow.MainWindow.ToString();
                case "GetLogFilesArchive":
                    // The archive name defaults to "obvaro.logs.zip" when no argument is given.
                    return MailUtils.GetLogFilesInArchive(_harmony, args.notEmpty()?args[0]:"obvaro.logs.zip");
                case "IsInComposeMode":
                    // Reports "False" when there is no active widget host.
                    return (_harmony.ActiveWidgetHost != null && _harmony.ActiveWidgetHost.OutlookWindow.IsInlineEditMode).ToString();
                case "CurrentUserAddressesContains":
                    return MailUtils.CurrentUserAddressesContains(_harmony.Application, args[0]).ToString();
                case "GetCurrentUserMailAddressExchangeFirst":
                    return MailUtils.GetCurrentUserMailAddressExchangeFirst(_harmony.Application);
                case "OpenExistingEmail":
                    return MailUtils.OpenMessageById(_harmony, args[0]).ToString();
                case "IsSelectedEmailMarked":
                    return UnitTestsUtil.IsSelectionMarked(_application, _harmony).ToString();
                case "PopulateMessageFields":
                    return ArrayToString(MailUtils.PopulateMessageFields(_harmony, args[0], args[1], CultureUtils.InvParseInt(args[2])));
                case "DragSourceContainsEvaultItems":
                    using (var exp = _harmony.Application.ActiveExplorer().RefDisposer())
                        return MailUtils.SelectionContainsEvaultItems(_harmony, exp.Item.Selection.RefSave(exp)).ToString();
                case "DraggedFolderContainsEvaultItems":
                    return MailUtils.FolderContainsEvaultItems(_harmony, args[0]).ToString();
                case "NotifyOutlookRulesNoFavorites":
                    return folderTracker.NotifyNoFavorites(args[0]);
                case "IsOutlookRuleFolderExist":
                    return folderTracker.FolderExists(args[0]).ToString();
                case "CreateOutlookRuleFolder":
                    return folderTracker.CreateFolder(args[0], args[1],args[2], com.daltedor.utils.Utils.IsTrue(args[3])).ToString();
                case "AttachOutlookRuleFolder":
                    return folderTracker.AddSyncFolder(args[0], args[1], args[2], args[3], com.daltedor.utils.Utils.IsTrue(args[4])).ToString();
                case "GetOutlookRuleFolderNameForUrl":
                    return ArrayToString(folderTracker.GetFolderNameForUrl(args[0]));
                case "GetOutlookRuleFolderEntryIdForUrl" :
                    return ArrayToString(folderTracker.GetFolderEntryIdForUrl(args[0]));
                case "StopFollowingOutlookRuleFolder":
                    return folderTracker.StopFollowingFolder(args[0]).ToString();
                case "IsOutlookFolderNameTaken":
                    return folderTracker.IsFolderNameExistsWithDifferentUrl(args[0], args[1]).ToString();
                case "RemoveOutlookFolder":
                    return folderTracker.RemoveFolder(args[0]).ToString();
                case "ShouldUploadFolder":
                    return ShouldUploadPublicFolder(_harmony.Application, args[0]).ToString();
                case "GetOutlookUsername":
                    return MailUtils.GetCurrentUserFirstName(_harmony.Application);
                case "GetSelectedEntryId":
                    // Gives null for an unknown drag id. Otherwise it returns the entry id of the
                    // item matching args[1], or null when nothing matches.
                    if (!_dndSelections.ContainsKey(args[0])) return null;
                    using (var item = MailUtils.GetItemFromSelection(_harmony, _dndSelections[args[0]] as Selection, args[1]))
                        return item != null ? item.EntryId : null;
                case "GetSelectedMailAddress":
                    // Gives an empty string, not null, for an unknown drag id.
                    return _dndSelections.ContainsKey(args[0]) ? MailUtils.GetSelectionMailAddress(_harmony, _dndSelections[args[0]] as Selection) : String.Empty;
                case "GetOutlookUserFullName":
                    return MailUtils.GetCurrentUserFullName(_harmony.Application);
                case "GetCurrentUserEmailAddress":
                    return MailUtils.GetCurrentUserEmailAddress(_harmony.Application);
                case "EmptyOutlookRulesRootFolder":
                    return folderTracker.EmptyRootFolder();
                case "CheckRootNotificationExists":
                    return folderTracker.IsNotificationExists(args[0]).ToString();
                case "CheckConflictNotificationExists":
                    return folderTracker.IsConflictNotificationExists(args[0], args[1]).ToString();
                case "UploadMailFromObvaroFolders":
                    return UnitTestsUtil.UploadFromOutlookRulesFolderOnDemand(_application, _module, args[0]).ToString();
                case "GetLinksFromEmailBody":
                    return UnitTestsUtil.GetLinksFromBody(_application, _harmony, args[0]);
                case "DeleteOutlookRulesNotifications":
                    return folderTracker.deleteNotificationsFromRootFolder();
                case "TestRestrictedMail":
                    return UnitTestsUtil.RestictedMailTest(_application, _harmony);
                case "TestMailWithAttachment":
                    return UnitTestsUtil.MailWithAttachmentsTest(_application, _harmony);
                case "TestContextMenu":
                    return UnitTestsUtil.ContextMenuTest(_application, _harmony).ToString();
                // The sidebar's navigation buttons live on the Outlook window named by its main window handle.
                case "ShowNavigationButton":
                    // args[1] is the numeric NavigationButton value and args[2] is the on/off
                    // flag.
                    FireOnWindow(args[0], new ShowSidebarButton((NavigationButton)CultureUtils.InvParseInt(args[1]), com.daltedor.utils.Utils.IsTrue(args[2])));
                    return string.Empty;
                case "EnableNavigationButton":
                    FireOnWindow(args[0], new EnableSidebarButton((NavigationButton)CultureUtils.InvParseInt(args[1]), com.daltedor.utils.Utils.IsTrue(args[2])));
                    return string.Empty;
                case "SetFocusToNavigationButton":
                    FireOnWindow(args[0], new SetFocusToSidebarButton((NavigationButton)CultureUtils.InvParseInt(args[1])));
                    return string.Empty;
                case "CloseDummyInspector":
                    // The matching windows are copied to an array before any is closed, so closing
                    // cannot disturb the enumeration of _harmony's window list.
                    foreach (IOutlookWindow window in _harmony.GetOutlookWindows().Where(w => w.IsDummy && w.MainWindow.ToInt64() == CultureUtils.InvParseLong(args[0])).ToArray())
                        ((IWidgetHost)window).Close();
                    return string.Empty;
                case "ConnectOutlookRulesFolders":
                    folderTracker.RunOutlookRules(com.daltedor.utils.Utils.IsTrue(args[0]));
                    return string.Empty;
                case "NotifyAdHocShareFailed":
                    folderTracker.CreateNotification(true, args[0], args[1]);
                    return string.Empty;
                // subject, HTML body; an error report goes to support with the zipped logs
                case "CreateOutlookMail":
                case "GenerateErrorReport":
                    // An error report adds the configured support address and a fresh log archive
                    // as the attachment; CreateOutlookMail passes null for both.
                    bool report = msgName == "GenerateErrorReport";
                    MailUtils.OpenMessage(MailUtils.InterceptCommand((MailItem)_application.CreateItem(OlItemType.olMailItem), args[0],
                        report ? SupportEmailConfiguration.MainPageSupportEmail.getValue() : null, report ? MailUtils.GetLogFilesInArchive(_harmony) : null, args[1], "obvaro.logs.zip"));
                    return string.Empty;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fires the event on every Outlook window whose main handle equals the parsed value, so
        /// several windows can receive it. The matches are taken as a snapshot before firing.
        /// </summary>
        private void FireOnWindow<T>(string mainWindow, T args) where T : EventArgs
        {
            foreach (IOutlookWindow window in _harmony.GetOutlookWindows().Where(w => w.MainWindow.ToInt64() == CultureUtils.InvParseLong(mainWindow)).ToArray())
                window.FireEvent(args);
        }

        /// <summary>
        /// Walks the parent chain upward from the given handle and collects every ancestor. A chain
        /// that contains an OutlookGrid class gives null. Otherwise the first Outlook window whose
        /// main window is in the chain is returned, except that an explorer not in inline edit mode
        /// gives null. Handle 0 gives an empty chain and null.
        /// </summary>
        private IOutlookWindow GetResponseOutlookWindow(string winId)
        {
            List<IntPtr> ptrs = new List<IntPtr>(20);
            for (IntPtr ptr = new IntPtr(CultureUtils.InvParseLong(winId)); ptr != IntPtr.Zero; ptr = Win32.GetParent(ptr))
                ptrs.Add(ptr);
            if (ptrs.Count == 0)
                return null;
            List<string> classNames = ptrs.ConvertAll(h => Win32Utils.GetClassName(h));
            if (classNames.Contains("OutlookGrid", StringComparer.OrdinalIgnoreCase))
                return null;
            foreach (IOutlookWindow outlookWindow in _harmony.GetOutlookWindows())
            {
                if (ptrs.Contains(outlookWindow.MainWindow))
                    return outlookWindow.IsExplorer && !outlookWindow.IsInlineEditMode ? null : outlookWindow;
            }
            return null;
        }

        private bool HasAttachment(IOutlookItem item, string name)
        {
            if (item != null)
            {
                using (var d = new RefDisposer())
                {
                    // Names are matched ignoring case, and the first match returns at once. The
                    // RefDisposer releases the attachments collection on every exit.
                    foreach (var att in item.GetAttachments().RefSave(d))
                        if (att.FileName.EqualsIgnoreCase(name))
                            return true;
                }

            }
            return false;
        }

        private bool HasAttachment(Explorer explorer, string name, RefDisposer d)
        {
            Selection items = explorer == null ? null : explorer.Selection.RefSave(d);
            // True when any selected item has the named attachment. Each item wrapper is disposed
            // after it is checked, and the search stops at the first match.
            return items != null && items.SafeEnum().Any(item =>
            {
                using (var o = _harmony.CreateOutlookItem(item))
                    return HasAttachment(o, name);
            });
        }
        private bool HasAttachment(Inspector insp, string name, RefDisposer d)
        {
            // The inspector's current item is saved into the caller's RefDisposer, so the caller
            // releases it.
            using (var o = _harmony.CreateOutlookItem(insp == null ? null : insp.CurrentItem.RefSave(d)))
                return HasAttachment(o, name);
        }

        private static bool ShouldUploadPublicFolder(Microsoft.Office.Interop.Outlook.Application _application,string folder)
        {
            // Folders that are not public always upload. A public folder asks the user, defaults
            // to No, and uploads only when Yes is chosen.
            if (MailUtils.IsPublicFolder(_application,folder))
            {
                DialogResult res = BiDiMessageBox.Show(DisplayStrings.UploadingPublicFoldersMessage, DisplayStrings.UploadingPublicFoldersTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                return res == DialogResult.Yes;
            }
            return true;
        }

    }
}
