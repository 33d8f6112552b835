/*
 * Item-list control built on an SWT Composite, with calls for item count, top index, selection,
 * per-item height, bounds, listeners, scroll bars and layout data. Items are handed out as
 * RepeaterControlItem wrappers, looked up by index or by point, and wrapItem turns a plain SWT
 * Item into one. createEditor and setEditorItem tie a ControlEditor holding a child Control to an
 * item. It is disposable through both the Eclipse IDisposable and the Disposable interface from
 * com.daltedor.common.
 */
using IKVM.Attributes;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using System;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
	[Implements(new string[] { "com.daltedor.common.Disposable" })]
	public interface RepeaterControl : org.eclipse.ui.services.IDisposable, global::com.daltedor.common.Disposable
	{
		RepeaterControlItem wrapItem(Item item);

		void removeListener(int eventType, Listener listener);

		void setRedraw(bool redraw);

		Composite getControl();

		void addSelectionListener(SelectionListener listener);

		void setLayoutData(object layoutData);

		RepeaterControlItem getRepeaterItem(int index);

		int getItemCount();

		void setItemCount(int count);

		void remove(int index);

		RepeaterControlItem[] getRepeaterItems();

		int getSelectionIndex();

		object getLayoutData();

		void setLinesVisible(bool visible);

		void addKeyListener(KeyListener listener);

		int getTopIndex();

		void notifyListeners(int eventType, org.eclipse.swt.widgets.Event @event);

		void addListener(int eventType, Listener listener);

		void setEditorItem(ControlEditor editor, RepeaterControlItem item);

		int indexOf(RepeaterControlItem item);

		void clear(int index);

		void setItemHeight(RepeaterControlItem item, int height);

		ControlEditor createEditor(Control control, RepeaterControlItem item);

		RepeaterControlItem createNewItem(int index);

		Rectangle getBounds();

		RepeaterControlItem getRepeaterItem(Point point);

		void select(int index);

		void setTopIndex(int index);

		void setSelection(int index);

		Rectangle getClientArea();

		void clearAll();

		Composite getParent();

		void setSize(int width, int height);

		void pack(bool changed);

		ScrollBar getHorizontalBar();

		ScrollBar getVerticalBar();

		void addControlListener(ControlListener listener);
	}
}
