/*
 * Design-time designer for one repeater item that lets the item hold at most one child control.
 * Initialize hooks the item's ControlAdded and ControlRemoved events, whose handlers keep
 * m_HasChildControl in step with the child collection. CreateToolCore and OnDragEnter read that
 * flag to turn away a second toolbox drop or drag. DoDefaultAction binds a handler to the parent
 * RepeaterControl's default event, or reuses the bound one, inside a designer transaction, then
 * opens the code view. Resize handles follow the parent's layout style, and an empty item paints a
 * placeholder hint.
 */
using System.ComponentModel;using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Daltedor.Utils;
using Daltedor.Windows.Forms.Properties;

namespace Daltedor.Windows.Forms.Repeater.Design
{
    internal class RepeaterControlItemDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Tracks the single child slot; cleared once no child remains.
        /// </summary>
        private bool m_HasChildControl = false;

        protected override IComponent[] CreateToolCore(ToolboxItem tool, int x, int y, int width, int height, bool hasLocation, bool hasSize)
        {
            // Once a child exists, no component is created, so a toolbox item can't be placed into
            // a filled item.
            if (m_HasChildControl)
            {
                return null;
            }
            else return base.CreateToolCore(tool, x, y, width, height, hasLocation, hasSize);
        }

        protected override void OnDragEnter(System.Windows.Forms.DragEventArgs de)
        {
            if (m_HasChildControl)
            {
                // A None effect rejects the drag over a filled item, so the user sees the drop
                // refused.
                de.Effect = System.Windows.Forms.DragDropEffects.None;
            }
            else
            {
                base.OnDragEnter(de);
            }
        }

        private void ChildControlAdded(Object sender, System.Windows.Forms.ControlEventArgs e)
        {
            if (!m_HasChildControl)
            {
                // The item takes the child's height before the child is docked to Fill. Example:
                // an 80 px child dropped into a 40 px item makes the item 80 px tall, so the child
                // is not squeezed to 40 px.
                this.Control.Height = e.Control.Height;
                e.Control.Dock = System.Windows.Forms.DockStyle.Fill;
                m_HasChildControl = true;
            }
            else
            {
                // A second child is reported and taken out again. That removal raises
                // ChildControlRemoved, which still counts the first child, so the flag stays true.
                BiDiMessageBox.Show(DisplayStrings.RepeaterControlItemDesigner_NoMore);
                this.Control.Controls.Remove(e.Control);
            }
        }

        private void ChildControlRemoved(Object sender, System.Windows.Forms.ControlEventArgs e)
        {
            // The flag is recomputed from the live count rather than cleared. Removing the sole
            // child gives 0 and reopens the slot, while removing a rejected extra child leaves it
            // closed.
            m_HasChildControl = this.Control.Controls.Count > 0;
        }

