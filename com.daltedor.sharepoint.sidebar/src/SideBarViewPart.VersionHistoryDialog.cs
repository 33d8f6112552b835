using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory;
using com.daltedor.sharepoint.sidebar.toolkit;
using Obvaro.SDK;
using org.eclipse.swt;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
	public partial class SideBarViewPart : org.eclipse.ui.part.ViewPart, com.daltedor.sharepoint.sidebar.plugins.SidebarPluginContext, com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener, com.daltedor.sharepoint.sidebar.extensions.JobProgressUI.ProgressUIProvider, com.daltedor.common.Disposable, org.eclipse.ui.services.IDisposable, com.daltedor.sharepoint.sidebar.properties.form.PropertiesTabContainer.PropertiesTabListener, com.daltedor.sharepoint.sidebar.properties.PropertyChangedListener, com.daltedor.sharepoint.sidebar.properties.PropertiesHolderViewPart, com.daltedor.sharepoint.sidebar.ILicenseChanged, org.eclipse.ui.ISizeProvider, com.daltedor.sharepoint.sidebar.IUIWidgetsHandler, com.daltedor.sharepoint.sidebar.FocusHandler
	{
		internal partial class VersionHistoryDialog : org.eclipse.jface.dialogs.Dialog
		{
			/// <summary>
			/// Static entry point that lets code outside the dialog refresh the version list
			/// without reaching the private method.
			/// </summary>
			internal static void callUpdateVersions(VersionHistoryDialog sbvpvhd)
			{
				sbvpvhd.updateVersions();
			}

			public override bool close()
			{
				// The owner's reference to this dialog is cleared before the shell closes, so the
				// owner does not keep a dialog that has been closed.
				this_0._versionHistoryDialog = null;
				return base.close();
			}

			private void updateVersions()
			{
				_vhc.updateVersions();
			}

			protected internal override void configureShell(org.eclipse.swt.widgets.Shell shell)
			{
				base.configureShell(shell);
				((org.eclipse.swt.widgets.Widget)shell).setData(ikvm.@internal.ClassLiteral<SideBarViewPart>.Value.getName(), (object)this_0);
				((org.eclipse.swt.widgets.Decorations)shell).setText(SideBarMessages.VersionHistory);
				((org.eclipse.swt.widgets.Decorations)shell).setImage(com.daltedor.common.FabricImages.NewVersion.getImage());
				// Sizing is posted to run after the current UI work, so it is applied after the
				// dialog has computed its initial size and is not overridden by it.
				JUIUtil.asyncExec((java.lang.Runnable)new ShellSizer(this, shell));
			}

			protected internal override org.eclipse.swt.widgets.Control createButtonBar(org.eclipse.swt.widgets.Composite parent)
			{
				// Returning null means the dialog has no button bar and no OK or Cancel buttons;
				// the window's close control closes it.
				return null;
			}

			protected internal override org.eclipse.swt.widgets.Control createDialogArea(org.eclipse.swt.widgets.Composite parent)
			{
				org.eclipse.swt.widgets.Composite composite = (org.eclipse.swt.widgets.Composite)base.createDialogArea(parent);
				composite.setLayout((org.eclipse.swt.widgets.Layout)new org.eclipse.swt.layout.GridLayout());
				TightContainer tightContainer = new TightContainer((org.eclipse.swt.widgets.Composite)(object)composite, SWT.NONE, 2, false, 0, 0);
				((org.eclipse.swt.widgets.Control)tightContainer).setLayoutData((object)new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.CENTER, true, false));
				// The tight container's own layout is changed here, so it must be a GridLayout or
				// the cast fails.
				org.eclipse.swt.layout.GridLayout gridLayout = (org.eclipse.swt.layout.GridLayout)(object)((org.eclipse.swt.widgets.Composite)tightContainer).getLayout();
				gridLayout.horizontalSpacing = 3;
				org.eclipse.swt.widgets.Label label = new org.eclipse.swt.widgets.Label((org.eclipse.swt.widgets.Composite)(object)tightContainer, SWT.NONE);
				label.setImage(_item.getImage(com.daltedor.common.ImgType.General));
				org.eclipse.swt.widgets.Label label2 = new org.eclipse.swt.widgets.Label((org.eclipse.swt.widgets.Composite)(object)tightContainer, SWT.NONE);
				((org.eclipse.swt.widgets.Control)label2).setLayoutData((object)new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
				// The name is given to the ellipsis helper rather than set directly, so the helper
				// can shorten it when the label is narrower than the text.
				AutoEllipsisListener.addAutoEllipsis((org.eclipse.swt.widgets.Control)(object)label2, ((com.daltedor.sharepoint.view.ViewItem)_item).getName());
				TightContainer tightContainer2 = new TightContainer((org.eclipse.swt.widgets.Composite)(object)composite, SWT.NONE);
				((org.eclipse.swt.widgets.Control)tightContainer2).setLayoutData((object)new org.eclipse.swt.layout.GridData(SWT.FILL, SWT.FILL, true, true));
				((org.eclipse.swt.widgets.Composite)tightContainer2).setLayout((org.eclipse.swt.widgets.Layout)new org.eclipse.swt.layout.FillLayout());
				// The version list fills the lower container; updateVersions calls it, so it must
				// be created before any refresh.
				_vhc = new VersionHistoryControl((org.eclipse.swt.widgets.Composite)(object)tightContainer2, _item, this_0);
				return (org.eclipse.swt.widgets.Control)(object)composite;
			}

			/// <summary>
			/// Resizable so the user can enlarge the version list; the name label re-ellipsizes
			/// when its width changes.
			/// </summary>
			protected internal override bool isResizable()
			{
				return true;
			}

			/// <summary>
			/// Runnable that sets the shell to a fixed base size of 450 by 358, scaled through
			/// JUIUtil.scale.
			/// </summary>
			internal class ShellSizer : java.lang.Object, java.lang.Runnable
			{
				internal VersionHistoryDialog _dialog;

				private org.eclipse.swt.widgets.Shell _shell;

				internal ShellSizer(VersionHistoryDialog dialog, org.eclipse.swt.widgets.Shell shell)
				{
					this._dialog = dialog;
					this._shell = shell;
				}

				public virtual void run()
				{
					((org.eclipse.swt.widgets.Control)_shell).setSize(JUIUtil.scale(450), JUIUtil.scale(358));
				}
			}
		}

		public class ViewsMenuListener : SideBarViewPart.ActionsProviderMenuListener
		{
			internal SideBarViewPart _outer;

			/// <summary>
			/// The sidebar is given to the base listener and also kept here, so the actions factory
			/// can be built from it.
			/// </summary>
			public ViewsMenuListener(SideBarViewPart sbvp)
				: base(sbvp)
			{
				_outer = sbvp;
			}

			protected internal override DropMenuSingleButtonActionBase.IActionsProvider createActionsProvider()
			{
				return new ViewsActionsFactory(_outer);
			}
		}

		public interface ISidebarTest
		{
			void setSidebar(ISidebar sidebar);
		}
	}
}
