/*
 * Asks the user whether to check in a document, unless the stored upload setting already answers
 * the question, and can remember the answer in that setting. showDialog reads the configuration
 * and copies its read-only flag and provisioned value into static fields. It then hands a one-slot
 * bool array to a runnable that JUIUtil.syncExec runs. The runnable builds a RememberChoiceDialog,
 * whose listener writes the checkbox state into that slot, and it stores the chosen button index
 * in the static _dialogAnswer. showDialog reads both values afterwards and saves the answer back
 * if the box was ticked.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Show dialog box for Offer To Check In confirmation.
    /// </summary>
    public class OfferToCheckInDialog
    {
        /// <summary>
        /// These values double as button indexes: run passes 0 (YES) as the default button and NO
        /// or CANCEL as the cancel index.
        /// </summary>
        public const int YES = 0;
        public const int NO = 1;
        public const int CANCEL = 2;

        /// <summary>
        /// Stored values of the askForCheckIn setting. With 0 the dialog is shown, while 1 and 2
        /// skip it and return YES or NO.
        /// </summary>
        private const int ASK_ME_WHEN_LEAVING_WORKSPACE = 0;
        private const int ALWAYS_CHECK_IN = 1;
        private const int NEVER_CHECK_IN = 2;

        /// <summary>
        /// Set on each showDialog call that reaches the dialog so that the nested dialog and
        /// listener classes can read them. They keep the values from the most recent such call.
        /// </summary>
        private static bool _isAskForCheckInReadOnly;
        private static int _provisionedAskForCheckIn;

        internal static int _dialogAnswer; //Not good, but required because we want to access this two vars from private final class

        public static int showDialog(Shell shell, string dialogTitle, string dialogMessage, bool showCancel,
            IDialogHandler dialogHandler)
        {
            string[] dialogButtonLabel = !showCancel
                ? JUIUtil.YesNoStrings
                : JUIUtil.YesNoCancelStrings;

            UploadConfiguration uploadConfiguration = ExtensionsHelper.getConfigurationProvider().
                getUploadConfiguration();

            // Check if the "do not ask again" flag is set - and use it.
            if (uploadConfiguration.getAskForCheckIn() == ALWAYS_CHECK_IN)
            {
                // A remembered choice returns at once: no dialog is built and no static field
                // changes.
                return YES;
            }
            if (uploadConfiguration.getAskForCheckIn() == NEVER_CHECK_IN)
            {
                return NO;
            }

            _isAskForCheckInReadOnly = uploadConfiguration.isAskForCheckInReadOnly();
            _provisionedAskForCheckIn = uploadConfiguration.getProvisionedAskForCheckIn();

            // One-slot array shared by reference with the runnable, dialog and listener so they
            // can set the flag. It starts false, so an untouched checkbox saves nothing.
            bool[] isUserWantToSaveTheAnswer = { false };

            // The answer read below comes from _dialogAnswer, so this code relies on the runnable
            // having finished by the time syncExec returns.
            JUIUtil.syncExec(new ShowDialogRunnable(shell, dialogTitle, dialogMessage, dialogButtonLabel, showCancel,
                dialogHandler, isUserWantToSaveTheAnswer));

            // Check if the the user chose to save his answer
            if (isUserWantToSaveTheAnswer[0])
            {
                // Save the user's answear
                int configurationSettingValue;
                // Maps the answer to a setting. YES (0) saves ALWAYS_CHECK_IN (1) and NO (1) saves
                // NEVER_CHECK_IN (2). CANCEL or any other value saves
                // ASK_ME_WHEN_LEAVING_WORKSPACE (0), so the dialog appears again next time.
                if (_dialogAnswer == YES)
                {
                    configurationSettingValue = ALWAYS_CHECK_IN;
                }
                else if (_dialogAnswer == NO)
                {
                    configurationSettingValue = NEVER_CHECK_IN;
                }
                else
                {
                    configurationSettingValue = ASK_ME_WHEN_LEAVING_WORKSPACE;
                }

                uploadConfiguration.setAskForCheckIn(configurationSettingValue);
            }

            return _dialogAnswer;
        }

        internal class ShowDialogRunnable : java.lang.Runnable
        {
            private readonly Shell _shell;
            private readonly string _dialogTitle;
            private readonly string _dialogMessage;
            private readonly string[] _dialogButtonLabel;
            private readonly bool _showCancel;
            private readonly IDialogHandler _dialogHandler;
            private readonly bool[] _isUserWantToSaveTheAnswer;

            internal ShowDialogRunnable(Shell shell, string dialogTitle, string dialogMessage,
                string[] dialogButtonLabel, bool showCancel, IDialogHandler dialogHandler,
                bool[] isUserWantToSaveTheAnswer)
            {
                _shell = shell;
                _dialogTitle = dialogTitle;
                _dialogMessage = dialogMessage;
                _dialogButtonLabel = dialogButtonLabel;
                _showCancel = showCancel;
                _dialogHandler = dialogHandler;
                _isUserWantToSaveTheAnswer = isUserWantToSaveTheAnswer;
            }

            public virtual void run()
            {
                // Image type 3 is passed through unchanged. The default button is index 0, and the
                // cancel index is NO when there are two buttons or CANCEL when there are three.
                RememberChoiceDialog doNotAskMeDialog =
                    new RememberChoiceDialog(_shell, _dialogTitle, _dialogMessage,
                        3, _dialogButtonLabel, 0,
                        !_showCancel ? NO : CANCEL, _isUserWantToSaveTheAnswer);

                // valOrDefault chooses between the supplied handler and DialogHandler.Default. The
                // returned index goes into the static field that showDialog reads.
                _dialogAnswer = ((IDialogHandler) JTextUtil.valOrDefault(_dialogHandler, DialogHandler.Default))
                    .showDialog(doNotAskMeDialog);
            }
        }

        internal class RememberChoiceDialog : DoNotAskMeDialog
        {
            private readonly bool[] _isUserWantToSaveTheAnswer;

            internal RememberChoiceDialog(Shell shell, string dialogTitle, string dialogMessage, int imageType,
                string[] buttonLabels, int defaultIndex, int cancelIndex, bool[] isUserWantToSaveTheAnswer)
                : base(shell, dialogTitle, dialogMessage, imageType, buttonLabels, defaultIndex, cancelIndex)
            {
                _isUserWantToSaveTheAnswer = isUserWantToSaveTheAnswer;
            }

            /// <summary>
            /// Reuses the base dialog's checkbox as the remember-my-choice box. It starts unticked
            /// and is disabled when the configuration marks the setting read-only, so then the user
            /// can't set the shared flag.
            /// </summary>
            protected internal override void addListener(Button warningBtn)
            {
                warningBtn.setText(DialogMessages.DocumentPublishingDialogRememberMyChoice);
                warningBtn.setSelection(false);
                warningBtn.setEnabled(_isAskForCheckInReadOnly ? false : true);
                warningBtn.addSelectionListener(new RememberChoiceListener(this, _isUserWantToSaveTheAnswer));
            }

            internal class RememberChoiceListener : SelectionAdapter
            {
                private readonly RememberChoiceDialog _dialog;
                private readonly bool[] _isUserWantToSaveTheAnswer;

                internal RememberChoiceListener(RememberChoiceDialog dialog, bool[] isUserWantToSaveTheAnswer)
                {
                    _dialog = dialog;
                    _isUserWantToSaveTheAnswer = isUserWantToSaveTheAnswer;
                }

                /// <summary>
                /// Copies the checkbox state into the shared slot on every toggle, so its state
                /// when the dialog closes decides whether the answer is saved.
                /// </summary>
                public override void widgetSelected(SelectionEvent selectionEvent)
                {
                    Button btn = (Button) selectionEvent.widget;
                    _isUserWantToSaveTheAnswer[0] = btn.getSelection();

                    // When the provisioned setting is 0, ticking the box disables button 1, the
                    // index returned as NO, and unticking enables it again. For example, a user
                    // who ticks the box in a Yes/No dialog can pick only Yes, which saves
                    // ALWAYS_CHECK_IN.
                    if (_provisionedAskForCheckIn == 0)
                    {
                        _dialog.setButtonEnabled(1, !btn.getSelection());
                    }
                }
            }
        }
    }
}
