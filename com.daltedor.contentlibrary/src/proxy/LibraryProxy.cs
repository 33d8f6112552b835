/*
 * Wraps a ContentLibrary and forwards each library and settings call to it. Most members are
 * virtual, so a subclass can change single operations while the rest pass through. The wrapped
 * library is the folder held by the FolderProxy base, cast back to ContentLibrary on each access.
 * The settings methods also cast it to ContentLibrarySettings, so the wrapped object must
 * implement that interface for those calls to work.
 */
using System;

namespace com.daltedor.contentlibrary.proxy {
using IFeedItem = com.daltedor.contentlibrary.feed.IFeedItem;
using ContentNodeVisitor = com.daltedor.contentlibrary.visitors.ContentNodeVisitor;
using QueryArguments = com.daltedor.social.QueryArguments;

public class LibraryProxy : FolderProxy, ContentLibrary, ContentLibrarySettings {

    public LibraryProxy(ContentLibrary lib) : base(lib) { }

    /// <summary>
    /// The base class stores the wrapped object as a folder, so it is cast back to ContentLibrary
    /// on every access.
    /// </summary>
    internal ContentLibrary Library {
        get {
            return (ContentLibrary) RealFolder;
        }
    }

    public ContentLibrary getWrappedLibrary() {
        return Library;
    }

    public virtual Document uploadDocument(Folder folder , String docName , ContentType contentType , ContentInputStream stream , bool createNewName) {
        return Library.uploadDocument(folder , docName , contentType , stream , createNewName);
    }

    public virtual Document updateDocument(Document doc , ContentInputStream stream , String changeComment) {
        return Library.updateDocument(doc , stream , changeComment);
    }

    public virtual ContentInputStream getDownloadStream(String file) {
        return Library.getDownloadStream(file);
    }

    /// <summary>
    /// Forwards with a null monitor through the overload below.
    /// </summary>
    public ContentType[] getContentTypes() {
        return getContentTypes(null);
    }

    /// <summary>
    /// Not virtual, so subclasses cannot change how content types are fetched.
    /// </summary>
    public ContentType[] getContentTypes(ContentTaskProgress monitor) {
        return Library.getContentTypes(monitor);
    }

    public virtual void removeFiles(String[] urls) {
        Library.removeFiles(urls);
    }

    public virtual BatchResult removeItems(ContentNode[] nodes , bool fromParentOnly , ContentTaskProgress prog) {
        return Library.removeItems(nodes , fromParentOnly , prog);
    }

    public virtual void moveCopyItems(String sourceFolderUrl , String targetFolderUrl , String[] itemNames , String[] newItemNames , bool overwrite , bool copy) {
        Library.moveCopyItems(sourceFolderUrl , targetFolderUrl , itemNames , newItemNames , overwrite , copy);
    }

    public virtual ContentLibrary[] getLibraries(QueryArguments args) {
        return Library.getLibraries(args);
    }

    public virtual LibraryViewFactory getViewFactory() {
        return Library.getViewFactory();
    }

    public virtual IFeedItem[] getLibraryFeed() {
        return Library.getLibraryFeed();
    }

    public virtual Folder getFolder(String path) {
        return Library.getFolder(path);
    }

    public virtual void resolveUsersInfos(ContentNode[] nodes , LibraryView view) {
        Library.resolveUsersInfos(nodes , view);
    }

    public virtual String getFeedUrl() {
        return Library.getFeedUrl();
    }

    /// <summary>
    /// Goes through the virtual overload, so overriding that overload covers both calls.
    /// </summary>
    public virtual metadata.FieldDefinition[] getFieldsDefinition() {
        return getFieldsDefinition(false);
    }

    public virtual metadata.FieldDefinition[] getFieldsDefinition(bool resolve) {
        return Library.getFieldsDefinition(resolve);
    }

    public virtual metadata.FieldDefinition getFieldDefinition(String fieldName , bool resolve) {
        return Library.getFieldDefinition(fieldName , resolve);
    }

    public virtual void refresh() {
        Library.refresh();
    }

    public void refreshLookupValues() {
        Library.refreshLookupValues();
    }

    public virtual String sendToRecordCenter(Document doc) {
        return Library.sendToRecordCenter(doc);
    }

    public virtual int getUtcOffset() {
        return Library.getUtcOffset();
    }

    /// <summary>
    /// Overrides the folder dispatch so visitors can tell a library proxy apart from a plain folder
    /// proxy.
    /// </summary>
    public override void accept(ContentNodeVisitor visitor) {
        visitor.visitLibraryProxy(this);
    }

    /// <summary>
    /// Throws InvalidCastException if the wrapped library does not implement
    /// ContentLibrarySettings; the same applies to the three settings methods below.
    /// </summary>
    public virtual String getWorkFlowSettingsUrl() {
        return ((ContentLibrarySettings) Library).getWorkFlowSettingsUrl();
    }

    public virtual String getContentApprovalSettingsUrl() {
        return ((ContentLibrarySettings) Library).getContentApprovalSettingsUrl();
    }

    public virtual String getFeedSettingsUrl() {
        return ((ContentLibrarySettings) Library).getFeedSettingsUrl();
    }

    public virtual String[] getWorkflowIds() {
        return ((ContentLibrarySettings) Library).getWorkflowIds();
    }

    public virtual ContentNode[] getContentNodesByIds(String[] ids) {
        return Library.getContentNodesByIds(ids);
    }

    public ContentNode[] getRefreshedContentNodes(ContentNode[] nodes) {
        return Library.getRefreshedContentNodes(nodes);
    }

    /// <summary>
    /// Does nothing and does not forward to the wrapped library.
    /// </summary>
    public void resolveData() { }

    public Object getLastSync(bool refresh) {
        return Library.getLastSync(refresh);
    }

    public void setLabel(ContentNode node , ILabel label) {
        Library.setLabel(node , label);
    }
}
}
