/*
 * A single-column SWT table that serves as a RepeaterControl, wrapping each TableItem in a
 * RepeaterTableItem for callers that work through the RepeaterControl and RepeaterControlItem
 * types. The constructor hides the horizontal bar, hides the vertical bar unless scrolling was
 * requested, and installs a ResizeListener that repeats that hiding and stretches the one column
 * to the table's width on every resize. Row height can only grow: setItemHeight forwards larger
 * heights to the Table's non-public setItemHeight, found by reflection and cached in a static
 * field shared by all instances.
 */
namespace com.daltedor.sharepoint.sidebar.controls.repeater
{
    using global::java.lang;
    using global::com.daltedor.common;
    using global::com.daltedor.common.collections;
    using global::java.lang.reflect;
    using global::java.util.logging;
    using global::org.eclipse.core.runtime;
    using global::org.eclipse.swt.custom;
    using global::org.eclipse.swt.events;
    using global::org.eclipse.swt.graphics;
    using global::org.eclipse.swt.widgets;
    
    public class RepeaterTable : global::org.eclipse.swt.widgets.Table, global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControl, global::com.daltedor.common.Disposable, global::org.eclipse.ui.services.IDisposable
    {
        /// <summary>
        /// When false, the vertical bar is hidden and disabled at construction and again on each
        /// resize; the horizontal bar is hidden regardless.
        /// </summary>
        private bool hasScrol;
        
        /// <summary>
        /// Reflected handle to Table.setItemHeight(int), looked up on first use by any instance and
        /// then reused by all of them.
        /// </summary>
        protected internal static global::java.lang.reflect.Method s_setItemHt;
        
        private static global::java.util.logging.Logger Log;
        
        /// <summary>
        /// Set while base.setTopIndex runs, so a nested setTopIndex call during that time returns
        /// without doing anything.
        /// </summary>
        private bool _isRecursive;

        static RepeaterTable()
        {
            Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<RepeaterTable>.Value.getName());
        }
        
        public RepeaterTable(global::org.eclipse.swt.widgets.Composite parent, bool hasScrol, int style) : 
                base(parent, style)
        {
            this.hasScrol = hasScrol;
            // The bar references fetched here are the ones ResizeListener keeps and passes back to
            // disableScrollBars on each resize.
            global::org.eclipse.swt.widgets.ScrollBar horizontalBar = this.getHorizontalBar();
            global::com.daltedor.common.JUIUtil.addRedrawOnScroll(this, this.getHorizontalBar());
            global::org.eclipse.swt.widgets.ScrollBar verticalBar = this.getVerticalBar();
            global::com.daltedor.common.JUIUtil.addRedrawOnScroll(this, this.getVerticalBar());
            this.disableScrollBars(horizontalBar, verticalBar);
            // The only column; ResizeListener sets its width to the table's width, so each row
            // spans the whole control.
            global::org.eclipse.swt.widgets.TableColumn column = new global::org.eclipse.swt.widgets.TableColumn(this, global::org.eclipse.swt.SWT.NONE);
            this.addControlListener(new global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTable.ResizeListener(this, horizontalBar, verticalBar, column));
        }
        
        private void disableScrollBars(global::org.eclipse.swt.widgets.ScrollBar horizontalBar, global::org.eclipse.swt.widgets.ScrollBar verticalBar)
        {
            if (null != horizontalBar)
            {
                horizontalBar.setVisible(false);
                horizontalBar.setEnabled(false);
            }
            // Unlike the horizontal bar, the vertical bar stays visible when hasScrol is true.
            if (!this.hasScrol && null != verticalBar)
            {
                verticalBar.setVisible(false);
                verticalBar.setEnabled(false);
            }
        }
        
