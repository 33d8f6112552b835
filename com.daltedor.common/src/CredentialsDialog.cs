/*
 * Abstract JFace dialog base whose subclasses supply the entered username and password through
 * getUsername and getPassword.
 */
using System.Runtime.CompilerServices;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.widgets;

namespace com.daltedor.common
{
    public abstract class CredentialsDialog : org.eclipse.jface.dialogs.Dialog
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(8)]
        protected internal CredentialsDialog(Shell parentShell)
            : base(parentShell)
        {
        }

        public abstract string getUsername();

        public abstract string getPassword();
        
        /// <summary>
        /// Empty; calling it only forces the static constructor to have run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        protected internal static void staticInit()
        {
        }

        [IKVM.Attributes.HideFromJava]
        static CredentialsDialog()
        {
            // The static constructor runs once, before the first use of the class or of any
            // subclass dialog.
            org.eclipse.jface.dialogs.Dialog.__n3f1040d18b54b1c2cd1e4b5e();
        }
    }
}
