/*
 * Reports sidebar errors to the user as message boxes. handleError takes only the MESSAGE_BOX
 * style: it builds the text to show from the message and the exception, logs it at SEVERE together
 * with the exception, and opens an error dialog on the sidebar's dialog shell. The sidebar given
 * to the constructor supplies that shell. A class-wide logger is created once in the static
 * initializer, using a lazily made caller identity.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs {
    using System;
    using System.Runtime.CompilerServices;
    using IKVM.Attributes;

    using AegisImplCaller=ikvm.@internal.CallerID;
    using ExceptionUtils=com.daltedor.utils.ExceptionUtils;
    using JTextUtil=com.daltedor.common.JTextUtil;
    using JUIUtil=com.daltedor.common.JUIUtil;
    using Level=java.util.logging.Level;
    using Logger=java.util.logging.Logger;
    using ServiceOperationFailedException=com.daltedor.sharepoint.sidebar.services.ServiceOperationFailedException;
    using SidebarErrorHandler=com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler;
    using StringBuilder=java.lang.StringBuilder;
    using boolean=System.Boolean;
    using Object=java.lang.Object;
    using String=java.lang.String;
    [Implements(new string[] {"com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler"}), SourceFile("SidebarMsgBoxErroHandler.java")]
    public class SidebarMsgBoxErroHandler : Object, SidebarErrorHandler
    {
        static SidebarMsgBoxErroHandler()
        {
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SidebarMsgBoxErroHandler>.Value.getName(), getCallerId());
        }
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SideBarViewPart _sidebar;

        [Modifiers(Modifiers.Public), Signature("(Lcom/daltedor/sharepoint/sidebar/SideBarViewPart;)V"), LineNumberTable(new byte[]
{
    159, 137, 162, 137, 104
})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SidebarMsgBoxErroHandler(SideBarViewPart sidebar)
        {
            _sidebar = sidebar;
        }

        [LineNumberTable(new byte[]
{
    159, 135, 129, 68, 105, 131, 115, 105, 125, 159, 
    2, 100, 139, 127, 22, 115, 115
})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual boolean handleError(string title, string msg, SidebarErrorHandler.ErrorStyle style, Exception ex, boolean moreDetails)
        {
            // Returning false for any other style tells the caller this handler did not deal with
            // the error.
            if (style != SidebarErrorHandler.ErrorStyle.MESSAGE_BOX)
            {
                return false;
            }
            // For application or service-operation failures, the readable exception text is
            // appended after the message, so "Save failed" becomes "Save failed", a newline, then
            // that text.
            if (ExceptionUtils.isApplicationException(ex) || ex is ServiceOperationFailedException)
            {
                // The separator is added only when there is already message text, so an empty
                // message gets no leading blank line.
                if (JTextUtil.notEmpty(msg))
                {
                    msg = new StringBuilder(String.valueOf((object)msg)).append(JTextUtil.NewLine).toString();
                }
                msg = new StringBuilder(String.valueOf((object)msg)).append(JTextUtil.getReadableMessage(ex)).toString();
            }
            else if (moreDetails)
            {
                msg = JTextUtil.getMoreDetails(ex, msg);
            }
            // Turns literal backslash-n sequences in the text into real line breaks before logging
            // and display.
            msg = msg.Replace("\\n", "\n");
            Log.log(Level.SEVERE, msg, ex);
            JUIUtil.openErrorMessageBox(title, msg, _sidebar.getDialogsShell());
            // Returning true marks the error as handled.
            return true;
        }

        // Creates the caller identity on first use and reuses it afterwards.
        internal static AegisImplCaller getCallerId()
        {
            if (callerId == null)
            {
                callerId = new CallerIdImpl();
            }
            return callerId;
        }
        [SpecialName]
        private static AegisImplCaller callerId;
        [Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Static)]
        private sealed class CallerIdImpl : AegisImplCaller
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
