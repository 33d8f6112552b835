/*
 * Base JFace dialog that carries an optional view model, logs errors under the runtime class name
 * and hands an error message box to JUIUtil.syncExec, and adds the orientation flag from JUIUtil
 * to the shell style.
 */
using java.lang;
using java.util.logging;
using org.eclipse.swt.widgets;
using Shell = org.eclipse.swt.widgets.Shell;

namespace com.daltedor.common.ui.widgets
{
    public class Dialog : org.eclipse.jface.dialogs.Dialog
    {
        /// <summary>
        /// Null when the single-argument constructor is used.
        /// </summary>
        protected internal object viewModel;
        private static ikvm.@internal.CallerID callerID;

        public Dialog(Shell parentShell, object viewModel)
            : base(parentShell)
        {
            this.viewModel = viewModel;
        }

        /// <summary>A dialog without a view model.</summary>
        public Dialog(Shell parentShell)
            : this(parentShell, null)
        {
        }

        /// <summary>Only makes sure the class is initialized (IKVM emits the call before first use).</summary>
        public static void ClassInit()
        {
        }

        /// <summary>
        /// Hides the protected JFace getButton with a public one, so code outside the dialog can
        /// look up buttons by id.
        /// </summary>
        public new virtual Button getButton(int id)
        {
            return base.getButton(id);
        }

        protected internal virtual void handleError(System.Exception e, string message)
        {
            // The logger is named after the runtime class, so each subclass logs under its own
            // name.
            Logger.getLogger(Object.instancehelper_getClass(this).getName(), getCallerID()).log(Level.SEVERE, message, e);
            JUIUtil.syncExec(new ErrorMessageRunnable(this, message));
        }

        protected override int getShellStyle()
        {
            // The bitwise OR keeps every base style bit and adds the orientation flag.
            return base.getShellStyle() | JUIUtil.getSWTOrientation();
        }

        public virtual object getViewModel()
        {
            return viewModel;
        }

        internal static ikvm.@internal.CallerID getCallerID()
        {
            if (callerID == null)
                callerID = new LocalCallerID();
            return callerID;
        }

        internal class ErrorMessageRunnable : Object, Runnable
        {
            internal readonly Dialog dialog;

            private readonly string message;

            internal ErrorMessageRunnable(Dialog d, string str)
            {
                dialog = d;
                message = str;
            }

            public virtual void run()
            {
                // Uses the dialog shell's title as the box title and that shell as its parent, so
                // the shell must still exist when this runs.
                JUIUtil.openErrorMessageBox(dialog.getShell().getText(), message, dialog.getShell());
            }
        }

        private sealed class LocalCallerID : ikvm.@internal.CallerID
        {
            internal LocalCallerID()
            {
            }
        }
    }
}
