/*
 * Serves as the base for a sidebar panel that stacks a loading indicator over a full view and
 * moves between minimized (1), summary (2) and full (4) view states. The constructor builds the
 * full-view container, asks the subclass for its title composite and creates the loading label;
 * showLoadingIndicator then flips which of the two is on top. setState computes a height for the
 * requested state, notifies registered PropertyChangeListeners with a COMPONENT_CHANGE event,
 * records the state and refreshes the size button. The size button stores the next state in its
 * data, and SizeButtonMouseListener reads that value back and passes it to setState.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
using ikvm.@internal;
using java.beans;
using java.lang;
using java.util;

using IConfigurationProvider = com.daltedor.sharepoint.sidebar.extensions.IConfigurationProvider;
namespace com.daltedor.sharepoint.social.profile.sidebar
{

	using SWT = org.eclipse.swt.SWT;
	using Image = org.eclipse.swt.graphics.Image;
	using ISelection = org.eclipse.jface.viewers.ISelection;
	using MouseAdapter = org.eclipse.swt.events.MouseAdapter;
	using MouseEvent = org.eclipse.swt.events.MouseEvent;
	using MouseListener = org.eclipse.swt.events.MouseListener;
	using GridData = org.eclipse.swt.layout.GridData;
	using FormAttachment = org.eclipse.swt.layout.FormAttachment;
	using FormData = org.eclipse.swt.layout.FormData;
	using Control = org.eclipse.swt.widgets.Control;
	using Label = org.eclipse.swt.widgets.Label;
	using Widget = org.eclipse.swt.widgets.Widget;
	using Composite = org.eclipse.swt.widgets.Composite;

	
	public abstract class BaseSelectionUI : StackLayoutContainer, com.daltedor.sharepoint.sidebar.extensions.IntegratedExpandableComponent
	{

		internal IConfigurationProvider configProvider;

		private List _changeListeners;
		protected internal LoadingLabel _loadingControl;
		protected internal Composite _titleControl;
		protected internal TightContainer _fullviewWrap;
		protected internal Composite _wrap;
		protected internal Label _btnSize;
		protected internal int _currentViewStatus;
		internal bool openMinimized;
		internal MouseAdapter sizeButtonListener;



		
		protected internal abstract Composite createTitleComposite(Composite c);

		

		
		public abstract string getLoadingContolMessage();
		public abstract Image getLoadingControlImage();
		public abstract void setContext(ISelection selection);

		public virtual void setState(int status)
		{
			// -1 means no explicit choice and is replaced by the configured default; the mouse
			// listener passes -1 when the button carries no data.
			if (status == -1)
			{
				status = BizcardConfig.getDefaultViewStatus();
			}
			int height = -1;
			switch (status)
			{
			// The full-view height falls back in three steps: the configured full-view height,
			// then getViewHeight(4), then a value derived from the wrap's client area. For
			// example, with a 600-pixel client area and a summary height of 100, max(300, 200)
			// gives 300, min(600, 300) keeps 300, and the cap at scale(480) leaves 300 when that
			// scales to 480.
			case 4:
				height = this.configProvider.getPeopleFullViewHeight();
				if (height == -1)
				{
					height = this.getViewHeight(4);
				}
				if (height == -1)
				{
					height = Math.min(this._wrap.getClientArea().height, Math.max(this._wrap.getClientArea().height / 2, this.getViewHeight(2) * 2));
					height = Math.min(JUIUtil.scale(480), height);
				}
				break;
			case 1:
			case 2:
				height = this.getViewHeight(status);
				break;
			}
			// Listeners are told before _currentViewStatus changes, so getState inside a listener
			// still returns the previous state. The event carries the new status in its old-value
			// slot and the height in its new-value slot.
			this.firePropertyChanged(new PropertyChangeEvent(this, "COMPONENT_CHANGE", Integer.valueOf(status), Integer.valueOf(height)));
			this._currentViewStatus = status;
			// This call must follow the assignment above, because the button reads the current
			// state to pick the next one.
			this.updateViewStatusButton();
		}

		
		protected internal virtual int getFullViewTopMargin()
		{
			return JUIUtil.scale(3);
		}

		
		protected internal virtual bool setTitleLayoutData()
		{
			return true;
		}

		private LoadingLabel createLoadingControl(Composite parent)
		{
			// The animated loader image is read as a stream from the SocialImages class resources
			// and shown with the subclass's message and image.
			return new LoadingLabel(parent, SWT.NONE, this.getLoadingContolMessage(), Constants.getStream(ClassLiteral<SocialImages>.Value, "", "AjaxLoader.Animated", ".gif"), this.getLoadingControlImage());
		}

		protected internal virtual void setBackroundColor()
		{
			JUIUtil.setBackroundRecurse(this, JUIUtil.getAppBackground());
		}

		protected internal virtual Image getMinimizeImage()
		{
			return FabricImages.Collapse.getImage();
		}

		protected internal virtual Image getRestoreImage()
		{
			return FabricImages.Expand.getImage();
		}

		protected internal virtual int getNextStatus(int status)
		{
			// Toggles between minimized and summary; any other state is rejected with a
			// RuntimeException.
			switch (status)
			{
			case 1:
				return 2;
			case 2:
				return 1;
			default:
				string s = "State can be either minimized or summary";
				throw new RuntimeException(s);
			}
		}

		private Image getImageForViewStatus(int status)
		{
			switch (status)
			{
			case 1:
				return this.getMinimizeImage();
			case 2:
				return this.getRestoreImage();
			default:
				string s = "State can be either minimized or summary";
				throw new RuntimeException(s);
			}
		}

		private static string getToolTipTextForViewStatus(int status)
		{
			switch (status)
			{
			case 1:
				return Messages.PeopleSelectionUI_Minimize;
			case 2:
				return Messages.PeopleSelectionUI_ShowSummary;
			default:
				string s = "State can be either minimized or summary";
				throw new RuntimeException(s);
			}
		}

		protected internal virtual void setImageButtonUI(Control control, MouseListener handler)
		{
			control.addMouseListener(handler);
			control.setCursor(this.getDisplay().getSystemCursor(SWT.CURSOR_HAND));
		}

		protected internal virtual int getMinimizedViewHeight()
		{
			return BizcardConfig.getMinimizedViewHeight();
		}

		protected internal virtual int getShortViewHeight()
		{
			return BizcardConfig.getShortViewHeight();
		}

		public virtual int getViewHeight(int status)
		{
			switch (status)
			{
			case 1:
				return this.getMinimizedViewHeight();
			case 2:
				return this.getShortViewHeight();
			default:
				string s = "State can be either minimized or summary";
				throw new RuntimeException(s);
			}
		}

		public virtual void firePropertyChanged(PropertyChangeEvent evt)
		{
			Iterator iterator = this._changeListeners.iterator();
			while (iterator.hasNext())
			{
				PropertyChangeListener propertyChangeListener = (PropertyChangeListener)iterator.next();
				propertyChangeListener.propertyChange(evt);
			}
		}

		protected internal virtual void updateViewStatusButton()
		{
			if (JUIUtil.isDisposedOrNull(this._btnSize))
			{
				return;
			}
			// The button shows the state it will switch to, not the current one. In summary (2) it
			// stores 1 and shows the collapse image with the minimize tooltip.
			int status = this.getNextStatus(this._currentViewStatus);
			this._btnSize.setData(Integer.valueOf(status));
			this._btnSize.setImage(this.getImageForViewStatus(status));
			this._btnSize.setToolTipText(getToolTipTextForViewStatus(status));
		}

		public BaseSelectionUI(Composite parent, int style, Composite wrap, bool openMinimized)
			: base(parent, style)
		{
			this.configProvider = ExtensionsHelper.getConfigurationProvider();
			this._currentViewStatus = -1;
			this._wrap = wrap;
			this._changeListeners = new ArrayList();
			this.openMinimized = openMinimized;
			// A panel opened minimized starts in state 1; otherwise it starts in summary state 2.
			this._currentViewStatus = ((!this.openMinimized) ? 2 : 1);
			if (this._currentViewStatus == -1)
			{
				this._currentViewStatus = BizcardConfig.getDefaultViewStatus();
			}
			// The full-view container gets 5 scaled pixels between rows. It becomes the top
			// control right away, and the subclass builds its title inside it.
			this._fullviewWrap = new TightContainer(this, SWT.NONE, 1, true, this.getFullViewTopMargin(), 0, 0, 0);
			this._fullviewWrap.setVerticalSpacing(JUIUtil.scale(5));
			this.sizeButtonListener = new SizeButtonMouseListener(this);
			this.setTopControl(this._fullviewWrap, true);
			// This abstract call is made from the base constructor, so it runs before the subclass
			// constructor body and must not depend on state that body sets.
			this._titleControl = this.createTitleComposite(this._fullviewWrap);
			// Subclasses return false to supply their own layout data. By default the title fills
			// the width, sits at the top and does not grow vertically.
			if (this.setTitleLayoutData())
			{
				this._titleControl.setLayoutData(new GridData(SWT.FILL, SWT.BEGINNING, true, false));
			}
			this._loadingControl = this.createLoadingControl(this);
			// Runs last so the recursive background setting reaches both the title and the loading
			// label created above.
			this.setBackroundColor();
		}

		public static FormData createHorizontalFormData(FormAttachment left, FormAttachment right)
		{
			FormData formData = new FormData();
			// The control is attached to the top edge of the parent. The bottom is left
			// unattached, so its height follows the control's preferred size.
			formData.top = new FormAttachment(0);
			formData.left = left;
			formData.right = right;
			return formData;
		}

		protected internal virtual Label createImageButton(Composite parent, Image image, MouseListener handler)
		{
			Label label = new Label(parent, SWT.SHADOW_OUT);
			label.setImage(image);
			this.setImageButtonUI(label, handler);
			return label;
		}

		protected internal virtual void showLoadingIndicator(bool isLoading)
		{
			if (this.isDisposed())
			{
				return;
			}
			// The stack shows either the loading label or the full view, and the animation runs
			// only while the label is on top.
			Control topControl = isLoading ? (Control)this._loadingControl : this._fullviewWrap;
			this.setTopControl(topControl);
			if (isLoading)
			{
				this._loadingControl.start();
				return;
			}
			this._loadingControl.stop();
		}

		public virtual int getState()
		{
			return this._currentViewStatus;
		}

		public virtual void addPropertyChangeListener(PropertyChangeListener listener)
		{
			this._changeListeners.add(listener);
		}

		public virtual void removePropertyChangeListener(PropertyChangeListener listener)
		{
			this._changeListeners.remove(listener);
		}

		public virtual void refreshIfNeeded()
		{
		}

		public virtual Control getControl()
		{
			return this;
		}

		protected internal IConfigurationProvider _configProvider
		{
			get
			{
				return this.configProvider;
			}
			private set
			{
				this.configProvider = value;
			}
		}

		protected internal bool _openMinimized
		{
			get
			{
				return this.openMinimized;
			}
			private set
			{
				this.openMinimized = value;
			}
		}

		protected internal MouseAdapter _sizeButtonListener
		{
			get
			{
				return this.sizeButtonListener;
			}
			private set
			{
				this.sizeButtonListener = value;
			}
		}

		internal class SizeButtonMouseListener : MouseAdapter
		{
			internal BaseSelectionUI owner;

			internal SizeButtonMouseListener(BaseSelectionUI owner)
			{
				this.owner = owner;
			}

			public override void mouseDown(MouseEvent evt)
			{
				Widget widget = evt.widget;
				object data = ((widget != null) ? widget.getData() : null);
				// A widget without data yields -1, which setState turns into the configured
				// default state.
				object state = ((data != null) ? data : Integer.valueOf(-1));
				this.owner.setState(((Integer)state).intValue());
			}
		}
	}
}
