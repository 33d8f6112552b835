/*
 * Shows an admin-action page inside an embedded browser in a modal JFace dialog. When JFace builds
 * the dialog area, createBrowserPanel nests two containers, creates a BrowserHost with the dialog
 * as its listener, and fills an HTML template resource with message strings before navigating to
 * it. There is no button bar. The dialog closes itself when commandSync receives the close
 * command, and close disposes the browser host before the shell. createContents sizes the shell
 * and centres it on the primary monitor.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.utils;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using System;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    [Implements(new[]
    {
        "com.daltedor.sharepoint.sidebar.messaging.SendCommandOperationSync$Listener"
    })]
    public class AdminActionDialog : org.eclipse.jface.dialogs.Dialog, SendCommandOperationSync.Listener
    {
        // Shared logger, created in the static constructor with this class's caller ID; it reports
        // a template that could not be read.
        [Modifiers(Modifiers.Static | Modifiers.Final)]
        internal static Logger Log;

        // Resource path of the HTML template; the brace tokens below are the placeholders that
        // initPlaceHolders pairs with message text.
        private const string TEMPLATE_PATH = "/files/admin-action.html";
        private const string TITLE = "{$title}";
        private const string TEXT = "{$text}";
        private const string DESCRIPTION = "{$description}";
        private const string LINK_SPAN = "{$linkSpan}";
        private const string LINK_TEXT = "{$linkText}";
        private const string BUTTON_TEXT = "{$buttonText}";

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private SideBarViewPart _sidebar;
        // Created in createBrowserPanel and disposed in close; it is null if close runs before the
        // dialog area is built, which disposeHost checks for.
        private BrowserHost _browserHost;

        private static ikvm.@internal.CallerID callerId;

        [LineNumberTable(159)]
        private void disposeHost()
        {
            if (_browserHost != null)
            {
                _browserHost.dispose();
            }
        }

        [LineNumberTable(new byte[]
        {
             159, 120, 66, 109, 112, 108, 136, 105, 112, 108,
             136, 191, 1, 108, 104, 106, 159, 5, 99, 107,
             102, 3, 198
        })]
        private void createBrowserPanel(Composite parent)
        {
            // Two nested containers both take all free space and the app background, so the
            // browser fills the bordered outer frame.
            TightContainer a = new TightContainer(parent, SWT.BORDER);
            ((Control)(object)a).setLayoutData((object)new GridData(SWT.FILL, SWT.FILL, true, true));
            ((Control)(object)a).setBackground(JUIUtil.getAppBackground());
            ((Composite)(object)a).setBackgroundMode(2);

            TightContainer b = new TightContainer((Composite)(object)a, SWT.NONE);
            ((Control)(object)b).setLayoutData((object)new GridData(SWT.FILL, SWT.FILL, true, true));
            ((Control)(object)b).setBackground(JUIUtil.getAppBackground());
            ((Composite)(object)b).setBackgroundMode(2);

            // The dialog itself is passed as the listener argument, matching the
            // SendCommandOperationSync.Listener it implements.
            _browserHost = new BrowserHost(_sidebar, (Composite)(object)b, BrowserHostPlugins.OnBoardingPlugin, this, false, true);

            try
            {
                // Loads the template, fills its tokens and hands the HTML to the browser; if
                // reading fails, navigation is skipped and the error is only logged.
                string c = getFileText(TEMPLATE_PATH);
                Map d = initPlaceHolders();
                string e = JTextUtil.getHtmlFromTemplate(c, d);

                _browserHost.navigate(e);
            }
            catch (IOException f)
            {
                AdminActionDialog.Log.log(Level.SEVERE, "Failed to init on-boarding page, you might want to return to the old on-boarding by turnning of the new on-boarding experience, please contact support", f);
            }
        }

        [LineNumberTable(new byte[] { 159, 114, 162, 109 })]
        private static string getFileText(string relPath)
        {
            // The resource is looked up through BaseCollageTab's class, and the leading slash
            // makes the path absolute rather than relative to that class's package.
            InputStream a = ikvm.@internal.ClassLiteral<BaseCollageTab>.Value.getResourceAsStream(relPath);
            return JTextUtil.convertStreamToString(a);
        }

        [LineNumberTable(new byte[]
        {
             159, 112, 98, 135, 114, 114, 114, 114, 114, 146
        })]
        private Map initPlaceHolders()
        {
            // Each template token gets its message text here; a token added to the template needs
            // a matching put.
            HashMap a = new HashMap();
            a.put(TITLE, SideBarMessages.adminActionTitle);
            a.put(TEXT, SideBarMessages.adminActionText);
            a.put(DESCRIPTION, SideBarMessages.adminActionDescription);
            a.put(LINK_SPAN, SideBarMessages.adminActionLinkSpan);
            a.put(LINK_TEXT, SideBarMessages.adminActionLinkText);
            a.put(BUTTON_TEXT, SideBarMessages.adminActionButtonText);
            return a;
        }

        [LineNumberTable(new byte[] { 159, 133, 103, 26 })]
        static AdminActionDialog()
        {
            // Logger named after this class.
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<AdminActionDialog>.Value.getName(), getCallerId());
        }

        [LineNumberTable(new byte[]
        {
             159, 129, 130, 106, 104
        })]
        public AdminActionDialog(SideBarViewPart sidebar, Shell parent)
        : base(parent)
        {
            AdminActionDialog a = this;
            // Only the sidebar is kept; the browser host is built later, when JFace creates the
            // dialog area.
            _sidebar = sidebar;
        }

        [LineNumberTable(159)]
        public override bool close()
        {
            // The host is disposed before base.close tears down the shell, so it is released while
            // its parent widgets still exist.
            disposeHost();
            return base.close();
        }

        [LineNumberTable(60)]
        protected internal override Control createButtonBar(Composite parent)
        {
            // Returning null leaves the dialog without OK or Cancel buttons, so closing is driven
            // through commandSync or the shell itself.
            return null;
        }

        [LineNumberTable(new byte[]
        {
             159, 125, 162, 142, 105, 136, 107, 123, 123, 136,
             136
        })]
        protected internal override Control createDialogArea(Composite parent)
        {
            Composite a = (Composite)(object)base.createDialogArea(parent);
            GridLayout b = new GridLayout(1, false);
            a.setLayout(b);
            GridData c = new GridData(SWT.FILL, SWT.FILL, true, true);
            // The fixed 680 by 459 size is scaled for DPI and truncated: at a factor of 1.5 the
            // hints become 1020 and 688.
            c.widthHint = (int)(680.0 * JUIUtil.getRealDPIScaleFactor());
            c.heightHint = (int)(459.0 * JUIUtil.getRealDPIScaleFactor());
            a.setLayoutData(c);
            createBrowserPanel(a);
            return a;
        }

        [LineNumberTable(new byte[]
        {
             159, 108, 66, 105, 104, 237, 69, 110, 114, 104,
             191, 20
        })]
        protected internal override Control createContents(Composite parent)
        {
            Control a = base.createContents(parent);
            // The shell is sized first because the centring below reads back its size.
            Shell b = getShell();
            ((Control)(object)b).setSize(getInitialSize());

            // Without a primary monitor the shell keeps its default location.
            if (b.getDisplay().getPrimaryMonitor() != null)
            {
                // Centres on the primary monitor: a 1920-wide monitor at x 0 and a 1020-wide shell
                // give x = (1920 - 1020) / 2 = 450.
                Rectangle c = b.getDisplay().getPrimaryMonitor().getBounds();
                Point d = b.getSize();
                ((Control)(object)b).setLocation(c.x + (c.width - d.x) / 2, c.y + (c.height - d.y) / 2);
            }

            return a;
        }

        [LineNumberTable(new byte[]
        {
             159, 104, 130, 104, 110
        })]
        protected internal override void configureShell(Shell shell)
        {
            // The window title uses the welcome message.
            base.configureShell(shell);
            ((Decorations)(object)shell).setText(SideBarMessages.welcomeTitle);
        }

        [LineNumberTable(new byte[]
        {
             159, 102, 66, 110
        })]
        protected internal override void setShellStyle(int style)
        {
            // The requested style is ignored; the dialog always gets this fixed style value.
            base.setShellStyle(67680);
        }

        [LineNumberTable(new byte[]
        {
             159, 99, 66, 110, 104
        })]
        public virtual string commandSync(string commandName, string[] commandArgs)
        {
            // The constant is the receiver, so a null commandName compares false instead of
            // throwing; any other command is ignored.
            if (java.lang.String.instancehelper_equals("ON_BOARDING_CLOSE_DIALOG", commandName))
            {
                close();
            }

            // Every command, handled or not, answers with an empty string.
            return "";
        }

        internal static ikvm.@internal.CallerID getCallerId()
        {
            // Created on the first call and reused afterwards.
            if (callerId == null)
            {
                callerId = new AdminActionCallerId();
            }

            return callerId;
        }

        private sealed class AdminActionCallerId : ikvm.@internal.CallerID
        {
            internal AdminActionCallerId()
            {
            }
        }
    }
}
