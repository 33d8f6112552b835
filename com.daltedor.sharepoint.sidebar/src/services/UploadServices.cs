/*
 * Applies SharePoint metadata to files as they are uploaded, then checks in the documents whose
 * metadata changed. For each file, the before-upload hook stores the item's field map in shared
 * state and refuses restricted mail items. The per-file after-upload hook adds a title and a
 * non-default content type to that same map and writes it to the document. It remembers the item
 * for check-in when the write returns a different node. The batch-level hook then walks the
 * remembered items and checks each one in with a comment, and a failed metadata write surfaces as
 * an exception carrying the destination file name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils;
using Obvaro.SDK;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using Object = System.Object;
using com.daltedor.sharepoint.sidebar.extensions;

using com.daltedor.sharepoint.sidebar.properties;

namespace com.daltedor.sharepoint.sidebar.services {

/// <summary>
/// State is shared across hooks, so the per-file before hook must run before the per-file after
/// hook, which reads and extends the field map stored by the former.
/// </summary>
public class UpdateMetadata : UploadFilesAdapter.AlwaysEnabled {
    private static Logger Log = Logger.getLogger(typeof (UpdateMetadata).FullName);
    /// <summary>
    /// Holds items whose metadata write replaced the document and whose original document was not
    /// checked out; it is filled per file and walked when the batch finishes.
    /// </summary>
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    [Signature("Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
    private List _uploadedItemsForCheckin;
    /// <summary>
    /// Field map of the file currently being processed, replaced on each before-hook call; title
    /// and content type entries are added to it before it is written.
    /// </summary>
    [Signature("Ljava/util/Map<Ljava/lang/String;LObvaro/SDK/MetaDataValue;>;")]
    private Map _fields;

    /// <summary>
    /// Builds the check-in comment that reports a previously renamed file extension.
    /// </summary>
    /// <param name="docs">attached document</param>
    /// <returns>Formatted string of previous file extension</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 110, 66, 102, 101, 109, 100, 159, 7})]
    public static string getExtensionOverrideComment(params Document[] docs) {
        // Only a single document is considered; any other count, including none, yields an empty
        // string.
        if (docs.Length == 1)
        {
            var doc = docs[0];
            // When this property is absent, the method falls through to the empty result.
            var getString = ((IPropertiesBase) doc).getString("document.PreviousRenamedExtension");

            if (getString != null)
            {
                // The current extension is taken with its dot, so a document named report.docx
                // contributes .docx.
                return JTextUtil.format(PropertyMessages.RenameExtansionCheckInComment, getString, JFileUtil.getFileExtensionWithDot(doc.getName()));
            }
        }
        return "";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 130, 66, 137, 108})]
    public UpdateMetadata() {
      this._uploadedItemsForCheckin = (List) new ArrayList();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 129, 162, 114, 115, 119})]
    public override UploadAction onBeforeUpload(IUploadItemData file) {
      this._fields = file.Fields.GetJavaWrappedMap();
      // Presence of this key, whatever its value, marks the item as restricted, and the upload is
      // stopped by the exception rather than by a returned action.
      if (this._fields.get("This mail item is restricted and should not be uploaded") != null) {
        string destinationName = UploadFilesAdapter.getDestinationName(file);
        throw new UploadOperationFailedException(SideBarMessages.CannotUploadRestrictedMail, destinationName);
      }
      return UploadAction.Continue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 127, 162, 104, 127, 4, 98, 127, 7, 114, 115, 117, 105, 99, 104, 108, 145, 100, 146, 104, 119, 119, 102, 53, 203, 111, 102, 110, 105, 191, 9, 99, 119, 124, 148})]
    public override void onAfterUpload(IUploadItemData file, UploadAction res) {
      Document document = UploadFilesAdapter.getDocument(file);
      // Nothing is written when the result is not Continue, when the document has no metadata, or
      // when the library reports metadata editing as off.
      if (res != UploadAction.Continue || document.getMetadata() == null || com.daltedor.common.JTextUtil.isFalse((IPropertiesBase) document.getLibrary(), "library.SupportsMetadataEditing"))
        return;

      // A title is only considered when the name allows one and no title field was already
      // supplied.
      if ((SharepointServices.canSetTitle4Upload(document.getName()) && _fields.get("title") == null))
      {
          string title = JTextUtil.nullToEmpty(document.getTitle()).Trim();

          // An existing title is replaced only when overwriting an existing file with the
          // configuration option on; an empty title always forces a replacement.
          bool overrideTitle = (file.OverwriteAction == OverwriteAction.OverwriteExisting && UploadConfiguration.getUploadConfiguration().overrideTitleOnUpload());
          if (JTextUtil.IsNullOrEmpty(title)) {
            overrideTitle = true;
            title = file.DestinationName;
            // Strips the last extension: report.v2.docx becomes report.v2, while .profile is kept
            // whole because its only dot is at index zero.
            if (title.LastIndexOf('.') > 0) {
              title = title.Substring(0, title.LastIndexOf('.'));
            }
          }
          if (overrideTitle) {
            SharepointServices.putField(_fields, "title", title);
          }
      }

      ContentType type = UploadFilesAdapter.getContentType(file);
      // The content type is written only when it differs from the one already on the document's
      // metadata.
      if (type != null && !type.Equals(document.getMetadata().getContentType()))
      {
        SharepointServices.putField(_fields, "contenttype", type.getName());
        Log.fine(JTextUtil.format("Selected content type {0} is not default, applying content type", type.getName()));
      }
      try {
        ContentNode contentNode = SharepointServices.updateMetadataFields(document, _fields);
        // A different node back from the update means the document was replaced, so the item is
        // pointed at the new one and queued for check-in only if the original document was not
        // checked out.
        if (contentNode != document) {
          UploadFilesAdapter.setDocument(file, (Document) contentNode);
          if (!UploadFilesAdapter.isCheckedOut(document))
            _uploadedItemsForCheckin.add((object) file);
        }
      }
      catch (System.Exception ex) {
        // Any failure is logged with its cause and rethrown as an upload failure naming the
        // destination file; the new exception does not carry the original one.
        Log.log(Level.SEVERE, "Metadata update failed.", ex);
        string text = JTextUtil.format(SideBarMessages.UpdateMetadataFailed, file.DestinationName);
        string fileName = file.DestinationName;
        throw new UploadOperationFailedException(text, fileName);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 117, 130, 131, 126, 104, 113, 108, 153, 109, 105, 107, 62, 135, 177, 159, 7, 98, (byte) 231, 48, (byte) 236, 84})]
    public override void onAfterUpload(IWrappedList items, bool uploadCancelled) {
      string comment = (string) null;
      Iterator iterator = this._uploadedItemsForCheckin.iterator();
      while (iterator.hasNext()) {
        IUploadItemData iuploadItemData = (IUploadItemData) iterator.next();
        Document document = UploadFilesAdapter.getDocument(iuploadItemData);
        // The comment is recomputed for each item, so no value carries over from the previous
        // item.
        comment = getExtensionOverrideComment(document);
        // Check-in happens only for documents now checked out whose metadata, if present, does not
        // report itself invalid for check-in.
        if (UploadFilesAdapter.isCheckedOut(document) && (document.getMetadata() == null || !document.getMetadata().invalidForCheckin()))
        {
            try {
              // With this option on, an empty extension comment is replaced by the configured
              // comment, or by a default message built from the product's short name when none is
              // configured.
              if (UploadConfiguration.getUploadConfiguration().useMetadataUpdateComment()) {
                if (JTextUtil.IsNullOrEmpty(comment)) {
                  comment = JTextUtil.valOrDefault(UploadConfiguration.getUploadConfiguration().getMetadataUpdateComment(), JTextUtil.format(SideBarMessages.MetadataMappingComment, BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName()));
                }
                SharepointServices.checkIn(document, SharepointServices.CheckInAction.ipt, comment, false);
              }
              else {
                // Otherwise the extension comment, possibly empty, is passed unchanged with the
                // other check-in action.
                SharepointServices.checkIn(document, SharepointServices.CheckInAction.ipv, comment, false);
              }
            }
            catch (System.Exception ex) {
              // A failed check-in is only logged, so the remaining items are still processed.
              Log.log(Level.SEVERE, "Check-in failed.", ex);
            }
            finally {
              // The item is refreshed whether check-in succeeded or failed.
              UploadFilesAdapter.refreshDocument(iuploadItemData);
            }
        }
      }
    }

    [LineNumberTable((ushort) 139)]
    public override int getPriority() {
      return -200;
    }
}

/// <summary>
/// Upload failure that keeps the name of the affected file alongside the message.
/// </summary>
[Serializable]
public class UploadOperationFailedException : ServiceOperationFailedException {
    private string _uploadedFile;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 140, 98, 106, 104})]
    public UploadOperationFailedException(string message, string fileName)
      : base(message) {
      this._uploadedFile = fileName;
    }

    [LineNumberTable((ushort) 21)]
    public virtual string getUploadedFile() {
      return this._uploadedFile;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 139, 162, 107, 104})]
    public UploadOperationFailedException(string message, string fileName, System.Exception t)
      : base(message, t) {
      this._uploadedFile = fileName;
    }

    /// <summary>
    /// Deserialization constructor; it assigns nothing to the file name field itself.
    /// </summary>
    [HideFromJava]
    protected UploadOperationFailedException(SerializationInfo a, StreamingContext b)
      : base(a, b) {
    }
}
}
