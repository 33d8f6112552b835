/*
 * Declares one factory that turns a drag-and-drop file provider, a target view item and an upload
 * method into a list whose element type the attribute gives as upload item data.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface IFileUploadDataProvider {
        [global::IKVM.Attributes.SignatureAttribute("(Lcom/daltedor/common/DnDFileProvider;Lcom/daltedor/sharepoint/view/ViewItem;LObvaro/SDK/UploadMethod;)Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
        global::java.util.List createFilesUploadData(global::com.daltedor.common.DnDFileProvider arg0, global::com.daltedor.sharepoint.view.ViewItem arg1, global::Obvaro.SDK.UploadMethod arg2);
    }
}
