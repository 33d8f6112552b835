/*
 * Routes the OperationBase lifecycle hooks onStart, onError and onFinally through
 * JUIUtil.syncExec. Each hook builds a small Runnable that holds the operation and calls the
 * matching onUI hook: onUIStart, onUIError, or onUISuccess followed by onUIFinally. Subclasses
 * override only the onUI methods, whose defaults let the operation proceed or do nothing. onStart
 * gets the onUIStart result back through a one-element array that it shares with its runnable.
 * onFinally marks the monitor done first and only then runs the finishing hooks, whose success
 * branch is decided by isSuccess() when the runnable runs.
 */
using System;

namespace com.daltedor.common
{
    /// <summary>
    /// Base class for operations run in the UI
    /// </summary>
    public abstract class UIOperationBase : com.daltedor.common.OperationBase
    {
        /// <summary>
        /// Empty; a call to it only ensures that this type's static constructor, which initializes
        /// OperationBase, has run.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
        protected internal new static void ClassInit()
        {
        }

        /// <summary>
        /// The default lets the operation continue. An override that returns false makes onStart
        /// return false, and what happens next is up to OperationBase.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(38)]
        protected internal virtual bool onUIStart()
        {
            return true;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 130, 106 })]
        public UIOperationBase(string name)
            : base(name)
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 162, 104, 141 })]
        protected internal override bool onStart()
        {
            // A one-element array lets the runnable hand its result back to this thread. This
            // works because syncExec waits until the runnable has finished.
            bool[] result = new bool[1];

            // The runnable gets the array itself, so its write to slot 0 lands in the same array
            // that is read on the next line.
            com.daltedor.common.JUIUtil.syncExec(new global::com.daltedor.common.UIOperationBase.StartRunnable(this, result));

            // If onUIStart was never called, the slot keeps the array default of false, so false
            // is returned.
            return result[0];
        }

        /// <summary>
        /// Passes the exception unchanged to onUIError, and does no logging or rethrowing of its
        /// own.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 162, 143 })]
        protected internal override void onError(global::System.Exception e)
        {
            com.daltedor.common.JUIUtil.syncExec(new global::com.daltedor.common.UIOperationBase.ErrorRunnable(this, e));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" }), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 98, 108, 238, 70 })]
        protected internal override void onFinally()
        {
            // The progress monitor is marked done before the UI hooks run, so progress has already
            // ended when onUISuccess and onUIFinally are called.
            getMonitor().done();

            // FinallyRunnable reads isSuccess() when it runs, not when it is built here, so the
            // success branch reflects the operation's state at that moment.
            com.daltedor.common.JUIUtil.syncExec(new global::com.daltedor.common.UIOperationBase.FinallyRunnable(this));
        }

        /// <summary>
        /// No-op default; an override receives the same exception object that was given to onError.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(39)]
        protected internal virtual void onUIError(global::System.Exception e)
        {
        }

        /// <summary>
        /// No-op default. On the success path it runs after onUISuccess, and otherwise it runs
        /// alone.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(40)]
        protected internal virtual void onUIFinally()
        {
        }

        /// <summary>
        /// No-op default, called only when isSuccess() is true and always before onUIFinally.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(41)]
        protected internal virtual void onUISuccess()
        {
        }

        [global::IKVM.Attributes.HideFromJava]
        static UIOperationBase()
        {
            // Initializes OperationBase as part of initializing this type.
            global::com.daltedor.common.OperationBase.ClassInit();
        }

        /// <summary>
        /// Holds the operation and the caller's result array; onStart makes one instance per call.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName, global::IKVM.Attributes.EnclosingMethod(null, "onStart", "()Z")]
        internal class StartRunnable : java.lang.Object, java.lang.Runnable
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.daltedor.common.UIOperationBase _operation;
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private bool[] _result;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 239, 79 })]
            internal StartRunnable(global::com.daltedor.common.UIOperationBase uiob, bool[] barr)
            {
                _operation = uiob;
                _result = barr;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(17)]
            public virtual void run()
            {
                // Stores the hook's answer so that onStart can return it once syncExec is back.
                _result[0] = _operation.onUIStart();
            }
        }

        /// <summary>
        /// Carries the exception from onError into the runnable so that onUIError gets it as its
        /// argument.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName, global::IKVM.Attributes.EnclosingMethod(null, "onError", "(Ljava.lang.Throwable;)V")]
        internal class ErrorRunnable : java.lang.Object, java.lang.Runnable
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.daltedor.common.UIOperationBase _operation;
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private global::System.Exception _error;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 239, 86 })]
            internal ErrorRunnable(global::com.daltedor.common.UIOperationBase uiob, global::System.Exception t)
            {
                _operation = uiob;
                _error = t;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(24)]
            public virtual void run()
            {
                _operation.onUIError(_error);
            }
        }

        /// <summary>
        /// Needs only the operation, since both the success test and the hooks are reached through
        /// it.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName, global::IKVM.Attributes.EnclosingMethod(null, "onFinally", "()V")]
        internal class FinallyRunnable : java.lang.Object, java.lang.Runnable
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal global::com.daltedor.common.UIOperationBase _operation;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 232, 93 })]
            internal FinallyRunnable(global::com.daltedor.common.UIOperationBase uiob)
            {
                _operation = uiob;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 134, 66, 110, 108, 110 })]
            public virtual void run()
            {
                // On failure onUISuccess is skipped, but onUIFinally on the next step is still
                // called.
                if (_operation.isSuccess())
                {
                    _operation.onUISuccess();
                }

                _operation.onUIFinally();
            }
        }
    }
}
