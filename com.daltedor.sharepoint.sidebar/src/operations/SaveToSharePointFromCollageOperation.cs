/*
 * Saves an Outlook message, found by its mail entry id, into the SharePoint location at a given
 * URL as a .msg file, and reports the outcome to a browser page through a JavaScript call. run
 * resolves the location, gets the message as a file, builds the upload data, names each item after
 * its subject and may attach topics as metadata. On failure onError records an error status and
 * onFinally reports it at once. On success onGetNextOperation chains a nested upload operation,
 * which writes its own errors into the same status fields and always reports when it finishes.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using ikvm.@internal;
using System;
using System.Collections;
using System.Collections.Generic;
using java.lang;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class SaveToSharePointFromCollageOperation : OperationBase
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;
		private SideBarViewPart _sidebar;
		private BrowserHost _browserHost;
		/// <summary>
		/// Set by run and passed on to the upload operation; null until run resolves the location.
		/// </summary>
		private ViewItem _targetLocation;
		private string _transactionId;
		private string _entryId;
		private string _location;
		private string _fullPath;
		/// <summary>
		/// Trimmed subject of the last uploaded item that had one; it stays null if no item had a
		/// subject.
		/// </summary>
		private string _subject;
		private string _topics;
		private string _column;
		private FilesUploadOperation _filesUploadOperation;
		[Signature("Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
		private List _fileList;
		/// <summary>
		/// Status and message start as the success value, and only the two onError methods
		/// overwrite them, so a chain that never fails reports success.
		/// </summary>
		private string _operationStatus;
		private string _operationStatusMessage;

		[LineNumberTable(new byte[] { 159, 115, 130, 110 })]
		private ViewItem getDestinationLocation()
		{
			// When no site configuration matches the URL, null is returned instead of a view item,
			// and run turns that null into an error.
			com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration siteConfigurationFromUrl = SiteHelper.resolveFullUrlConfiguration(_location, false);
			return siteConfigurationFromUrl != null ? SiteHelper.createViewItemFromUrl(siteConfigurationFromUrl, _location) : null;
		}

		[LineNumberTable(new byte[] { 159, 117, 130, 124, 121, 98, 127, 5 })]
		private void setTopicsAsMetadata(Obvaro.SDK.IUploadItemData data)
		{
			FieldDefinition fieldDefinitionForColumn = SharepointServices.getFieldDefinitionForColumn(_targetLocation, new string[] { _column });
			// Topics are written only when the column's field is a multi-value taxonomy field; for
			// any other field, or an unknown column, the item gets no topics and no error is
			// raised.
			if (fieldDefinitionForColumn != null && fieldDefinitionForColumn is TaxonomyFieldDefinition && ((TaxonomyFieldDefinition)fieldDefinitionForColumn).isMulti())
			{
				data.Fields.GetJavaWrappedMap().put(_column, new Obvaro.SDK.ManagedMetadataValue(_topics, true));
			}
		}

		[LineNumberTable(new byte[] { 159, 110, 66, 243, 73 })]
		private void SaveEmailToSharePointResult(string guid, string status, string statusMessage, string msgSubject)
		{
			// The runnable copies the four values when it is built, so later changes to the status
			// fields do not alter a report that is already queued.
			JUIUtil.asyncExec(new SaveResultRunnable(this, guid, status, statusMessage, msgSubject));
		}

		static SaveToSharePointFromCollageOperation()
		{
			Log = Logger.getLogger(ClassLiteral<SaveToSharePointFromCollageOperation>.Value.getName());
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 130, 238, 58, 108, 236, 70, 104, 104,
			104, 105, 105, 105, 105
		})]
		public SaveToSharePointFromCollageOperation(BrowserHost browserHost, SideBarViewPart sidebar, string transactionId, string mailEntryId, string locationUrl, string topics, string column) : base("SaveToSharePointFromCollageOperation")
		{
			_operationStatus = SideBarMessages_DoNotTranslate.CollageSaveToSharePoint_Success;
			_operationStatusMessage = SideBarMessages_DoNotTranslate.CollageSaveToSharePoint_Success;
			_browserHost = browserHost;
			_sidebar = sidebar;
			_transactionId = transactionId;
			_entryId = mailEntryId;
			_location = locationUrl;
			_topics = topics;
			_column = column;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 130, 119, 109, 105, 159, 7, 127, 31,
			100, 152, 126, 38, 171, 191, 2, 121, 115, 115,
			223, 8, 233, 54, 237, 76
		})]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void run()
		{
			_fullPath = ExtensionsHelper.getOutlookConnector().getMessageAsFile(_entryId);
			// The location must be resolved before any file name is made legal, because that step
			// needs the target folder.
			_targetLocation = getDestinationLocation();
			if (_targetLocation == null)
			{
				throw new Throwable("Cannot reach location: " + _location);
			}
			// Backslashes become forward slashes, so the file name is taken from a Windows path
			// split on "/".
			string fileName = JFileUtil.getFileName(_fullPath.Replace('\\', '/'));
			if (fileName != null)
			{
				// The content node is cast to Folder, so a target that is not a folder fails here
				// with a cast exception.
				fileName = ((Folder)_targetLocation.getContentNode()).createLegalName(fileName);
			}
			// New items are created rather than overwriting existing ones, and the upload method
			// is marked as Collage.
			_fileList = (List) UploadFileData.createUploadFileData(DnDFileProvider.createFromFile(_fullPath, fileName, ""), Obvaro.SDK.OverwriteAction.CreateNew, _targetLocation, Obvaro.SDK.UploadMethod.Collage);
			Iterator iterator = _fileList.iterator();
			while (iterator.hasNext())
			{
				Obvaro.SDK.IUploadItemData data = (Obvaro.SDK.IUploadItemData)iterator.next();
				// The message's Subject field, if it is present and not empty, replaces the file
				// name; for example a subject of "  Budget " gives the destination name
				// "Budget.msg".
				Obvaro.SDK.MetaDataValue subjectValue = (Obvaro.SDK.MetaDataValue)((IDictionary)data.Fields)["Subject"];
				if (subjectValue != null && !string.IsNullOrEmpty(subjectValue.Value))
				{
					_subject = subjectValue.Value.Trim();
					data.DestinationName = _subject + ".msg";
				}
				// Topics are applied to every item, whether or not it had a subject.
				setTopicsAsMetadata(data);
			}
		}

		[LineNumberTable(new byte[] { 159, 113, 66, 127, 6, 108, 109 })]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void onError(System.Exception e)
		{
			Log.severe("SaveToSharePoint error: " + Throwable.instancehelper_getMessage(e));
			_operationStatus = SideBarMessages_DoNotTranslate.CollageSaveToSharePoint_Error;
			_operationStatusMessage = Throwable.instancehelper_getMessage(e);
		}

		[LineNumberTable(new byte[] { 159, 112, 162, 127, 2 })]
		[Throws(new string[] { "java.lang.Throwable" })]
		protected internal override void onFinally()
		{
			// This runs whether or not run threw; after a failure the page gets the result here, with a
			// null subject if the failure came before the subject was read. After success the upload
			// step sends the result.
			if (!isSuccess())
			{
				SaveEmailToSharePointResult(_transactionId, _operationStatus, _operationStatusMessage, _subject);
			}
		}

		[LineNumberTable(new byte[] { 159, 107, 98, 137, 255, 6, 80 })]
		protected internal override OperationBase onGetNextOperation()
		{
			// The field is assigned only here, so a failed run returns null and no upload follows.
			if (isSuccess())
			{
				_filesUploadOperation = new CollageFilesUploadOperation(this, _sidebar, _targetLocation, _fileList, true);
			}
			return _filesUploadOperation;
		}

		/// <summary>
		/// Calls the page function saveEmailToSharepointResult with the transaction id, status,
		/// message and subject. A failed call is logged and not rethrown.
		/// </summary>
		internal class SaveResultRunnable : SRunnable
		{
			internal SaveToSharePointFromCollageOperation _owner;
			private string _guid;
			private string _status;
			private string _statusMessage;
			private string _msgSubject;

			[LineNumberTable(new byte[] { 159, 142, 98, 255, 7, 160, 127 })]
			internal SaveResultRunnable(SaveToSharePointFromCollageOperation owner, string guid, string status, string statusMessage, string msgSubject)
			{
				_owner = owner;
				_guid = guid;
				_status = status;
				_statusMessage = statusMessage;
				_msgSubject = msgSubject;
			}

			[LineNumberTable(new byte[] { 159, 110, 162, 159, 54, 98, 159, 6 })]
			[Throws(new string[] { "java.lang.Throwable" })]
			public override void unsafeRun()
			{
				try
				{
					_owner._browserHost.invokeJavaScript("saveEmailToSharepointResult", false, _guid, _status, _statusMessage, _msgSubject);
				}
				catch (System.Exception ex)
				{
					Log.severe("BrowserHost invocation failed: " + Throwable.instancehelper_getMessage(ex));
				}
			}
		}

		/// <summary>
		/// Writes upload errors into the outer operation's status fields, so the final report
		/// covers both steps.
		/// </summary>
		internal class CollageFilesUploadOperation : FilesUploadOperation
		{
			internal SaveToSharePointFromCollageOperation _owner;

			internal CollageFilesUploadOperation(SaveToSharePointFromCollageOperation owner, SideBarViewPart sidebar, ViewItem targetLocation, List fileList, bool start) : base(sidebar, targetLocation, fileList, start)
			{
				_owner = owner;
			}

			[LineNumberTable(new byte[] { 159, 106, 162, 127, 6, 113, 116 })]
			[Throws(new string[] { "java.lang.Throwable" })]
			protected internal override void onError(System.Exception e)
			{
				Log.severe("SaveToSharePoint error: " + Throwable.instancehelper_getMessage(e));
				_owner._operationStatus = SideBarMessages_DoNotTranslate.CollageSaveToSharePoint_Error;
				_owner._operationStatusMessage = Throwable.instancehelper_getMessage(e);
			}

			[LineNumberTable(new byte[] { 159, 104, 130, 105 })]
			[Throws(new string[] { "java.lang.Throwable" })]
			protected internal override void onFinally()
			{
				base.onFinally();
				// Runs after the base finally work, whether the upload succeeded or not; this is
				// the only report sent after run succeeds.
				_owner.SaveEmailToSharePointResult(_owner._transactionId, _owner._operationStatus, _owner._operationStatusMessage, _owner._subject);
			}
		}
	}
}
