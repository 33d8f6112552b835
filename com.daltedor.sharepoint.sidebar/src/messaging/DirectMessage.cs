/*
 * Gives sidebar message handlers a common base that turns each request's string parameters into a
 * string reply. init and setSideBar add property sources to the inherited _props, and setSideBar
 * also stores the sidebar that getDialogsShell relies on. Each nested variant seals handle: some
 * encode a typed result as text, and others defer the work to a scheduled job or to
 * JUIUtil.asyncExec and reply with an empty string at once. DialogAsync builds on UIAsync and
 * wraps its work in an embedded shell. Failures reaching getErrorResult are logged at SEVERE and
 * then rethrown.
 */
using System;
using com.daltedor.common;
using ikvm.runtime;
using com.daltedor.common.messages;
using java.lang;
using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.jobs;
using org.eclipse.swt.widgets;
using com.daltedor.utils;
using java.lang.reflect;
using com.daltedor.common.collections;


namespace com.daltedor.sharepoint.sidebar.messaging
{
    public abstract class DirectMessage : JDirectMessage
    {
        private static readonly Logger Log = Logger.getLogger(typeof(DirectMessage).FullName);

        /// <summary>
        /// Stays null until setSideBar is called with a sidebar, and getDialogsShell dereferences
        /// it without a check.
        /// </summary>
        protected internal SideBarViewPart _sidebar;

        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
        internal static void __n3f1040d18b54b1c2cd1e4b5e()
        {
        }
                      


        /// <summary>
        /// Each call adds another source to _props, so calling this together with setSideBar leaves
        /// both sources registered, in the order the calls were made.
        /// </summary>
        public virtual void init(IProperties props)
        {
            _props.addPropertySource(props);
        }

        public virtual void setSideBar(SideBarViewPart sidebar)
        {
            _sidebar = sidebar;
            // A null sidebar clears the field but adds no source, and sources added earlier stay
            // in _props.
            if (_sidebar != null)
            {
                _props.addPropertySource(_sidebar.getProperties());
            }
        }

        public SideBarViewPart getSidebar()
        {
            return _sidebar;
        }

        /// <summary>
        /// Input that JTextUtil.notEmpty rejects yields an empty array. Otherwise Java split with
        /// limit -1 keeps trailing empty pieces, so "a", separator, separator gives ["a", "", ""].
        /// Java split reads the separator as a regular expression.
        /// </summary>
        public static string[] toStringArray(string str)
        {
            return !JTextUtil.notEmpty(str) ? new string[0] : java.lang.String.instancehelper_split(str, IMessage.StringArraySeparatorStr, -1);
        }


        public DirectMessage()
            : base()
        {
        }

        /// <summary>
        /// The trailing null becomes the reply only if Utils.rethrow returns without throwing.
        /// </summary>
        protected internal override string getErrorResult(System.Exception t)
        {
            Log.log(Level.SEVERE, "Sidebar message handler failed.", t);
            Utils.rethrow(t);
            return null;
        }

        /// <summary>
        /// Needs setSideBar to have been called with a non-null sidebar first.
        /// </summary>
        protected internal virtual Shell getDialogsShell()
        {
            return _sidebar.getDialogsShell();
        }

        public abstract class Bool : DirectMessage
        {
            public Bool()
                : base()
            {
            }

            protected internal sealed override string handle(string[] msgParams

            )
            {
                // The reply is the Java boolean text, "true" or "false".
                return java.lang.Boolean.toString(bHandle(msgParams));
            }

            public abstract bool bHandle(string[] strarr);
        }

        public abstract class Long : DirectMessage
        {
            public Long()
                : base()
            {
            }

            protected internal sealed override string handle(string[] msgParams

            )
            {
                // The reply is decimal text, for example -42 gives "-42".
                return java.lang.Long.toString(lHandle(msgParams));
            }

            public abstract long lHandle(string[] strarr);
        }

        public abstract class Multi : DirectMessage
        {
            public Multi()
                : base()
            {
            }

            protected internal sealed override string handle(string[] msgParams

            )
            {
                // Results are joined with IMessage.SeparatorStr, which is not the
                // StringArraySeparatorStr that toStringArray splits on.
                return JTextUtil.join(IMessage.SeparatorStr, mHandle(msgParams));
            }

            public abstract object[] mHandle(string[] strarr);
        }
        public abstract class Async : DirectMessage
        {
            public Async()
                : base()
            {
            }

            protected internal sealed override string handle(string[] msgParams)
            {
                // aHandle runs later inside the job, so anything it throws happens after this
                // reply has gone out and does not pass through this handle call.
                new AsyncJob(this, true, msgParams).schedule();
                return "";
            }

            protected internal abstract void aHandle(string[] strarr);

            class AsyncJob : SecondJob
            {                
                internal Async owner;
                /// <summary>
                /// Keeps the same array that was passed to handle, not a copy.
                /// </summary>
                private readonly string[] prms;

                internal AsyncJob(Async owner, bool flag, string[] prms)
                    : base(flag)
                {
                    this.owner = owner;
                    this.prms = prms;
                }

                protected internal override void run()
                {
                    owner.aHandle(prms);
                }
            }
        }

        public abstract class Void : DirectMessage
        {
            public Void()
                : base()
            {
            }

            protected internal sealed override string handle(string[] msgParams

            )
            {
                // Runs synchronously, so the empty reply is sent only after vHandle finishes.
                vHandle(msgParams);
                return "";
            }

            public abstract void vHandle(string[] strarr);
        }

        public abstract class UIAsync : DirectMessage
        {
            public UIAsync()
                : base()
            {
            }

            protected internal sealed override string handle(string[] msgParams)
            {
                // Replies at once without waiting for aUIHandle, and any failure there is not part
                // of this reply.
                JUIUtil.asyncExec(new RunnableWrapper(this, msgParams));
                return "";
            }

            /// <summary>
            /// Carries the owner and its parameters into the Runnable that asyncExec receives.
            /// </summary>
            class RunnableWrapper : java.lang.Object, Runnable
            {
                internal UIAsync owner;
                private readonly string[] prms;

                internal RunnableWrapper(UIAsync owner, string[] prms)
                {
                    this.owner = owner;
                    this.prms = prms;
                }

                public void run()
                {
                    owner.aUIHandle(prms);
                }
            }

            protected internal abstract void aUIHandle(string[] strarr);

            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
            internal static void ClassInit()
            {
            }
        }

        public abstract class DialogAsync : UIAsync
        {
            public DialogAsync()
                : base()
            {
            }

            protected internal sealed override void aUIHandle(string[] msgParams)
            {
                // The first parameter identifies the shell's host, and the rest shift down by one,
                // so ["h", "a", "b"] calls handle(shell, ["a", "b"]). An empty array throws before
                // any shell is created.
                Shell dialogShell = MessageOperation.createEmbeddedShell(msgParams[0]);
                try
                {
                    handle(dialogShell,
                        (string[])JColl.copyOfRange(msgParams, 1));
                }
                finally
                {
                    // The shell is disposed whether handle returns normally or throws.
                    dialogShell.dispose();
                }
            }

            /// <summary>
            /// The shell is disposed as soon as this returns, so implementations must not use it
            /// after that.
            /// </summary>
            protected internal abstract void handle(Shell s, string[] strarr);
        }
    }
}
