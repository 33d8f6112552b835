/*
 * Decides how emails whose S/MIME content type contains "pkcs7-mime" are uploaded: as the
 * encrypted message, as its decrypted copy, or not at all. onBeforeUpload first applies a stored
 * choice, which the constructor seeds from settings and which an "apply to all" checkbox can later
 * replace. When no stored choice applies, background uploads are cancelled. Otherwise
 * PromptUserRunnable runs through JUIUtil.syncExec, shows the dialog via handleSmimeDialog and
 * applies the answer to the message. Other items and content types go to the base class.
 */
using ikvm.@internal;
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using org.eclipse.jface.dialogs;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using java.util.logging;
using com.daltedor.sharepoint.sidebar;
using Obvaro.SDK;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.configurations;

namespace com.daltedor.sharepoint.sidebar.mail.outlook.extensions
{
    public class SMimeHandler : UploadFilesAdapter.AlwaysEnabled
    {
        private static Logger Log = Logger.getLogger(ClassLiteral<SMimeHandler>.Value.getName());
        /// <summary>
        /// Button labels in dialog order. handleSmimeDialog maps the returned index back by
        /// position: 0 is Encrypted, 1 is Unencrypted, 2 is Cancel.
        /// </summary>
        private static readonly string[] EncryptDecryptCancelString = new string[] {MailDialogsMessages.Encrypted,
        MailDialogsMessages.Unencrypted, IDialogConstants.CANCEL_LABEL};

        /// <summary>
        /// Choice reused for later emails without prompting, and null means ask each time.
        /// handleSmimeDialog overwrites it when the apply-to-all option is ticked.
        /// </summary>
        private SMimeHandler.DialogChoices _applyAllChoice;

        /// <summary>
        /// The three dialog outcomes as a java.lang.Enum, each with a name and an ordinal matching
        /// its button index.
        /// </summary>
        internal sealed class DialogChoices : java.lang.Enum
        {
            public static readonly DialogChoices Encrypted = new DialogChoices("Encrypted", 0);
            public static readonly DialogChoices Unencrypted = new DialogChoices("Unencrypted", 1);
            public static readonly DialogChoices Cancel = new DialogChoices("Cancel", 2);
            private static readonly SMimeHandler.DialogChoices[] __values__ = new SMimeHandler.DialogChoices[]
            {
                Encrypted,
                Unencrypted,
                Cancel
            };

