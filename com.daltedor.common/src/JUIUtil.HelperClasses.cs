/*
 * Small SWT and JFace helpers that other code can hang on controls, dialogs and fonts:
 * accessibility adapters, key, focus and scroll listeners, frame painters, font rewriters, text
 * stylers, a progress-monitor wrapper and a text input dialog. Most keep their constructor
 * arguments in readonly fields and act on them only when SWT or JFace calls back, so each instance
 * is bound to the control, colour or font it was built with. The font handlers share one abstract
 * method that edits a FontData in place, and no two helpers share mutable state.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common.collections;
using com.daltedor.common.jface.viewers;
using org.eclipse.core.runtime;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
namespace com.daltedor.common
{
    public partial class JUIUtil
    {
        internal partial class LinkNameAdapter : AccessibleAdapter
        {
            /// <summary>
            /// The text is read on every request rather than cached, so later changes to the
            /// widget's text reach assistive tools.
            /// </summary>
            public override void getName(AccessibleEvent e)
            {
                e.result = text.getText();
            }
        }

        internal class KeyboardActivationListener : KeyAdapter
        {
            private readonly bool _activateOnSpace;

            private readonly java.lang.Runnable _action;

            internal KeyboardActivationListener(bool activateOnSpace, java.lang.Runnable action)
            {
                _activateOnSpace = activateOnSpace;
                _action = action;
            }

            /// <summary>
            /// Acts on key release, not press, and only when neither Alt nor Ctrl is held; Shift is
            /// allowed, so Shift+Enter triggers but Ctrl+Enter does not. Enter and keypad Enter
            /// always count, and the space key (code 32) counts only when the flag was set.
            /// </summary>
            public override void keyReleased(KeyEvent e)
            {
                if ((e.stateMask & (SWT.ALT | SWT.CTRL)) == 0 && (e.keyCode == SWT.CR || e.keyCode == SWT.KEYPAD_CR || _activateOnSpace && e.keyCode == 32))
                {
                    _action.run();
                    // Cancelling the event stops SWT's default handling of the same key; if the
                    // action throws, this line is never reached.
                    e.doit = false;
                }
            }
        }

        internal class AccessibleRoleAdapter : AccessibleControlAdapter
        {
            private readonly int _role;

            internal AccessibleRoleAdapter(int role)
            {
                _role = role;
            }

            /// <summary>
            /// Every role query gets the one role fixed at construction.
            /// </summary>
            public override void getRole(AccessibleControlEvent e)
            {
                e.detail = _role;
            }
        }

        internal class AccessibleInfoAdapter : AccessibleAdapter
        {
            private readonly string _name;

            private readonly string _description;

            private readonly Control _control;

            internal AccessibleInfoAdapter(string name, string description, Control control)
            {
                _name = name;
                _description = description;
                _control = control;
            }

            public override void getName(AccessibleEvent e)
            {
                // With no stored name the event is left as it came, so the default name stays in
                // place.
                if (_name != null)
                {
                    e.result = _name;
                }
            }

            public override void getDescription(AccessibleEvent e)
            {
                // The tooltip is read at query time, so a tooltip changed later is picked up; the
                // event is written only when the combined value is non-null.
                string description = JTextUtil.valOrDefault(_description, _control.getToolTipText());
                if (description != null)
                {
                    e.result = description;
                }
            }
        }

        internal class FramePainter : java.lang.Object, PaintListener
        {
            private readonly Color _color;

            private readonly int _marginX;

            private readonly int _marginY;

            internal FramePainter(Color color, int marginX, int marginY)
            {
                _color = color;
                _marginX = marginX;
                _marginY = marginY;
            }

            public virtual void paintControl(PaintEvent e)
            {
                // With no colour, the GC's current foreground is used unchanged.
                if (_color != null)
                {
                    e.gc.setForeground(_color);
                }
                Rectangle bounds = ((Control)e.widget).getBounds();
                // SWT's drawRectangle covers width+1 by height+1 pixels, hence the +1 and -1.
                // Example: bounds 100x40 with margins 5 and 3 draws at (4,2) with size 91x35, so
                // the line runs from x 4 to 95, leaving four pixels on both the left and the
                // right.
                e.gc.drawRectangle(_marginX - 1, _marginY - 1, bounds.width - _marginX * 2 + 1, bounds.height - _marginY * 2 + 1);
            }
        }

        internal class FocusRedrawListener : java.lang.Object, FocusListener
        {
            private readonly Control _control;

            internal FocusRedrawListener(Control control)
            {
                _control = control;
            }

            /// <summary>
            /// Redrawing on both gain and loss makes any focus-dependent paint code run again.
            /// </summary>
            public virtual void focusLost(FocusEvent e)
            {
                _control.redraw();
            }

            public virtual void focusGained(FocusEvent e)
            {
                _control.redraw();
            }
        }

        internal class FocusFramePainter : java.lang.Object, PaintListener
        {
            private readonly Control _control;

            private readonly Color _focusColor;

            private readonly Color _noFocusColor;

            internal FocusFramePainter(Control control, Color focusColor, Color noFocusColor)
            {
                _control = control;
                _focusColor = focusColor;
                _noFocusColor = noFocusColor;
            }

            public virtual void paintControl(PaintEvent e)
            {
                // When isControlParent(_control, current focus) is false, the no-focus colour is
                // used; otherwise the focus colour is combined with the GC's current foreground.
                Color color = !JUIUtil.isControlParent(_control, JUIUtil.getCurrentFocus()) ? _noFocusColor : (Color)JTextUtil.valOrDefault((object)_focusColor, (object)e.gc.getForeground());
                // A null colour means nothing is drawn at all.
                if (color != null)
                {
                    e.gc.setForeground(color);
                    // Draws scale(1) nested one-pixel rectangles, each inset one pixel further, so
                    // the frame grows thicker with scaling. Example: a 50x20 control with scale(1)
                    // = 2 gets (0,0,49,19) and (1,1,47,17).
                    for (int i = 0; i < JUIUtil.scale(1); i++)
                    {
                        e.gc.drawRectangle(i, i, _control.getSize().x - 1 - 2 * i, _control.getSize().y - 1 - 2 * i);
                    }
                }
            }
        }

        internal class ScrollRedrawListener : SelectionAdapter
        {
            private readonly Control _control;

            internal ScrollRedrawListener(Control control)
            {
                _control = control;
            }

            /// <summary>
            /// Every selection event asks for a redraw of the stored control.
            /// </summary>
            public override void widgetSelected(SelectionEvent e)
            {
                JUIUtil.redraw(_control, true);
            }
        }

        internal class FontItalicHandler : JUIUtil.FontHandler
        {
            internal FontItalicHandler()
            {
            }

            public override void changeFont(FontData fontData)
            {
                // Adds italic with a bitwise OR, so an existing bold style is kept.
                fontData.setStyle(fontData.getStyle() | SWT.ITALIC);
            }
        }

        internal class FontRegularHandler : JUIUtil.FontHandler
        {
            internal FontRegularHandler()
            {
            }

            public override void changeFont(FontData fontData)
            {
                // Masks off bits 2 and 1 (SWT.ITALIC and SWT.BOLD), so the font becomes upright
                // and normal weight while other bits stay.
                fontData.setStyle(fontData.getStyle() & ~2 & ~1);
            }
        }

        internal class CssTextStyler : StyledString.Styler
        {
            private readonly Font _font;

            internal CssTextStyler(Font f)
            {
                _font = f;
            }

            public override void applyStyles(TextStyle textStyle)
            {
                // Only the font is set; foreground and other TextStyle fields keep whatever they
                // held.
                textStyle.font = _font;
            }
        }

        internal class CssTextStyler2 : StyledString.Styler
        {
            private readonly Font _font;

            private readonly Color _color;

            internal CssTextStyler2(Font f, Color c)
            {
                _font = f;
                _color = c;
            }

            public override void applyStyles(TextStyle textStyle)
            {
                // Both fields are overwritten, including with null if null was passed in.
                textStyle.font = _font;
                textStyle.foreground = _color;
            }
        }

        internal class FontResize : JUIUtil.FontHandler
        {
            private readonly int h;

            private readonly int style;

            internal FontResize(int h, int style)
            {
                this.h = h;
                this.style = style;
            }

            public override void changeFont(FontData fontData)
            {
                // The height changes by h points after truncation, and the style is replaced
                // rather than merged. Example: height 10 with h = 2 and style BOLD gives 12-point
                // bold, even if the font was italic before.
                fontData.setHeight((int)fontData.height + h);
                fontData.setStyle(this.style);
            }
        }

        internal class FontScaler : JUIUtil.FontHandler
        {
            internal FontScaler()
            {
            }

            public override void changeFont(FontData fontData)
            {
                // Truncates after scaling, so 9 points at factor 1.5 becomes 13. Applying it twice
                // compounds the factor.
                fontData.setHeight((int)(fontData.height * JUIUtil.getDPIScaleFactor()));
            }
        }

        internal class ChildMonitor : java.lang.Object, IProgressMonitor
        {
            private readonly IProgressMonitor _parent;

            /// <summary>
            /// Volatile, so a cancel set on one thread is seen by a worker polling on another.
            /// </summary>
            private volatile bool _isCanceled;

            internal ChildMonitor(IProgressMonitor parent)
            {
                _parent = parent;
            }

            public virtual void beginTask(string name, int totalWork)
            {
                _parent.beginTask(name, totalWork);
            }

            public virtual void done()
            {
                _parent.done();
            }

            public virtual void internalWorked(double work)
            {
                _parent.internalWorked(work);
            }

            /// <summary>
            /// Cancellation is local. The parent's state is never consulted or changed, so a
            /// cancelled parent still reports false here until setCanceled(true) is called on this
            /// wrapper. All other calls are forwarded unchanged.
            /// </summary>
            public virtual bool isCanceled()
            {
                return _isCanceled;
            }

            public virtual void setCanceled(bool value)
            {
                _isCanceled = value;
            }

            public virtual void setTaskName(string name)
            {
                _parent.setTaskName(name);
            }

            public virtual void subTask(string name)
            {
                _parent.subTask(name);
            }

            public virtual void worked(int work)
            {
                _parent.worked(work);
            }
        }

        internal abstract class FontHandler : java.lang.Object
        {
            /// <summary>
            /// Implementations edit the given FontData in place and return nothing.
            /// </summary>
            public abstract void changeFont(FontData fd);

            internal FontHandler()
            {
            }
        }

        public class NonEmptyInputDialog : InputDialog
        {
            private readonly string _title;

            private readonly Image _image;

            public NonEmptyInputDialog(Shell parentShell, string dialogTitle, string dialogMessage, string initialValue, IInputValidator validator, string title)
                : this(parentShell, dialogTitle, dialogMessage, initialValue, validator, title, null)
            {
            }

            public NonEmptyInputDialog(Shell parentShell, string dialogTitle, string dialogMessage, string initialValue, IInputValidator validator, string title, Image image)
                : base(parentShell, dialogTitle, dialogMessage, initialValue, validator)
            {
                setErrorMessage("");
                _title = title;
                _image = image;
            }

            /// <summary>
            /// An empty initial value is used, and the dialog title doubles as the shell title.
            /// </summary>
            public NonEmptyInputDialog(Shell parentShell, string dialogTitle, string dialogMessage, IInputValidator validator)
                : this(parentShell, dialogTitle, dialogMessage, "", validator, dialogTitle)
            {
            }

            protected internal override void setShellStyle(int style)
            {
                // Discards the requested style and always applies the fixed constant.
                base.setShellStyle(67680);
            }

            protected internal override void configureShell(Shell newShell)
            {
                base.configureShell(newShell);
                // Runs after the base call, so _title, which may differ from the dialog title, is
                // what the shell shows. A null image is passed on as is.
                newShell.setText(_title);
                newShell.setImage(_image);
            }

            protected internal override Control createDialogArea(Composite parent)
            {
                Composite composite = (Composite)base.createDialogArea(parent);
                // With a validator the base area is returned untouched.
                if (getValidator() != null)
                {
                    return composite;
                }
                // Without a validator the last child is hidden and excluded from layout; it is
                // null when the area has no children.
                Control errorControl = (Control)JColl.lastOrDefault(composite.getChildren(), null);
                JUIUtil.setVisibleAndExclude(errorControl, false);
                return composite;
            }

            protected override void validateInput()
            {
                // The base call sets the OK state from the validator first, so this line can only
                // disable OK, never re-enable it. Blank input therefore keeps OK off even when no
                // validator is set.
                base.validateInput();
                getOkButton().setEnabled(getOkButton().getEnabled() && JTextUtil.hasText(getText().getText()));
            }

            public override string getValue()
            {
                // Leading and trailing whitespace is removed from the value the caller receives.
                return base.getValue().Trim();
            }
        }
    }
}
