/*
 * Asks the user, on the UI thread, whether to go on with a batch of work, and turns the pressed
 * button into an ApplyForAll.OnErrorBehaviour. Each ButtonsInfo pairs labels with ids that are
 * OnErrorBehaviour ordinals. open() hands a set to OpenDialogRunnable through JUIUtil.syncExec,
 * reads the chosen id back from a one-element array and maps it to a behaviour. The answer is kept
 * in state across calls, so when one instance is reused over a batch, a "to all" answer lets later
 * calls skip the dialog. Depending on the constructor flags, a cancel or a skip leaves open() as
 * an exception instead of a return value.
 */
namespace com.daltedor.common.patterns
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::IKVM.Runtime;
    using global::ikvm.@internal;

    using java.util;
    using java.lang;
    using os = global::System;

    using org.eclipse.jface.dialogs;
    using org.eclipse.swt.widgets;

    public class AskContinueDialog : java.lang.Object
    {
        /// <summary>
        /// Starts as Continue; open() sets it to AlwaysContinue after a "to all" answer or to Break after a cancel,
        /// and nothing shown resets it.
        /// </summary>
        internal ApplyForAll.OnErrorBehaviour state;

        /// <summary>
        /// When true, a cancel answer in open() ends in OperationCanceledException carrying
        /// CommonMessages.CanceledByUser instead of returning Break.
        /// </summary>
        private bool _throwOnCancel;

        /// <summary>
        /// When true, a Skip answer in open() ends in ApplyForAll.ChangeApplyState instead of
        /// returning Skip.
        /// </summary>
        private bool _throwContinueOnSkip;
        /// <summary>
        /// Label/id sets built once in the static constructor: each label lines up by index with
        /// its id, and the ids are OnErrorBehaviour ordinals that open() maps back.
        /// </summary>
        internal static readonly ButtonsInfo _yesYesToAllNoCancel;
        internal static readonly ButtonsInfo _yesNo;
        internal static readonly ButtonsInfo _okOkToAllSkipCancel;
        internal static readonly ButtonsInfo _okOkToAllCancel;

        #region Static properties


        /// <summary>
        /// Each call returns the same shared instance, and its arrays are public fields, so
        /// changing them changes the set for every dialog that uses it.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static ButtonsInfo YesYesToAllNoCancel
        {
            [HideFromJava]
            get
            {
                return _yesYesToAllNoCancel;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static ButtonsInfo YesNoStrings
        {
            [HideFromJava]
            get
            {
                return _yesNo;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static ButtonsInfo OkOkToAllSkipCancelStrings
        {
            [HideFromJava]
            get
            {
                return _okOkToAllSkipCancel;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static ButtonsInfo OkOkToAllCancelStrings
        {
            [HideFromJava]
            get
            {
                return _okOkToAllCancel;
            }
        }
        #endregion


        // Modifiers: public
        // Throws: java.lang.Exception
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[]
		{
			159, 128, 66, 104, 143, 136, 242, 
			71, 144, 108, 144, 108, 108, 144, 114, 
			137, 145, 144, 103, 137, 177
		})]
        public virtual ApplyForAll.OnErrorBehaviour open(string caption, string message, Shell sh, ButtonsInfo buttonsInfo)
        {
            // Starts from the stored state. If the dialog's return value matches none of the four
            // ordinals below, this value is what the method returns and state is left as it was;
            // it is Continue or Break, because AlwaysContinue has already returned.
            ApplyForAll.OnErrorBehaviour onErrorBehaviour = state;
            // Once a "to all" answer is stored, every later call returns Continue at once without
            // showing a dialog.
            if (onErrorBehaviour == ApplyForAll.OnErrorBehaviour.AlwaysContinue)
            {
                return ApplyForAll.OnErrorBehaviour.Continue;
            }
            // The one-element array lets the runnable pass the dialog's return value back to this
            // thread; it is read only after syncExec returns.
            int[] array = new int[1];
            JUIUtil.syncExec(new AskContinueDialog.OpenDialogRunnable(this, array, sh, caption, message, buttonsInfo));
            // Matched against ordinals because every ButtonsInfo set uses ordinals as its button
            // ids; for example, with YesYesToAllNoCancel the second button carries
            // AlwaysContinue.ordinal() and lands in the next branch.
            if (array[0] == ApplyForAll.OnErrorBehaviour.Continue.ordinal())
            {
                onErrorBehaviour = ApplyForAll.OnErrorBehaviour.Continue;
            }
            else if (array[0] == ApplyForAll.OnErrorBehaviour.AlwaysContinue.ordinal())
            {
                // The "to all" answer is remembered in state but returns Continue, so callers only ever
                // get Continue, Break or Skip from this method.
                state = ApplyForAll.OnErrorBehaviour.AlwaysContinue;
                onErrorBehaviour = ApplyForAll.OnErrorBehaviour.Continue;
            }
            else
            {

                if (array[0] == ApplyForAll.OnErrorBehaviour.Break.ordinal())
                {
                    // Cancel is stored in state, but a later open() still shows the dialog,
                    // because only AlwaysContinue short-circuits.
                    state = ApplyForAll.OnErrorBehaviour.Break;
                    onErrorBehaviour = ApplyForAll.OnErrorBehaviour.Break;
                    if (_throwOnCancel)
                    {
                        string message2 = CommonMessages.CanceledByUser;
                        java.lang.Throwable.__n350b49d78442d68bfb57f494();
                        // State is set before the throw, so getState() reports Break even when the
                        // cancel escapes as an exception.
                        throw new org.eclipse.core.runtime.OperationCanceledException(message2);
                    }
                }
                else if (array[0] == ApplyForAll.OnErrorBehaviour.Skip.ordinal())
                {
                    // A skip is not stored in state, so the next open() asks again.
                    onErrorBehaviour = ApplyForAll.OnErrorBehaviour.Skip;
                    if (_throwContinueOnSkip)
                    {
                        ApplyForAll.OnErrorBehaviour newState = ApplyForAll.OnErrorBehaviour.Continue;
                        java.lang.Throwable.__n350b49d78442d68bfb57f494();
                        // The exception carries Continue as the new state, so the thrower takes a skip
                        // to mean "continue", not "stop".
                        throw new ApplyForAll.ChangeApplyState(newState);
                    }
                }
            }

            return onErrorBehaviour;
        }

        [LineNumberTable(new byte[]
		{
			159, 136, 98, 127, 8, 63, 28, 171,
			102, 63, 2, 171, 102, 63, 28, 171,
			102, 63, 15, 235, 49
		})]
        static AskContinueDialog()
        {
            // In label order: Yes gives Continue, Yes to all gives AlwaysContinue, No gives Skip
            // and Cancel gives Break.
            _yesYesToAllNoCancel = new ButtonsInfo(new string[]
			{
				IDialogConstants.YES_LABEL,
				IDialogConstants.YES_TO_ALL_LABEL,
				IDialogConstants.NO_LABEL,
				IDialogConstants.CANCEL_LABEL
			}, new int[]
			{
				ApplyForAll.OnErrorBehaviour.Continue.ordinal(),
				ApplyForAll.OnErrorBehaviour.AlwaysContinue.ordinal(),
				ApplyForAll.OnErrorBehaviour.Skip.ordinal(),
				ApplyForAll.OnErrorBehaviour.Break.ordinal()
			});
            // Only two buttons here, so the last id is Skip: closing the dialog counts as a skip,
            // not a cancel.
            _yesNo = new ButtonsInfo(JUIUtil.YesNoStrings, new int[]
			{
				ApplyForAll.OnErrorBehaviour.Continue.ordinal(),
				ApplyForAll.OnErrorBehaviour.Skip.ordinal()
			});
            // Same ids as the Yes set, paired by index with the labels from
            // JUIUtil.OkOkToAllSkipCancelStrings.
            _okOkToAllSkipCancel = new ButtonsInfo(JUIUtil.OkOkToAllSkipCancelStrings, new int[]
			{
				ApplyForAll.OnErrorBehaviour.Continue.ordinal(),
				ApplyForAll.OnErrorBehaviour.AlwaysContinue.ordinal(),
				ApplyForAll.OnErrorBehaviour.Skip.ordinal(),
				ApplyForAll.OnErrorBehaviour.Break.ordinal()
			});
            // No skip entry, so with this set the Skip branch in open() can't be reached by
            // pressing a button.
            _okOkToAllCancel = new ButtonsInfo(JUIUtil.OkOkToAllCancelStrings, new int[]
			{
				ApplyForAll.OnErrorBehaviour.Continue.ordinal(),
				ApplyForAll.OnErrorBehaviour.AlwaysContinue.ordinal(),
				ApplyForAll.OnErrorBehaviour.Break.ordinal()
			});
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 133, 161, 69, 233, 46, 236, 83,
			104, 104
		})]
        public AskContinueDialog(bool throwOnCancel, bool throwContinueOnSkip)
        {
            // Continue does not short-circuit open(), so a fresh instance shows the dialog until a
            // "to all" answer is stored.
            state = ApplyForAll.OnErrorBehaviour.Continue;
            _throwOnCancel = throwOnCancel;
            _throwContinueOnSkip = throwContinueOnSkip;
        }

        [LineNumberTable(46)]
        public virtual ApplyForAll.OnErrorBehaviour getState()
        {
            // Reports Break after a cancel even though the next open() still asks; a skip never
            // shows here because it is not stored.
            return state;
        }


        // Modifiers: public
        // Throws: java.lang.Exception
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Exception" })]
        [LineNumberTable(new byte[]
		{
			159, 130, 161, 68, 113
		})]
        public virtual ApplyForAll.OnErrorBehaviour open(string caption, string message, Shell sh, bool displaySkip)
        {
            // displaySkip picks between the two OK sets; both end in cancel (Break), so closing the
            // window cancels.
            ButtonsInfo buttonsInfo = (!displaySkip) ? _okOkToAllCancel : _okOkToAllSkipCancel;
            return open(caption, message, sh, buttonsInfo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(95)]
        public virtual bool alwaysContinue()
        {
            // True only after a "to all" answer, the same condition that makes open() return
            // Continue without a dialog.
            return state == ApplyForAll.OnErrorBehaviour.AlwaysContinue;
        }

        /// <summary>
        /// Runs through JUIUtil.syncExec, carries everything open() needs, and writes the dialog's
        /// return value into the array shared with open().
        /// </summary>
        [EnclosingMethod(null, "open", "(Ljava.lang.String;Ljava.lang.String;Lorg.eclipse.swt.widgets.Shell;Lcom.daltedor.common.patterns.ButtonsInfo;)Lcom.daltedor.common.patterns.ApplyForAll$OnErrorBehaviour;")]
        internal class OpenDialogRunnable : java.lang.Object, java.lang.Runnable
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal AskContinueDialog _owner;

            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private int[] _result;

            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private Shell _shell;

            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private string _caption;

            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private string _message;

            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private ButtonsInfo _buttonsInfo;

            // Modifiers: internal
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
			{
				159, 142, 98, 255, 15, 124
			})]
            internal OpenDialogRunnable(AskContinueDialog owner, int[] result, Shell shell, string caption, string message, ButtonsInfo buttonsInfo)
            {
                this._owner = owner;
                this._result = result;
                this._shell = shell;
                this._caption = caption;
                this._message = message;
                this._buttonsInfo = buttonsInfo;
            }

            // Modifiers: public
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
			{
				159, 127, 162, 99, 127, 63
			})]
            public virtual void run()
            {
                int flags = 0;
                ImprovedMessageDialog.ClassInit();
                // The last entry of buttonIds also goes to the dialog, so reordering a set changes
                // that argument. An empty buttonIds array fails here with an index error.
                this._result[0] = new ImprovedMessageDialog(this._shell, this._caption, null, this._message, 4, this._buttonsInfo.buttons, this._buttonsInfo.buttonIds, null, flags, this._buttonsInfo.buttonIds[this._buttonsInfo.buttonIds.Length - 1]).open();
            }
        }
    }
}
