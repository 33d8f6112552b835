/*
 * Runs a subclass-supplied action over items one at a time and, after a failure, decides whether
 * the batch goes on. A subclass supplies run(item), the error text and the dialog shell. Callers
 * drive it through run(item, isLastItem) for each item and through onError with a failing item and
 * its exception. Items whose run returned normally are collected in order. onError calls
 * setErrorOccurred and then uses the AskContinue mode and the last-item flag to choose between two
 * paths. It either only reports the error and returns Break, or shows a warning dialog on the UI
 * thread and maps the pressed button index to an OnErrorBehaviour.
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
    using List = java.util.List;
    using java.lang;
    using os = global::System;

    using global::org.eclipse.swt.widgets;
    using global::org.eclipse.jface.dialogs;

    /// <summary>
    /// Generic over an item type T on the Java side, as the Signature shows; in C# items travel as
    /// object.
    /// </summary>
    [Signature("<T:Ljava/lang/Object;>Ljava/lang/Object;Lcom/daltedor/common/patterns/ApplyForAll$ItemHandler<TT;>;")]
    public abstract class AskContinueOnError : java.lang.Object, ApplyForAll.ItemHandler
    {

        /// <summary>
        /// Holds the items whose run(item) returned normally, in the order they were handled;
        /// run(item, isLastItem) adds an item only after run(item) returns without throwing.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/List<TT;>;")]
        private List _handledItems;

        /// <summary>
        /// Set by each run(item, isLastItem) before the item runs, so run(item) can read it through
        /// isLastItem().
        /// </summary>
        private bool _isLastItem;

        /// <summary>
        /// Once set it stays true; no shown code clears it.
        /// </summary>
        private bool _hasErrorOccurred;

        private string _continueQuestion;

        private string _caption;

        /// <summary>
        /// Chooses when onError asks: Never only reports, ExceptLast asks except on the last item,
        /// and Always asks on every error, the last one included.
        /// </summary>
        private AskContinueOnError.AskContinue _askContinue;

        protected internal abstract Shell getDialogsShell();

        [Signature("(TT;Ljava/lang/Throwable;)Ljava/lang/String;")]
        protected internal abstract string getErrorMessage(object obj, os.Exception t);

        // Modifiers: protected abstract internal
        // Throws: java.lang.Throwable
        [Throws(new string[] { "java.lang.Throwable" })]
        [Signature("(TT;)V")]
        protected internal abstract void run(object obj);

        // Modifiers: protected internal
        [LineNumberTable(66)]
        protected internal string getCaption()
        {
            return _caption;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 133, 66, 233, 52, 236, 78, 104,
			104, 104
		})]
        public AskContinueOnError(string caption, string continueQuestion, AskContinueOnError.AskContinue askContinue)
        {
            // Created here, so every instance starts with an empty handled list.
            this._handledItems = new ArrayList();
            this._caption = caption;
            this._continueQuestion = continueQuestion;
            this._askContinue = askContinue;
        }

        // Modifiers: protected internal
        [LineNumberTable(73)]
        protected internal virtual void setErrorOccurred()
        {
            _hasErrorOccurred = true;
        }

        // Modifiers: protected internal
        [LineNumberTable(67)]
        protected internal string getContinueQuestion()
        {
            return _continueQuestion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(TT;)V")]
        [LineNumberTable(74)]
        protected internal virtual void addHandledItem(object item)
        {
            _handledItems.add(item);
        }

        /// <summary>
        /// Defaults to ExceptLast, so an error on the last item is reported without a question.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 134, 98, 112
		})]
        public AskContinueOnError(string caption, string continueQuestion) : this(caption, continueQuestion, AskContinueOnError.AskContinue._exceptLast)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Throwable" })]
        [Signature("(TT;Ljava/lang/Throwable;Z)Lcom/daltedor/common/patterns/ApplyForAll$OnErrorBehaviour;")]
        [LineNumberTable(new byte[]
		{
			159, 131, 97, 67, 103, 106, 126, 115,
			135, 127, 8, 104, 239, 72, 109, 51
		})]
        public virtual ApplyForAll.OnErrorBehaviour onError(object item, os.Exception t, bool isLastItem)
        {
            // Done first, so hasErrorOccurred() is true even if getErrorMessage or the dialog
            // throws afterwards.
            this.setErrorOccurred();
            string errorMessage = this.getErrorMessage(item, t);
            // With Never, and with ExceptLast on the last item, it only shows the error and
            // returns Break, since there is no next item to continue to.
            if (this._askContinue == AskContinueOnError.AskContinue._never || (isLastItem && this._askContinue == AskContinueOnError.AskContinue._exceptLast))
            {
                JUIUtil.openErrorMessageBox(this.getCaption(), errorMessage, this.getDialogsShell());
                return ApplyForAll.OnErrorBehaviour.Break;
            }
            // The error message and the continue question go into one dialog text, joined by the
            // separator JTextUtil.NewLine.
            string text = new java.lang.StringBuilder(java.lang.String.valueOf(errorMessage)).append(JTextUtil.NewLine).append(this.getContinueQuestion()).toString();
            int[] array = new int[1];
            // Shows the dialog on the UI thread. array[0] receives the button index, already
            // shifted when the item is the last one.
            JUIUtil.syncExec(new AskContinueOnError.AskContinueRunnable(this, isLastItem, array, text));
            // With the last-item shift in AskContinueRunnable, index 0 means AlwaysContinue, 1 means Continue and
            // anything else means Break.
            return (array[0] == 0) ? ApplyForAll.OnErrorBehaviour.AlwaysContinue : ((array[0] == 1) ? ApplyForAll.OnErrorBehaviour.Continue : ApplyForAll.OnErrorBehaviour.Break);
        }

        // Modifiers: public
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(70)]
        public int getHandledItemsCount()
        {
            // Counts only items that finished run(item) normally, not every item offered.
            return _handledItems.size();
        }

        // Modifiers: public
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("([TT;)[TT;")]
        [LineNumberTable(71)]
        public object[] getHandledItems(object[] array)
        {
            // Uses List.toArray(T[]), which fills the given array when it is large enough and
            // otherwise returns a new array of the same runtime type.
            return _handledItems.toArray(array);
        }

        // Modifiers: public
        [LineNumberTable(72)]
        public bool hasErrorOccurred()
        {
            return _hasErrorOccurred;
        }

        // Modifiers: protected internal
        [LineNumberTable(75)]
        protected internal virtual bool isLastItem()
        {
            // Reflects the flag from the most recent run(item, isLastItem); onError uses its own
            // isLastItem argument rather than this.
            return _isLastItem;
        }

        // Modifiers: public
        // Throws: java.lang.Throwable
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Throwable" })]
        [Signature("(TT;Z)V")]
        [LineNumberTable(new byte[]
		{
			159, 123, 129, 67, 104, 104, 106
		})]
        public virtual void run(object item, bool isLastItem)
        {
            // Order matters: the flag must be set before run(item) reads it, and the item is
            // recorded only if run(item) returned.
            this._isLastItem = isLastItem;
            this.run(item);
            this.addHandledItem(item);
        }

        /// <summary>
        /// Holds the owner, the last-item flag, the shared result array and the joined message for
        /// one warning dialog.
        /// </summary>
        [EnclosingMethod(null, "onError", "(Ljava.lang.Object;Ljava.lang.Throwable;Z)Lcom.daltedor.common.patterns.ApplyForAll$OnErrorBehaviour;")]
        internal class AskContinueRunnable : java.lang.Object, java.lang.Runnable
        {
            [Modifiers(Modifiers.Synthetic | Modifiers.Final)]
            internal AskContinueOnError _owner;

            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private bool _isLastItem;

            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private int[] _result;

            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
            private string _message;

            // Modifiers: internal
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
			{
				159, 142, 97, 67, 254, 116
			})]
            internal AskContinueRunnable(AskContinueOnError owner, bool isLastItem, int[] result, string message)
            {
                this._owner = owner;
                this._isLastItem = isLastItem;
                this._result = result;
                this._message = message;
            }

            // Modifiers: public
            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
			{
				159, 129, 162, 118, 110, 127, 20, 105,
				114
			})]
            public virtual void run()
            {
                // The last item gets a shorter button set (JUIUtil.YesNoStrings) that has no index 0
                // choice.
                string[] buttons = (!this._isLastItem) ? JUIUtil.YesAllYesNoStrings : JUIUtil.YesNoStrings;
                // In both branches the index passed to getMsgDialog is the one that onError maps
                // to Break: 2 directly, or 1 for the last item, which becomes 2 after the shift
                // below.
                int buttonId = (!this._isLastItem) ? 2 : 1;
                this._result[0] = JUIUtil.getMsgDialog(this._owner.getCaption(), this._message, MessageDialog.WARNING, buttons, buttonId, this._owner.getDialogsShell(), buttonId).open();
                if (this._isLastItem)
                {
                    // Shift the last-item answer by one so it lines up with the full set: index 0
                    // becomes 1 (Continue) and 1 becomes 2 (Break).
                    this._result[0] = this._result[0] + 1;
                }
            }
        }


        /// <summary>
        /// Ordinals are Always 0, Never 1, ExceptLast 2. onError tests only Never and ExceptLast,
        /// so Always falls through to the dialog on every error.
        /// </summary>
        [Serializable]
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/daltedor/common/patterns/AskContinueOnError$AskContinue;>;")]
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        public sealed class AskContinue : java.lang.Enum
        {
            // Modifiers: static
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static AskContinueOnError.AskContinue _always;

            // Modifiers: static
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static AskContinueOnError.AskContinue _never;

            // Modifiers: static
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static AskContinueOnError.AskContinue _exceptLast;

            // Modifiers: private static
            [Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Static | Modifiers.Final)]
            private static AskContinueOnError.AskContinue[] _values;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(22)]
            private AskContinue(string str, int i) :
                base(str, i)
            {
                GC.KeepAlive(this);
            }

            [LineNumberTable(22)]
            static AskContinue()
            {
                _always = new AskContinueOnError.AskContinue("Always", 0);
                _never = new AskContinueOnError.AskContinue("Never", 1);
                _exceptLast = new AskContinueOnError.AskContinue("ExceptLast", 2);
                AskContinueOnError.AskContinue[] array = new AskContinueOnError.AskContinue[]
				{
					_always,
					_never,
					_exceptLast
				};
                // Kept private; values() returns a copy, so callers cannot change this array.
                _values = array;
            }

            [LineNumberTable(1)]
            public static AskContinueOnError.AskContinue[] values()
            {
                AskContinueOnError.AskContinue[] array = _values;
                AskContinueOnError.AskContinue[] array2 = array;
                int srcPos = 0;
                int length;
                global::System.Array destinationArray = new AskContinueOnError.AskContinue[length = array2.Length];
                AskContinueOnError.AskContinue[] result = (AskContinueOnError.AskContinue[])destinationArray;
                ByteCodeHelper.arraycopy_fast(array, srcPos, destinationArray, 0, length);
                return result;
            }

            [LineNumberTable(1)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static AskContinueOnError.AskContinue valueOf(string str)
            {
                // Enum.valueOf matches the exact constant name (Always, Never or ExceptLast) and
                // throws IllegalArgumentException for any other string.
                return (AskContinueOnError.AskContinue)java.lang.Enum.valueOf(ClassLiteral<AskContinueOnError.AskContinue>.Value, str);
            }

            // Modifiers: static
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static AskContinueOnError.AskContinue Always
            {
                [HideFromJava]
                get
                {
                    return AskContinueOnError.AskContinue._always;
                }
            }

            // Modifiers: static
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static AskContinueOnError.AskContinue Never
            {
                [HideFromJava]
                get
                {
                    return AskContinueOnError.AskContinue._never;
                }
            }

            // Modifiers: static
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static AskContinueOnError.AskContinue ExceptLast
            {
                [HideFromJava]
                get
                {
                    return AskContinueOnError.AskContinue._exceptLast;
                }
            }


        }
    }
}
