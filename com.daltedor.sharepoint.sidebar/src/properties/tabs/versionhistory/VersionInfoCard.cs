/*
 * Builds an SWT card for one document version, showing its version number, its comments, its
 * creation date and an action bar inside the base profile card's panel. The constructor only
 * stores the version and creates a VersionActionsProvider bound to this card, and no widgets exist
 * until init() runs. init() calls the base init, derives a smaller font, and then calls
 * afterCreateLabels1, which adds the version label, the comments box and a bottom row with the
 * date and the actions. The date label uses the smaller font, so that font must be set before
 * afterCreateLabels1 runs.
 */
namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
	using JUIUtil = com.daltedor.common.JUIUtil;
	using TightContainer = com.daltedor.common.controls.TightContainer;
	using VersionInfo = com.daltedor.contentlibrary.VersionInfo;
	using ActionsControl = com.daltedor.sharepoint.sidebar.controls.ActionsControl;
	using BaseProfileCard = com.daltedor.sharepoint.sidebar.controls.BaseProfileCard;
	using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
	using BrandingProvider = com.daltedor.sharepoint.sidebar.extensions.BrandingProvider;
	using CardActionsProvider = com.daltedor.sharepoint.sidebar.social.actions.CardActionsProvider;
	using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
	using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;
	using Color = org.eclipse.swt.graphics.Color;
	using Font = org.eclipse.swt.graphics.Font;
	using Image = org.eclipse.swt.graphics.Image;
	using Rectangle = org.eclipse.swt.graphics.Rectangle;
	using SWT = org.eclipse.swt.SWT;
	using MouseAdapter = org.eclipse.swt.events.MouseAdapter;
	using MouseEvent = org.eclipse.swt.events.MouseEvent;
	using MouseListener = org.eclipse.swt.events.MouseListener;
	using FillLayout = org.eclipse.swt.layout.FillLayout;
	using GridData = org.eclipse.swt.layout.GridData;
	using GridLayout = org.eclipse.swt.layout.GridLayout;
	using Composite = org.eclipse.swt.widgets.Composite;
	using Control = org.eclipse.swt.widgets.Control;
	using Label = org.eclipse.swt.widgets.Label;
	using Menu = org.eclipse.swt.widgets.Menu;
	using Scrollable = org.eclipse.swt.widgets.Scrollable;
	using Text = org.eclipse.swt.widgets.Text;
	using Widget = org.eclipse.swt.widgets.Widget;
	using IProfileActionsProvider = com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider;
	using RepeaterItem = com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem;

	public class VersionInfoCard : BaseProfileCard
	{
		/// <summary>
		/// Number of text lines the comments box asks room for, used as a multiplier of its line
		/// height.
		/// </summary>
		private const int numLines = 2;

		private VersionInfo _versionInfo;
		private CardActionsProvider _actionsProvider;
		private Font _smallFont;

		public VersionInfoCard(Composite parent, VersionInfo versionInfo, UserSelectionInfo userInfo, DocumentItem docItem, SideBarViewPart sidebar) : base(userInfo, null, parent)
		{
			this._versionInfo = versionInfo;
			// The provider gets this card and the document and sidebar references, so card actions
			// can reach them later.
			_actionsProvider = new VersionActionsProvider(this, docItem, sidebar);
		}

		public override bool init()
		{
			bool ret = base.init();
			// The font is derived from the card's current font with a size adjustment of -1 and is
			// used only by the date label.
			_smallFont = JUIUtil.resizeFont(getFont(), -1);

			afterCreateLabels1();
			return ret;
		}

		public virtual VersionInfo getVersionInfo()
		{
			return _versionInfo;
		}

		protected internal virtual void afterCreateLabels1()
		{
			// The cast assumes the panel already has a GridLayout; any other layout type makes the
			// cast throw.
			GridLayout gl = (GridLayout)_panel.getLayout();
			gl.verticalSpacing = 3;
			gl.marginRight = 3;
			gl.numColumns = 2;

			createVersionLabel();
			createComments();
			// A two-column row that spans both panel columns, holding the date on the left and the
			// actions on the right.
			TightContainer bottomPanel = new TightContainer(_panel, SWT.NONE, 2, false, 0, 0);
			bottomPanel.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1));
			creatDateControl(bottomPanel);
			createActions(bottomPanel);
			JUIUtil.setCssClassName(bottomPanel, "VersionHistory", true);

			// Forces the panel to recompute sizes now that all children, including the comments
			// box's height hint, are in place.
			this._panel.layout(true);
		}

		private void createVersionLabel()
		{
			TightContainer c = new TightContainer(_panel, BaseProfileCard.STYLE, 2, false, 0, 0);
			// Right-aligned in its single cell of the panel's two-column grid.
			c.setLayoutData(new GridData(SWT.RIGHT, SWT.BEGINNING, false, true));

			Label l = new Label(c, BaseProfileCard.STYLE);
			l.setLayoutData(new GridData(SWT.BEGINNING, SWT.BEGINNING, false, true));
			l.setText(Messages.VersionInfoCard_Version);

			Label v = new Label(c, BaseProfileCard.STYLE);
			GridData gd = new GridData(SWT.RIGHT, SWT.BEGINNING, true, true);
			v.setText(_versionInfo.getVersion());
			v.setFont(BoldFont);
			v.setLayoutData(gd);
			JUIUtil.setCssClassName(c, "VersionHistory", true);
		}

		private void createComments()
		{
			// Read-only and wrapping, with a vertical scrollbar, so long comments scroll inside
			// the fixed height instead of growing the card.
			Text comments = new Text(_panel, SWT.READ_ONLY | SWT.WRAP | SWT.MULTI | SWT.BORDER | SWT.V_SCROLL);
			GridData gd = new GridData(SWT.FILL, SWT.FILL, true, true);
			gd.horizontalSpan = 2;
			comments.setLayoutData(gd);
			// When the branding flag is set, the control's context menu is replaced by a new,
			// empty pop-up menu.
			if (BrandingProvider.hideCopyCommandContextMenu.isTrue())
			{
				comments.setMenu(new Menu(getShell(), SWT.POP_UP));
			}
			// Null comments leave the box empty rather than passing null to setText.
			if (_versionInfo.getComments() != null)
			{
				comments.setText(_versionInfo.getComments());
			}
			comments.pack();
			// The hint is set after pack and the layout data is applied, which works because gd is
			// the same object the control holds. For example, a line height of 15 pixels gives a
			// hint of 30 pixels, so two lines show and the rest scroll.
			gd.heightHint = comments.getLineHeight() * numLines;
			JUIUtil.setCssClassName(comments, "VersionHistory");
		}

		private void creatDateControl(Composite bottomPanel)
		{
			Label dl = new Label(bottomPanel, BaseProfileCard.STYLE);
			dl.setLayoutData(new GridData(SWT.BEGINNING, SWT.BEGINNING, false, true));
			dl.setFont(_smallFont);
			dl.setText(_versionInfo.getCreated());
			JUIUtil.setCssClassName(dl, "VersionHistory");
		}

		private void createActions(Composite bottomPanel)
		{
			ActionsControl c = new ActionsControl(bottomPanel, this, _userInfo, _actionsProvider, false, true, false);
			JUIUtil.setCssClassName(c, "VersionHistory", true);
			// Grabbing extra horizontal space pushes the actions to the right edge of the bottom
			// row.
			c.setLayoutData(new GridData(SWT.RIGHT, SWT.FILL, true, true));
		}

		protected internal override void createPicture(Composite c)
		{
			// With no social server the picture is skipped, leaving its container empty.
			if (UserProfileHelper.noSocialServer())
			{
				return;
			}
			base.createPicture(c);
		}
	}

}
