/*
 * Provides an abstract base for sidebar context-menu actions that binds each action to a sidebar
 * view part and a menu group. The constructor sets the action id to the runtime class name and
 * sets the text only for a non-empty name. Execution flows through trackedRun, which calls the
 * subclass's doRun and reports any exception through the sidebar instead of letting it propagate.
 * Subclasses supply doRun, getViewItems and isEnabled, and reach user operations through the
 * stored sidebar part.
 */
using System;
using java.util.logging;
using com.daltedor.sharepoint.sidebar.actions;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {
       "com.daltedor.sharepoint.sidebar.actions.ContextMenuAction"})]
    
    public abstract class SidebarAction : global::com.daltedor.sharepoint.sidebar.actions.TrackableAction, global::com.daltedor.sharepoint.sidebar.actions.ContextMenuAction, global::org.eclipse.jface.action.IAction
    {
        // Class-wide logger named after this type's full name and created once, during type
        // initialization.
        private static Logger Log;
        // Set by the constructor and read by _sidebar, getUserOperations and trackedRun, so a null
        // part breaks all three.
        internal SideBarViewPart sidebarPart;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private string _menuGroup;
        private static global::ikvm.@internal.CallerID callerId;

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 137, 103, 26})]
        static SidebarAction()
        {
            // Getting the logger calls getCallerId, so the shared caller id is created here,
            // before any instance exists.
            Log = Logger.getLogger(typeof(SidebarAction).FullName, getCallerId());
        }
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Protected | global::IKVM.Attributes.Modifiers.Final)]
        protected internal SideBarViewPart _sidebar
        {
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            get
            {
            	return sidebarPart;
            }
            [global::IKVM.Attributes.HideFromJavaAttribute()]
            private set
            {
            	sidebarPart = value;
            }
        }
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.lang.Throwable"})]
        protected internal abstract void doRun();
        public abstract global::com.daltedor.sharepoint.view.ViewItem[] getViewItems();
        public abstract override bool isEnabled();
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 135, 162, 137, 104, 104, 114, 105, 106})]
        public SidebarAction(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, string name, string menuGroup)
        {
            this.sidebarPart = sidebar;
            this._menuGroup = menuGroup;
            // The id is the concrete subclass's class name, so every instance of the same subclass
            // gets the same id.
            base.setId(global::java.lang.Object.instancehelper_getClass(this).getName());
            // Text is set only when JTextUtil.notEmpty accepts the name, and the two-argument
            // constructor passes an empty string here.
            if (global::com.daltedor.common.JTextUtil.notEmpty(name))
            {
                base.setText(name);
            }
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 135, 66, 112})]
        public SidebarAction(global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, string menuGroup) : 
                this(sidebar, "", menuGroup)
        {
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(42)]
        protected internal global::com.daltedor.sharepoint.sidebar.SidebarUserOperations getUserOperations()
        {
            // Delegates to the sidebar part given at construction.
            return this.sidebarPart.getUserOperations();
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 131, 162, 111})]
        public virtual void setDisabledImageDescriptor(string imageKey)
        {
            // Turns the image key into a disabled-state descriptor through FabricImages before
            // passing it to the base action.
            base.setDisabledImageDescriptor(global::com.daltedor.common.FabricImages.getDisabledDescriptor(imageKey));
        }
        [global::IKVM.Attributes.LineNumberTableAttribute(52)]
        public virtual string getMenuGroup()
        {
            return this._menuGroup;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 127, 130, 155, 98, 152})]
        protected internal sealed override void trackedRun()
        {
            try
            {
                this.doRun();
            }
            catch (global::System.Exception x)
            {
                // The caught exception is mapped first, and the mapped form is what getMoreDetails
                // formats.
                global::System.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(x, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                // The failure is shown in the sidebar and then swallowed, so callers of trackedRun
                // never receive it.
                this.sidebarPart.showError(global::com.daltedor.common.JTextUtil.getMoreDetails(ex, ""), true);
            }
        }
        internal static global::ikvm.@internal.CallerID getCallerId()
        {
            // Created on the first call and reused on every later call.
            if ((object)callerId == null)
            {
                callerId = new SidebarAction.CallerIdImpl();
            }
            return callerId;
        }
        private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