        /// <summary>
        /// Returns null for an index outside 0 to itemCount-1; otherwise a new wrapper is made on
        /// every call, so two calls for the same row give different wrapper objects over the same
        /// TableItem.
        /// </summary>
        public virtual global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem getRepeaterItem(int index)
        {
            if (index < 0 || index >= this.getItemCount())
            {
                return null;
            }
            global::org.eclipse.swt.widgets.TableItem item = this.getItem(index);
            return new global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTableItem(item);
        }
        
        public virtual global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem wrapItem(global::org.eclipse.swt.widgets.Item item)
        {
            // The cast throws ClassCastException if the item is not a TableItem.
            return new global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTableItem((global::org.eclipse.swt.widgets.TableItem)item);
        }
        
        /// <summary>
        /// Looks up the declared setItemHeight(int) on Table, makes it accessible and invokes it on
        /// this table; any of the listed reflection failures is logged at SEVERE and the height
        /// stays as it was.
        /// </summary>
        private void setRItemHeight(int ht)
        {
            try
            {
                if (null == s_setItemHt)
                {
                    s_setItemHt = global::ikvm.@internal.ClassLiteral<global::org.eclipse.swt.widgets.Table>.Value.getDeclaredMethod("setItemHeight", new global::java.lang.Class[] {
                                global::java.lang.Integer.TYPE});
                    s_setItemHt.setAccessible(true);
                }
                s_setItemHt.invoke(this, new object[] {
                            global::java.lang.Integer.valueOf(ht)});
            }
            catch (global::java.lang.SecurityException e)
            {
                Log.log(global::java.util.logging.Level.SEVERE, "Repeater Table setItemHeight to max over all items failed", e);
            }
            catch (global::java.lang.NoSuchMethodException e)
            {
                Log.log(global::java.util.logging.Level.SEVERE, "Repeater Table setItemHeight to max over all items failed", e);
            }
            catch (global::java.lang.IllegalArgumentException e)
            {
                Log.log(global::java.util.logging.Level.SEVERE, "Repeater Table setItemHeight to max over all items failed", e);
            }
            catch (global::java.lang.IllegalAccessException e)
            {
                Log.log(global::java.util.logging.Level.SEVERE, "Repeater Table setItemHeight to max over all items failed", e);
            }
            catch (global::java.lang.reflect.InvocationTargetException e)
            {
                Log.log(global::java.util.logging.Level.SEVERE, "Repeater Table setItemHeight to max over all items failed", e);
            }
        }
        
        public override void setTopIndex(int index)
        {
            if (this._isRecursive)
            {
                return;
            }
            this._isRecursive = true;
            base.setTopIndex(index);
            this._isRecursive = false;
        }
        
        /// <summary>
        /// Left empty so the SWT subclass check does not reject RepeaterTable as a subclass of
        /// Table.
        /// </summary>
        protected internal override void checkSubclass()
        {
        }
        
        public virtual int indexOf(global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem item)
        {
            // Only works for items that are RepeaterTableItem; any other RepeaterControlItem
            // causes a ClassCastException.
            return base.indexOf(((RepeaterTableItem)item).item);
        }
        
        /// <summary>
        /// Maps a y coordinate to a row, assuming every row has the same height. Example: item
        /// height 20, top index 5, p.y 45 gives 5 + 45/20 = 7; with only 7 items that index is out
        /// of range and null is returned. A non-positive item height also returns null, which
        /// avoids dividing by zero.
        /// </summary>
        public virtual global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem getRepeaterItem(global::org.eclipse.swt.graphics.Point p)
        {
            int itemHeight = this.getItemHeight();
            if (itemHeight <= 0)
            {
                return null;
            }
            int actualIndex = this.getTopIndex() + p.y / itemHeight;
            if (actualIndex >= this.getItemCount())
            {
                return null;
            }
            return this.getRepeaterItem(actualIndex);
        }
        
        public virtual global::org.eclipse.swt.widgets.Composite getControl()
        {
            return this;
        }
        
