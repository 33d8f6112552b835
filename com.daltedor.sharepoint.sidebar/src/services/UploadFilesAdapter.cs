/*
 * Base type for upload handlers, plus static helpers that read and write the per-file state an
 * upload carries. Most of that state is the file's ContentLibraryData: conflicts, document,
 * destination folder, content type and existence. The destination name sits on the item itself.
 * Each instance keeps two references. The UI context is taken from the sidebar in init, and the
 * FilesUploader is injected through setFilesUploader. getViewPart and getModel reach the sidebar
 * through that context, so init must run before them. The priority constants give each kind of
 * handler a fixed value so handlers can be ranked. Handlers are active only while enterprise
 * content is shown, unless they derive from AlwaysEnabled.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.view;
using Obvaro.SDK;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using org.eclipse.core.runtime;
using org.eclipse.help;
using org.eclipse.swt.widgets;
using org.eclipse.ui.services;

namespace com.daltedor.sharepoint.sidebar.services
{
    
    [Implements(new string[]
    {
        "com.daltedor.sharepoint.sidebar.plugins.UploadFileData$UploadFilesHandlerPriority",
        "com.daltedor.sharepoint.sidebar.services.FilesUploader$IUploadOperationInitEx"
    })]
    public class UploadFilesAdapter : UploadOperationHandler, UploadFileData.UploadFilesHandlerPriority, FilesUploader.IUploadOperationInitEx
    {
        [LineNumberTable(121)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContentNode[] getUploadConflicts(IUploadItemData file)
        {
            // None of these static accessors check for null, so both the item and its
            // ContentLibraryData must be present.
            return file.ContentLibraryData.UploadConflicts;
        }

        [LineNumberTable(108)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Document getDocument(IUploadItemData file)
        {
            return file.ContentLibraryData.Document;
        }

        [LineNumberTable(88)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Folder getDestinationFolder(IUploadItemData file)
        {
            return file.ContentLibraryData.DestinationFolder;
        }

        [LineNumberTable(new byte[] {159, 119, 98, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setDestinationFolder(IUploadItemData file, Folder folder)
        {
            file.ContentLibraryData.DestinationFolder = folder;
        }

        [LineNumberTable(new byte[] {159, 118, 130, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setDocument(IUploadItemData file, Document doc)
        {
            file.ContentLibraryData.Document = doc;
        }

        [LineNumberTable(131)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getDestinationName(IUploadItemData file)
        {
            return file.DestinationName;
        }

        [LineNumberTable(new byte[] {159, 111, 130, 106})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setDestinationName(IUploadItemData file, string name)
        {
            file.DestinationName = name;
        }

        [LineNumberTable(51)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isEnabled()
        {
            // Ties every handler that does not override this to the enterprise content setting.
            return JUIUtil.showEnterpriseContent();
        }

        [LineNumberTable(new byte[] {159, 131, 97, 67, 105, 109})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void init(ISidebar sidebar, bool isMultiUpload)
        {
            base.init(sidebar, isMultiUpload);
            // base.init runs first so the base class is set up before the context is stored. The
            // cast assumes the sidebar also implements UIOperationContext and throws if it does
            // not.
            _uiCtx = (UIOperationContext) sidebar;
        }

        [LineNumberTable(new byte[] {159, 128, 66, 104})]
        public virtual void setFilesUploader(FilesUploader uploader)
        {
            // Until this is called getFilesUploader returns null. UpdateRecentLocationsHandler
            // dereferences it without a check.
            _filesUploader = uploader;
        }

        [LineNumberTable(61)]
        public virtual FilesUploader getFilesUploader()
        {
            return _filesUploader;
        }

        [LineNumberTable(64)]
        public virtual int getPriority()
        {
            // The default of 0 equals UserPluginPriority, so handlers that do not override this
            // share the user plugin rank.
            return 0;
        }

        [LineNumberTable(68)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MetaDataValue getMetaDataValue(IUploadItemData item, string field)
        {
            // The field's value is cast, so a field that holds anything other than a MetaDataValue
            // throws here.
            return (MetaDataValue) item.Fields[field];
        }

        [LineNumberTable(new byte[] {159, 122, 162, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setContentType(IUploadItemData file, ContentType contentType)
        {
            file.ContentLibraryData.ContentType = contentType;
        }

        [LineNumberTable(new byte[] {159, 117, 162, 110})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void refreshDocument(IUploadItemData file)
        {
            // Delegates the reload to ContentLibraryData. Values read earlier through getDocument
            // may no longer match the stored document afterwards.
            file.ContentLibraryData.RefreshDocument();
        }

        [LineNumberTable(new byte[] {159, 114, 98, 105, 101, 44, 138})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Document[] getDocuments(IUploadItemData[] files)
        {
            // The result has the same length and order as the input. For three files, element 1 is
            // the document of files[1], even where that document is null.
            Document[] array = new Document[files.Length];
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = getDocument(files[i]);
            }
            return array;
        }

        [LineNumberTable(73)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool exists(IUploadItemData file)
        {
            return file.ContentLibraryData.Exists;
        }

        [LineNumberTable(78)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContentType getContentType(IUploadItemData file)
        {
            return file.ContentLibraryData.ContentType;
        }

        [LineNumberTable(136)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isCheckedOut(Document doc)
        {
            // A document counts as checked out when it has a non-empty owner. A null document
            // gives false, so callers need no separate null check.
            return doc != null && JTextUtil.notEmpty(doc.getOwner());
        }

        [LineNumberTable(139)]
        public virtual UIOperationContext getUICtx()
        {
            return _uiCtx;
        }

        [LineNumberTable(141)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SidebarModel getModel()
        {
            // Resolves through _uiCtx and then the view part, so it throws before init has stored
            // the context.
            return getViewPart().getModel();
        }

        [LineNumberTable(140)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SideBarViewPart getViewPart()
        {
            return _uiCtx.getViewPart();
        }

        [LineNumberTable(24)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UploadFilesAdapter()
        {
        }

        // Values run from 400 down to -1000, and the start marker shares 400 with
        // CheckLimitOfUploadedItemsPriority. Handlers placed above or below the user plugins use
        // values above or below UserPluginPriority.
        public const int StartOfUploadAdaptarsPriotiry = 400;
        public const int CheckLimitOfUploadedItemsPriority = 400;
        public const int AutoEmailHeaderMappingPriority = 390;
        public const int UpdateEMailMetadataPriority = 350;
        public const int CheckoutBeforeUploadPriority = 300;
        public const int ChooseContentTypePriority = 200;
        public const int ChooseOverrideBehaviorPriority = 100;
        public const int UserPluginPriority = 0;
        public const int EmailFieldsSplitterPriority = -100;
        public const int UpdateMetadataPriority = -200;
        public const int MoveWithoutMetadataPriority = -300;
        public const int TeamChannelUploadPriority = -1000;
        // Set only in init. It holds the same object as the sidebar passed there.
        private UIOperationContext _uiCtx;
        private FilesUploader _filesUploader;

        // Overrides isEnabled so subclasses run whether or not enterprise content is shown.
        public class AlwaysEnabled : UploadFilesAdapter
        {
            [LineNumberTable(143)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public AlwaysEnabled()
            {
            }

            [LineNumberTable(145)]
            public override bool isEnabled()
            {
                return true;
            }
        }
    }
}
