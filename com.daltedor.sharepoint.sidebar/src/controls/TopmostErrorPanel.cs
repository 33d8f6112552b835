/*
 * Provides a base panel that registers itself as an error handler with the sidebar. When an error
 * with the TOPMOST style arrives, the subclass fills in its content through onHandleError, and the
 * panel then becomes the top control of its stacking parent. A refusal from the subclass leaves
 * the display unchanged and reports the error as unhandled.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.controls
{
	[global::IKVM.Attributes.Implements(new global::System.String[] {"com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler"})]
	public abstract class TopmostErrorPanel : global::com.daltedor.common.controls.TightContainer, global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler
	{
		// Set once in the constructor and read through the _sidebar property.
		internal global::com.daltedor.sharepoint.sidebar.SideBarViewPart _sidebarField;

		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 138, 130, 120, 104, 111})]
		public TopmostErrorPanel(global::com.daltedor.common.controls.StackLayoutContainer parent, global::com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar)
			: base(parent, 0, 1, global::com.daltedor.common.JUIUtil.scale(3), global::com.daltedor.common.JUIUtil.scale(5))
		{
			this._sidebarField = sidebar;
			// Registers this panel as an error handler, then adds whatever addErroHandler returns
			// to the sidebar as a dispose listener.
			sidebar.addDisposeListener(sidebar.addErroHandler(this));
		}
		


		[global::IKVM.Attributes.LineNumberTable(new byte[] {159, 136, 98, 117, 105, 146})]
		public virtual global::System.Boolean handleError(global::System.String title, global::System.String msg, global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler.ErrorStyle style, global::System.Exception ex, global::System.Boolean moreDetails)
		{
			// Errors of any other style are declined before the subclass sees them.
			if (style != global::com.daltedor.sharepoint.sidebar.extensions.SidebarErrorHandler.ErrorStyle.TOPMOST)
			{
				return false;
			}
			else if (!this.onHandleError(title, msg, ex))
			{
				return false;
			}
			else
			{
				// Lays out the content before raising the panel. The cast assumes the parent is
				// still the StackLayoutContainer passed to the constructor.
				this.layout(true, true);
				((global::com.daltedor.common.controls.StackLayoutContainer)this.getParent()).setTopControl(this);
				// Returns true after showing the panel, so callers know the error was handled.
				return true;
			}
		}
		

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Protected | global::IKVM.Attributes.Modifiers.Final)]
		protected internal virtual global::com.daltedor.sharepoint.sidebar.SideBarViewPart _sidebar
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return this._sidebarField;
			}
			[global::IKVM.Attributes.HideFromJava]
			private set
			{
				this._sidebarField = value;
			}
		}

		// Called only for TOPMOST errors; returning false keeps the panel from being shown.
		protected internal abstract bool onHandleError(System.String str1, System.String str2, System.Exception t);
	}
}
