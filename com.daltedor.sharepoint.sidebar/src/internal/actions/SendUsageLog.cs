/*
 * Sends usage-log mail from an Eclipse view action. run ignores its action argument and calls
 * UsageLogManager.sendMail, and init keeps nothing from the view part.
 */
using System;
using ikvm.lang;
using ikvm.@internal;
using java.lang;
using java.lang.reflect;
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.sidebar.logging;
using org.eclipse.jface.action;
using org.eclipse.jface.viewers;
using org.eclipse.ui;
using org.eclipse.ui.actions;
using Object = System.Object;
using IKVM.Attributes;
namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    /// <summary>
    /// The action which implements the sending of usage log emails
    /// </summary>
    [ImplementsAttribute(new string[] {
		"org.eclipse.ui.IViewActionDelegate"
	})]
    public class SendUsageLog : ActionDelegate, IViewActionDelegate
    {
        #pragma warning disable 1591
        [LineNumberTable(10)]
        public SendUsageLog()
        { }

        [LineNumberTable(14)]
        public virtual void init(IViewPart arg0)
        {
        }

        [LineNumberTable(new byte[] {
            159, 138, 130, 104
        })]
        public override void run(IAction arg0)
        {
            UsageLogManager.sendMail();
        }

        // The explicit interface member forwards to the selectionChanged inherited from
        // ActionDelegate.
        void IActionDelegate.selectionChanged(IAction action, ISelection selection)
        {
            selectionChanged(action, selection);
        }

        #pragma warning restore 1591
    }
}
