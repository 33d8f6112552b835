/*
 * Decides for each file in an upload batch whether an existing destination document is
 * overwritten, a new copy is created, or the file is skipped, and asks the user only when this
 * cannot be settled otherwise. The list overload of onBeforeUpload counts the items still set to
 * Choose, which marks the batch as multi-file. The per-file overload first runs applyPreSettings,
 * and only if that leaves the action open does it run askOverWriteDocuments on the UI thread
 * through OverwritePromptRunnable. The dialog's answer is written into the item and the upload
 * configuration, and may set an action reused for later conflicts. onAfterUpload records uploaded
 * names, so that a later item with the same destination name becomes CreateNew.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using Obvaro.SDK;
using java.util;

namespace com.daltedor.sharepoint.sidebar.services
{
	public class ChooseOverrideBehavior : UploadFilesAdapter.AlwaysEnabled
	{
		/// <summary>
		/// Names of documents uploaded with Continue by this instance; applyPreSettings compares
		/// each file's DestinationName against them.
		/// </summary>
		private Set _uploadedDocNames;

		/// <summary>
		/// Starting value of _behvaiorForAll for every new instance; the static constructor sets it
		/// to Choose, which means ask per file.
		/// </summary>
		public static OverwriteAction DefaultBehvaior;

		/// <summary>
		/// While this is Choose, conflicts are prompted; any other value is applied to later
		/// single-Document conflicts without a dialog.
		/// </summary>
		private OverwriteAction _behvaiorForAll;

		/// <summary>
		/// Change comment from the last answered dialog; it prefills the new dialog and is attached
		/// to files settled by _behvaiorForAll.
		/// </summary>
		private string _lastChangeComment;

		/// <summary>
		/// True when more than one item was set to Choose; passed to the dialogs as the multi-file
		/// flag, which adds Skip and apply-to-all in the legacy dialog.
		/// </summary>
		private bool _isMulti;

		private readonly UploadConfiguration _uploadConfig;

		/// <summary>
		/// Returns true when the file's action is settled without a prompt and false when the user
		/// must be asked; the checks run in order and the first match wins. Example: a file whose
		/// destination exists with one Document conflict, action Choose and _behvaiorForAll still
		/// Choose returns false.
		/// </summary>
		private bool applyPreSettings(IUploadItemData file)
		{
			bool result;
			if (file.OverwriteAction == OverwriteAction.CreateNew)
			{
				result = true;
			}
			else if (!UploadFilesAdapter.exists(file) || this._uploadedDocNames.contains(file.DestinationName))
			{
				// Nothing exists at the destination, or this instance already uploaded a document
				// of that name, so the file is written as new.
				file.OverwriteAction = OverwriteAction.CreateNew;
				result = true;
			}
			else if (this._uploadConfig.isOverwriteReadOnly() && !this._uploadConfig.getOverwrite())
			{
				// When overwriting is fixed off by configuration, CreateNew is also stored for
				// every later file, so no further prompts appear.
				this._behvaiorForAll = OverwriteAction.CreateNew;
				file.OverwriteAction = this._behvaiorForAll;
				result = true;
			}
			else if (file.OverwriteAction == OverwriteAction.Skip)
			{
				// A preset Skip is settled here; onBeforeUpload then returns Skip for the existing
				// file.
				result = true;
			}
			else if (JColl.hasSingleElement(UploadFilesAdapter.getUploadConflicts(file)))
			{
				// Exactly one conflict that is not a Document is set to CreateNew without asking.
				if (!(UploadFilesAdapter.getUploadConflicts(file)[0] is Document))
				{
					file.OverwriteAction = OverwriteAction.CreateNew;
					result = true;
				}
				else
				{
					// A preset OverwriteExisting is accepted as is only in a versioned library;
					// otherwise it falls through to the apply-to-all check or a prompt.
					bool versionsEnabled = LibraryItem.areVersionsEnabled(UploadFilesAdapter.getDestinationFolder(file).getLibrary());
					if (versionsEnabled && file.OverwriteAction == OverwriteAction.OverwriteExisting)
					{
						result = true;
					}
					else if (this._behvaiorForAll != OverwriteAction.Choose)
					{
						file.OverwriteAction = this._behvaiorForAll;
						// The reused action also carries the last change comment, so every file
						// settled this way gets the same comment.
						file.Fields.Add("CHANGE_COMMENT", new MetaDataValue(this._lastChangeComment));
						result = true;
					}
					else
					{
						result = false;
					}
				}
			}
			else
			{
				// An existing file with zero or several conflicts is always prompted.
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Builds the new dialog's view model for the site configuration, prefilled with the last
		/// change comment, and turns the return code into an OverrideBehavior.
		/// </summary>
		public virtual OverrideBehavior promptNewDialog(bool multiFileUpload, bool versionedLib, bool overwriteInitialValue, IUploadItemData file)
		{
			ISiteConfiguration siteConfiguration = this.getModel().getSiteConfiguration();
			OverrideBehaviorDialogViewModel model = ResourceProvider.instance(siteConfiguration).getOverrideBehaviorDialogViewModel(multiFileUpload, versionedLib, overwriteInitialValue, file, siteConfiguration);
			model.setChangeComment(this._lastChangeComment);
			OverrideBehaviorDialog dialog = new OverrideBehaviorDialog(this.getUICtx().getShell(), model);
			int openResult = dialog.open();
			// Codes 0 and 2 both mean OK; only code 2 sets apply-for-all.
			OverrideBehavior behavior = new OverrideBehavior(this.translateResultToOverrideBehavior(openResult), model.isOverwrite(), model.getDestinationName(), 2 == openResult);
			if (model.isOverwrite())
			{
				// The dialog's change comment is taken only when overwrite was chosen.
				behavior.changeComment = model.getChangeComment();
			}
			return behavior;
		}

		/// <summary>
		/// Shows a warning message dialog whose first checkbox is overwrite or add-new-version,
		/// starting at overwriteValue and disabled when toggleButtonDisabled is true; the
		/// destination name is always kept unchanged.
		/// </summary>
		public virtual OverrideBehavior promptLegacyDialog(IUploadItemData file, bool multiFileUpload, bool versionedLib, bool overwriteValue, bool toggleButtonDisabled)
		{
			string destinationName = file.DestinationName;
			string text = JTextUtil.format(SideBarMessages.ExistingDocumentLocal, new object[]
			{
				file.DestinationName
			});
			string title = SideBarMessages.UploadDocumentsTitle;
			// Offline sites get the save title instead of the upload title.
			if (UploadFilesAdapter.getDestinationFolder(file).getSite().isTrue("site.IsOffline"))
			{
				title = SideBarMessages.SaveDocumentTitle;
			}
			string[] buttons = this.getOverwriteMsgButtons(versionedLib, multiFileUpload);
			ImprovedMessageDialog dialog = JUIUtil.getMsgDialog(title, text, org.eclipse.jface.dialogs.MessageDialog.WARNING, buttons, 0, this.getUICtx().getShell(), multiFileUpload ? 2 : 1);
			dialog.create();
			dialog.setToggleState(0, overwriteValue);
			dialog.setToggleEnabled(0, !toggleButtonDisabled);
			int res = dialog.open();
			bool overwrite = dialog.getToggleState(0);
			OverrideBehavior result;
			if (multiFileUpload)
			{
				// The second checkbox, apply-to-all, exists only in multi-file mode, so it is read
				// only here.
				result = new OverrideBehavior(this.translateDialogChoice(res, multiFileUpload), overwrite, destinationName, dialog.getToggleState(1));
			}
			else
			{
				result = new OverrideBehavior(this.translateDialogChoice(res, multiFileUpload), overwrite, destinationName);
			}
			return result;
		}

		/// <summary>
		/// Codes 0 and 2 map to OK; every other code, including closing the dialog, maps to CANCEL.
		/// </summary>
		private OverrideBehavior.DialogChoice translateResultToOverrideBehavior(int res)
		{
			OverrideBehavior.DialogChoice result;
			switch (res)
			{
			case 0:
				result = OverrideBehavior.DialogChoice.OK;
				break;
			default:
				result = OverrideBehavior.DialogChoice.CANCEL;
				break;
			case 2:
				result = OverrideBehavior.DialogChoice.OK;
				break;
			}
			return result;
		}

		private string[] getOverwriteMsgButtons(bool versionedLib, bool multipleFilesUpload)
		{
			// Checkbox entries carry the "ImprovedMessageDialog.CheckBox:" prefix and come before
			// the push buttons. Example: multi-file gives the overwrite checkbox, the apply-to-all
			// checkbox, then the OK/Skip/Cancel labels.
			string[] result = new string[]
			{
				"ImprovedMessageDialog.CheckBox:" + ((!versionedLib) ? SideBarMessages.Overwrite : SideBarMessages.AddNewVersion)
			};
			if (multipleFilesUpload)
			{
				result = (string[])JColl.addAll(result, new string[]
				{
					"ImprovedMessageDialog.CheckBox:" + SideBarMessages.ApplyToAll
				});
			}
			return (string[])JColl.addAll(result, (!multipleFilesUpload) ? JUIUtil.OkCancelStrings : JUIUtil.OkSkipCancelStrings);
		}

		/// <summary>
		/// Multi-file: 0 is OK, 1 is SKIP, anything else CANCEL; single-file: 0 is OK, anything
		/// else CANCEL.
		/// </summary>
		private OverrideBehavior.DialogChoice translateDialogChoice(int result, bool isMulti)
		{
			OverrideBehavior.DialogChoice choice;
			if (isMulti)
			{
				switch (result)
				{
				case 0:
					choice = OverrideBehavior.DialogChoice.OK;
					break;
				default:
					choice = OverrideBehavior.DialogChoice.CANCEL;
					break;
				case 1:
					choice = OverrideBehavior.DialogChoice.SKIP;
					break;
				}
			}
			else
			{
				switch (result)
				{
				default:
					choice = OverrideBehavior.DialogChoice.CANCEL;
					break;
				case 0:
					choice = OverrideBehavior.DialogChoice.OK;
					break;
				}
			}
			return choice;
		}

		private UploadAction askOverWriteDocuments(IUploadItemData file, bool multiFileUpload, bool versionedLib)
		{
			bool overwriteValue;
			if (versionedLib)
			{
				// The initial checkbox value in versioned libraries also turns on under legacy
				// branding mode.
				overwriteValue = this._uploadConfig.getAddNewVersion() || BrandingProvider.legacyMode.isTrue(new object[0]);
			}
			else
			{
				overwriteValue = this._uploadConfig.getOverwrite();
			}
			// Read-only versioning disables the checkbox, which applies only to the legacy dialog.
			bool versionReadOnly = versionedLib && this._uploadConfig.getAddNewVersion() && this._uploadConfig.isAddNewVersionReadOnly();
			OverrideBehavior behavior;
			if (BrandingProvider.UseNewOverrideBehaviorDialog.isTrue(new object[0]))
			{
				behavior = this.promptNewDialog(multiFileUpload, versionedLib, overwriteValue, file);
			}
			else
			{
				behavior = this.promptLegacyDialog(file, multiFileUpload, versionedLib, overwriteValue, versionReadOnly);
			}
			UploadAction result;
			if (behavior.choice == OverrideBehavior.DialogChoice.CANCEL)
			{
				// Cancel returns before the file or any state is changed.
				result = UploadAction.Cancel;
			}
			else
			{
				bool applyForAll = behavior.applyForAll;
				// The user's choice is saved back only to a setting that is not read-only, so it
				// becomes the starting value of the next prompt.
				if (versionedLib && !this._uploadConfig.isAddNewVersionReadOnly())
				{
					this._uploadConfig.setAddNewVersion(behavior.overwrite);
				}
				else if (!versionedLib && !this._uploadConfig.isOverwriteReadOnly())
				{
					this._uploadConfig.setOverwrite(behavior.overwrite);
				}
				OverwriteAction overwriteAction;
				if (behavior.choice == OverrideBehavior.DialogChoice.SKIP)
				{
					overwriteAction = OverwriteAction.Skip;
				}
				else
				{
					if (behavior.overwrite)
					{
						overwriteAction = OverwriteAction.OverwriteExisting;
					}
					else
					{
						overwriteAction = OverwriteAction.CreateNew;
					}
				}
				file.OverwriteAction = overwriteAction;
				file.DestinationName = behavior.destinationName;
				// The change comment field is added even when creating new or skipping.
				file.Fields.Add("CHANGE_COMMENT", new MetaDataValue(behavior.changeComment));
				if (applyForAll)
				{
					// Storing the action makes applyPreSettings settle later single-Document
					// conflicts with it, without a dialog.
					this._behvaiorForAll = overwriteAction;
				}
				this._lastChangeComment = behavior.changeComment;
				if (behavior.choice == OverrideBehavior.DialogChoice.SKIP)
				{
					result = UploadAction.Skip;
				}
				else
				{
					result = UploadAction.Continue;
				}
			}
			return result;
		}

		static ChooseOverrideBehavior()
		{
			ChooseOverrideBehavior.DefaultBehvaior = OverwriteAction.Choose;
		}

		public ChooseOverrideBehavior()
		{
			// The upload configuration is fetched once, when the instance is built.
			this._uploadedDocNames = new java.util.HashSet();
			this._behvaiorForAll = ChooseOverrideBehavior.DefaultBehvaior;
			this._uploadConfig = ExtensionsHelper.getConfigurationProvider().getUploadConfiguration();
		}

		public override bool onBeforeUpload(IWrappedList items)
		{
			int dialogsCount = 0;
			Iterator iterator = items.GetJavaWrappedList().iterator();
			while (iterator.hasNext())
			{
				if (((IUploadItemData)iterator.next()).OverwriteAction == OverwriteAction.Choose)
				{
					dialogsCount++;
				}
			}
			// Example: three items with two set to Choose give true; with one set to Choose it is
			// false.
			this._isMulti = (dialogsCount > 1);
			return true;
		}

		public override UploadAction onBeforeUpload(IUploadItemData file)
		{
			// applyPreSettings runs first and may change the file's action and _behvaiorForAll
			// before the checks below.
			bool forceCreateNew = this.applyPreSettings(file);
			UploadAction result;
			if (UploadFilesAdapter.exists(file) && file.OverwriteAction == OverwriteAction.Skip)
			{
				result = UploadAction.Skip;
			}
			else
			{
				// With the new dialog enabled, an existing file whose action is CreateNew is still
				// prompted, even when applyPreSettings settled it, for example when CreateNew was
				// preset.
				if (forceCreateNew && BrandingProvider.UseNewOverrideBehaviorDialog.isTrue(new object[0]) && file.OverwriteAction == OverwriteAction.CreateNew && UploadFilesAdapter.exists(file))
				{
					forceCreateNew = false;
				}
				if (forceCreateNew)
				{
					result = UploadAction.Continue;
				}
				else
				{
					bool versionedLib = LibraryItem.areVersionsEnabled(UploadFilesAdapter.getDestinationFolder(file).getLibrary());
					// The prompt runs synchronously on the UI thread, and its result is cast back
					// to UploadAction.
					result = (UploadAction)JUIUtil.syncExec(new ChooseOverrideBehavior.OverwritePromptRunnable(this, file, versionedLib));
				}
			}
			return result;
		}

		public override void onAfterUpload(IUploadItemData file, UploadAction res)
		{
			// Only Continue records a name, so skipped or cancelled files do not count as
			// uploaded.
			if (res == UploadAction.Continue)
			{
				this._uploadedDocNames.add(UploadFilesAdapter.getDocument(file).getName());
			}
		}

		public override int getPriority()
		{
			return 100;
		}

		/// <summary>
		/// Carries the owner, file and library flag into syncExec; _isMulti is read when the prompt
		/// actually runs.
		/// </summary>
		internal class OverwritePromptRunnable : java.lang.Object, RunnableWithResult
		{
			private readonly ChooseOverrideBehavior _owner;

			private readonly IUploadItemData _file;

			private readonly bool _versionedLib;

			internal OverwritePromptRunnable(ChooseOverrideBehavior owner, IUploadItemData file, bool versionedLib)
			{
				this._owner = owner;
				this._file = file;
				this._versionedLib = versionedLib;
			}

			public virtual object run()
			{
				return this._owner.askOverWriteDocuments(this._file, this._owner._isMulti, this._versionedLib);
			}
		}
	}
}
