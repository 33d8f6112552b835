/*
 * Builds a sidebar card that shows a collage tab for the selected mail item, below a title row
 * holding an icon, a "discover more about" title and a resize button. The constructor creates a
 * TopicsCollageTab in the full-view area with its URL taken from configuration. It also registers
 * a resize listener that reapplies colors and a dispose listener that disposes the collage.
 * setContext passes the selected item's identifiers to the collage and rewrites the title, and the
 * title's modify listener (TopicsIntegratedBC_2) then restyles the prefix and sets the row
 * tooltip. The _needsRefresh flag is set by the collage tab after a failed handshake and consumed
 * by refreshIfNeeded. The static accessors give the helper classes access to the private fields.
 */
using java.lang;
using java.util;
using org.eclipse.jface.viewers;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.social.profile.sidebar;
using com.daltedor.configurations;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
    public class TopicsIntegratedBC : BaseSelectionUI
    {
        private CollageTab _collage;

        /// <summary>
        /// Set true by TopicsCollageTab when a handshake status is false, and set back to false by
        /// TopicsIntegratedBC_1 once the collage has been refreshed.
        /// </summary>
        private bool _needsRefresh;

        private Label _icon;

        private StyledText _title;

        /// <summary>
        /// Title prefix. TopicsIntegratedBC_2 tests for it with startsWith and uses its length to
        /// cut it off the tooltip.
        /// </summary>
        private static string DISCOVER_MORE_ABOUT;

        /// <summary>
        /// A single range spanning exactly the prefix length with a non-bold font style, so only
        /// the subject after the prefix keeps the bold font set on the title.
        /// </summary>
        private static StyleRange[] NON_BOLD;

        private static string NO_SUBJECT;

        private static Color FOREGROUND;

        static TopicsIntegratedBC()
        {
            // Built once per class as the localized phrase plus ": ". For example, a 19-character
            // phrase gives a 21-character prefix, and NON_BOLD's range length follows from that.
            DISCOVER_MORE_ABOUT = new StringBuilder(String.valueOf(SideBarMessages_DoNotTranslate.TopicsIntegratedBC_DiscoverMoreAbout)).append(":").append(" ").toString();
            NON_BOLD = new StyleRange[] { new StyleRange(0, String.instancehelper_length(DISCOVER_MORE_ABOUT), null, null, 2) };
            NO_SUBJECT = new StringBuilder("<").append(Messages.TopicsIntegratedBC_NoSubjectTitle).append(">").toString();
            // Display.getCurrent() is only non-null on the UI thread, so this static initializer
            // expects the class to be first used there.
            FOREGROUND = new Color(Display.getCurrent(), 58, 58, 58);
        }

        /// <summary>
        /// The topics card: the topics server's mini page for the message selected in the mail
        /// client, under a title naming the message.
        /// </summary>
        public TopicsIntegratedBC(Composite wrap, Composite parent, int style, SideBarViewPart sidebar, bool openMinimized, bool allowInitialNavigation)
            : base(parent, style, wrap, openMinimized)
        {
            // The collage goes into the base class's full-view area and fills it. Its URL is read
            // from the TopicsCardUrl setting each time a card is built.
            _collage = new TopicsCollageTab(this, sidebar, _fullviewWrap, 0, ((BaseConfigurationElement)SocialConfiguration.TopicsCardUrl).getValue(), allowInitialNavigation);
            _collage.getControl().setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            addControlListener(new TopicsIntegratedBC_3(this));
            addDisposeListener(new TopicsIntegratedBC_4(this));
            // Colors are applied here and applied again on every resize, context change and
            // view-status change.
            setColors();
        }

        internal static void setNeedsRefresh(TopicsIntegratedBC tibc, bool needsRefresh)
        {
            tibc._needsRefresh = needsRefresh;
        }

        /// <summary>
        /// The refresh runs later on the UI queue and the flag is only cleared inside that
        /// runnable, so repeated calls before it runs can queue more than one refresh.
        /// </summary>
        public override void refreshIfNeeded()
        {
            if (_needsRefresh)
            {
                JUIUtil.asyncExec(new TopicsIntegratedBC_1(this));
            }
        }

        public override void setContext(ISelection selection)
        {
            // Selections that are not Outlook items are ignored, so the card keeps showing the
            // previous item.
            if (!(selection is OutlookItemSelectionEvent))
            {
                return;
            }
            OutlookItemSelectionEvent o = (OutlookItemSelectionEvent)selection;
            string messageId = o.getMessageId();
            int isDraftMail = (o.getIsDraftMail() ? 1 : 0);
            // Only a multiple-selection flag is passed on, not the count. For example, 3 selected
            // items give 1, then true; a single item gives false.
            int selectionCount = ((o.getSelectionCount() > 1) ? 1 : 0);
            string outlookItemType = o.getOutlookItemType();
            _collage.setMessageId(o.getConversationIndex(), messageId, isDraftMail != 0, selectionCount != 0, outlookItemType);
            string subject = o.getSubject();
            // A null or empty subject becomes NO_SUBJECT, the localized text wrapped in angle
            // brackets.
            string title = ((!JTextUtil.notEmpty(subject)) ? NO_SUBJECT : subject);
            // The full title is the prefix followed by the subject. The modify listener added in
            // createTitleComposite reacts when the title's text changes.
            AutoEllipsisListener.addAutoEllipsis(_title, new StringBuilder().append(DISCOVER_MORE_ABOUT).append(title).ToString(), 2, true);
            setColors();
            layout(true, true);
        }

        internal static void applyColors(TopicsIntegratedBC tibc)
        {
            tibc.setColors();
        }

        protected internal override void updateViewStatusButton()
        {
            base.updateViewStatusButton();
            // Copies the size button's data, which holds the next view status, onto its container.
            // This keeps both in step, as createTitleComposite does when the row is first built.
            Widget parent = _btnSize.getParent();
            object data = _btnSize.getData();
            parent.setData(data);
            setColors();
            // The minimized preference is stored only when the collage reports isExplorer, and it
            // records whether the current status is 1.
            if (_collage.isExplorer())
            {
                SocialConfiguration.TopicsCardOpenMinimized.setValue(_currentViewStatus == 1);
            }
        }

        protected internal override Composite createTitleComposite(Composite parent)
        {
            // A three-column row holding the icon, the title, and the container for the size
            // button, with a scaled height of 50.
            TightContainer titleCompo = new TightContainer(parent, SWT.NONE, 3, false, 0, 0);
            GridData titleContainerLayoutData = new GridData(SWT.FILL, SWT.CENTER, true, false);
            titleContainerLayoutData.heightHint = JUIUtil.scaleRaw(50);
            titleCompo.setLayoutData(titleContainerLayoutData);
            _icon = new Label(titleCompo, SWT.NONE);
            GridData iconLayoutData = new GridData(SWT.LEFT, SWT.CENTER, false, true);
            iconLayoutData.horizontalIndent = JUIUtil.scaleRaw(7);
            _icon.setLayoutData(iconLayoutData);
            _title = new StyledText(titleCompo, 0 | 0x40);
            GridData titleLayoutData = new GridData(SWT.FILL, SWT.CENTER, true, true);
            titleLayoutData.horizontalIndent = JUIUtil.scaleRaw(5);
            _title.setLayoutData(titleLayoutData);
            // Disabled so the title is display-only and cannot be focused or edited.
            _title.setEnabled(false);
            JUIUtil.setBoldFont(_title);
            // The listener receives the title row so it can copy the title's tooltip onto the row.
            _title.addModifyListener(new TopicsIntegratedBC_2(this, titleCompo));
            TightContainer promatedContainer = new TightContainer(titleCompo, SWT.NONE, 1, JUIUtil.scaleRaw(8), JUIUtil.scaleRaw(8));
            promatedContainer.setLayoutData(new GridData(SWT.RIGHT, SWT.CENTER, false, true));
            // Status 1 shows the restore image; every other status shows the minimize image.
            Image image = ((_currentViewStatus != 1) ? getMinimizeImage() : getRestoreImage());
            _btnSize = createImageButton(promatedContainer, image, _sizeButtonListener);
            setImageButtonUI(promatedContainer, _sizeButtonListener);
            // The button's data holds the status it will switch to, not the current one.
            _btnSize.setData(Integer.valueOf(getNextStatus(_currentViewStatus)));
            promatedContainer.setData(_btnSize.getData());
            _btnSize.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
            return titleCompo;
        }

        protected internal override Image getRestoreImage()
        {
            return FabricImages.__n758e0ac6b917390c35c21bd2.toColor(FOREGROUND);
        }

        protected internal override Image getMinimizeImage()
        {
            return FabricImages.__n40577d36f287624db0ef43ba.toColor(FOREGROUND);
        }

        protected internal override int getMinimizedViewHeight()
        {
            return JUIUtil.scaleRaw(60);
        }

        protected internal override int getShortViewHeight()
        {
            return JUIUtil.scaleRaw(184);
        }

        protected internal override int getFullViewTopMargin()
        {
            return 0;
        }

        protected internal override bool setTitleLayoutData()
        {
            return false;
        }

        /// <summary>
        /// Left empty; setColors sets the card background instead.
        /// </summary>
        protected internal override void setBackroundColor()
        {
        }

        /// <summary>
        /// Sets the icon, the title foreground and a white system background. Both branches
        /// currently apply the same values.
        /// </summary>
        private void setColors()
        {
            Display current = Display.getCurrent();
            if (_currentViewStatus == 1)
            {
                _icon.setImage(FabricImages.__n58b245c11d86121b433c45b3.getImage());
                _title.setForeground(FOREGROUND);
                setBackground(Display.getCurrent().getSystemColor(SWT.COLOR_WHITE));
            }
            else
            {
                _icon.setImage(FabricImages.__n58b245c11d86121b433c45b3.getImage());
                _title.setForeground(FOREGROUND);
                setBackground(Display.getCurrent().getSystemColor(SWT.COLOR_WHITE));
            }
        }

        public override string getLoadingContolMessage()
        {
            return "";
        }

        public override Image getLoadingControlImage()
        {
            return FabricImages.__n9386eeae35c796699525f7e6.getImage();
        }

        /// <summary>
        /// The static accessors below let the separate listener and runnable classes reach the
        /// card's private state.
        /// </summary>
        internal static CollageTab getCollage(TopicsIntegratedBC tibc)
        {
            return tibc._collage;
        }

        internal static StyledText getTitle(TopicsIntegratedBC tibc)
        {
            return tibc._title;
        }

        internal static string getDiscoverMoreAbout()
        {
            return DISCOVER_MORE_ABOUT;
        }

        internal static StyleRange[] getNonBold()
        {
            return NON_BOLD;
        }
    }
}
