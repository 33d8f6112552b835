// Stand-in for org.eclipse.swt.widgets.Widget (root of SWT's widgets: style, data, listeners, disposal).
using System.Collections.Generic;
using org.eclipse.swt.events;
using org.eclipse.swt.@internal;

namespace org.eclipse.swt.widgets
{
    public abstract class Widget : java.lang.Object
    {
        internal int style;
        internal Display display;
        private object data;
        private Dictionary<string, object> keyedData;
        private Dictionary<int, List<Listener>> eventTable;
        private bool disposed, disposing;

        protected internal Widget() { }

        public Widget(Widget parent, int style)
        {
            checkSubclass();
            if (parent == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (parent.isDisposed()) SWT.error(SWT.ERROR_INVALID_ARGUMENT);
            this.style = style;
            display = parent.display;
        }

        protected internal virtual void checkSubclass() { }

        /// <summary>Throws as SWT does when the widget is used after it was disposed.</summary>
        protected internal virtual void checkWidget()
        {
            if (display == null) SWT.error(SWT.ERROR_WIDGET_DISPOSED);
            if (disposed) SWT.error(SWT.ERROR_WIDGET_DISPOSED);
        }

        internal static int checkBits(int style, int int0, int int1, int int2, int int3, int int4, int int5)
        {
            int mask = int0 | int1 | int2 | int3 | int4 | int5;
            if ((style & mask) == 0) style |= int0;
            if ((style & int0) != 0) style = (style & ~mask) | int0;
            if ((style & int1) != 0) style = (style & ~mask) | int1;
            if ((style & int2) != 0) style = (style & ~mask) | int2;
            if ((style & int3) != 0) style = (style & ~mask) | int3;
            if ((style & int4) != 0) style = (style & ~mask) | int4;
            if ((style & int5) != 0) style = (style & ~mask) | int5;
            return style;
        }

        public virtual Display getDisplay()
        {
            if (display == null) SWT.error(SWT.ERROR_WIDGET_DISPOSED);
            return display;
        }

        public virtual int getStyle() { checkWidget(); return style; }

        public virtual object getData() { checkWidget(); return data; }

        public virtual void setData(object data) { checkWidget(); this.data = data; }

        public virtual object getData(string key)
        {
            checkWidget();
            if (key == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            return keyedData != null && keyedData.TryGetValue(key, out var v) ? v : null;
        }

        public virtual void setData(string key, object value)
        {
            checkWidget();
            if (key == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (value == null) keyedData?.Remove(key);
            else (keyedData ?? (keyedData = new Dictionary<string, object>()))[key] = value;
        }

        public virtual bool isDisposed() => disposed;

        public virtual void addListener(int eventType, Listener listener)
        {
            checkWidget();
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (eventTable == null) eventTable = new Dictionary<int, List<Listener>>();
            if (!eventTable.TryGetValue(eventType, out var list)) eventTable[eventType] = list = new List<Listener>();
            list.Add(listener);
        }

        public virtual void removeListener(int eventType, Listener listener)
        {
            checkWidget();
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (eventTable != null && eventTable.TryGetValue(eventType, out var list)) list.Remove(listener);
        }

        /// <summary>Removes the TypedListener that wraps the given typed listener.</summary>
        protected internal virtual void removeListener(int eventType, SWTEventListener listener)
        {
            checkWidget();
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            if (eventTable != null && eventTable.TryGetValue(eventType, out var list))
                list.RemoveAll(l => l is TypedListener t && t.getEventListener() == listener);
        }

        internal void addTypedListener(SWTEventListener listener, params int[] eventTypes)
        {
            checkWidget();
            if (listener == null) SWT.error(SWT.ERROR_NULL_ARGUMENT);
            var typed = new TypedListener(listener);
            foreach (var t in eventTypes) addListener(t, typed);
        }

        internal void removeTypedListener(SWTEventListener listener, params int[] eventTypes)
        {
            foreach (var t in eventTypes) removeListener(t, listener);
        }

        public virtual Listener[] getListeners(int eventType)
        {
            checkWidget();
            return eventTable != null && eventTable.TryGetValue(eventType, out var list) ? list.ToArray() : new Listener[0];
        }

        public virtual bool isListening(int eventType)
        {
            checkWidget();
            return eventTable != null && eventTable.TryGetValue(eventType, out var list) && list.Count > 0;
        }

        public virtual void addDisposeListener(DisposeListener listener) => addTypedListener(listener, SWT.Dispose);

        public virtual void notifyListeners(int eventType, Event @event)
        {
            checkWidget();
            sendEvent(eventType, @event ?? new Event());
        }

        internal Event sendEvent(int eventType) => sendEvent(eventType, new Event());

        /// <summary>Passes the event through the display's filters, then to this widget's listeners in the order
        /// they were added.</summary>
        internal Event sendEvent(int eventType, Event @event)
        {
            @event.type = eventType;
            if (@event.display == null) @event.display = display;
            if (@event.widget == null) @event.widget = this;
            if (@event.time == 0) @event.time = (int)System.Environment.TickCount;
            display?.filterEvent(@event);
            if (eventTable != null && eventTable.TryGetValue(eventType, out var list))
                foreach (var l in list.ToArray())
                {
                    if (@event.type == SWT.None) break;
                    l.handleEvent(@event);
                }
            return @event;
        }

        /// <summary>Disposes the widget: Dispose listeners run first, then the widget's own resources and children
        /// are released.</summary>
        public virtual void dispose()
        {
            if (disposed || disposing) return;
            disposing = true;
            try
            {
                sendEvent(SWT.Dispose);
                releaseChildren();
                releaseParent();
                releaseWidget();
            }
            finally
            {
                disposed = true;
                disposing = false;
            }
        }

        internal virtual void releaseChildren() { }

        internal virtual void releaseParent() { }

        protected internal virtual void releaseWidget()
        {
            eventTable = null;
            data = null;
            keyedData = null;
        }

        internal virtual string getNameText() => "";

        public override string toString()
        {
            string name = GetType().Name;
            if (disposed) return name + " {*Disposed*}";
            return name + " {" + getNameText() + "}";
        }
    }
}
