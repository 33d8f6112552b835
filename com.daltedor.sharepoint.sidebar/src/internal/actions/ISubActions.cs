/*
 * Declares a JFace action that also exposes its text, its image and the provider of the actions
 * listed under a drop-menu button.
 */
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.@internal.actions {
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"org.eclipse.jface.action.IAction"})]
    public interface ISubActions : global::org.eclipse.jface.action.IAction
    {
        string getText();
        global::org.eclipse.swt.graphics.Image getImage();
        global::com.daltedor.sharepoint.sidebar.actions.DropMenuSingleButtonActionBase.IActionsProvider getActionsProvider();
    }
}
