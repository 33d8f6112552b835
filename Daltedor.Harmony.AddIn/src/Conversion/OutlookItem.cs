/*
 * Wraps one Outlook mail, appointment or meeting item behind a single abstract type, so callers
 * can read subjects, bodies, senders, recipients, attachments and MAPI properties without
 * branching on the item class. Create picks the nested subclass from the runtime COM type. Each
 * subclass adds a COM reference to its item and supplies the item-specific accessors. The base
 * class fetches the related COM objects (attachments, recipients, inspector, property accessors,
 * parent folder) on first use, caches them, and releases them all in Dispose. Field reads go
 * through ProtectedGetField, which turns COM failures into default values, and a static per-entry
 * cache keeps HTML bodies of sent mails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Daltedor.Harmony.Utils;
using Daltedor.Native;
using Daltedor.Utils;
using Microsoft.Office.Interop.Outlook;
using log4net;
using OutlookDocument = Microsoft.Office.Interop.Word.Document;
using Exception = System.Exception;
using com.daltedor.configurations;
using System.Windows.Forms;
using com.daltedor.utils;

namespace Daltedor.Harmony.AddIn.Conversion
{
	internal abstract class OutlookItem : IOutlookItem, IDisposable, ICloneable
	{
        /// <summary>
        /// Parameterless getter shape taken by ProtectedGetField, so each subclass can pass a
        /// lambda that reads one COM property.
        /// </summary>
        private delegate T GetFieldDelegate<T>();

        /// <summary>
        /// Empty nested type used only to give extLog its own logger name, which keeps
        /// attachment-filtering debug output apart from the main class log.
        /// </summary>
        class Ext {}
		static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
        static readonly ILog extLog = LogManager.GetLogger(typeof(Ext));

		#region Private fields

        /// <summary>
        /// Pairs a recipient with its position in the original Recipients collection. Sorting can
        /// then group by recipient type while keeping the original order inside each group.
        /// </summary>
        private class RecipientWrapper : IComparable<RecipientWrapper>
        {
            private readonly int _recipientIndex;

            public Recipient Recipient { get; private set; }

            public RecipientWrapper(Recipient r, int ind)
            {
                // Adds a COM reference. The wrapped Recipient is handed out by Sort, and
                // GetRecipients disposes each one after use.
                Recipient = r.RefAdd();
                _recipientIndex = ind;
            }

            public int CompareTo(RecipientWrapper other)
            {
                // Orders first by Type and, when types are equal, by original index. Example: [CC
                // x at 0, To y at 1, To z at 2] sorts to y, z, x, because To (1) is less than CC
                // (2) and y precedes z by index.
                return Recipient.Type == other.Recipient.Type ? _recipientIndex - other._recipientIndex : Recipient.Type - other.Recipient.Type;
            }
        }

        /// <summary>
        /// Size-limited cache keyed by entry id, where each value maps a property name to its
        /// string value. The single instance is static and shared by every wrapper.
        /// </summary>
        private class RecentMailsCollection : LimitedSizeDictionary<string, Dictionary<string, string>>
        {
            /// <summary>
            /// Read once from configuration. A value of 0 turns the cache off for both get and put.
            /// </summary>
            private static readonly int Limit = SidebarConfiguration.RecentMailsCacheLimit.getInt();
            /// <summary>
            /// Static lock because the cache instance is static and any wrapper may reach it.
            /// </summary>
            private static readonly object Lock = new object();

            public RecentMailsCollection()
                : base(Limit)
            {
            }

            /// <summary>
            /// Returns null on a miss, when caching is disabled, or when the lookup throws.
            /// HTMLBody treats null as a signal to read from Outlook.
            /// </summary>
            public string get(string entryId, string properyName)
            {
                if (Limit != 0)
                {
                    lock (Lock)
                    {
                        try
                        {
                            // Both the entry and the named property must be present, because an
                            // entry can exist with only some properties stored.
                            if (base.ContainsKey(entryId) && base[entryId].ContainsKey(properyName))
                                return base[entryId][properyName];
                        }
                        catch
                        {
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Creates the per-entry dictionary on the first store, then overwrites the property.
            /// Any exception is swallowed, so a failed put leaves the cache unchanged.
            /// </summary>
            public void put(string entryId, string properyName, string propertyValue)
            {
                if (Limit == 0) return;
                lock (Lock)
                {
                    try
                    {
                        if (!base.ContainsKey(entryId))
                            base.Add(entryId, new Dictionary<string, string>(2));
                        base[entryId][properyName] = propertyValue;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Mail wrapper. It is the only subclass with a real HTMLBody and BodyFormat, and the only
        /// one that adds a whole-item MsgUploadable.
        /// </summary>
        class OutlookMailItem : OutlookItem
        {
            private readonly MailItem _item;
            private readonly bool _sent;

            public OutlookMailItem(MailItem item, HarmonyAddIn addin)
                : base(addin)
            {
                _item = item.RefAdd();
                // Sent is captured once at construction, so Sent, and therefore IsNew, reflect the
                // state when the wrapper was built.
                _sent = item.Sent;
            }

            /// <summary>
            /// Goes through the base Inspector property, so the inspector is fetched once and
            /// cached, unlike in the appointment and meeting wrappers.
            /// </summary>
            public override object WordEditor { get { return Inspector.WordEditor; } }
            public override bool IsEvent { get { return false; } }

            protected override Folder ProtectedParent
            {
                get { return _item.Parent as Folder; }
            }

            public override string Body
            {
                get
                {
                    // ProtectedGetField yields null instead of throwing if the COM read fails.
                    return ProtectedGetField(() => _item.Body);
                }

                set
                {
                    _item.Body = value;
                }
            }

            public override OlBodyFormat BodyFormat
            {
                get
                {
                    return ProtectedGetField(() => _item.BodyFormat);
                }
            }

            /// <summary>
            /// A failed read yields null, which makes IsNew true.
            /// </summary>
            public override string EntryId { get { return ProtectedGetField(() => _item.EntryID); } }

            public override string HTMLBody
            {
                get
                {
                    string id = EntryId;
                    // Only items that are not new (they have an entry id and are sent) use the
                    // cache. New items always read the live body.
                    bool isRecent = !IsNew;
                    if (isRecent)
                    {
                        string cachedBody = recentMailsCollection.get(id, "HTMLBody");
                        if (cachedBody != null) return cachedBody;
                    }
                    // A failed or null read is stored and returned as an empty string, so a later
                    // cache hit returns "" rather than asking Outlook again.
                    string result = ProtectedGetField(() => _item.HTMLBody) ?? string.Empty;
                    if (isRecent) recentMailsCollection.put(id, "HTMLBody", result);
                    return result;
                }

                set
                {
                    string id = EntryId;
                    // Keeps the cached body in step with writes for items that are not new.
                    if (!IsNew) recentMailsCollection.put(id, "HTMLBody", value);
                    _item.HTMLBody = value;
                }
            }

            protected override OutlookItemType ItemType
            {
                get { return OutlookItemType.Email; }
            }

            /// <summary>
            /// Returned without taking another reference; the wrapper still owns it and releases it
            /// in Dispose.
            /// </summary>
            public override object NativeItem { get { return _item; } }

            public override bool DeleteAfterSubmit
            {
                get
                {
                    return _item.DeleteAfterSubmit;
                }

                set
                {
                    _item.DeleteAfterSubmit = value;
                }
            }

            public override bool Sent { get { return _sent; } }

            public override string Subject
            {
                get
                {
                    return ProtectedGetField(() => _item.Subject);
                }

                set
                {
                    _item.Subject = value;
                }
            }

            public override void AddCategory(string category)
            {
                category = CategoryValidName(category);
                // The duplicate check runs against the item's current Categories, after
                // CategoryValidName has replaced the separator characters in the new name.
                if (!CategoryExists(((MailItem)this.NativeItem).Categories, category))
                {
                    MailItem item = _item;
                    // Appends as "existing,new". Example: with Categories "Red, Blue",
                    // AddCategory("A,B") turns the name into "A，B" (full-width comma). That name
                    // is not found, so Categories becomes "Red, Blue,A，B".
                    item.Categories = item.Categories + string.Format("{0}{1}", CATEGORIES_COMMA_SEPARATOR, category);
                }
            }

            public override void Dispose()
            {
                // The base releases the cached related COM objects first. The item reference taken
                // in the constructor is released last.
                base.Dispose();
                ComUtils.RefRelease(_item);
            }

            /// <summary>
            /// Copies the item. With a null target the unmoved copy is returned. Otherwise the copy
            /// is moved, the pre-move reference is released, and the moved object is returned. In
            /// both cases the caller owns the returned reference.
            /// </summary>
            protected override object protectedCopyTo(MAPIFolder target)
            {
                MailItem copy = (MailItem)_item.Copy();
                if (target == null) return copy;
                object result = copy.Move(target);
                ComUtils.RefRelease(copy);
                return result;
            }

            public override void Save()
            {
                _item.Save();
            }

            /// <summary>
            /// Failures are logged, not thrown. Save, Send and Delete, by contrast, let COM
            /// exceptions propagate.
            /// </summary>
            public override void SaveAs(string path, OlSaveAsType type)
            {
                try
                {
                    _item.SaveAs(path, type);
                }
                catch (Exception e)
                {
                    string message = string.Format("Exception caught when saving mail item to {0}", path);
                    Log.Error(message, e);
                }
            }

            public override void Send()
            {
                _item.Send();
            }

            public override void Move(MAPIFolder folder)
            {
                // Only the object returned by Move is released; the wrapper keeps its reference to
                // the original item.
                ComUtils.RefRelease(_item.Move(folder));
            }

            public override void Delete()
            {
                _item.Delete();
            }

            protected override Attachments ProtectedGetAttachments()
            {
                return ProtectedGetField(() => _item.Attachments);
            }

            protected override Inspector ProtectedGetInspector()
            {
                return ProtectedGetField(() => _item.GetInspector);
            }

            protected override ItemProperties ProtectedGetItemProperties()
            {
                return ProtectedGetField(() => _item.ItemProperties);
            }

            protected override PropertyAccessor ProtectedGetPropertyAccessor()
            {
                return ProtectedGetField(() => _item.PropertyAccessor);
            }

            protected override Recipients ProtectedGetRecipients()
            {
                return ProtectedGetField(() => _item.Recipients);
            }

            protected override UserProperties ProtectedGetUserProperties()
            {
                return ProtectedGetField(() => _item.UserProperties);
            }

            /// <summary>
            /// Puts the whole message, as a MsgUploadable, ahead of the visible attachments that
            /// the base class collects.
            /// </summary>
            protected override void ProtectedGetUserVisibleUploadables(List<IUploadable> uploadables)
            {
                uploadables.Add(new MsgUploadable(NativeItem, _addin));
                base.ProtectedGetUserVisibleUploadables(uploadables);
            }

            public override OlObjectClass Class
            {
                get { return OlObjectClass.olMail; }
            }
        }

        /// <summary>
        /// Appointment wrapper. Its Sent is always false, so IsNew is always true for appointments,
        /// and it has no submit behaviour.
        /// </summary>
        class OutlookAppointmentItem : OutlookItem
        {
            private readonly AppointmentItem _item;

            public OutlookAppointmentItem(AppointmentItem item,HarmonyAddIn addin)
                : base(addin)
            {
                _item = item.RefAdd();
            }

            public override bool IsEvent { get { return true; } }

            public override string Body
            {
                get
                {
                    return ProtectedGetField(() => _item.Body);
                }

                set
                {
                    _item.Body = value;
                }
            }

            public override object WordEditor
            {
                get {
                    // Fetches the inspector again on each call instead of using the cached
                    // Inspector property.
                    return _item.GetInspector.WordEditor; 
                }
            }

            public override string EntryId { get { return ProtectedGetField(() => _item.EntryID); } }

            protected override OutlookItemType ItemType
            {
                get { return OutlookItemType.Appointment; }
            }

            public override object NativeItem { get { return _item; } }

            /// <summary>
            /// Ignores withSender and returns only the recipients. Because ItemType is not Email,
            /// GetRecipients does not drop BCC recipients here.
            /// </summary>
            public override Person[] GetPeople(bool withSender)
            {
                return GetRecipients(ItemRecipients, false);
            }

            /// <summary>
            /// The getter always returns false and the setter discards the value.
            /// </summary>
            public override bool DeleteAfterSubmit
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }

            public override bool Sent { get { return false; } }

            public override string Subject
            {
                get
                {
                    return ProtectedGetField(() => _item.Subject);
                }

                set
                {
                    _item.Subject = value;
                }
            }

            /// <summary>
            /// Uses the same sanitise, check and append scheme as the mail wrapper.
            /// </summary>
            public override void AddCategory(string category)
            {
                category = CategoryValidName(category);
                if (!CategoryExists(((AppointmentItem)this.NativeItem).Categories, category))
                {
                    AppointmentItem item = _item;
                    item.Categories = item.Categories + string.Format("{0}{1}", CATEGORIES_COMMA_SEPARATOR, category);
                }
            }

            public override void Dispose()
            {
                base.Dispose();
                ComUtils.RefRelease(_item);
            }

            protected override Folder ProtectedParent
            {
                get
                {
                    // A Folder parent is returned directly. Otherwise the parent is cast to
                    // AppointmentItem and that appointment's own parent folder is returned. If the
                    // cast fails, the result is null.
                    object parent = _item.Parent;
                    if (parent is Folder) return parent as Folder;
                    using (var item = (parent as AppointmentItem).RefDisposer())
                        return item.Item != null ? item.Item.Parent as Folder : null;
                }
            }

            public override void Save()
            {
                _item.Save();
            }

            protected override object protectedCopyTo(MAPIFolder target)
            {
                AppointmentItem copy = (AppointmentItem)_item.Copy();
                if (target == null) return copy;
                object result = copy.Move(target);
                ComUtils.RefRelease(copy);
                return result;
            }

            public override void SaveAs(string path, OlSaveAsType type)
            {
                try
                {
                    _item.SaveAs(path, type);
                }
                catch (Exception e)
                {
                    string message = string.Format("Exception caught when saving appointment item to {0}", path);
                    Log.Error(message, e);
                }
            }

            public override void Send()
            {
                _item.Send();
            }

            public override void Move(MAPIFolder folder)
            {
                ComUtils.RefRelease(_item.Move(folder));
            }

            public override void Delete()
            {
                _item.Delete();
            }

            protected override Attachments ProtectedGetAttachments()
            {
                return ProtectedGetField(() => _item.Attachments);
            }

            protected override Inspector ProtectedGetInspector()
            {
                return ProtectedGetField(() => _item.GetInspector);
            }

            protected override ItemProperties ProtectedGetItemProperties()
            {
                return ProtectedGetField(() => _item.ItemProperties);
            }

            protected override PropertyAccessor ProtectedGetPropertyAccessor()
            {
                return ProtectedGetField(() => _item.PropertyAccessor);
            }

            protected override Recipients ProtectedGetRecipients()
            {
                return ProtectedGetField(() => _item.Recipients);
            }

            protected override UserProperties ProtectedGetUserProperties()
            {
                return ProtectedGetField(() => _item.UserProperties);
            }

            public override OlObjectClass Class
            {
                get { return OlObjectClass.olAppointment; }
            }
        }

        /// <summary>
        /// Meeting wrapper covering requests and the responses checked by isMeetingResponse. Class
        /// always reports olMeetingRequest, whatever the actual subtype.
        /// </summary>
        class OutlookMeetingItem : OutlookItem
        {
            private readonly MeetingItem _item;
            private readonly bool _sent;

            public OutlookMeetingItem(MeetingItem item, HarmonyAddIn addin)
                : base(addin)
            {
                _item = item.RefAdd();
                // Read through ProtectedGetField, so a failing COM read leaves _sent false.
                _sent = ProtectedGetField(() => _item.Sent);
                if (!_item.Saved && isMeetingResponse())
                    _item.Save(); // setting Conversation Topic, so that Redemption will be able see it
            }

            private bool isMeetingResponse()
            {
                // Only these three response classes count, so no other meeting class is saved by
                // the constructor.
                return _item.Class == OlObjectClass.olMeetingResponseNegative ||
                        _item.Class == OlObjectClass.olMeetingResponseTentative ||
                        _item.Class == OlObjectClass.olMeetingResponsePositive;
            }

            public override bool IsEvent { get { return true; } }

            protected override Folder ProtectedParent
            {
                get { return _item.Parent as Folder; }
            }

            public override string Body
            {
                get
                {
                    return ProtectedGetField(() => _item.Body);
                }

                set
                {
                    _item.Body = value;
                }
            }

            public override object WordEditor
            {
                get { return _item.GetInspector.WordEditor; }
            }

            public override string EntryId { get { return ProtectedGetField(() => _item.EntryID); } }

            protected override OutlookItemType ItemType
            {
                get { return OutlookItemType.Meeting; }
            }

            public override object NativeItem { get { return _item; } }

            public override bool DeleteAfterSubmit
            {
                get
                {
                    return _item.DeleteAfterSubmit;
                }
                set
                {
                    _item.DeleteAfterSubmit = value;
                }
            }

            public override bool Sent { get { return _sent; } }

            public override string Subject
            {
                get
                {
                    return ProtectedGetField(() => _item.Subject);
                }

                set
                {
                    _item.Subject = value;
                }
            }

            public override void AddCategory(string category)
            {
                category = CategoryValidName(category);
                if (!CategoryExists(((MeetingItem)this.NativeItem).Categories, category))
                {
                    MeetingItem item = _item;
                    item.Categories = item.Categories + string.Format("{0}{1}", CATEGORIES_COMMA_SEPARATOR, category);
                }
            }

            public override void Dispose()
            {
                base.Dispose();
                ComUtils.RefRelease(_item);
            }

            protected override object protectedCopyTo(MAPIFolder target)
            {
                MeetingItem copy = (MeetingItem)_item.Copy();
                if (target == null) return copy;
                object result = copy.Move(target);
                ComUtils.RefRelease(copy);
                return result;
            }

            public override void Save()
            {
                _item.Save();
            }

            public override void SaveAs(string path, OlSaveAsType type)
            {
                try
                {
                    _item.SaveAs(path, type);
                }
                catch (Exception e)
                {
                    string message = string.Format("Exception caught when saving meeting item to {0}", path);
                    Log.Error(message, e);
                }
            }

            public override void Send()
            {
                _item.Send();
            }

            public override void Move(MAPIFolder folder)
            {
                ComUtils.RefRelease(_item.Move(folder));
            }

            public override void Delete()
            {
                _item.Delete();
            }

            protected override Attachments ProtectedGetAttachments()
            {
                return ProtectedGetField(() => _item.Attachments);
            }

            /// <summary>
            /// Returns the item's own inspector when its window is visible. Otherwise it looks for
            /// an inspector already open on the associated appointment, found through the add-in's
            /// interceptors.
            /// </summary>
            protected override Inspector ProtectedGetInspector()
            {
                Inspector result;
                try
                {
                    Inspector i = ProtectedGetField(() => _item.GetInspector);
                    // ComUtils.GetHwnd gives the inspector's window handle for the Win32
                    // visibility test.
                    if (Win32.IsWindowVisible(ComUtils.GetHwnd(i))) return i;
                    // The hidden inspector is released when this block ends. The associated
                    // appointment is passed to RefSave with the same disposer.
                    using (var associatedApp = i.RefDisposer())
                    {
                        var app = _item.GetAssociatedAppointment(false).RefSave(associatedApp);
                        // When no interceptor matches, the result is null, so Inspector can be
                        // null for a meeting item.
                        InspectorInterceptor interceptor = _addin.FindInterceptor(EntryIdPredicate(app));
                        // Takes its own reference to the interceptor's inspector, which Dispose
                        // later releases through _inspector.
                        result = ((interceptor == null) ? null : ComUtils.RefAdd(interceptor.Intercepted));
                    }
                }
                catch (Exception e)
                {
                    OutlookItem.Log.Warn("Failed getting inspector", e);
                    // Any failure above falls back to the item's own inspector. This read bypasses
                    // ProtectedGetField, so a second failure propagates.
                    result = _item.GetInspector;
                }
                return result;
            }

            protected override ItemProperties ProtectedGetItemProperties()
            {
                return ProtectedGetField(() => _item.ItemProperties);
            }

            protected override PropertyAccessor ProtectedGetPropertyAccessor()
            {
                return ProtectedGetField(() => _item.PropertyAccessor);
            }

            protected override Recipients ProtectedGetRecipients()
            {
                return ProtectedGetField(() => _item.Recipients);
            }

            protected override UserProperties ProtectedGetUserProperties()
            {
                return ProtectedGetField(() => _item.UserProperties);
            }

            /// <summary>
            /// Builds the matcher used by FindInterceptor. An inspector matches when its current
            /// item is an AppointmentItem that is either the same COM object as app or shares its
            /// EntryID.
            /// </summary>
            private static Predicate<Inspector> EntryIdPredicate(_AppointmentItem app)
            {
                return i =>
                {
                    try
                    {
                        object tmp = i.CurrentItem;
                        // The current item is released after the comparison, whatever the outcome.
                        using (new RefDisposer(tmp)) {
                            return (tmp is AppointmentItem
                                    && (Equals(app, tmp) || app.EntryID == ((AppointmentItem)tmp).EntryID));
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warn("OutlookItem.GetInspector - Exception in find associated appointment", e);
                    }
                    // An exception during comparison counts as no match, so one failing inspector
                    // does not stop the search.
                    return false;
                };
            }

            public override OlObjectClass Class
            {
                get { return OlObjectClass.olMeetingRequest; }
            }
        }

        #endregion

        #region Protected fields

        /// <summary>
        /// Property schema names read and written through PropertyAccessor by the helpers below.
        /// </summary>
        private const string PR_ATTACHMENT_HIDDEN = "http://schemas.microsoft.com/mapi/proptag/0x7FFE000B";
        private const string PR_ATTACH_CONTENT_ID = "http://schemas.microsoft.com/mapi/proptag/0x3712001F";
        public const string PR_ATTACHMENT_FLAGS = "http://schemas.microsoft.com/mapi/proptag/0x7FFD0003";
        public const string PR_ATTACH_FLAGS = "http://schemas.microsoft.com/mapi/proptag/0x37140003";
        private const string PR_SENT_REPRESENTING_ADDRTYPE = "http://schemas.microsoft.com/mapi/proptag/0x0064001F";
        private const string PR_SENT_REPRESENTING_EMAIL_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x0065001F";
        private const string PR_SENT_REPRESENTING_NAME = "http://schemas.microsoft.com/mapi/proptag/0x0042001F";
        private const string PR_SENDER_EMAIL_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x0C1F001F";
        private const string PR_SENDER_NAME = "http://schemas.microsoft.com/mapi/proptag/0x0C1A001F";
        private const string PR_SENDER_ADDRTYPE = "http://schemas.microsoft.com/mapi/proptag/0x0C1E001F";
        private const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        private const string PR_CONVERSATION_TOPIC_W = "http://schemas.microsoft.com/mapi/proptag/0x0070001F";
        private const string PR_CONVERSATION_INDEX = "http://schemas.microsoft.com/mapi/proptag/0x00710102";
        private const string PR_CONVERSATION_ID = "http://schemas.microsoft.com/mapi/proptag/0x30130102";
        private const string PR_CONVERSATION_INDEX_TRACKING = "http://schemas.microsoft.com/mapi/proptag/0x3016000B";
        private const string OLD_SHAREPOINT_LOCATION = "sharepointlocation";
        private const string PR_ICON_INDEX = "http://schemas.microsoft.com/mapi/proptag/0x10800003";
        const string PR_LAST_VERB_EXECUTED = "http://schemas.microsoft.com/mapi/proptag/0x10810003";
        /// <summary>
        /// Separators that CategoryExists splits on, paired with the characters CategoryValidName
        /// substitutes for them inside a single category name.
        /// </summary>
        const char CATEGORIES_COMMA_SEPARATOR = ',';
        const char CATEGORIES_COMMA_SEPARATOR_REAPLACEMENT = '，';
        const char CATEGORIES_SEMICOLON_SEPARATOR = ';';
        const char CATEGORIES_SEMICOLON_SEPARATOR_REAPLACEMENT = ';';

        /// <summary>
        /// Attachment extensions treated as embedded images when the attachment has a content id
        /// (see IsEmbeddedImageLink).
        /// </summary>
        private static readonly string[] EMBEDDED_IMAGES_EXTENSIONS = { ".mso" };
        /// <summary>
        /// {0} is filled with the attachment's content id. The pattern matches an img tag whose src
        /// is "cid:" followed by that id.
        /// </summary>
        private const string IsEmbeddedImagePattern = "<img[^<]+[\\s]*src[\\s]*=[\\s]*\"cid:{0}\"";
        private const string IsEmbeddedImageNamePattern = @"(image)([0-9]{3})(\.[A-Za-z]{3}@[A-Fa-f0-9]{8}\.[A-Fa-f0-9]{8})";
        /// <summary>
        /// Shared across all wrappers; only OutlookMailItem.HTMLBody reads or writes it.
        /// </summary>
        static readonly RecentMailsCollection recentMailsCollection = new RecentMailsCollection();

		private readonly HarmonyAddIn _addin;
		/// <summary>
		/// Caches of related COM objects. Each is fetched at most once per wrapper, and Dispose
		/// releases whichever were fetched.
		/// </summary>
		private Attachments _attachments;
		private OutlookDocument _document;
		private Inspector _inspector;
		private ItemProperties _itemProperties;
        private PropertyAccessor _propertyAccessor;
        private Recipients _recipients;
        /// <summary>
        /// Cached email arrays behind Recipients and ResolvedRecipients. They are computed once, so
        /// later recipient changes are not seen through the same wrapper.
        /// </summary>
        private string[] _recipientsEmails;
        private string[] _resolvedRecipientsEmails;
        private UserProperties _userProperties;
        private Folder _parent;

		/// <summary>
		/// GetRecipients uses this to drop BCC recipients only for email items.
		/// </summary>
		protected abstract OutlookItemType ItemType { get; }

        public bool IsFromObvaro { get; protected set; }
        /// <summary>
        /// True when the entry id is missing (unsaved, or the read failed) or the item is not
        /// marked sent.
        /// </summary>
        public bool IsNew { get { return EntryId == null || !Sent; } }
        public abstract bool IsEvent { get; }
        public abstract string Body { get; set; }
        public abstract object WordEditor { get; }
        public abstract string EntryId { get; }
        public abstract object NativeItem { get; }
        public abstract bool Sent { get; }
        public abstract bool DeleteAfterSubmit { get; set; }
        public abstract string Subject { get; set; }

        public abstract void AddCategory(string category);

        /// <summary>
        /// On first access, calls the subclass's ProtectedGetAttachments and keeps the result for
        /// the wrapper's lifetime.
        /// </summary>
        private Attachments Attachments
        {
            get
            {
                return _attachments ?? (_attachments = ProtectedGetAttachments());
            }
        }

        private Recipients ItemRecipients
        {
            get
            {
                return _recipients ?? (_recipients = ProtectedGetRecipients());
            }
        }

        /// <summary>
        /// These sender helpers read raw MAPI properties. GetSender tries the sent-representing
        /// ones first and falls back to the sender ones.
        /// </summary>
        private string SentRepresentingEmailAddress 
        {
            get { return this.GetProperty(PR_SENT_REPRESENTING_EMAIL_ADDRESS); }
        }

        private string SentRepresentingEmailType
        {
            get { return this.GetProperty(PR_SENT_REPRESENTING_ADDRTYPE); }
        }

        private string SentRepresentingName
        {
            get { return this.GetProperty(PR_SENT_REPRESENTING_NAME); }
        }

        private string SenderEmailAddress
        {
            get { return this.GetProperty(PR_SENDER_EMAIL_ADDRESS); }
        }

        private string SenderEmailType
        {
            get { return this.GetProperty(PR_SENDER_ADDRTYPE); }
        }

        private string SenderName
        {
            get { return this.GetProperty(PR_SENDER_NAME); }
        }

        /// <summary>
        /// Base default. Only the mail wrapper overrides it, so appointments and meetings always
        /// report rich text.
        /// </summary>
        public virtual OlBodyFormat BodyFormat
        {
            get { return OlBodyFormat.olFormatRichText; }
        }

        /// <summary>
        /// Read and written as an int MAPI property through the GetProperty and SetProperty
        /// extensions.
        /// </summary>
        public int IconIndex
        {
            get
            {
                return this.GetProperty<int>(PR_ICON_INDEX);
            }
            set
            {
                this.SetProperty(PR_ICON_INDEX, value);
            }
        }

        public int LastVerbExecuted
        {
            get
            {
                return this.GetProperty<int>(PR_LAST_VERB_EXECUTED);
            }
        }

        public byte[] ConversationId
        {
            get
            {
                return this.GetProperty<byte[]>(PR_CONVERSATION_ID);
            }
            set
            {
                this.SetProperty(PR_CONVERSATION_ID, value);
            }
        }

        public byte[] ConversationIndex
        {
            get
            {
                return this.GetProperty<byte[]>(PR_CONVERSATION_INDEX);
            }
            set
            {
                this.SetProperty(PR_CONVERSATION_INDEX, value);
            }
        }

        public bool ConversationIndexTracking
        {
            get
            {
                return this.GetProperty<bool>(PR_CONVERSATION_INDEX_TRACKING);
            }
        }

        public string ConversationTopic
        {
            get
            {
                return this.GetProperty(PR_CONVERSATION_TOPIC_W);
            }
            set
            {
                this.SetProperty(PR_CONVERSATION_TOPIC_W, value);
            }
        }

        /// <summary>
        /// Word document behind the inspector, available only for rich-text or HTML bodies.
        /// Plain-text mail gets null.
        /// </summary>
        public OutlookDocument Document
        {
            get
            {
                if (BodyFormat != OlBodyFormat.olFormatRichText && BodyFormat != OlBodyFormat.olFormatHTML)
                {
                    return null;
                }
                try
                {
                    // A COMException returns null without caching, so the next access tries again.
                    // A successful result is cached and released in Dispose.
                    return _document ?? (_document = (OutlookDocument)Inspector.WordEditor);
                }
                catch (COMException e)
                {
                    Log.Debug("COMException caught in OutlookItem.Document: ", e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Only OutlookMailItem overrides this. On appointments and meetings, both the getter and
        /// the setter throw NotSupportedException.
        /// </summary>
        public virtual string HTMLBody
        {
            get
            {
                throw new NotSupportedException("HTMLBody is not supported for types other than MailItem");
            }
            set
            {
                throw new NotSupportedException("HTMLBody is not supported for types other than MailItem");
            }
        }

        /// <summary>
        /// True if any recipient's address entry is an Exchange or Outlook distribution list. Each
        /// address entry is released after its type is read.
        /// </summary>
        public bool HasGroups
        {
            get
            {
                return ItemRecipients.SafeEnum().Any(r =>
                {
                    using (var entry = r.AddressEntry.RefDisposer())
                    {
                        OlAddressEntryUserType type = entry.Item.AddressEntryUserType;
                        return type == OlAddressEntryUserType.olExchangeDistributionListAddressEntry
                               || type == OlAddressEntryUserType.olOutlookDistributionListAddressEntry;
                    }
                });
            }
        }

        /// <summary>
        /// Fetched once through the add-in's Invoke. The null check is repeated inside the
        /// delegate, so a caller queued behind the first does not fetch again.
        /// </summary>
        public Inspector Inspector
        {
            get
            {
                if (_inspector == null)
                {
                    _addin.Invoke(new MethodInvoker(() =>
                    {
                        if (_inspector != null) return;
                        try
                        {
                            // Interceptor creation is switched off while the inspector is
                            // obtained. The finally block switches it back on even when the fetch
                            // throws.
                            _addin.NewInterceptorEnabled = false;
                            _inspector = ProtectedGetInspector();
                        }
                        finally
                        {
                            _addin.NewInterceptorEnabled = true;
                        }
                    }));
                }
                return _inspector;
            }
        }

        /// <summary>
        /// Removes only the first entry whose Email matches email ignoring case, and does nothing
        /// when no entry matches.
        /// </summary>
        public static void RemovePerson(List<Person> emails, string email)
        {
            Person p = emails.FirstOrDefault(e => CultureUtils.EqualsIgnoreCase(email, e.Email));
            if (p != null)
            {
                emails.Remove(p);
            }
        }

        /// <summary>
        /// Returns the recipients grouped by Type, keeping the original order within each group.
        /// Each returned Recipient carries an added reference that the caller must release.
        /// </summary>
        public static List<Recipient> Sort(Recipients recipients)
        {
            int i = 0;
            // The counter i advances once per recipient, because ToList runs the Select in
            // collection order; this gives each wrapper its original index.
            List<RecipientWrapper> wrappers = recipients.SafeEnum().Cast<Recipient>().Select(r => new RecipientWrapper(r, i++)).ToList();
            wrappers.Sort((r1, r2) => r1.CompareTo(r2));
            return new List<Recipient>(wrappers.Select(w => w.Recipient));
        }
        #endregion

        #region Public methods

        /// <summary>
        /// All three accessors follow the same pattern: fetched through the subclass on first use,
        /// cached, and released in Dispose.
        /// </summary>
        public ItemProperties ItemProperties
        {
            get
            {
                return _itemProperties ?? (_itemProperties = ProtectedGetItemProperties());
            }
        }

        public PropertyAccessor PropertyAccessor
        {
            get
            {
                return _propertyAccessor ?? (_propertyAccessor = ProtectedGetPropertyAccessor());
            }
        }

        public UserProperties UserProperties
        {
            get
            {
                return _userProperties ?? (_userProperties = ProtectedGetUserProperties());
            }
        }

		/// <summary>
		/// Chooses the subclass from the runtime COM type, checking mail, then appointment, then
		/// meeting. Null input and unsupported types return null; a Selection is rejected without
		/// the debug log.
		/// </summary>
		public static OutlookItem Create(object item, HarmonyAddIn addIn)
        {
            if (item == null)
            {
                return null;
            }
            if (item is MailItem)
            {
                return new OutlookMailItem((MailItem)item, addIn);
            }
            if (item is AppointmentItem)
            {
                return new OutlookAppointmentItem((AppointmentItem)item, addIn);
            }
            if (item is MeetingItem)
            {
                return new OutlookMeetingItem((MeetingItem)item, addIn);
            }
            if (!(item is Selection))
                Log.DebugFormat("Unsupported OutlookItem type for class: {0}", item.GetType().FullName);
            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match on "EX". GetSender never passes null because it substitutes
        /// an empty string.
        /// </summary>
        protected static bool IsExchangeType(string emailType)
        {
            return emailType.Equals("EX");
        }

        public string[] Recipients
        {
            get
            {
                // Unresolved list: distribution lists stay as single entries, and BCC recipients
                // of mails are left out.
                return _recipientsEmails ?? (_recipientsEmails = GetRecipients(ItemRecipients, false).Select(p => p.Email).ToArray());
            }
        }

        public string[] ResolvedRecipients
        {
            get
            {
                // Like Recipients, except that distribution lists are expanded into their members.
                return _resolvedRecipientsEmails ?? (_resolvedRecipientsEmails = GetRecipients(ItemRecipients, true).Select(p => p.Email).ToArray());
            }
        }

        /// <summary>
        /// Includes BCC recipients. When withSender is set and a sender is found, the sender is
        /// placed first.
        /// </summary>
        public virtual Person[] GetPeople(bool withSender)
        {
            List<Person> emails = new List<Person>(GetRecipients(ItemRecipients, false, true));
            Person p = withSender ? GetSender() : null;
            if (p != null) emails.Insert(0, p);
            return emails.ToArray();
        }

        /// <summary>
        /// Creates a Redemption session and maps the parent folder's store into it. Returns the
        /// owner's SMTP address when that store is an Exchange mailbox store, otherwise null.
        /// </summary>
        public string AccountAddressForFolder
        {
            get
            {
                Redemption.RDOSession rdoSession = _addin.Application.CreateRdoSession();
                Redemption.RDOExchangeMailboxStore store = (((Redemption.IRDOSession) rdoSession).GetRDOObjectFromOutlookObject(Parent.Store)) as Redemption.RDOExchangeMailboxStore;
                return store != null && store.Owner != null ? store.Owner.SMTPAddress : null;
            }
        }

        /// <summary>
        /// Looks the address up in MailAddressCache and hands it a resolver lambda. The lambda
        /// creates and resolves a recipient through the MAPI namespace, and returns an empty
        /// UserSMTPInfo when resolution fails.
        /// </summary>
        protected MailAddressCache.UserSMTPInfo GetSMTPAddress(string address)
        {
            return MailAddressCache.Instance.GetSMTPInfo(address, () =>
            {
                using (var session = _addin.Application.GetNamespace("MAPI").RefDisposer())
                {
                    var recipient = session.Item.CreateRecipient(address).RefSave(session);
                    if (recipient != null && recipient.Resolve())
                        return new MailAddressCache.UserSMTPInfo(recipient.Name, recipient.GetSMTPAddress());
                    return new MailAddressCache.UserSMTPInfo();

                }
            });
        }

        /// <summary>
        /// Builds the sender Person, preferring each sent-representing value and falling back to
        /// the matching sender value. Returns null only when neither address is present.
        /// </summary>
        public Person GetSender()
        {
	        string senderEmailAddresss = SentRepresentingEmailAddress;
	        if (String.IsNullOrEmpty(senderEmailAddresss))
	        {
		        senderEmailAddresss = SenderEmailAddress;
                if (String.IsNullOrEmpty(senderEmailAddresss))
                    return null;
	        }
	        string senderEmailType = SentRepresentingEmailType;
	        if (String.IsNullOrEmpty(senderEmailType))
	        {
		        senderEmailType = SenderEmailType;
                if (String.IsNullOrEmpty(senderEmailType))
                    senderEmailType = String.Empty;
	        }
	        Log.DebugFormat("Resolving e-mail {0}, type {1}", senderEmailAddresss, senderEmailType);
	        // Only Exchange-type addresses are converted. Example: type "EX" goes through
	        // GetSMTPAddress, while type "SMTP" or "" keeps the address as read.
	        if (IsExchangeType(senderEmailType))
	        {
		        string oldSenderEmailAddresss = senderEmailAddresss;
		        senderEmailAddresss = GetSMTPAddress(senderEmailAddresss).SMTPAddress;
		        Log.DebugFormat("Resolved e-mail {0} = {1}", oldSenderEmailAddresss, senderEmailAddresss);
	        }
	        string senderName = SentRepresentingName;
	        if (String.IsNullOrEmpty(senderName))
	        {
		        senderName = SenderName;
	        }
	        // The name may still be null or empty if both name properties are missing.
	        return new Person(senderEmailAddresss, senderName);
        }


		private Person[] GetRecipients(Recipients recipients, bool resolveGroups)
        {
            return GetRecipients(recipients, resolveGroups, false);
        }

        /// <summary>
        /// Walks the recipients in Sort order and resolves any that are not yet resolved. A null
        /// collection yields an empty array.
        /// </summary>
        private Person[] GetRecipients(Recipients recipients, bool resolveGroups, bool includeBcc)
        {
            if (recipients == null) return new Person[0];
            List<Person> targetList = new List<Person>(recipients.Count);
            foreach (var wrapper in Sort(recipients))
            {
                // Disposing here releases the reference added by Sort, together with anything
                // passed to RefSave with this disposer.
                using (var dispose = new RefDisposer(wrapper))
                {
                    Recipient r = wrapper;
                    if (!r.Resolved)
                    {
                        r.Resolve();
                    }
                    // BCC is dropped only for email items and only when includeBcc is false. The
                    // check runs after Resolve.
                    if (!includeBcc && ItemType == OutlookItemType.Email && r.Type == (int)OlMailRecipientType.olBCC)
                    {
                        continue;
                    }

                    // When the address entry has a Members list, its members are added in place of
                    // the recipient and the loop moves on. Any exception falls through to treating
                    // the recipient as a single entry.
                    if (resolveGroups)
                    {
                        try
                        {
                            var entry = r.AddressEntry.RefSave(dispose);
                            var addresses = entry.Members.RefSave(dispose); // AddressEntry.Members can throw exception on "Unspecified error"
                            if (addresses != null)
                            {
                                GetAddresses(addresses, targetList);
                                continue;
                            }
                        }
                        catch
                        {
                        } 
                    }
                    // The email comes from the recipient's SMTP property. Recipients with neither
                    // an email nor a name are skipped.
                    string email = GetMapiAddress(r);
                    string name = r.Name;
                    Log.DebugFormat("Resolved recipient {0} = {1}", name, email ?? String.Empty);
                    if (email == null && name == null)
                    {
                        continue;
                    }

                    Person p = new Person(email, name);
                    // Duplicates are dropped through List.Contains, which relies on Person's
                    // equality.
                    if (!targetList.Contains(p))
                    {
                        targetList.Add(p);
                    }    
                }
                
            }
            return targetList.ToArray();
        }

        
        /// <summary>
        /// Recursively flattens nested distribution lists into targetList. Leaf entries use the
        /// Exchange user's primary SMTP address when one exists, otherwise the entry's Address.
        /// </summary>
        private static void GetAddresses(AddressEntries entries, ICollection<Person> targetList)
        {
            var refs = new RefDisposer();
            foreach (AddressEntry e in entries.SafeEnum())
            {
                
                AddressEntries members = e.Members.RefSave(refs);
                if (members != null)
                {
                    GetAddresses(members, targetList);
                }
                else
                {
                    ExchangeUser exchangeUser = e.GetExchangeUser().RefSave(refs);
                    string email = (exchangeUser == null) ? e.Address : exchangeUser.PrimarySmtpAddress;
                    Person p = new Person(email, e.Name);
                    if (!targetList.Contains(p))
                    {
                        targetList.Add(p);
                    }
                }
            }

        }

        /// <summary>
        /// Reads the SMTP address property through the recipient's property accessor, which is
        /// released afterwards.
        /// </summary>
        private static string GetMapiAddress(Recipient r)
        {
            using (var pa = r.PropertyAccessor.RefDisposer())
            {
                return pa.Item.GetProperty<string>(PR_SMTP_ADDRESS);
            }
        }

        /// <summary>
        /// When isDoc is true the file is attached by value; otherwise a web-reference attachment
        /// is added. pos is passed through as the attachment position.
        /// </summary>
        public Attachment CreateAttachment(string source, string displayName, int pos, bool isDoc)
        {
            return Attachments.Add(source, isDoc ? OlAttachmentType.olByValue : OlAttachmentType.olByWebReference, pos, displayName);
        }

        #endregion

        #region Private auxiliary methods

        /// <summary>
        /// Reads the hidden flag through the attachment's property accessor, which is released
        /// after the read.
        /// </summary>
        private static bool IsHidden(Attachment att)
        {
            using (var pa = att.PropertyAccessor.RefDisposer())
            {
                return pa.Item.GetProperty<bool>(PR_ATTACHMENT_HIDDEN);
            }
        }

        /// <summary>
        /// Rejects OLE attachments, the value 0 and web-reference attachments; every other type
        /// counts as visible.
        /// </summary>
        private static bool IsVisibleType(OlAttachmentType type)
        {
            switch (type)
            {
                case OlAttachmentType.olOLE:
                case 0:
                    return false;
            }
            return type != OlAttachmentType.olByWebReference;   
        }

        /// <summary>
        /// Matches attachments whose display name ends with HTMLMailConverter's link marker. An
        /// empty name never matches.
        /// </summary>
        private static bool IsJalvezoLink(Attachment attachemnt)
        {
            return attachemnt.DisplayName.NotEmpty() && attachemnt.DisplayName.EndsWith(HTMLMailConverter.MSOFT_LINK_MARKER);
        }

        /// <summary>
        /// Decides whether an attachment is an inline image. Only mail items get past the first
        /// check, because the other types report rich text, so HTMLBody is always readable below.
        /// The checks run in order: flag bits, then content id, then a search of the body.
        /// </summary>
        private bool IsEmbeddedImageLink(Attachment attachemnt)
        {
            if (BodyFormat != OlBodyFormat.olFormatHTML && BodyFormat != OlBodyFormat.olFormatPlain)
            {
                return false;
            }
            using (var pa = attachemnt.PropertyAccessor.RefDisposer())
            {
                var flags = pa.Item.GetProperty<int>(PR_ATTACHMENT_FLAGS);
                // Bit 4 or bit 8 in the first flags property marks the attachment as embedded. A
                // nonzero value without either bit skips the next two checks; for example, flags =
                // 2 goes straight to the final body search.
                if ((flags & 4) > 0 || (flags & 8) > 0)
                {
                    return true;
                }
                // Only a zero first-flags value falls back to the second flags property, where
                // only bit 4 counts.
                if (flags == 0)
                {
                    flags = pa.Item.GetProperty<int>(PR_ATTACH_FLAGS);
                    if ((flags & 4) > 0)
                    {
                        return true;
                    }
                }
                // The content id is examined only when both flag properties read as zero.
                if (flags == 0)
                {
                    string content = pa.Item.GetProperty<string>(PR_ATTACH_CONTENT_ID);
                    if ( content.NotEmpty() )
                    {
                        // The attachment is embedded if the body has an img tag pointing at this
                        // content id, the id has the generated image-name shape, or the file
                        // extension is in EMBEDDED_IMAGES_EXTENSIONS.
                        if (IsEmbeddedImage(HTMLBody, content)
                            || EMBEDDED_IMAGES_EXTENSIONS.Contains(GetAttachmentExtension(attachemnt).ToLowerInvariant()))
                        {
                            return true;
                        }
                    }
                }
            }

            // Last test, for HTML items only: the body references "cid:" followed by the
            // attachment's file name.
            return BodyFormat == OlBodyFormat.olFormatHTML &&
                   HTMLBody.Contains(string.Format("cid:{0}", GetAttachmentFileName(attachemnt)));
        }

        /// <summary>
        /// The first test searches the body for an img tag pointing at content. The second tests
        /// only whether content itself has the generated image-name shape.
        /// </summary>
        private static bool IsEmbeddedImage(string htmlBody, string content)
        {
            var found = Regex.IsMatch(htmlBody, string.Format(IsEmbeddedImagePattern, content)) || Regex.IsMatch(content, IsEmbeddedImageNamePattern);
            return found;
        }

        private static string GetAttachmentFileName(Attachment attach)
        {
            string result;
            try
            {
                result = attach.FileName;   // It's not always available, hence the condition
            }
            catch
            {
                result = attach.DisplayName;
            }
            return result;
        }

        /// <summary>
        /// Returns the extension of the file name (or of the display name when FileName fails),
        /// including the leading dot, such as ".mso". Returns an empty string when there is no
        /// extension.
        /// </summary>
        private static string GetAttachmentExtension(Attachment attach)
        {
            string fileName = GetAttachmentFileName(attach);
            return Path.GetExtension(fileName);
        }

        #endregion

        #region Hopefully non-ambiguous method signatures

        /// <summary>
        /// Runs the getter; on any exception it logs a warning and returns default(T), which is
        /// null for objects and false for bool. Callers must therefore handle null or false instead
        /// of an exception.
        /// </summary>
        private static T ProtectedGetField<T>(GetFieldDelegate<T> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                OutlookItem.Log.Warn("Failed getting field", e);
            }
            return default(T);
        }

        #endregion

        /// <summary>
        /// Releases every cached COM object (some may never have been fetched) and disposes
        /// ParentItem. Subclasses release their own item after calling this.
        /// </summary>
        public virtual void Dispose()
        {
            ComUtils.RefRelease(_inspector);
            ComUtils.RefRelease(_attachments);
            ComUtils.RefRelease(_recipients);
            ComUtils.RefRelease(_document);
            ComUtils.RefRelease(_itemProperties);
            ComUtils.RefRelease(_propertyAccessor);
            ComUtils.RefRelease(_userProperties);
            ComUtils.RefRelease(_parent);
            if (ParentItem != null)
                ((IDisposable)ParentItem).Dispose();
            OutlookItem.Log.Debug("Disposed");
        }

        /// <summary>
        /// The getter reads the named property from one namespace and falls back to a second when
        /// the first is empty. The setter deletes the old "sharepointlocation" item property if
        /// present, then writes only the first namespace.
        /// </summary>
        public string SharePointLocation
        {
            get
            {
                string sharePointLocation = this.GetProperty("http://schemas.microsoft.com/mapi/string/{30dd5043-d605-45b1-bbd4-c85ac5b6c46a}/SharePointLocation");
                if (string.IsNullOrEmpty(sharePointLocation))
                    sharePointLocation = this.GetProperty("http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/SharePointLocation");
                return sharePointLocation;
            }
            set
            {
                ItemProperty item = this.ItemProperties[OutlookItem.OLD_SHAREPOINT_LOCATION];
                if (item != null)
                {
                    item.Delete();
                }
                this.SetProperty("http://schemas.microsoft.com/mapi/string/{30dd5043-d605-45b1-bbd4-c85ac5b6c46a}/SharePointLocation", value);
            }
        }

        /// <summary>
        /// Returns attachments only when the has-attachment property is set or the item is new. OLE
        /// attachments are excluded, and each returned attachment carries an added reference the
        /// caller must release.
        /// </summary>
        public Attachment[] GetAttachments()
        {
            if (this.GetProperty<bool>("http://schemas.microsoft.com/mapi/proptag/0x0E1B000B") || IsNew)
                return Attachments.SafeEnum().Where(att => att.Type != OlAttachmentType.olOLE).Select(att => att.RefAdd()).ToArray();
            return new Attachment[0];
        }

        /// <summary>
        /// Optional related wrapper. Clone and CopyTo clone it recursively, and Dispose disposes
        /// it.
        /// </summary>
        public IOutlookItem ParentItem { get; set; }

        /// <summary>
        /// Never throws. A failure during collection is logged, and whatever was added before it is
        /// returned.
        /// </summary>
        public IUploadable[] GetUserVisibleUploadables()
        {
            var uploadables = new List<IUploadable>();
            // before is always 0 here, so the logged count equals the full result size.
            var before = uploadables.Count;
            try
            {
                ProtectedGetUserVisibleUploadables(uploadables);
            }
            catch (Exception ex)
            {
                Log.Error("Failed during reading attachments", ex);
            }
            extLog.DebugFormat("In ProtectedGetUserVisibleUploadables: PR_HAS_ATTACH={0}, IsNew={1}, Result={2} attachments", this.GetProperty<bool>("http://schemas.microsoft.com/mapi/proptag/0x0E1B000B"), IsNew, uploadables.Count - before);
            return uploadables.ToArray();
        }

        /// <summary>
        /// Resolved through the subclass on first use, cached, and released in Dispose.
        /// </summary>
        public Folder Parent
        {
            get
            {
                return _parent ?? (_parent = ProtectedParent);
            }
        }

        /// <summary>
        /// The copy from protectedCopyTo is wrapped, then released by the using block. The new
        /// wrapper holds the reference taken in its own constructor.
        /// </summary>
        public IOutlookItem CopyTo(MAPIFolder target)
        {
            using (var copy = protectedCopyTo(target).RefDisposer())
            {
                OutlookItem result = OutlookItem.Create(copy.Item, _addin);
                result.ParentItem = this.ParentItem != null ? (OutlookItem)((ICloneable)this.ParentItem).Clone() : null;
                return result;
            }
        }

        protected abstract Folder ProtectedParent
        {
            get;
        }

        public abstract void Save();

        public abstract void SaveAs(string path, OlSaveAsType type);

        protected abstract object protectedCopyTo(MAPIFolder target);

        public abstract void Send();

        public abstract void Move(MAPIFolder folder);

        public abstract void Delete();

        public abstract OlObjectClass Class
        {
            get;
        }

        protected abstract Attachments ProtectedGetAttachments();
        protected abstract Inspector ProtectedGetInspector();
        protected abstract ItemProperties ProtectedGetItemProperties();
        protected abstract PropertyAccessor ProtectedGetPropertyAccessor();
        protected abstract Recipients ProtectedGetRecipients();
        protected abstract UserProperties ProtectedGetUserProperties();

        /// <summary>
        /// IsFromObvaro is evaluated once per wrapper, at construction.
        /// </summary>
        protected OutlookItem(HarmonyAddIn addin)
        {
            _addin = addin;
            this.IsFromObvaro = MailUtils.IsFromObvaro();
        }

        public IHarmony Addin
        {
            get
            {
                return _addin;
            }
        }

        public bool IsO2K13 { get { return _addin.IsO2K13; } }

        /// <summary>
        /// Wraps the same native item again, so the clone takes its own COM reference and starts
        /// with empty caches. The ParentItem chain is cloned as well.
        /// </summary>
        public object Clone()
        {
            OutlookItem result = Create(this.NativeItem, _addin);
            result.ParentItem = this.ParentItem != null ? (OutlookItem)((ICloneable)this.ParentItem).Clone() : null;
            return result;
        }

        /// <summary>
        /// Splits on commas and semicolons, trims each part and compares case-sensitively. Example:
        /// "Red; Blue" contains "Blue" but not "blue". Null or empty input returns false.
        /// </summary>
        protected bool CategoryExists(string allCategories, string givenCategory)
        {
            if (string.IsNullOrEmpty(allCategories) || string.IsNullOrEmpty(givenCategory))
                return false;
            string[] split = allCategories.Split(CATEGORIES_COMMA_SEPARATOR, CATEGORIES_SEMICOLON_SEPARATOR);
            return split.Length > 0 && split.Any(cat => cat.Trim().Equals(givenCategory));
        }

        #region CategoryValidName

        /// <summary>
        /// Swaps the separator characters for their replacements, so one name cannot turn into
        /// several categories when appended.
        /// </summary>
        protected string CategoryValidName(string category)
        {
            return category.Replace(CATEGORIES_COMMA_SEPARATOR, CATEGORIES_COMMA_SEPARATOR_REAPLACEMENT).Replace(CATEGORIES_SEMICOLON_SEPARATOR, CATEGORIES_SEMICOLON_SEPARATOR_REAPLACEMENT);
        }

        #endregion

        /// <summary>
        /// Adds an AttachmentUploadable for each attachment that passes every filter. The filters
        /// run in order and stop at the first failure, which is logged to extLog together with the
        /// item's Subject.
        /// </summary>
        protected virtual void ProtectedGetUserVisibleUploadables(List<IUploadable> uploadables)
        {
            Func<Attachment, bool> isVisible = att =>
            {
                Func<bool, string, bool> IsConditionTrue = (cond, reason) =>
                {
                    if (!cond) extLog.DebugFormat("Attachment {0} of item {1} filtered out because it {2}", att.DisplayName, Subject, reason);
                    return cond;
                };
                return IsConditionTrue(!IsHidden(att), "is hidden")
                       && IsConditionTrue(IsVisibleType(att.Type), "Type {0} not visible".format(att.Type))
                       && IsConditionTrue(!IsEmbeddedImageLink(att), "is embeeded link")
                       && IsConditionTrue(!IsJalvezoLink(att), "is msfotlink");
            };

            // Attachments are inspected only when the has-attachment property is set or the item
            // is new.
            if (this.GetProperty<bool>("http://schemas.microsoft.com/mapi/proptag/0x0E1B000B") || IsNew)
            {
                // Weird offset.
                for (int i = 1; i <= Attachments.Count; ++i)
                {
                    // Outlook collections are indexed from 1, so i runs from 1 to Count inclusive,
                    // and Count is re-read on each pass. Each attachment is released once it has
                    // been checked.
                    using (var att = this.Attachments[i].RefDisposer())
                    {
                        if (isVisible(att.Item))
                            uploadables.Add(new AttachmentUploadable(att.Item));
                    }
                }
            }
        }
    }
}
