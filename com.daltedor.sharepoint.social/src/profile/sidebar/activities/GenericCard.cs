/*
 * Builds a sidebar card for one activity feed item, and a property on that item picks one of two
 * layouts. The base business-card class drives construction: init adjusts spacing first and then
 * calls base.init, and the overridden hooks (createNameControl, createBizCardLabels,
 * createPicture, createRightPanel, createBottomPanel) decide where the activity text, parameter
 * rows, date label and actions go. Each text control created by those hooks is collected so that
 * setHighlightPattern can push the search string to all of them. A drill-down label in the right
 * panel is shown by mouseEnter and hidden by mouseExit, and nested helper classes send paint,
 * status and click events back to the owning card.
 */
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.actions;
using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
using com.daltedor.utils;
using Obvaro.SDK.Social.Internal;
using java.util;
using List = java.util.List;
using java.util.logging;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    public partial class GenericCard : BaseBizCard, Repeater.IRepeaterDrawHints
    {
        private static Logger Log = Logger.getLogger(typeof(GenericCard).FullName);

        /// <summary>
        /// Feed item whose properties, parameters and actions info drive every layout decision
        /// below; protected internal so subclasses such as content-control overrides can read it.
        /// </summary>
        protected internal IFeedItemView _userActivity;
        /// <summary>
        /// Supplies the drill-down action for the right panel and is handed to the actions control.
        /// </summary>
        private CardActionsProvider _actionsProvider;
        /// <summary>
        /// Stays null when the item has no actions info, and is reset to null when the created
        /// control turned out to hold no actions; CardParamsControlHost checks it before forwarding
        /// status calls.
        /// </summary>
        private ActionsControl _actionsControl;
        /// <summary>
        /// The next three limits are not used by the card itself; createContentControl passes them
        /// unchanged to ActivityControlFactory.
        /// </summary>
        private readonly int maxHeight;
        private readonly int minTextRowsNumber;
        private readonly int maxTextRowsNumber;
        /// <summary>
        /// Set only by populateRightPanel when a drill-down action exists; mouseEnter and mouseExit
        /// toggle the visibility of its parent panel.
        /// </summary>
        private ClickableLabel showMoreButton = null;

        /// <summary>
        /// Raw java List whose elements are cast to Highlightable in setHighlightPattern, so
        /// everything added here must implement that interface.
        /// </summary>
        private List highlightableControls;
        /// <summary>
        /// When non-null, the standard layout shows it as a date label beside the name.
        /// </summary>
        private readonly Date updated;

        /// <summary>
        /// Only stores its arguments; no child controls are built until init runs.
        /// </summary>
        public GenericCard(Composite parent, UserSelectionInfo userInfo, IFeedItemView userActivity, CardActionsProvider actionsProvider, Date updated, int minTextRowsNumber, int maxTextRowsNumber, int maxHeight)
            : base(userInfo, null, parent)
        {
            highlightableControls = new ArrayList();
            _userActivity = userActivity;
            this.updated = updated;
            this.minTextRowsNumber = minTextRowsNumber;
            this.maxTextRowsNumber = maxTextRowsNumber;
            this.maxHeight = maxHeight;
            _actionsProvider = actionsProvider;
        }

        /// <summary>
        /// In the alternative layout, a child item (one with a parent id) gets a 40x40 scaled
        /// picture, tighter margins and a painted border, while a top-level item only gets 4-pixel
        /// top and bottom margins. The standard layout is left as the base sets it. Always returns
        /// true.
        /// </summary>
        public override bool init()
        {
            if (isAlternativeLayout())
            {
                // The cast assumes the base has already installed a GridLayout on the card.
                GridLayout layout = (GridLayout)getLayout();
                if (this._userActivity.getParentId() != null)
                {
                    imageWidth = JUIUtil.scale(40);
                    imageHeight = JUIUtil.scale(40);
                    horizontalIndent = JUIUtil.scale(5);
                    contentPaddingTop = JUIUtil.scale(3);
                    layout.marginLeft = JUIUtil.scale(8);
                    layout.marginRight = JUIUtil.scale(8);
                    // Paints the inset border that sets child items apart inside their parent's
                    // thread.
                    addPaintListener(new CardBorderPainter(this));
                    layout.marginBottom = 0;
                    layout.marginTop = 1;
                }
                else
                {
                    layout.marginTop = 4;
                    layout.marginBottom = 4;
                }
            }
            // Called last, after the spacing fields and margins above have been set.
            base.init();
            return true;
        }

        /// <summary>
        /// The base handles its own labels first; each collected activity control then gets the
        /// same text.
        /// </summary>
        public override void setHighlightPattern(string text)
        {
            base.setHighlightPattern(text);
            Iterator it = highlightableControls.iterator();
            for (; it.hasNext(); )
            {
                Highlightable highlightable = (Highlightable)it.next();
                highlightable.setHighlightedString(text);
            }
        }

        /// <summary>
        /// Read from the item on every call rather than cached, so each hook below sees the current
        /// property value.
        /// </summary>
        protected internal virtual bool isAlternativeLayout()
        {
            return _userActivity.isTrue("PROP_ALTERNATIVE_LAYOUT");
        }

        /// <summary>
        /// In the alternative layout the activity content takes the place of the name in _panel. In
        /// the standard layout the name stays and a date label may follow it.
        /// </summary>
        protected internal override void createNameControl()
        {
            if (isAlternativeLayout())
            {
                createContentActivityControl(_panel);
            }
            else
            {
                base.createNameControl();
                if (updated != null)
                {
                    GridLayout panelLayout = (GridLayout)_panel.getLayout();
                    // One extra grid column keeps the date on the same row as the name, e.g. 2
                    // columns become 3.
                    panelLayout.numColumns = panelLayout.numColumns + 1;
                    StyledLabel label = ActivityControlFactory.createDateLabel(updated, _panel);
                    registerForSearch(label);
                }
            }
        }

        /// <summary>
        /// The content fills the width and is top-aligned; the cast throws InvalidCastException if
        /// createContentControl returns a control that is not Highlightable.
        /// </summary>
        private void createContentActivityControl(Composite parent)
        {
            Control label = createContentControl(parent);
            label.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false));
            highlightableControls.add((Highlightable)label);
        }

        /// <summary>
        /// Order matters: the top parameter rows come first, then the content, then a two-column
        /// row holding the bottom parameters beside the actions. With no bottom parameters that row
        /// is disposed and the actions attach directly to the card, taking the spare width instead.
        /// </summary>
        protected internal override void createBizCardLabels()
        {
            createTopContent(this);
            createContentWithContainer(this);
            TightContainer container = new TightContainer(this, SWT.NONE, 2, false, 0, 0);
            container.setLayoutData(new GridData(SWT.FILL, SWT.BOTTOM, true, false));
            int bottomContentCardinality = createBottomContent(container);
            GridData actionsGD = new GridData(SWT.FILL, SWT.BOTTOM, false, false);
            if (bottomContentCardinality == 0)
            {
                container.dispose();
                container = this;
                actionsGD.grabExcessHorizontalSpace = true;
            }
            createActions(container, actionsGD);
        }

        /// <summary>
        /// Adds one row for each parameter that is an IActivityParamsProvider targeting "Top", with
        /// the default foreground (null) and relative font size 0.
        /// </summary>
        private void createTopContent(Composite c)
        {
            IActivityParam[] firstSeveralLines = _userActivity.getActivityParams();
            foreach (IActivityParam contentParam in firstSeveralLines)
            {
                if (contentParam is IActivityParamsProvider)
                {
                    string target = ((IActivityParamsProvider)contentParam).getTarget();
                    if (target == "Top")
                    {
                        ActivityParamsControlHost control = createActivityParamsControl(c, contentParam, null, 0);
                        highlightableControls.add(control);
                    }
                }
            }
        }

        /// <summary>
        /// Counts the parameters targeting "Bottom" and creates their single-column container
        /// lazily on the first match, so no empty container is left behind. For params Top, Bottom,
        /// Bottom it returns 2, with one container holding two rows drawn in the bottom foreground
        /// at font size -1.
        /// </summary>
        private int createBottomContent(Composite c)
        {
            int cardinality = 0;
            TightContainer container = null;
            IActivityParam[] firstSeveralLines = _userActivity.getActivityParams();
            foreach (IActivityParam contentParam in firstSeveralLines)
            {
                if (contentParam is IActivityParamsProvider && ((IActivityParamsProvider)contentParam).getTarget() == "Bottom")
                {
                    cardinality++;
                    if (container == null)
                    {
                        container = new TightContainer(c, SWT.NONE, 1, false, 0, 0);
                        GridData data = new GridData(SWT.FILL, SWT.BOTTOM, true, false);
                        data.verticalIndent = 2;
                        container.setLayoutData(data);
                    }
                    ActivityParamsControlHost control = createActivityParamsControl(container, contentParam, getBottomContentForeground(), -1);
                    highlightableControls.add(control);
                }
            }
            return cardinality;
        }

        /// <summary>
        /// Creates the actions control only when the item has actions info, then drops it again if
        /// it ended up with no actions. Returns whether a control remains, which callers can use to
        /// know whether any actions are shown.
        /// </summary>
        protected internal virtual bool createActions(Composite parent, GridData data)
        {
            IActionsInfo actionsInfo = _userActivity.getActionsInfo();
            if (actionsInfo != null)
            {
                // The last boolean before actionsInfo is true in the standard layout and false in
                // the alternative one.
                _actionsControl = new CardActionsControl(this, parent, this, _userInfo, _actionsProvider, false, true, true, isAlternativeLayout() == false, actionsInfo);
                GridLayout l = (GridLayout)_actionsControl.getLayout();
                l.marginTop = 0;
                l.marginBottom = 1;
                _actionsControl.setLayoutData(data);
            }
            if (_actionsControl != null && !_actionsControl.hasActions())
            {
                _actionsControl.dispose();
                _actionsControl = null;
            }
            return (_actionsControl != null);
        }

        /// <summary>
        /// Virtual hook for the main activity text; createContentActivityControl requires the
        /// returned control to be Highlightable.
        /// </summary>
        protected internal virtual Control createContentControl(Composite parent)
        {
            return ActivityControlFactory.createActivityControl(parent, 64, _userActivity, minTextRowsNumber, maxTextRowsNumber, maxHeight);
        }

        /// <summary>
        /// Wraps the parameter provider in CardParamsControlHost so the operation status it reports
        /// goes to this card's actions control.
        /// </summary>
        private ActivityParamsControlHost createActivityParamsControl(Composite container, IActivityParam param, Color foreground, int fontRelativeSize)
        {
            IActivityParamsProvider prov = (IActivityParamsProvider)param;
            ActivityParamsControlHost control = new CardParamsControlHost(this, container, 0, prov, foreground, fontRelativeSize);
            GridData data = new GridData(SWT.FILL, SWT.BOTTOM, true, false);
            control.setLayoutData(data);
            return control;
        }

        /// <summary>
        /// The alternative layout gets no bottom panel, because its content is already placed in
        /// _panel by createNameControl.
        /// </summary>
        protected internal override void createBottomPanel()
        {
            if (isAlternativeLayout())
            {
                return;
            }
            base.createBottomPanel();
        }

        /// <summary>
        /// In the standard layout the activity content goes into the bottom panel, after whatever
        /// the base adds.
        /// </summary>
        protected internal override void populateBottomPanel()
        {
            base.populateBottomPanel();
            createContentActivityControl(this._bottomPanel);
        }

        /// <summary>
        /// The status label is always suppressed on activity cards.
        /// </summary>
        protected internal override bool showStatusLabel()
        {
            return false;
        }

        /// <summary>
        /// Only the alternative layout builds a right panel, and with it the drill-down label.
        /// </summary>
        protected internal override void createRightPanel()
        {
            if (isAlternativeLayout())
            {
                base.createRightPanel();
            }
        }

        /// <summary>
        /// The panel width is fixed to the arrow image width plus 4 (a 16-pixel image gives 20),
        /// set as both minimum and hint. An invisible SWT control keeps its layout space, so hiding
        /// and showing the panel on hover does not reflow the card.
        /// </summary>
        protected internal override void populateRightPanel(TightContainer rightPanel)
        {
            Image drillDownImage = Utils.IsRightToLeft() == false ? FabricImages.DrillDownListCollapsed.getImage() : FabricImages.DrillDownListCollapsed_RTL.getImage();
            GridData rightPanelGD = (GridData)rightPanel.getLayoutData();
            int drillDownWidth = drillDownImage.getBounds().width + 4;
            rightPanelGD.minimumWidth = rightPanelGD.widthHint = drillDownWidth;
            IProfileAction action = _actionsProvider.getDrillDownAction(_userInfo, this);
            if (action != null)
            {
                ClickableLabel drillDownLabel = new DrillDownLabel(this, rightPanel, action);
                drillDownLabel.setLayoutData(new GridData(SWT.RIGHT, SWT.CENTER, false, true));
                if (action.getImage() != null)
                {
                    drillDownLabel.setImage(action.getImage().getImage());
                }
                drillDownLabel.setToolTipText(action.getToolTipText());
                drillDownLabel.addSelectionListener(new DrillDownSelectionListener(this, action));
                showMoreButton = drillDownLabel;
            }
            // Starts hidden; mouseEnter reveals it.
            rightPanel.setVisible(false);
        }

        /// <summary>
        /// Activity cards show no job label.
        /// </summary>
        protected internal override Control createJobLabel(Composite parent, Control awareness)
        {
            return null;
        }

        /// <summary>
        /// No picture is made without a social server or when the item sets PROP_NO_IMAGE_LAYOUT.
        /// The alternative layout wraps the picture in a FormLayout composite so the awareness
        /// indicator can overlap it. That indicator is attached at horizontalIndent + imageWidth
        /// from the left (5 + 40 = 45 before scaling) and 2 pixels above the top.
        /// </summary>
        protected internal override void createPicture(Composite parent)
        {
            if (UserProfileHelper.noSocialServer())
            {
                return;
            }
            if (_userActivity.isTrue("PROP_NO_IMAGE_LAYOUT"))
            {
                return;
            }
            Composite imageCellContainer;
            if (isAlternativeLayout())
            {
                Composite c = new Composite(parent, SWT.NONE);
                c.setLayoutData(new GridData(SWT.CENTER, SWT.TOP, false, false));
                c.setLayout(new FormLayout());
                Control awareness = createAwareness(c);
                if (awareness != null)
                {
                    FormData data = new FormData(14, 14);
                    data.left = new FormAttachment(0, horizontalIndent + imageWidth);
                    data.top = new FormAttachment(0, -2);
                    data.height = 18;
                    awareness.setLayoutData(data);
                    // With the indicator placed over the picture cell, the panel next to it needs
                    // no extra indent.
                    _panelHorizontalIndent = 0;
                }
                imageCellContainer = new TightContainer(c, SWT.NONE);
                imageCellContainer.setLayoutData(new FormData());
            }
            else
            {
                imageCellContainer = parent;
            }

            base.createPicture(imageCellContainer);
        }


        /// <summary>
        /// Fills the card's client area with the list background, then draws a shadow-colored
        /// rectangle inset by 7 scaled pixels on the left and 8 on the right (15 - 7). At 100%
        /// scale a 300-wide area gets a border from x 7 with width 285.
        /// </summary>
        private class CardBorderPainter : java.lang.Object, PaintListener
        {
            public CardBorderPainter(GenericCard gc)
            {
                _card = gc;
            }

            public virtual void paintControl(PaintEvent paintEvent)
            {
                Rectangle bounds = _card.getClientArea();
                paintEvent.gc.setBackground(JUIUtil.getSystemColor(SWT.COLOR_LIST_BACKGROUND));
                paintEvent.gc.fillRectangle(bounds);
                bounds.x += JUIUtil.scale(7);
                bounds.width -= JUIUtil.scale(15);
                paintEvent.gc.setForeground(JUIUtil.getSystemColor(SWT.COLOR_WIDGET_NORMAL_SHADOW));
                paintEvent.gc.drawRectangle(bounds);
            }

            internal GenericCard _card;
        }

        /// <summary>
        /// Forwards operation-status calls from parameter rows to the owning card's actions
        /// control.
        /// </summary>
        private class CardParamsControlHost : ActivityParamsControlHost
        {
            public CardParamsControlHost(GenericCard gc, Composite a, int b, IActivityParamsProvider c, Color d, int e)
                : base(a, b, c, d, e)
            {
                _card = gc;
            }

            public override void writeOperationStatus(string arg0, int arg1, int arg2, int arg3, bool arg4)
            {
                if (_card._actionsControl != null)
                {
                    // only if the control is still there - the operation might have been taking its time
                    _card._actionsControl.writeOperationStatus(arg0, arg1, arg2, arg3, arg4);
                }
            }

            public override void hideStatusBarWithTimeout(long arg0)
            {
                if (_card._actionsControl != null)
                {
                    // only if the control is still there - the operation might have been taking its time
                    _card._actionsControl.hideStatusBarWithTimeout(arg0);
                }
            }

            internal GenericCard _card;
        }

        /// <summary>
        /// Records the label's screen bounds at mouse down so that a release is accepted as a click
        /// only inside the area where the press began.
        /// </summary>
        private class DrillDownLabel : ClickableLabel
        {
            public DrillDownLabel(GenericCard gc, Composite a, IProfileAction ipa)
                : base(a)
            {
                _card = gc;
                _action = ipa;
            }

            public override void mouseDown(MouseEvent me)
            {
                Control w = (Control)me.widget;
                Rectangle widgetBounds = w.getBounds();
                // In right-to-left mode local x runs mirrored, so the label's width is converted
                // instead of 0 to get its left screen edge.
                Point p = w.toDisplay(Utils.IsRightToLeft() == false ? 0 : widgetBounds.width, 0);
                boundsOnMouseDown = new Rectangle(p.x, p.y, widgetBounds.width, widgetBounds.height);
                base.mouseDown(me);
            }

            protected internal override Image getHoverImage()
            {
                return _action.getHoverImage();
            }

            /// <summary>
            /// Before any mouse down has been recorded, this falls back to the base hit test.
            /// </summary>
            protected internal override bool findClickTarget(Control @base, Point p, int ancestryClickLevel)
            {
                if (boundsOnMouseDown != null)
                {
                    return boundsOnMouseDown.contains(@base.toDisplay(p));
                }
                return base.findClickTarget(@base, p, ancestryClickLevel);
            }

            internal Rectangle boundsOnMouseDown = null;
            internal GenericCard _card;
            private readonly IProfileAction _action;
        }

        /// <summary>
        /// Runs the drill-down action when the label is selected.
        /// </summary>
        private class DrillDownSelectionListener : SelectionAdapter
        {
            public DrillDownSelectionListener(GenericCard gc, IProfileAction ipa)
            {
                _card = gc;
                _action = ipa;
            }

            public override void widgetSelected(SelectionEvent e)
            {
                _action.run();
            }

            internal GenericCard _card;
            private readonly IProfileAction _action;
        }

        private partial class CardActionsControl : ActionsControl
        {
            /// <summary>
            /// The alternative layout uses the shared more-actions label from the sidebar controls
            /// messages.
            /// </summary>
            protected internal override string getMoreActionText()
            {
                if (_card.isAlternativeLayout())
                {
                    return com.daltedor.sharepoint.sidebar.controls.Messages.ProfileActionsControl_MoreActionsLabel;
                }
                else
                {
                    return base.getMoreActionText();
                }
            }

            /// <summary>
            /// Draws actions in the same color as the bottom parameter rows.
            /// </summary>
            public override Color getForeground()
            {
                return _card.getBottomContentForeground();
            }

            internal GenericCard _card;
        }

        /// <summary>
        /// High-contrast mode uses the regular widget foreground; otherwise the dimmer dark-shadow
        /// color is used.
        /// </summary>
        private Color getBottomContentForeground()
        {
            return JUIUtil.getSystemColor(JUIUtil.isHighContrast() ? SWT.COLOR_WIDGET_FOREGROUND : SWT.COLOR_WIDGET_DARK_SHADOW);
        }

        /// <summary>
        /// The repeater draws a separator only when the next item is top-level, so child items stay
        /// grouped under their parent.
        /// </summary>
        public virtual bool drawSeparator(RepeaterItem nextItem)
        {
            return nextItem.isTopLevel();
        }

        /// <summary>
        /// Shows the right panel holding the drill-down label; cards without a drill-down action do
        /// nothing on hover.
        /// </summary>
        public override void mouseEnter()
        {
            if (showMoreButton != null)
            {
                showMoreButton.getParent().setVisible(true);
            }
        }

        public override void mouseExit()
        {
            if (showMoreButton != null)
            {
                showMoreButton.getParent().setVisible(false);
            }
        }
    }
}
