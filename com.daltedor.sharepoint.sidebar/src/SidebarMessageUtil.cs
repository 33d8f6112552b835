/*
 * Shows a single dismissible warning banner at the top of a sidebar view and removes it again. A
 * call to showToolbarMessage first disposes any banner still registered under the sidebar's
 * ToolbarMessageKey property. It then builds a container holding a warning label, an optional
 * action link and a close icon, records that container under the key, and shows the banner panel.
 * The three nested handlers (action link, close icon and timer) all end in cleanToolbarMessage,
 * which disposes their own container and hides the banner. The sidebar property is the shared
 * state that ties each sidebar to its current message.
 */
namespace com.daltedor.sharepoint.sidebar{
using System;
using org.eclipse.swt;
public class SidebarMessageUtil : java.lang.Object
{
private const string Prefix = "sidebar.messages.";
private const string ToolbarMessageKey = "sidebar.messages.ToolbarMessage";
/// <summary>
/// Not read here. A positive timeToClose such as this makes the banner close itself after the delay
/// passed to JUIUtil.asyncExec.
/// </summary>
public const int BannerDefaultTimeout = 10000;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static void showToolbarMessage (SideBarViewPart sidebar, string message, int timeToClose, com.daltedor.common.FabricColors bg)
{
// Every overload locks the same class object. The nested call re-enters the monitor this thread
// already holds, which a C# lock allows.
lock (ikvm.@internal.ClassLiteral<SidebarMessageUtil>.Value)
{
// Passing a null action name and a null action means no link is created, only the label and the
// close icon.
showToolbarMessage(sidebar, message, timeToClose, bg, null, null);
}
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static void showToolbarMessage (SideBarViewPart sidebar, string message, int timeToClose, com.daltedor.common.FabricColors bg, string actionName, java.lang.Runnable action)
{
lock (ikvm.@internal.ClassLiteral<SidebarMessageUtil>.Value)
{
// Removes the banner of any previous message so that a new message replaces it rather than
// stacking under it. On first use the property is null, and that null is passed on as is.
cleanToolbarMessage(sidebar, (com.daltedor.common.controls.TightContainer)sidebar.getProperties().getProperty(ToolbarMessageKey));
org.eclipse.swt.widgets.Composite banner = sidebar.getBannerPanel();
// Two columns: the message label on the left and the option row on the right.
com.daltedor.common.controls.TightContainer tight = new com.daltedor.common.controls.TightContainer(banner, org.eclipse.swt.SWT.NONE, 2, false, com.daltedor.common.JUIUtil.scale(3), com.daltedor.common.JUIUtil.scale(5));
tight.setLayoutData(new org.eclipse.swt.layout.GridData(
SWT.FILL,
SWT.FILL,
true,
true));
// Registered before the handlers are built, so each handler can later compare its own container
// with this entry.
sidebar.getProperties().setProperty(ToolbarMessageKey, tight);
Constants.createWarningLabel(tight, message).setLayoutData(new org.eclipse.swt.layout.GridData(
SWT.FILL,
SWT.CENTER,
true,
true));
org.eclipse.swt.layout.RowLayout row = new org.eclipse.swt.layout.RowLayout(256);
row.fill = true;
row.justify = false;
org.eclipse.swt.widgets.Composite manageOptions = new org.eclipse.swt.widgets.Composite(tight, org.eclipse.swt.SWT.NONE);
manageOptions.setLayoutData(new org.eclipse.swt.layout.GridData(
SWT.END,
SWT.CENTER,
false,
true));
manageOptions.setLayout(row);
// A name may come with a null action. ActionLinkRunnable then only closes the banner.
if (actionName != null)
{
com.daltedor.common.JUIUtil.createLink(manageOptions, actionName, null, com.daltedor.common.JUIUtil.getLinkColor(), new SidebarMessageUtil.ActionLinkRunnable(action, sidebar, tight, banner), true, true);
}
com.daltedor.sharepoint.sidebar.controls.ClickableLabel close = new com.daltedor.sharepoint.sidebar.controls.ClickableLabel(manageOptions);
close.setImage(com.daltedor.common.FabricImages.Close.getImage());
close.setToolTipText(SideBarMessages.Close);
close.addSelectionListener(new SidebarMessageUtil.CloseSelectionAdapter(sidebar, tight, banner));
manageOptions.pack();
// Shows the banner panel and includes it in layout. The parent is then laid out with all its
// descendants so the new children get sizes.
com.daltedor.common.JUIUtil.setVisibleAndExclude(banner, true);
banner.getParent().layout(true, true);
// Applied after every child exists because the colour is set recursively on the existing children.
// With null, the default colours stay.
if (bg != null)
{
com.daltedor.common.JUIUtil.setBackroundRecurse(tight, bg.getColor());
}
// Zero or negative, for example the -1 from the two-argument overload, means no timer: the banner
// stays until it is closed, its action runs, or another message replaces it.
if (timeToClose > 0)
{
com.daltedor.common.JUIUtil.asyncExec(timeToClose, new SidebarMessageUtil.AutoCloseRunnable(sidebar, tight, banner));
}
}
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private static bool cleanToolbarMessage (SideBarViewPart sidebar, com.daltedor.common.controls.TightContainer toolbarMessageContainer)
{
// Returns true only if this container was still live and hiding the banner reported true. Callers
// use the result to decide whether to relayout.
int toReturn = 0;
if (com.daltedor.common.JUIUtil.notDisposed(toolbarMessageContainer))
{
toolbarMessageContainer.dispose();
toReturn = com.daltedor.common.JUIUtil.setVisibleAndExclude(sidebar.getBannerPanel(), false) ? 1 : 0;
}
// Reference check. Suppose a timer from an older message fires after a newer message replaced it.
// It finds its container already disposed and a different entry here, so it neither hides the new
// banner nor clears its key.
if ((object)(sidebar.getProperties().getProperty(ToolbarMessageKey)) == (object)toolbarMessageContainer)
{
sidebar.getProperties().setProperty(ToolbarMessageKey, null);
}
return toReturn != 0;
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public SidebarMessageUtil ()
{
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public static void showToolbarMessage (SideBarViewPart sidebar, string message)
{
lock (ikvm.@internal.ClassLiteral<SidebarMessageUtil>.Value)
{
// The -1 timeout disables the auto-close timer, and the yellow highlight is the fixed background.
showToolbarMessage(sidebar, message, -1, com.daltedor.common.FabricColors.YellowHighlight);
}
}
internal class ActionLinkRunnable : java.lang.Object, java.lang.Runnable
{
private java.lang.Runnable action;
private SideBarViewPart sidebar;
private com.daltedor.common.controls.TightContainer container;
private org.eclipse.swt.widgets.Composite banner;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal ActionLinkRunnable (java.lang.Runnable r, SideBarViewPart sbvp, com.daltedor.common.controls.TightContainer tc, org.eclipse.swt.widgets.Composite c)
{
action = r;
sidebar = sbvp;
container = tc;
banner = c;
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public virtual void run ()
{
// The link may carry no action. The banner still closes.
if (action != null)
{
action.run();
}
// Runs after the action, so the action executes while the banner is still shown.
if (SidebarMessageUtil.cleanToolbarMessage(sidebar, container))
{
banner.getParent().layout(true);
}
}
}
internal class CloseSelectionAdapter : org.eclipse.swt.events.SelectionAdapter
{
private SideBarViewPart sidebar;
private com.daltedor.common.controls.TightContainer container;
private org.eclipse.swt.widgets.Composite banner;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal CloseSelectionAdapter (SideBarViewPart sbvp, com.daltedor.common.controls.TightContainer tc, org.eclipse.swt.widgets.Composite c)
{
sidebar = sbvp;
container = tc;
banner = c;
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public override void widgetSelected (org.eclipse.swt.events.SelectionEvent e)
{
// Unlike the other two handlers, this one relayouts even when nothing was disposed.
SidebarMessageUtil.cleanToolbarMessage(sidebar, container);
banner.getParent().layout(true);
}
}
internal class AutoCloseRunnable : java.lang.Object, java.lang.Runnable
{
private SideBarViewPart sidebar;
private com.daltedor.common.controls.TightContainer container;
private org.eclipse.swt.widgets.Composite banner;
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal AutoCloseRunnable (SideBarViewPart sbvp, com.daltedor.common.controls.TightContainer tc, org.eclipse.swt.widgets.Composite c)
{
sidebar = sbvp;
container = tc;
banner = c;
}
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public virtual void run ()
{
// False when the user already closed the banner or a newer message replaced it. In that case no
// layout is done.
if (SidebarMessageUtil.cleanToolbarMessage(sidebar, container))
{
banner.getParent().layout(true);
}
}
}
}
}
