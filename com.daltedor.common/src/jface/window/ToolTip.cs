using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.jface.window
{
    /// <summary>
    /// A custom tooltip for a control: on hover (after the popup delay) it asks shouldCreateToolTip for a state and,
    /// when it gets one, shows a tool shell filled by createToolTipContentArea near the pointer. The shell closes when
    /// the pointer leaves the control, on a mouse press (setHideOnMouseDown), after the hide delay or on hide().
    /// With RECREATE the shell is rebuilt on each new hover; with NO_RECREATE an open one is kept.
    /// With manual activation the tooltip only reacts once activate() was called.
    /// </summary>
    public abstract class ToolTip : java.lang.Object
    {
        public const int RECREATE = 1;
        public const int NO_RECREATE = 1 << 1;

        private readonly Control _control;
        private readonly int _style;
        private readonly ControlListener _listener;
        private Shell _shell;
        private int _popupDelay;
        private int _hideDelay;
        private bool _hideOnMouseDown = true;
        private Point _shift = new Point(3, 0);
        private bool _active;
        private int _generation;

        protected ToolTip(Control control) : this(control, RECREATE, false)
        {
        }

        protected ToolTip(Control control, int style, bool manualActivation)
        {
            _control = control;
            _style = style;
            _listener = new ControlListener(this);
            control.addListener(SWT.Dispose, _listener);
            if (!manualActivation) activate();
        }

        /// <summary>Fills the tooltip shell; createState is what shouldCreateToolTip returned.</summary>
        protected internal abstract Composite createToolTipContentArea(Event @event, Composite parent, object createState);

        /// <summary>The state handed to createToolTipContentArea, or null for no tooltip at this event.</summary>
        protected internal virtual object shouldCreateToolTip(Event @event)
        {
            return @event ?? (object)java.lang.Boolean.TRUE;
        }

        protected internal virtual void afterHideToolTip(Event @event)
        {
        }

        public virtual void setPopupDelay(int delay) => _popupDelay = delay;

        public virtual void setHideDelay(int delay) => _hideDelay = delay;

        public virtual void setHideOnMouseDown(bool hide) => _hideOnMouseDown = hide;

        public virtual void setShift(Point shift) => _shift = shift;

        public virtual void activate()
        {
            if (_active || _control.isDisposed()) return;
            _active = true;
            _control.addListener(SWT.MouseHover, _listener);
            _control.addListener(SWT.MouseExit, _listener);
            _control.addListener(SWT.MouseDown, _listener);
        }

        public virtual void deactivate()
        {
            if (!_active) return;
            _active = false;
            if (!_control.isDisposed())
            {
                _control.removeListener(SWT.MouseHover, _listener);
                _control.removeListener(SWT.MouseExit, _listener);
                _control.removeListener(SWT.MouseDown, _listener);
            }
            hide();
        }

        /// <summary>Shows the tooltip at location, in the control's coordinates.</summary>
        public virtual void show(Point location)
        {
            Event @event = new Event();
            @event.x = location.x;
            @event.y = location.y;
            @event.widget = _control;
            create(@event, _control.toDisplay(location));
        }

        public virtual void hide()
        {
            hide(null);
        }

        private void hide(Event @event)
        {
            _generation++;
            Shell shell = _shell;
            _shell = null;
            if (shell == null || shell.isDisposed()) return;
            shell.dispose();
            afterHideToolTip(@event);
        }

        private void create(Event @event, Point displayLocation)
        {
            if (_control.isDisposed()) return;
            if (_shell != null && !_shell.isDisposed())
            {
                if ((_style & NO_RECREATE) != 0) return;
                hide(@event);
            }
            object state = shouldCreateToolTip(@event);
            if (state == null) return;
            Shell shell = new Shell(_control.getShell(), SWT.ON_TOP | SWT.TOOL | SWT.NO_FOCUS | (_style & SWT.BORDER));
            shell.setLayout(new FillLayout());
            _shell = shell;
            createToolTipContentArea(@event, shell, state);
            shell.pack();
            shell.setLocation(fitOnScreen(shell, new Point(displayLocation.x + _shift.x, displayLocation.y + _shift.y)));
            shell.setVisible(true);
            if (_hideDelay > 0)
            {
                int generation = ++_generation;
                _control.getDisplay().timerExec(_hideDelay, new TimedRunnable(this, generation, false, null));
            }
        }

        private Point fitOnScreen(Shell shell, Point location)
        {
            Rectangle area = _control.getDisplay().getClientArea();
            Point size = shell.getSize();
            int x = System.Math.Max(area.x, System.Math.Min(location.x, area.x + area.width - size.x));
            int y = location.y;
            if (y + size.y > area.y + area.height) y = System.Math.Max(area.y, y - size.y - 2 * _shift.y);
            return new Point(x, y);
        }

        private void onEvent(Event @event)
        {
            switch (@event.type)
            {
                case SWT.Dispose:
                    hide(@event);
                    break;
                case SWT.MouseHover:
                    Point at = _control.toDisplay(@event.x, @event.y);
                    if (_popupDelay <= 0)
                    {
                        create(@event, at);
                    }
                    else
                    {
                        int generation = ++_generation;
                        _control.getDisplay().timerExec(_popupDelay, new TimedRunnable(this, generation, true, @event));
                    }
                    break;
                case SWT.MouseExit:
                    hide(@event);
                    break;
                case SWT.MouseDown:
                    if (_hideOnMouseDown) hide(@event);
                    break;
            }
        }

        private sealed class ControlListener : java.lang.Object, Listener
        {
            private readonly ToolTip _owner;

            internal ControlListener(ToolTip owner) => _owner = owner;

            public void handleEvent(Event @event) => _owner.onEvent(@event);
        }

        /// <summary>Shows (after the popup delay) or hides (after the hide delay) unless something happened since.</summary>
        private sealed class TimedRunnable : java.lang.Object, java.lang.Runnable
        {
            private readonly ToolTip _owner;
            private readonly int _generation;
            private readonly bool _show;
            private readonly Event _event;

            internal TimedRunnable(ToolTip owner, int generation, bool show, Event @event)
            {
                _owner = owner;
                _generation = generation;
                _show = show;
                _event = @event;
            }

            public void run()
            {
                if (_generation != _owner._generation || _owner._control.isDisposed()) return;
                if (_show)
                {
                    if (_owner._control.getDisplay().getCursorControl() == _owner._control)
                        _owner.create(_event, _owner._control.getDisplay().getCursorLocation());
                }
                else
                {
                    _owner.hide();
                }
            }
        }
    }
}