            private DialogChoices(string str, int i)
                : base(str, i)
            {
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Returns a clone, so callers cannot alter the shared array.
            /// </summary>
            public static SMimeHandler.DialogChoices[] values()
            {
                return (SMimeHandler.DialogChoices[])__values__.Clone();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static SMimeHandler.DialogChoices valueOf(string str)
            {
                // Looks up a constant by its name, e.g. "Cancel" gives Cancel.
                return (SMimeHandler.DialogChoices)java.lang.Enum.valueOf(ClassLiteral<SMimeHandler.DialogChoices>.Value, str);
            }
        }

        /// <summary>
        /// Work passed to JUIUtil.syncExec, so the dialog and its effect on the message are handled
        /// together for one email.
        /// </summary>
        internal class PromptUserRunnable : java.lang.Object, RunnableWithResult
        {
            internal SMimeHandler _handler;
            private readonly UploadMsgData _msg;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal PromptUserRunnable(SMimeHandler handler, UploadMsgData msg)
            {
                _handler = handler;
                _msg = msg;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual UploadAction run()
            {
                Log.fine(JTextUtil.format("Email '{0}' prompting user", new object[]
                {
                    _msg.getSubject()
                }));
                // Unencrypted switches the message to its decrypted copy, and every other choice
                // clears that flag.
                SMimeHandler.DialogChoices choice = _handler.handleSmimeDialog(_msg);
                _msg.useDecryptedCopy(choice == SMimeHandler.DialogChoices.Unencrypted);
                // Encrypted also drops the "MailPreviewData" field, as the stored-choice path in
                // onBeforeUpload does.
                if (choice == SMimeHandler.DialogChoices.Encrypted)
                {
                    _msg.Fields.GetJavaWrappedMap().remove("MailPreviewData");
                }
                return choice != SMimeHandler.DialogChoices.Cancel ? UploadAction.Continue : UploadAction.Cancel;
            }

            /// <summary>
            /// Untyped interface member that forwards to the typed run, so syncExec gets the
            /// UploadAction as an object.
            /// </summary>
            object RunnableWithResult.run()
            {
                return run();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SMimeHandler.DialogChoices getSmimeBehavior()
        {
            // Only the two explicit behaviors map to a choice. Any other setting returns null, so
            // the user gets prompted.
            SmimeBehaviorEnum behaviorEnum = SmimeBehaviorEnum.FromSettings();

            if (behaviorEnum == SmimeBehaviorEnum.SmimeUnencryptedBehavior)
                return SMimeHandler.DialogChoices.Unencrypted;
            else if (behaviorEnum == SmimeBehaviorEnum.SmimeEncryptedBehavior)
                return SMimeHandler.DialogChoices.Encrypted;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private SMimeHandler.DialogChoices handleSmimeDialog(UploadMsgData msg)
        {
            // Dialog label is the subject, falling back to the upload destination name.
            string name = JTextUtil.valOrDefault(msg.getSubject(), UploadFilesAdapter.getDestinationName((IUploadItemData)msg));
            if (msg.hasDecryptedCopy())
            {
                string[] buttons = EncryptDecryptCancelString;
                // In multi-upload an extra entry is added, and its state is read back by
                // getToggleState(0) below.
                if (base.IsMultiUpload)
                {
                    buttons = (string[])JColl.addAll(EncryptDecryptCancelString, new string[]{
						"ImprovedMessageDialog.CheckBox:" + SideBarMessages.ApplyToAll
					});
                }
                ImprovedMessageDialog msgDialog = JUIUtil.getMsgDialog(MailDialogsMessages.SMimeHandlerDialogTitle, JTextUtil.format(MailDialogsMessages.SMimeHandlerMessage, new object[]
				{
					name
				}), MessageDialog.WARNING, buttons, 0, this.getUICtx().getShell(), 2);
                int choice = msgDialog.open();
                SMimeHandler.DialogChoices dialogChoices;
                // Index mapping: 0 gives Encrypted, 1 gives Unencrypted, and any other value gives
                // Cancel.
                if (choice != 0)
                {
                    if (choice != 1)
                    {
                        dialogChoices = SMimeHandler.DialogChoices.Cancel;
                    }
                    else
                    {
                        dialogChoices = SMimeHandler.DialogChoices.Unencrypted;
                    }
                }
                else
                {
                    dialogChoices = SMimeHandler.DialogChoices.Encrypted;
                }
                // A ticked Cancel is stored too, but onBeforeUpload tests only Encrypted and
                // Unencrypted, so later emails are still prompted.
                if (base.IsMultiUpload && msgDialog.getToggleState(0))
                {
                    this._applyAllChoice = dialogChoices;
                }
                return dialogChoices;
            }
            else
            {
                // Only one copy exists, so a single OK button is shown. OK maps to the copy that
                // exists and anything else to Cancel.
                ImprovedMessageDialog msgDialog = JUIUtil.getMsgDialog(MailDialogsMessages.SMimeHandlerDialogTitle, JTextUtil.format(msg.isSMimeEncrypted() ? MailDialogsMessages.SMimeHandlerMessageOnlyEncrypted : MailDialogsMessages.SMimeHandlerMessageOnlyDecrypted, new object[]
				{
					name
				}), MessageDialog.WARNING, JUIUtil.OkStrings, 1, this.getUICtx().getShell());
                // The only button is index 0. Any other return value cancels, and OK keeps
                // whichever form exists.
                int choice = msgDialog.open();
                SMimeHandler.DialogChoices dialogChoices;
                if (choice != 0)
                {
                    dialogChoices = SMimeHandler.DialogChoices.Cancel;
                }
                else
                {
                    dialogChoices = msg.isSMimeEncrypted() ? SMimeHandler.DialogChoices.Encrypted : SMimeHandler.DialogChoices.Unencrypted;
                }
                return dialogChoices;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SMimeHandler()
        {
            // Seeds the stored choice from settings, so configured behavior applies before any
            // dialog is shown.
            _applyAllChoice = getSmimeBehavior();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override UploadAction onBeforeUpload(IUploadItemData item)
        {
            if (item is UploadMsgData)
            {
                UploadMsgData uploadMsgData = (UploadMsgData)item;
                string sMimeContentType = uploadMsgData.getSMimeContentType();
                Log.fine(JTextUtil.format("Email '{0}' content type is: '{1}'", new object[]
				{
					uploadMsgData.getSubject(),
					sMimeContentType
				}));
                // Only S/MIME content types are handled here. Everything else, including non-email
                // items, reaches the base call at the end.
                if (JTextUtil.containsIgnoreCase(sMimeContentType, "pkcs7-mime"))
                {
                    // A stored Unencrypted is applied without checking hasDecryptedCopy.
                    if (this._applyAllChoice == SMimeHandler.DialogChoices.Unencrypted)
                    {
                        uploadMsgData.useDecryptedCopy(true);
                        return UploadAction.Continue;
                    }
                    if (this._applyAllChoice == SMimeHandler.DialogChoices.Encrypted)
                    {
                        // A stored Encrypted applies only when a decrypted copy exists or the
                        // message is encrypted. Otherwise control falls through to the prompt.
                        if (uploadMsgData.hasDecryptedCopy() || uploadMsgData.isSMimeEncrypted())
                        {
                            uploadMsgData.Fields.GetJavaWrappedMap().remove("MailPreviewData");
                            return UploadAction.Continue;
                        }
                    }
                    // A background upload has no stored choice that applies at this point, so it
                    // is cancelled instead of prompting.
                    if (JTextUtil.isTrue(this.getFilesUploader(), FilesUploader.IsBackgroundUpload))
                    {
                        Log.fine(JTextUtil.format("Email '{0}' is failed to upload if the Smime behavior is default work only on encrypted or Unencrypted provisioned ", new object[0]));
                        return UploadAction.Cancel;
                    }
                    // Runs the prompt through syncExec and casts its object result back to
                    // UploadAction.
                    return (UploadAction)(object)JUIUtil.syncExec(new PromptUserRunnable(this, uploadMsgData));
                }
            }
            return base.onBeforeUpload(item);
        }
    }
}
