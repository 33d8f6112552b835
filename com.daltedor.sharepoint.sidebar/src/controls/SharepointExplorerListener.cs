/*
 * Declares the callbacks an explorer raises for key presses and releases, item selection, column
 * clicks, open requests, newly populated children and context menus, and nests an Adapter that
 * implements every one of them.
 */
using System;
using java.util;
using org.eclipse.swt.events;
using org.eclipse.jface.action;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.controls
{
    public interface SharepointExplorerListener
    {
        void keyPressed(BaseViewItem[] bviarr, KeyEvent ke);
        void keyReleased(BaseViewItem[] bviarr, KeyEvent ke);
        /// <summary>
        /// Takes a raw java.util.Set, so the signature does not fix the element type.
        /// </summary>
        void itemSelected(global::java.util.Set s);
        void columnSelected(TableVisibleColumn tvc);
        void itemOpenRequested(BaseViewItem bvi);
        /// <summary>
        /// Both parameters are untyped Object, so implementations must cast them to whatever the
        /// explorer passes.
        /// </summary>
        void itemPopulated(Object obj, Object[] objarr);
        /// <summary>
        /// Receives the menu manager before the menu opens, so a listener can add actions for the
        /// selected items.
        /// </summary>
        void menuAboutToShow(IMenuManager imm, ViewItem[] viarr);

        /// <summary>
        /// All bodies are empty, so a subclass overrides only the events it handles and any other
        /// event is ignored.
        /// </summary>
        public class Adapter : global::java.lang.Object, SharepointExplorerListener
        {
            public virtual void keyPressed(global::com.daltedor.sharepoint.view.BaseViewItem[] items, global::org.eclipse.swt.events.KeyEvent @event)
            {
            }

            public virtual void keyReleased(global::com.daltedor.sharepoint.view.BaseViewItem[] items, global::org.eclipse.swt.events.KeyEvent @event)
            {
            }
            public virtual void itemSelected(global::java.util.Set selectedItems)
            {
            }

            public virtual void itemOpenRequested(global::com.daltedor.sharepoint.view.BaseViewItem item)
            {
            }

            public virtual void columnSelected(global::com.daltedor.sharepoint.view.TableVisibleColumn col)
            {
            }

            public virtual void itemPopulated(Object parentElementOrTreePath, Object[] childElements)
            {
            }

            public virtual void menuAboutToShow(global::org.eclipse.jface.action.IMenuManager manager, ViewItem[] selectedItems)
            {
            }
        }
    }

}