        public override void DoDefaultAction()
        {
            IEventBindingService eps = (IEventBindingService)this.GetService(typeof(IEventBindingService));
            // Without an event binding service, double-clicking does nothing.
            if (eps != null)
            {
                IDesignerHost host = (IDesignerHost)this.GetService(typeof(IDesignerHost));
                // The cast requires the item's parent to be a RepeaterControl.
                RepeaterControl repeater = (RepeaterControl)this.Control.Parent;
                DesignerTransaction transaction = null;
                EventDescriptor defaultEventDescriptor = null;
                PropertyDescriptor eventProperty = null;
                string handlerName = null;
                bool addedHandler = false;

                try
                {
                    defaultEventDescriptor = TypeDescriptor.GetDefaultEvent(repeater);
                    if (defaultEventDescriptor != null)
                    {
                        eventProperty = eps.GetEventProperty(defaultEventDescriptor);
                    }
                    // If there is no default event or its property can't be written, the method
                    // leaves before any transaction exists.
                    if (eventProperty == null || eventProperty.IsReadOnly)
                    {
                        return;
                    }

                    try
                    {
                        if (host != null)
                        {
                            // The handler assignment below runs inside this transaction, so the
                            // designer records it as one action.
                            transaction = host.CreateTransaction("AddHandler_RepeaterControl.CurrentItemIndexChanged");
                        }
                    }
                    catch (CheckoutException cex)
                    {
                        // A checkout the user cancelled ends the action quietly; any other
                        // checkout failure propagates.
                        if (cex == CheckoutException.Canceled)
                        {
                            return;
                        }
                        else throw;
                    }

                    // This is the name of the handler currently bound to the default event, or
                    // empty if none is bound.
                    handlerName = Convert.ToString(eventProperty.GetValue(repeater));
                    if (string.IsNullOrEmpty(handlerName))
                    {
                        addedHandler = true;
                        // With nothing bound, a fresh unique method name is generated and is
                        // assigned below.
                        handlerName = eps.CreateUniqueMethodName(repeater, defaultEventDescriptor);
                    }
                    else
                    {
                        System.Collections.IEnumerator methodsEnumerator = null;
                        // A bound name is treated as new unless it matches a method already
                        // compatible with the event. Only a match skips the assignment.
                        addedHandler = true;
                        try
                        {
                            methodsEnumerator = eps.GetCompatibleMethods(defaultEventDescriptor).GetEnumerator();
                            while (methodsEnumerator.MoveNext())
                            {
                                String methodName = Convert.ToString(methodsEnumerator.Current);
                                if (handlerName == methodName)
                                {
                                    addedHandler = false;
                                    break;
                                }
                            }
                        }
                        finally
                        {
                            // The enumerator is disposed only when it supports IDisposable.
                            if (methodsEnumerator is IDisposable)
                                (methodsEnumerator as IDisposable).Dispose();
                        }
                    }
                    if (addedHandler && eventProperty != null)
                    {
                        eventProperty.SetValue(repeater, handlerName);
                    }
                }
                catch (InvalidOperationException)
                {
                    if (transaction != null)
                    {
                        // An InvalidOperationException undoes the transaction and is swallowed.
                        // Nulling the transaction keeps the finally block from committing it.
                        transaction.Cancel();
                        transaction = null;
                    }
                }
                finally
                {
                    if (transaction != null)
                    {
                        // A transaction that wasn't cancelled is committed here.
                        transaction.Commit();
                    }
                }

                // The code view opens whether the handler was new or reused, as long as a name and
                // an event were found.
                if (handlerName != null && defaultEventDescriptor != null)
                {
                    eps.ShowCode(repeater, defaultEventDescriptor);
                }
            }
        }

        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            // The handlers are attached after base.Initialize, which makes this.Control available.
            this.Control.ControlAdded += new System.Windows.Forms.ControlEventHandler(ChildControlAdded);
            this.Control.ControlRemoved += new System.Windows.Forms.ControlEventHandler(ChildControlRemoved);
        }

        protected override void OnPaintAdornments(System.Windows.Forms.PaintEventArgs pe)
        {
            // The hint is drawn only while the item is empty.
            if (this.Control.Controls.Count == 0)
            {
                pe.Graphics.DrawString("Drag item", SystemFonts.DefaultFont, SystemBrushes.ControlText, this.Control.ClientRectangle);
            }
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                RepeaterControl repeater = (RepeaterControl)this.Control.Parent;
                // A vertical layout allows resizing only from the bottom edge (height), and a
                // horizontal layout only from the right edge (width). Any other style offers no
                // handles.
                if (repeater.LayoutStyle == RepeaterControlLayoutStyles.Vertical)
                {
                    return SelectionRules.BottomSizeable;
                }
                else if (repeater.LayoutStyle == RepeaterControlLayoutStyles.Horizontal)
                {
                    return SelectionRules.RightSizeable;
                }
                else return SelectionRules.None;
            }
        }
    }
}