        public virtual RepeaterControlItem[] getRepeaterItems()
        {
            global::org.eclipse.swt.widgets.TableItem[] items = this.getItems();
            // Hands the table's items and an ItemTransformer to JColl.collect and copies the
            // result into a RepeaterControlItem array.
            return (global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem[]) global::com.daltedor.common.collections.JColl.collect(items, new global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTable.ItemTransformer(this)).toArray(new global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem[0]);
        }
        
        public virtual global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem createNewItem(int index)
        {
            // Inserts the new row at the given position, shifting later rows down, and returns it
            // wrapped.
            global::org.eclipse.swt.widgets.TableItem newTableItem = new global::org.eclipse.swt.widgets.TableItem(this, global::org.eclipse.swt.SWT.NONE, index);
            return this.wrapItem(newTableItem);
        }
        
        public virtual global::org.eclipse.swt.custom.ControlEditor createEditor(global::org.eclipse.swt.widgets.Control editorControl, RepeaterControlItem item)
        {
            global::org.eclipse.swt.custom.TableEditor editor = new global::org.eclipse.swt.custom.TableEditor(this);
            // The editor is bound to column 0, the table's only column.
            editor.setEditor(editorControl, ((RepeaterTableItem)item).item, 0);
            return editor;
        }
        
        public virtual void setEditorItem(global::org.eclipse.swt.custom.ControlEditor editor, RepeaterControlItem item)
        {
            ((TableEditor)editor).setItem(((RepeaterTableItem)item).item);
        }
        
        /// <summary>
        /// Grows only: with a current height of 18, a request of 24 sets 24, while a request of 16
        /// changes nothing. Because height applies to the whole table rather than to one row, the
        /// result is the largest height requested so far; tableItem does not affect it.
        /// </summary>
        public virtual void setItemHeight(global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem tableItem, int height)
        {
            int p = this.getItemHeight();
            if (p < height)
            {
                this.setRItemHeight(height);
            }
        }
        
        /// <summary>
        /// Keeps the scroll-bar rules and the full-width column in step with the table's size.
        /// </summary>
        internal class ResizeListener : global::org.eclipse.swt.events.ControlAdapter
        {
            internal global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTable owner;
            
            private global::org.eclipse.swt.widgets.ScrollBar horizontalBar;
            
            private global::org.eclipse.swt.widgets.ScrollBar verticalBar;
            
            private global::org.eclipse.swt.widgets.TableColumn column;

            internal ResizeListener(global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTable owner, global::org.eclipse.swt.widgets.ScrollBar sb1, global::org.eclipse.swt.widgets.ScrollBar sb2, global::org.eclipse.swt.widgets.TableColumn tc) : 
                        base()
            {
                this.owner = owner;
                this.horizontalBar = sb1;
                this.verticalBar = sb2;
                this.column = tc;
            }
            
            public override void controlResized(global::org.eclipse.swt.events.ControlEvent e)
            {
                // Applies the same hiding rules as the constructor to the bars captured at
                // construction.
                this.owner.disableScrollBars(this.horizontalBar, this.verticalBar);
                // Uses the table's outer bounds width, which includes any border or visible
                // vertical bar.
                this.column.setWidth(this.owner.getBounds().width);
            }
        }
        
        /// <summary>
        /// Lets JColl.collect turn each TableItem into a RepeaterTableItem; the owner reference is
        /// stored but not used by transform.
        /// </summary>
        internal class ItemTransformer : global::java.lang.Object, global::com.daltedor.common.collections.Transformer
        {
            internal global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTable owner;

            internal ItemTransformer(global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTable owner) : 
                        base()
            {
                this.owner = owner;
            }
            
            public virtual global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterControlItem transform(global::org.eclipse.swt.widgets.TableItem item)
            {
                return new global::com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterTableItem(item);
            }
            
            public virtual object transform(object obj)
            {
                // Untyped entry point; it casts to TableItem, so any other element type throws
                // ClassCastException.
                return this.transform((global::org.eclipse.swt.widgets.TableItem)obj);
            }
        }
    }
}
