// Stand-in for org.eclipse.swt.widgets.TypedListener (adapts a typed SWT listener to Listener).
using org.eclipse.swt.events;
using org.eclipse.swt.@internal;

namespace org.eclipse.swt.widgets
{
    public class TypedListener : java.lang.Object, Listener
    {
        protected internal SWTEventListener eventListener;

        public TypedListener(SWTEventListener listener) { eventListener = listener; }

        public virtual SWTEventListener getEventListener() => eventListener;

        /// <summary>Builds the typed event for the event type, calls the matching listener method and copies
        /// back the fields the listener may change.</summary>
        public virtual void handleEvent(Event @event)
        {
            switch (@event.type)
            {
                case SWT.Selection:
                    if (eventListener is SelectionListener l1) { var t1 = new SelectionEvent(@event); l1.widgetSelected(t1); @event.x = t1.x; @event.y = t1.y; @event.doit = t1.doit; @event.detail = t1.detail; }
                    break;
                case SWT.DefaultSelection:
                    if (eventListener is SelectionListener l2) { var t2 = new SelectionEvent(@event); l2.widgetDefaultSelected(t2); @event.x = t2.x; @event.y = t2.y; @event.doit = t2.doit; @event.detail = t2.detail; }
                    break;
                case SWT.Modify:
                    if (eventListener is ModifyListener l3) { var t3 = new ModifyEvent(@event); l3.modifyText(t3); }
                    break;
                case SWT.Dispose:
                    if (eventListener is DisposeListener l4) { var t4 = new DisposeEvent(@event); l4.widgetDisposed(t4); }
                    break;
                case SWT.MouseDoubleClick:
                    if (eventListener is MouseListener l5) { var t5 = new MouseEvent(@event); l5.mouseDoubleClick(t5); }
                    break;
                case SWT.MouseDown:
                    if (eventListener is MouseListener l6) { var t6 = new MouseEvent(@event); l6.mouseDown(t6); }
                    break;
                case SWT.MouseUp:
                    if (eventListener is MouseListener l7) { var t7 = new MouseEvent(@event); l7.mouseUp(t7); }
                    break;
                case SWT.MouseMove:
                    if (eventListener is MouseMoveListener l8) { var t8 = new MouseEvent(@event); l8.mouseMove(t8); }
                    break;
                case SWT.MouseEnter:
                    if (eventListener is MouseTrackListener l9) { var t9 = new MouseEvent(@event); l9.mouseEnter(t9); }
                    break;
                case SWT.MouseExit:
                    if (eventListener is MouseTrackListener l10) { var t10 = new MouseEvent(@event); l10.mouseExit(t10); }
                    break;
                case SWT.MouseHover:
                    if (eventListener is MouseTrackListener l11) { var t11 = new MouseEvent(@event); l11.mouseHover(t11); }
                    break;
                case SWT.KeyDown:
                    if (eventListener is KeyListener l13) { var t13 = new KeyEvent(@event); l13.keyPressed(t13); @event.doit = t13.doit; }
                    break;
                case SWT.KeyUp:
                    if (eventListener is KeyListener l14) { var t14 = new KeyEvent(@event); l14.keyReleased(t14); @event.doit = t14.doit; }
                    break;
                case SWT.FocusIn:
                    if (eventListener is FocusListener l15) { var t15 = new FocusEvent(@event); l15.focusGained(t15); }
                    break;
                case SWT.FocusOut:
                    if (eventListener is FocusListener l16) { var t16 = new FocusEvent(@event); l16.focusLost(t16); }
                    break;
                case SWT.Paint:
                    if (eventListener is PaintListener l17) { var t17 = new PaintEvent(@event); l17.paintControl(t17); }
                    break;
                case SWT.Move:
                    if (eventListener is ControlListener l18) { var t18 = new ControlEvent(@event); l18.controlMoved(t18); }
                    break;
                case SWT.Resize:
                    if (eventListener is ControlListener l19) { var t19 = new ControlEvent(@event); l19.controlResized(t19); }
                    break;
                case SWT.Traverse:
                    if (eventListener is TraverseListener l20) { var t20 = new TraverseEvent(@event); l20.keyTraversed(t20); @event.detail = t20.detail; @event.doit = t20.doit; }
                    break;
                case SWT.Verify:
                    if (eventListener is VerifyListener l21) { var t21 = new VerifyEvent(@event); l21.verifyText(t21); @event.text = t21.text; @event.doit = t21.doit; }
                    break;
                case SWT.Help:
                    if (eventListener is HelpListener l22) { var t22 = new HelpEvent(@event); l22.helpRequested(t22); }
                    break;
                case SWT.Activate:
                    if (eventListener is ShellListener l23) { var t23 = new ShellEvent(@event); l23.shellActivated(t23); @event.doit = t23.doit; }
                    break;
                case SWT.Close:
                    if (eventListener is ShellListener l24) { var t24 = new ShellEvent(@event); l24.shellClosed(t24); @event.doit = t24.doit; }
                    break;
                case SWT.Deactivate:
                    if (eventListener is ShellListener l25) { var t25 = new ShellEvent(@event); l25.shellDeactivated(t25); @event.doit = t25.doit; }
                    break;
                case SWT.Deiconify:
                    if (eventListener is ShellListener l26) { var t26 = new ShellEvent(@event); l26.shellDeiconified(t26); @event.doit = t26.doit; }
                    break;
                case SWT.Iconify:
                    if (eventListener is ShellListener l27) { var t27 = new ShellEvent(@event); l27.shellIconified(t27); @event.doit = t27.doit; }
                    break;
                case SWT.Hide:
                    if (eventListener is MenuListener l28) { var t28 = new MenuEvent(@event); l28.menuHidden(t28); }
                    break;
                case SWT.Show:
                    if (eventListener is MenuListener l29) { var t29 = new MenuEvent(@event); l29.menuShown(t29); }
                    break;
                case SWT.Collapse:
                    if (eventListener is TreeListener l30) { var t30 = new TreeEvent(@event); l30.treeCollapsed(t30); @event.doit = t30.doit; }
                    break;
                case SWT.Expand:
                    if (eventListener is TreeListener l31) { var t31 = new TreeEvent(@event); l31.treeExpanded(t31); @event.doit = t31.doit; }
                    break;
                case SWT.MenuDetect:
                    if (eventListener is MenuDetectListener l32) { var t32 = new MenuDetectEvent(@event); l32.menuDetected(t32); @event.x = t32.x; @event.y = t32.y; @event.doit = t32.doit; }
                    break;
            }
        }
    }
}
