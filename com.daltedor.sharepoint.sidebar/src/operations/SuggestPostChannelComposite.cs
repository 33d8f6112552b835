/*
 * Builds a prompt panel, placed in the sidebar status panel's user-prompt area, that offers to
 * send the current email as a post to a Teams channel. The constructor attaches the composite to
 * that area and builds every child widget at once. showPannel must then be called so the status
 * panel displays it. A clickable banner label opens a SimpleMentionDialog for the stored channel
 * and email. Two nested listener classes recolor the banner on hover and on press.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.mentions;
using com.daltedor.social;
using global::java.util.logging;
using global::org.eclipse.swt;
using global::org.eclipse.swt.custom;
using global::org.eclipse.swt.events;
using global::org.eclipse.swt.graphics;
using global::org.eclipse.swt.layout;
using global::org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class SuggestPostChannelComposite : Composite
	{
		private static Logger Log;

		/// <summary>
		/// Supplies the status panel used as parent and for display, and is handed on to the
		/// mention dialog.
		/// </summary>
		private SideBarViewPart _sidebar;

		/// <summary>
		/// The channel and email are not used by the panel itself; they are passed unchanged to
		/// SimpleMentionDialog when the banner is released.
		/// </summary>
		private readonly IOffice365TeamChannel _channel;

		private readonly EmailDetails _email;
		
		/// <summary>
		/// The parent comes from the sidebar's status panel, so sidebar must be non-null and
		/// already have that panel. All widgets are built here, before any showPannel call.
		/// </summary>
		public SuggestPostChannelComposite(SideBarViewPart sidebar, IOffice365TeamChannel channel, EmailDetails email)
			: base(sidebar.getStatusPanel().geUserPromptPanel(), 0)
		{
			_sidebar = sidebar;
			_channel = channel;
			_email = email;
			createSendPostUserPrompt();
		}
		
		/// <summary>
		/// Asks the status panel to show this composite as its current user prompt; nothing is
		/// visible until this runs.
		/// </summary>
		public virtual void showPannel()
		{
			_sidebar.getStatusPanel().showUserPrompt(this);
		}
		
		private Composite createSendPostUserPrompt()
		{
			// The normal banner color is 87,89,166, and the lighter 98,100,177 serves both hover
			// and press. SWT colors hold OS resources, so all three colors created here are passed
			// to ensureDisposed with this composite as owner.
			Color color = new Color(Display.getCurrent(), 87, 89, 166);
			Color color2 = new Color(Display.getCurrent(), 98, 100, 177);
			setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			// The outer grid has three columns, with every margin and spacing set to zero so the
			// banner sits flush against the panel edges.
			GridLayout gridLayout = new GridLayout(3, false);
			gridLayout.marginHeight = gridLayout.marginWidth = gridLayout.marginTop = gridLayout.marginBottom = gridLayout.verticalSpacing = gridLayout.horizontalSpacing = 0;
			setBackground(JUIUtil.getAppBackground());
			setLayout(gridLayout);
			// The banner container fills its cell and takes the normal color, so the area around
			// the label matches the label.
			Composite composite = new Composite(this, 16777224);
			((Control)composite).setBackground(color);
			((Control)composite).setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			GridLayout gridLayout10 = new GridLayout(1, true);
			gridLayout10.marginHeight = gridLayout10.marginWidth = gridLayout10.marginTop = gridLayout10.marginBottom = gridLayout10.verticalSpacing = gridLayout10.horizontalSpacing = 0;
			composite.setLayout(gridLayout10);
			CLabel cLabel = new CLabel(composite, SWT.CENTER | SWT.SHADOW_OUT);
			GridData gridData = new GridData(SWT.FILL, SWT.FILL, true, true);
			// The height hint goes through JUIUtil.scale so the 50-unit banner grows with display
			// scaling.
			gridData.heightHint = JUIUtil.scale(50);
			((Control)cLabel).setLayoutData(gridData);
			cLabel.setBackground(color);
			((Control)cLabel).setForeground(JUIUtil.getAppBackground());
			cLabel.setImage(FabricImages.PostUpdate.getImage());
			cLabel.setText(JTextUtil.nullToEmpty(SideBarMessages.SuggestSendTeamsPostButton));
			((Control)cLabel).setCursor(Display.getCurrent().getSystemCursor(SWT.CURSOR_HAND));
			((Control)composite).setCursor(Display.getCurrent().getSystemCursor(SWT.CURSOR_HAND));
			((Control)cLabel).addMouseListener(new SuggestPostChannelComposite.SendPostClickListener(this, cLabel, color, color2));
			// The label and its container share one hover listener instance. Entering either one
			// paints both in the lighter color, and leaving either restores both.
			SuggestPostChannelComposite.SendPostHoverListener hoverListener = new SuggestPostChannelComposite.SendPostHoverListener(this, cLabel, color2, composite, color);
			((Control)cLabel).addMouseTrackListener(hoverListener);
			((Control)composite).addMouseTrackListener(hoverListener);
			// The second column is a two-column, equal-width row holding the Teams icon,
			// right-aligned, beside the explanatory text, left-aligned, so the two meet at the
			// row's center.
			Composite composite2 = new Composite(this, SWT.NONE);
			((Control)composite2).setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			GridLayout gridLayout17 = new GridLayout(2, true);
			gridLayout17.marginHeight = gridLayout17.marginWidth = gridLayout17.marginTop = gridLayout17.marginBottom = gridLayout17.verticalSpacing = gridLayout17.horizontalSpacing = 0;
			composite2.setLayout(gridLayout17);
			Label iconLabel = new Label(composite2, SWT.NONE);
			iconLabel.setImage(FabricImages.TeamsLogo16.getImage());
			GridData gridData2 = new GridData(SWT.RIGHT, SWT.CENTER, false, true);
			((Control)iconLabel).setLayoutData(gridData2);
			Color color3 = new Color(Display.getCurrent(), 38, 185, 100);
			((Control)iconLabel).setForeground(color3);
			JUIUtil.ensureDisposed(this, color);
			JUIUtil.ensureDisposed(this, color2);
			JUIUtil.ensureDisposed(this, color3);
			CLabel cLabel2 = new CLabel(composite2, 8388608);
			GridData gridData3 = new GridData(SWT.LEFT, SWT.CENTER, true, true);
			gridData3.heightHint = 50;
			((Control)cLabel2).setLayoutData(gridData3);
			cLabel2.setText(JTextUtil.nullToEmpty(SideBarMessages.SuggestSendTeamsPostText));
			// Returns this composite itself; the constructor ignores the result.
			return this;
		}
		
		static SuggestPostChannelComposite()
		{
			Log = Logger.getLogger(typeof(SuggestPostChannelComposite).FullName);
		}
		
		internal class SendPostClickListener : MouseAdapter
		{
			internal readonly SuggestPostChannelComposite _owner;
			
			private readonly CLabel _label;
			
			private readonly Color _normalColor;
			
			private readonly Color _pressedColor;
			
			internal SendPostClickListener(SuggestPostChannelComposite owner, CLabel label, Color normalColor, Color pressedColor)
			{
				_owner = owner;
				_label = label;
				_normalColor = normalColor;
				_pressedColor = pressedColor;
			}
			
			/// <summary>
			/// Restores the normal color, then opens a new SimpleMentionDialog built from the
			/// owner's sidebar, channel and email, so each release opens a fresh dialog.
			/// </summary>
			public override void mouseUp(MouseEvent e)
			{
				_label.setBackground(_normalColor);
				
				var dialog = new SimpleMentionDialog(_owner._sidebar, _owner._channel, _owner._email);
				((global::org.eclipse.jface.window.Window)dialog).open();
			}
			
			public override void mouseDown(MouseEvent e)
			{
				_label.setBackground(_pressedColor);
			}
		}

		internal class SendPostHoverListener : MouseTrackAdapter
		{
			internal readonly SuggestPostChannelComposite _owner;
			
			private readonly CLabel _label;
			
			private readonly Color _hoverColor;
			
			private readonly Composite _container;
			
			private readonly Color _normalColor;
			
			internal SendPostHoverListener(SuggestPostChannelComposite owner, CLabel label, Color hoverColor, Composite container, Color normalColor)
			{
				_owner = owner;
				_label = label;
				_hoverColor = hoverColor;
				_container = container;
				_normalColor = normalColor;
			}
			
			/// <summary>
			/// Example: the pointer moves onto the label, and label and container both turn
			/// 98,100,177. Moving off either one returns both to 87,89,166.
			/// </summary>
			public override void mouseEnter(MouseEvent e)
			{
				_label.setBackground(_hoverColor);
				((Control)_container).setBackground(_hoverColor);
			}
			
			public override void mouseExit(MouseEvent e)
			{
				_label.setBackground(_normalColor);
				((Control)_container).setBackground(_normalColor);
			}
		}
	}
}
