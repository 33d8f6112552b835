/*
 * When the upload configuration enables it, this replaces the content-type prompt with a dialog
 * that also collects an alternative file name and a comment. The dialog runs on the UI thread. Its
 * choices are kept in instance fields, and onBeforeUpload reads them to rename each later file and
 * add the comment field.
 */
using System.Collections;
using Obvaro.SDK;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.jface.window;

namespace com.daltedor.sharepoint.sidebar.services
{
	public class ChooseContentTypeEx : ChooseContentType
	{
		private string _newName;
		private string _newComment;
		private string _commentsColumnName;

		public ChooseContentTypeEx()
		{
		}

		public override bool isEnabled()
		{
			return UploadConfiguration.getUploadConfiguration().getEnhanceContentTypeDialog();
		}

		/// <summary>
		/// The base decision takes priority, and renaming and commenting happen only when it
		/// returns Continue. For example, "report.docx" with alternative name "Q3" becomes
		/// "Q3.docx", and a file with no extension gets the bare name.
		/// </summary>
		public override UploadAction onBeforeUpload(IUploadItemData file)
		{
			UploadAction r = base.onBeforeUpload(file);

			if (r != UploadAction.Continue)
				return r;

			if (JTextUtil.notEmpty(_newName))
			{
				string newName = UploadFilesAdapter.getDestinationName(file);
				string ext = JFileUtil.getFileExtensionIfExists(newName);

				newName = _newName;

				if (JTextUtil.notEmpty(ext))
					newName += "." + ext;

				UploadFilesAdapter.setDestinationName(file, newName);
			}

			if (JTextUtil.notEmpty(_newComment) && JTextUtil.notEmpty(_commentsColumnName))
			{
				setComment(file);
			}

			return UploadAction.Continue;
		}

		/// <summary>
		/// Writes the dialog's comment into the item's fields under the comment column chosen in
		/// the dialog.
		/// </summary>
		private void setComment(IUploadItemData item)
		{
			((IDictionary)item.Fields).Add(_commentsColumnName, new MetaDataValue(_newComment));
		}

		protected internal override bool askContentType(Folder folder, IUploadItemData item, bool isMulti)
		{
			// The content types are requested on the calling thread before control moves to the UI
			// thread.
			folder.getLibrary().getContentTypes(null);

			// syncExec blocks until run finishes on the UI thread, then unboxes the Boolean it
			// returns.
			return ((java.lang.Boolean)JUIUtil.syncExec(new AskContentTypeRunnable(this, folder, item, isMulti))).booleanValue();
		}

		internal class AskContentTypeRunnable : java.lang.Object, RunnableWithResult
		{
			private readonly ChooseContentTypeEx _owner;
			private readonly Folder _folder;
			private readonly IUploadItemData _item;
			private readonly bool _isMulti;

			internal AskContentTypeRunnable(ChooseContentTypeEx owner, Folder folder, IUploadItemData item, bool isMulti)
			{
				_owner = owner;
				_folder = folder;
				_item = item;
				_isMulti = isMulti;
			}

			public virtual object run()
			{
				MetadataChooser ch = new MetadataChooser(_owner.getUICtx().getShell(), _folder, _item, _isMulti);

				// Only OK overwrites the owner's fields; on cancel the earlier choices stay and
				// false is returned.
				if (ch.open() == Window.OK)
				{
					_owner._contentType = ch.getSelectedType();
					_owner._newName = ch.getAlternativeName();
					_owner._newComment = ch.getComment();
					_owner._commentsColumnName = ch.getCommentsColumnName();

					return java.lang.Boolean.valueOf(true);
				}

				return java.lang.Boolean.valueOf(false);
			}
		}
	}
}
