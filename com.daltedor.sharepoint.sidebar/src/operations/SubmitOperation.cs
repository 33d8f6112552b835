/*
 * Submits the metadata of each selected item during the background run. A subclass hook then runs
 * through JUIUtil.syncExec, but only when applyForAll reports success. Subclasses supply the error
 * format used for failed items and the UI step that follows a submit. The items array is set once
 * in the constructor and then read by run.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.social.actions;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.operations
{
    public abstract class SubmitOperation : SidebarItemsOperation
    {
        /// <summary>
        /// Backing field for _items; the shown code writes it only in the constructor, and the
        /// property setter is private.
        /// </summary>
        internal ViewItem[] _itemsField;

        [Modifiers(Modifiers.Protected | Modifiers.Final)]
        protected internal ViewItem[] _items
        {
            [HideFromJava]
            get => _itemsField;
            [HideFromJava]
            private set => _itemsField = value;
        }

        protected internal abstract string getSubmitErrorFormat();

        protected internal abstract void onUIAfterSubmit();

        [Throws(new string[] { "java.lang.Throwable" })]
        [LineNumberTable(new byte[]
        {
            159,
            132,
            98,
            142
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void onAfterSubmit()
        {
            // The subclass UI hook is wrapped in a Runnable and handed to JUIUtil.syncExec instead
            // of being called directly from the background run.
            JUIUtil.syncExec(new AfterSubmitRunner(this));
        }

        [LineNumberTable(new byte[]
        {
            159,
            137,
            130,
            112,
            104
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SubmitOperation(string name, SideBarViewPart sidebar, ViewItem[] items) : base(name, sidebar, 256)
        {
            _itemsField = items;
        }

        [Throws(new string[] { "java.lang.Throwable" })]
        [LineNumberTable(new byte[]
        {
            159,
            135,
            66,
            103,
            110,
            127,
            6,
            99,
            60,
            199,
            112,
            105
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void run()
        {
            base.run();
            // A monitor task is started only when there are items. With three or fewer items the
            // total is -1, the progress monitor's unknown-amount value; with five items the total
            // is 5.
            if (JColl.hasElements(_items))
            {
                getMonitor().beginTask("", (_items.Length <= 3 ? -1 : _items.Length));
            }
            // The handler gets an empty question and ExceptLast as its continue-on-error mode, and
            // failures are reported with the subclass's error format.
            SubmitItemHandler k = new SubmitItemHandler(this, this, _sidebar.getDocumentsDialogTitle(), "", getSubmitErrorFormat(),
                AskContinueOnError.AskContinue.ExceptLast);
            // onAfterSubmit runs only when applyForAll returns true; otherwise the after-submit UI
            // hook is never called.
            if (applyForAll(_items, k))
            {
                onAfterSubmit();
            }
        }

        [LineNumberTable(new byte[]
        {
            159,
            130,
            130,
            111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void onUIError(System.Exception e)
        {
            // A failure of the whole operation is reported with the InternalError message together
            // with the exception.
            informOnFailure(e, SideBarMessages.InternalError);
        }

        internal class SubmitItemHandler : OnErrorMoreDetailsAdapter
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SubmitOperation _operation;

            [LineNumberTable(34)]
            protected internal virtual void run(ViewItem item)
            {
                // Each item submits its own metadata; any exception thrown here surfaces through
                // the handler's base adapter as a failure of that item.
                item.getMetadata().submit();
            }

            [LineNumberTable(new byte[]
            {
                159,
                142,
                98,
                232,
                94
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SubmitItemHandler(SubmitOperation so, SidebarItemsOperation sio, string title, string question, string errorFormat,
                AskContinueOnError.AskContinue askContinue) : base(sio, title, question, errorFormat, askContinue)
            {
                _operation = so;
            }

            [Throws(new string[] { "java.lang.Throwable" })]
            [Modifiers(Modifiers.Protected | Modifiers.Volatile | Modifiers.Synthetic)]
            [LineNumberTable(1)]
            protected internal override void run(object obj)
            {
                // Casts to ViewItem, so an argument of another type throws InvalidCastException.
                run((ViewItem)obj);
            }
        }

        [EnclosingMethod(null, "onAfterSubmit", "()V")]
        [SpecialName]
        internal class AfterSubmitRunner : java.lang.Object, Runnable
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal SubmitOperation _operation;

            [LineNumberTable(new byte[]
            {
                159,
                142,
                98,
                232,
                104
            })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal AfterSubmitRunner(SubmitOperation so)
            {
                _operation = so;
            }

            [LineNumberTable(42)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void run()
            {
                // Only forwards to the subclass hook; it runs wherever syncExec runs the Runnable.
                _operation.onUIAfterSubmit();
            }
        }
    }
}
