/*
 * Builds the sidebar "bizcard" controls for a person: the card shown for a selection, the
 * full-profile pane with its scrolled details and activity stream, a web-content variant, and the
 * rows of profile fields described by BizcardConfig. The static factory methods choose between a
 * feed-item style GenericBizCard, used when SocialProvider's alternative-layout flag is set, and
 * the classic card classes, using BizcardConfig's layout. In non-default layouts the summary rows
 * are built on demand by SummaryResizeListener, which calls createBizcardLabels again whenever the
 * container's height moves the card into another view status. FieldValueGetter turns each
 * configured field into a display value, either a string or an array of LinkData. Listeners placed
 * on the display, the profile cache or a parent control are each paired with a dispose listener or
 * an onDispose step that removes them.
 */
using System;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using org.eclipse.swt.custom;
using java.util.logging;
using org.eclipse.swt.graphics;
using Obvaro.SDK.Social.Internal;
using com.daltedor.sharepoint.sidebar.search;
using org.eclipse.swt.layout;
using org.eclipse.swt.browser;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.contentlibrary;
using Obvaro.SDK.Social;


namespace com.daltedor.sharepoint.social.profile.sidebar
{

    using com.daltedor.sharepoint.sidebar.events.bizcard;
    using com.daltedor.configurations;
    using com.daltedor.common.controls;
    using com.daltedor.sharepoint.sidebar;
    using com.daltedor.common.win32;
    using com.daltedor.common;
    using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
    using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
    using com.daltedor.sharepoint.sidebar.events;
    using com.daltedor.sharepoint.sidebar.logging;
    using com.daltedor.sharepoint.sidebar.social;
    using com.daltedor.sharepoint.sidebar.social.actions;
    using com.daltedor.sharepoint.sidebar.social.cache;
    using com.daltedor.sharepoint.sidebar.toolkit;
    using com.daltedor.utils;
    using org.eclipse.swt.events;

    public class PeopleSelectionProfileComposite : TightContainer
    {
        /// <summary>
        /// Shared by every card in the process. Both fonts are created together the first time
        /// createBizcardLabels shows a name, and are reused afterwards; NameHoverListener switches
        /// a name label between the two.
        /// </summary>
        private static Font BoldFont = null;
        private static Font UnderlineBoldFont = null;

        private static Logger Log = Logger.getLogger(typeof(PeopleSelectionProfileComposite).FullName);

        /// <summary>
        /// View statuses are only compared for equality. UNKNOWN means no status has been computed
        /// yet, or that the height falls between the minimized and short thresholds. FULL changes
        /// the row count only when the layout is DETAILED.
        /// </summary>
        private const int VIEW_STATUS_UNKNOWN = -1;
        private const int VIEW_STATUS_MINIMIZED = 1;
        private const int VIEW_STATUS_SHORT = 2;
        private const int VIEW_STATUS_FULL = 4;

        /// <summary>
        /// Registered on the default Display for every MouseMove event, so it runs even when the
        /// pointer is over a child control. It converts the event point into the card's coordinates
        /// and tests it against the card's bounds. It calls mouseEnter or mouseExit on every move,
        /// not only when the pointer crosses the edge.
        /// </summary>
        protected internal class MouseMoveFilter : Listener
        {
            private readonly PeopleSelectionProfileComposite _owner;

            internal MouseMoveFilter(PeopleSelectionProfileComposite owner)
            {
                _owner = owner;
            }

            public virtual void handleEvent(org.eclipse.swt.widgets.Event e)
            {
                // The filter is removed in onDispose only after the card has been disposed, so a
                // move event can arrive while the card is already gone.
                if (_owner._summary.isDisposed())
                {
                    return;
                }

                Point p = JUIUtil.eventToControl(e, _owner._summary, false);
                if (_owner._summary.getBounds().contains(p))
                {
                    _owner._summary.mouseEnter();
                }
                else
                {
                    _owner._summary.mouseExit();
                }
            }
        }
        /// <summary>
        /// Computed once when the class loads, through JUIUtil.scale. createTextLabel passes it to
        /// JTextUtil.shorten as the length cap for a detail value.
        /// </summary>
        private static int MAX_EXTRAINFO_ITEM_LENGTH = JUIUtil.scale(300);

        private BaseBizCard _summary;
        private Listener _mouseMoveFilter;


        /// <summary>
        /// Only the recipient argument is filled; all other arguments are empty strings. Both mail
        /// runnables below use this method.
        /// </summary>
        protected internal static void sendMail(string workEmail)
        {
            getMailDeliveryProvider().openEmailWithLog("", workEmail, "", "", "");
        }

        /// <summary>
        /// The flag is read on every call, so each card picks its layout when it is built. A card
        /// that already exists keeps the layout it was built with.
        /// </summary>
        public static bool useAlternativeLayout()
        {
            return SocialProvider.UseAlternativeProfileLayout.isTrue();
        }

        /// <summary>
        /// Picks the actions manager from the profile type. SELECTION uses NonLocatedActionsManager
        /// for users who are not on the social server and the plain manager otherwise.
        /// SUGGESTED_TAG gets an ignore-colleague drill-down and PEOPLE_TAG gets no drill-down.
        /// Every other type, such as RECENT_TAG, uses the plain manager.
        /// </summary>
        public static BaseBizCard createAlternativeLayoutBizCard(Composite parent, UserSelectionInfo userInfo, UserProfileType userProfileType, int rating, ContentSite socialSite)
        {
            IFeedItemView feedItemView = createFeedItemViewForBizCard(userInfo, userProfileType, rating, socialSite, userInfo.getStatus());
            ProfileActionsManager actionsManager = null;
            if (userProfileType == UserProfileType.SELECTION)
            {
                if (!userInfo.isOnSocialServer())
                {
                    actionsManager = new NonLocatedActionsManager(userInfo);
                }
                else
                {
                    actionsManager = new ProfileActionsManager(userInfo);
                }
            }
            else if (userProfileType == UserProfileType.SUGGESTED_TAG)
            {
                actionsManager = new SuggestedActionsManager(userInfo);
            }
            else if (userProfileType == UserProfileType.PEOPLE_TAG)
            {
                actionsManager = new PeopleTagActionsManager(userInfo);
            }
            else
            {
                actionsManager = new ProfileActionsManager(userInfo);
            }

            // As with every card factory in this class, init is called right after the constructor
            // and before the card is returned or subscribed to anything.
            GenericBizCard card = new GenericBizCard(parent, userInfo, feedItemView, actionsManager, 4, 4, -1);
            card.init();

            // Status updates are wired only when a cache exists and the user is on the social
            // server. The dispose listener unsubscribes the status listener, so the cache keeps no
            // reference to a disposed card.
            UserProfilesCache cache = UserProfileHelper.getSocialServerCache();
            if (cache != null && userInfo.isOnSocialServer())
            {
                ProfileStatusListener listener = new ProfileStatusListener(userInfo, card, userProfileType, rating, socialSite);
                cache.addProfileEventListener(listener);
                card.addDisposeListener(new ProfileListenerRemover(cache, listener));
            }
            return card;
        }

        /// <summary>
        /// Returns the outer frame. cardOut is an out parameter, and element 0 is written only when
        /// the web-browser branch is not taken, so in that branch it keeps whatever the caller put
        /// there.
        /// </summary>
        public static Composite createFullBizCardComposite(Composite parent, UserSelectionInfo userInfo, SelectionListener nameSelectionListener, BaseBizCard[] cardOut)
        {
            TightContainer frame = new TightContainer(parent, SWT.NONE);
            // When a hook URL decides it, the frame holds nothing but an embedded browser; no
            // card, details or activities are created.
            if (showOnlyWebBrowser(userInfo))
            {
                Composite browser = createFullBizCardWebContent(frame, userInfo);
                browser.setLayoutData(new GridData(GridData.FILL_BOTH));
            }
            else
            {
                bool useAlternativeLayout = PeopleSelectionProfileComposite.useAlternativeLayout();
                ContentSite socialSite = UserProfileHelper.getSocialSite();

                BaseBizCard frontSide;
                TightContainer frontParent;
                // In the alternative layout the card sits directly in the frame and later panes go
                // beside it in the frame. In the classic layout the card itself becomes the parent
                // of the details pane, so the details appear inside the card.
                if (useAlternativeLayout)
                {

                    // PEOPLE_TAG with rating 0 gives this front card a name line, the
                    // PeopleTagActionsManager without a drill-down action, and no rating image.
                    frontSide = createAlternativeLayoutBizCard(frame, userInfo, UserProfileType.PEOPLE_TAG, 0, socialSite);
                    frontSide.setLayoutData(new GridData(GridData.FILL_HORIZONTAL | GridData.VERTICAL_ALIGN_BEGINNING));
                    frontParent = frame;
                }
                else
                {
                    frontSide = createSummaryComposite(frame, userInfo, true, nameSelectionListener, true);
                    frontSide.setLayoutData(new GridData(GridData.FILL_BOTH));
                    frontParent = frontSide;
                }
                cardOut[0] = frontSide;

                // The scrolled details and activity pane exist only in the DEFAULT bizcard layout.
                // In other layouts the returned frame holds just the front card.
                if (BizcardConfig.getLayout() == BizcardConfig.Layout.DEFAULT)
                {

                    // The grid data spans two columns, so the pane takes the full width below the
                    // card's two-column content.
                    TightContainer flipper = new TightContainer(frontParent, SWT.NONE, 1, false, 1, 1);
                    flipper.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true, 2, 1));

                    JUIUtil.setFrame(flipper);

                    // Vertical scrolling only. Expanding both ways makes the content fill the
                    // viewport when it is smaller, and the scroll bar stays visible, so the width
                    // does not jump when content grows past the viewport.
                    ScrolledComposite sc = new ScrolledComposite(flipper, SWT.V_SCROLL);

                    sc.setLayoutData(new GridData(GridData.FILL_BOTH));
                    sc.setExpandVertical(true);
                    sc.setExpandHorizontal(true);
                    sc.setAlwaysShowScrollBars(true);
                    // RedrawingContainer repaints itself whenever its location changes, and
                    // ScrolledComposite scrolls by moving its content. INHERIT_FORCE makes child
                    // controls paint with the container's background.
                    Composite content = new RedrawingContainer(sc, SWT.NONE);
                    content.setLayoutData(new GridData(GridData.FILL_BOTH));
                    content.setBackgroundMode(SWT.INHERIT_FORCE);

                    UserProfile2 profile = userInfo.getProfile2();

                    // The layout is already DEFAULT here, so this returns null only when the
                    // profile is null.
                    Composite personalData = createDetailsComposite(content, userInfo);



                    // The content is set after its first child exists. The activity control added
                    // below is laid out and measured later, by ActivitiesLoadedListener.
                    sc.setContent(content);

                    if (personalData != null)
                    {
                        personalData.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false, 2, 1));
                    }

                    // The activity stream is created only for a user with a profile on the social
                    // server, and only if branding allows it. ActivitiesLoadedListener sets up the
                    // scroll sizing once the activities have loaded.
                    if (profile != null && userInfo.isOnSocialServer())
                    {
                        if (BrandingProvider.instance().hasActivityStream(userInfo))
                        {
                            ProfileActivitiesControl link = new ProfileActivitiesControl(profile, content, SWT.NONE);
                            link.setLayoutData(new GridData(GridData.FILL_BOTH));
                            link.addListener(new ActivitiesLoadedListener(link, sc, content));
                        }
                    }
                    else
                    {
                        // In this branch the profile is missing or the user is not on the server.
                        // The not-located notice is added to the outer frame, not to the scrolled
                        // content, so it stays at the bottom outside the scroll area.
                        if (BrandingProvider.instance().hasActivityStream(userInfo))
                        {
                            Composite nonLocatedPerson = createNonLocatedPersonComposite(frame);
                            nonLocatedPerson.setLayoutData(new GridData(GridData.FILL_HORIZONTAL | GridData.VERTICAL_ALIGN_END));
                        }
                    }

                    // Since personalData is null only when the profile is null (see above), this
                    // hides the pane exactly when there is no profile.
                    if (personalData == null && profile == null)
                    {
                        flipper.setVisible(false);
                    }
                }

            }
            return frame;
        }

        /// <summary>
        /// Builds two templates side by side: the text shown in the card and the text of its
        /// tooltip. For every type except SELECTION, the card text begins with an optional
        /// recent-action icon (RECENT_TAG only), the profile parameter and an optional external
        /// picture. The tooltip always begins with the profile parameter. Both then get the job
        /// title and the status on new lines. ProfileStatusListener calls this again with a newer
        /// status to rebuild the view.
        /// </summary>
        private static Obvaro.SDK.Social.Internal.IFeedItemView createFeedItemViewForBizCard(UserSelectionInfo userInfo, UserProfileType userProfileType,
                                                                                                int rating, ContentSite socialSite, string status)
        {

            ActivityParamsBuilder paramsBuilder = new ActivityParamsBuilder();
            ActivityParamsBuilder tooltipParamsBuilder = new ActivityParamsBuilder();

            // For SELECTION the card text gets no name line. The card's own header is expected to
            // identify the person there, so the text starts at the title line.
            if (userProfileType != UserProfileType.SELECTION)
            {
                if (userProfileType == UserProfileType.RECENT_TAG)
                {
                    int action = RecentBizCard.getActionType(userInfo);
                    Image icon = RecentBizCard.getActionImage(action);
                    if (icon != null)
                    {
                        paramsBuilder.append(new ImageActivityParam(icon, 12));
                        paramsBuilder.append(" ");
                    }
                }

                paramsBuilder.append(new ProfileActivityParam(userInfo.getDisplayName(), userInfo.getEmail(),
                                                              userInfo.getUserName(), socialSite, true));

                Image profilePicture = SocialProvider.instance().getExternalUserImageIfNeeded(userInfo.getProfile2());
                if (profilePicture != null)
                {
                    paramsBuilder.append(new ImageActivityParam(profilePicture, 12));
                }

            }

            tooltipParamsBuilder.append(new ProfileActivityParam(userInfo.getDisplayName(), userInfo.getEmail(),
                                                          userInfo.getUserName(), socialSite, false));


            // Only the card text gets the rating image; the tooltip does not.
            if (userProfileType == UserProfileType.SUGGESTED_TAG)
            {
                Image ratingImage = SuggestedBizCard.getRatingImage(rating);
                if (ratingImage != null)
                {
                    paramsBuilder.appendNewLine(new ImageActivityParam(ratingImage, 10));
                }
            }

            string title = SocialProvider.instance().getJobTitleAndDepartment(userInfo);
            if (JTextUtil.notEmpty(title))
            {
                // An encoded ampersand in the title is turned back into a plain character before
                // display. For example, "R&amp;D" becomes "R&D".
                title = title.Replace("&amp;", "&");
                paramsBuilder.appendNewLine(new TextActivityParam(title));
                tooltipParamsBuilder.appendNewLine(new TextActivityParam(title));
            }
            if (JTextUtil.notEmpty(status))
            {
                paramsBuilder.appendNewLine(new TextActivityParam(status, true, false, -1));
                tooltipParamsBuilder.appendNewLine(new TextActivityParam(status, true, false, -1));
            }

            // Suggested profiles replace the tooltip with a formatted message built from the
            // profile's recent activity count, and it carries no parameters. Every other type
            // nests the tooltip builder's template and parameters as a composite parameter named
            // "Tooltip".
            if (UserProfileType.SUGGESTED_TAG == userProfileType)
            {
                paramsBuilder.append(new CompositeActivityParam(JTextUtil.format(com.daltedor.sharepoint.social.profile.Messages.SuggestedProfileTooltip, java.lang.Double.valueOf(userInfo.getProfile2().getRecentActivityCount())),
                                                              new IActivityParam[] { }, "Tooltip"));
            }
            else
            {
                paramsBuilder.append(new CompositeActivityParam(tooltipParamsBuilder.getTemplate(), tooltipParamsBuilder.getParams(), "Tooltip"));
            }

            // The view always carries PROP_ALTERNATIVE_LAYOUT set to true, and BizCardFeedItemView
            // reports that it has no menu actions.
            BizCardFeedItemView view = new BizCardFeedItemView("UserProfile", paramsBuilder.getTemplate(), paramsBuilder.getParams(), null);
            ((IProperties)view).setProperty("PROP_ALTERNATIVE_LAYOUT", java.lang.Boolean.valueOf(true));
            return view;
        }


        /// <summary>
        /// Wraps one profile and turns a BizcardField into its display value: a string for most
        /// fields, or LinkData[] when a Memberships property is found. isEmpty and
        /// getValueOrDefault apply the field's configured empty value.
        /// </summary>
        public class FieldValueGetter
        {

            /// <summary>
            /// The name is escaped with JTextUtil.escapeUI when the object is built, so callers get
            /// display-ready text. The URL is stored unchanged.
            /// </summary>
            public class LinkData
            {
                public virtual string getName()
                {
                    return _name;
                }

                public virtual string getUrl()
                {
                    return _url;
                }

                private string _url = null;
                private string _name = null;

                public LinkData(string name, string url)
                {
                    _name = JTextUtil.escapeUI(name);
                    _url = url;
                }
            }

            /// <summary>
            /// Walks the field's property names in order. Empty names, missing properties and
            /// values that come out empty are skipped, so later names act as fallbacks. Without a
            /// delimiter the first non-empty value wins. With a delimiter every non-empty value is
            /// joined. For example, names [Work, Mobile] with Work empty and Mobile "555" give
            /// "555"; with delimiter " / " and values "1" and "2" they give "1 / 2".
            /// </summary>
            public virtual object getValue(BizcardConfig.BizcardField f)
            {
                // get value
                if (f.getNames() == null || f.getNames().Length == 0)
                {
                    // A field with no names gets its configured empty value if it has one, and
                    // otherwise "".
                    return getValueOrDefault(f, "");
                }

                object value = null;
                java.lang.StringBuilder buffer = new java.lang.StringBuilder();
                foreach (string name in f.getNames())
                {
                    if (JTextUtil.IsNullOrEmpty(name))
                    {
                        continue;
                    }

                    UserProperty property = _prof.getProperty(name);

                    if (property == null)
                    {
                        continue;
                    }

                    UserPropertyType type = property.getType();
                    object propertyValue = property.getValue();

                    // The first Memberships property ends the walk. Its links become the whole
                    // result, and any strings already gathered in the buffer are dropped.
                    if (type == UserPropertyType.Memberships)
                    {
                        IMembership[] memberships = (IMembership[])propertyValue;
                        LinkData[] links = new LinkData[memberships.Length];

                        for (int i = 0; i < links.Length; i++)
                        {
                            links[i] = new LinkData(memberships[i].getName(), memberships[i].getUrl());
                        }
                        value = links;
                        break;
                    }
                    else
                    {
                        string str = "";

                        // String arrays are joined with ", " and their empty entries are skipped.
                        // For example, ["a", "", "b"] gives "a, b".
                        if (type == UserPropertyType.StringArray)
                        {
                            foreach (string s in (string[])propertyValue)
                            {
                                if (JTextUtil.notEmpty(s))
                                {
                                    if (JTextUtil.notEmpty(str))
                                    {
                                        str += ", ";
                                    }
                                    str += s;
                                }
                            }
                        }
                        else
                        {
                            str = (propertyValue == null) ? "" : propertyValue.ToString();
                        }

                        if (JTextUtil.IsNullOrEmpty(str))
                        {
                            continue;
                        }
                        // The delimiter is added only between values, never before the first one.
                        if (buffer.length() > 0 && f.hasDelimiter())
                        {
                            buffer.append(f.getDelimiter());
                        }
                        // For HTML fields each value goes through convertHtml2Text, which returns
                        // the raw HTML if the conversion throws.
                        buffer.append(f.isHtml() ? convertHtml2Text(str) : str);

                        if (!f.hasDelimiter())
                        {
                            break;
                        }
                    }
                }

                // value is non-null at this point only when Memberships produced links. Otherwise
                // the result is the buffer text, which may be "".
                if (value == null)
                {
                    value = buffer.toString();
                }
                return getValueOrDefault(f, value);
            }

            /// <summary>
            /// Null and "" always count as empty. For LINKS_LIST fields the value is cast to
            /// LinkData[] and counts as empty when it has no elements. Any other value counts as
            /// empty when its text is only whitespace.
            /// </summary>
            public virtual bool isEmpty(BizcardConfig.BizcardField f, object value)
            {
                if (value == null || "".Equals(value))
                {
                    return true;
                }
                if (f.getType() == BizcardConfig.FieldType.LINKS_LIST)
                {
                    return (((LinkData[])value).Length == 0);
                }
                return (value.ToString().Trim().Length == 0);
            }

            public FieldValueGetter(UserProfile2 prof)
            {
                _prof = prof;
            }

            /// <summary>
            /// The configured empty value replaces a value only if that empty value is itself
            /// non-empty. For example, emptyValue "N/A" with value "  " gives "N/A".
            /// </summary>
            private object getValueOrDefault(BizcardConfig.BizcardField f, object val)
            {
                return (isEmpty(f, val) && JTextUtil.notEmpty(f.getEmptyValue())) ? f.getEmptyValue() : val;
            }

            private UserProfile2 _prof;
            private java.util.Hashtable _propsFromLowercase = new java.util.Hashtable();
        }

        /// <summary>
        /// This overload always passes fullProfile false.
        /// </summary>
        public static BaseBizCard createSummaryComposite(Composite parent, UserSelectionInfo userInfo, bool showName,
                                                       SelectionListener nameSelectionListener)
        {
            return createSummaryComposite(parent, userInfo, showName, nameSelectionListener, false);
        }

        /// <summary>
        /// Each of these three factories builds one specific card class and calls init before
        /// returning it.
        /// </summary>
        public static BaseBizCard createRecentComposite(Composite parent, UserSelectionInfo userInfo, SelectionListener nameSelectionListener)
        {
            RecentBizCard summary = new RecentBizCard(userInfo, nameSelectionListener, parent);
            summary.init();
            return summary;
        }

        public static BaseBizCard createSuggestedComposite(Composite parent, UserSelectionInfo userInfo, SelectionListener nameSelectionListener)
        {
            SuggestedBizCard summary = new SuggestedBizCard(userInfo, nameSelectionListener, parent);
            summary.init();
            return summary;
        }

        public static BaseBizCard createSearchComposite(Composite parent, UserSelectionInfo userInfo, bool showName,
                                                      SelectionListener nameSelectionListener)
        {
            SearchBizCard summary = new SearchBizCard(userInfo, nameSelectionListener, parent);
            summary.init();
            return summary;
        }


        /// <summary>
        /// Forwards to the card built in the constructor, so it can only be used after
        /// construction.
        /// </summary>
        public virtual void addBizcardListener(IBizcardListener l)
        {
            _summary.addBizcardListener(l);
        }

        public virtual void registerControl(Control control)
        {
            _summary.registerControl(control);
        }

        /// <summary>
        /// The card is disposed first, then the display-wide filter is removed. The Display would
        /// otherwise keep calling the filter, and keep it in memory, after this composite is gone.
        /// </summary>
        protected internal override void onDispose()
        {
            if (_summary != null)
            {
                _summary.dispose();
            }
            Display.getDefault().removeFilter(SWT.MouseMove, _mouseMoveFilter);
            base.onDispose();
        }


        /// <summary>
        /// Builds the card for a plain selection. The classic path passes showName false and no
        /// name listener, which in the DEFAULT layout gives an IntegratedBizCard. The display
        /// filter is installed last, after _summary is set, because the filter reads _summary.
        /// </summary>
        public PeopleSelectionProfileComposite(Composite parent, UserSelectionInfo profile) : base(parent, SWT.NONE)
        {
            ContentSite socialSite = UserProfileHelper.getSocialSite();
            bool useAlternativeLayout = PeopleSelectionProfileComposite.useAlternativeLayout();
            if (useAlternativeLayout)
            {
                this._summary = createAlternativeLayoutBizCard(this, profile, UserProfileType.SELECTION, 0, socialSite);
            }
            else
            {
                this._summary = createSummaryComposite(this, profile, false, null);
            }
            this._summary.setLayoutData(new GridData(GridData.FILL_BOTH));

            // Users who are not on the social server get a not-located notice under the card.
            if (!profile.isOnSocialServer())
            {
                Composite nonLocatedPerson = createNonLocatedPersonComposite(this);
                nonLocatedPerson.setLayoutData(new GridData(GridData.FILL_HORIZONTAL | GridData.VERTICAL_ALIGN_END));
            }

            _mouseMoveFilter = new MouseMoveFilter(this);
            Display.getDefault().addFilter(SWT.MouseMove, _mouseMoveFilter);
        }


        /// <summary>
        /// Creates the card presented to the end user as soon as a user (bizcard) is selected, the same that appears
        /// in Browse People, People picker, People on hover, etc
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="userInfo"></param>
        /// <param name="showName"></param>
        /// <param name="nameSelectionListener"></param>
        /// <param name="fullProfile"></param>
        /// <returns>A bizcard composite (Control that is also a BaseBizCard)</returns>
        static BaseBizCard createSummaryComposite(Composite parent, UserSelectionInfo userInfo, bool showName, SelectionListener nameSelectionListener, bool fullProfile)
        {
            // In the DEFAULT layout the card is returned directly. In other layouts the card lives
            // in a two-way scrolled composite, and its rows are filled by SummaryResizeListener.
            // The listener watches the parent's resizes but measures the parent's grandparent, so
            // the parent must have two ancestors. The card itself gets no name listener here; the
            // listener is handed to SummaryResizeListener, which passes it to createBizcardLabels.
            BizcardConfig.Layout layout = BizcardConfig.getLayout();

            if (layout == BizcardConfig.Layout.DEFAULT)
            {
                return createBizCard(parent, userInfo, showName, nameSelectionListener, fullProfile, 1);
            }

            ScrolledComposite scme = new ScrolledComposite(parent, SWT.V_SCROLL | SWT.H_SCROLL | 1);
            scme.setExpandHorizontal(true);
            scme.setExpandVertical(true);
            BaseBizCard att = createBizCard(scme, userInfo, showName, null, fullProfile, scme.getStyle());
            Composite profCont = parent.getParent().getParent();
            ControlAdapter cAdapter = new SummaryResizeListener(profCont, scme, att, userInfo, showName, nameSelectionListener, parent);
            // Calling with a null event skips the base call. Because the listener has no previous
            // bounds yet, this first call always builds the rows at once instead of waiting for
            // the first real resize.
            cAdapter.controlResized(null);
            
            parent.addControlListener(cAdapter);
            // The resize listener is attached to the parent, which can outlive the scrolled
            // composite. It is removed when the scrolled composite is disposed, so it never
            // rebuilds rows for a card that is gone.
            scme.addDisposeListener(new ControlListenerRemover(parent, cAdapter));
            return att;

        }

        /// <summary>
        /// A horizontal separator followed by a wrapping message that says the person was not
        /// found. Callers give it bottom-aligned grid data.
        /// </summary>
        private static Composite createNonLocatedPersonComposite(Composite parent)
        {
            TightContainer nonLocatedPerson = new TightContainer(parent, 1);

            Label separator = new Label(nonLocatedPerson, SWT.SEPARATOR | SWT.HORIZONTAL);
            separator.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));

            Label nonLocatedPersonMessage = new Label(nonLocatedPerson, SWT.WRAP);
            nonLocatedPersonMessage.setText(com.daltedor.sharepoint.social.profile.Messages.PersonWasNotLocated);
            nonLocatedPersonMessage.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, true));
            return nonLocatedPerson;
        }


        /// <summary>
        /// The provider is looked up again through the extension helper on every mail request; it
        /// is not cached.
        /// </summary>
        private static LogDeliveryProvider getMailDeliveryProvider()
        {
            return ExtensionsHelper.getLogDeliveryProvider();
        }

        /// <summary>
        /// Returns a string for display from given HTML.
        /// </summary>
        /// <param name="html"> the HTML string to convert </param>
        private static string convertHtml2Text(string html)
        {
            try
            {
                ContentSite site = UserProfileHelper.getSocialSite();

                bool shouldDecode = JTextUtil.isTrue(site, "site.HTMLDecoded");

                html = new Html2Text().getText(html, shouldDecode).Trim();
            }
            catch (Exception e)
            {
                Log.log(Level.SEVERE, "Failed converting html to text", e);
            }
            return JTextUtil.nullToEmpty(html);
        }

        /// <summary>
        /// No hook URL means false. When enterprise content is shown, any hook URL means true. When
        /// it is hidden, the result is true only if one of the listed fragments appears after the
        /// first character of the URL. A fragment at index 0 does not count because the test is
        /// &gt; 0.
        /// </summary>
        public static bool showOnlyWebBrowser(UserSelectionInfo userInfo)
        {
            string hookUrl = userInfo.getHookUrl();
            if (hookUrl != null)
            {
                if (!JUIUtil.showEnterpriseContent())
                {
                    if (hookUrl.IndexOf("rating") > 0 || hookUrl.IndexOf("saveemail") > 0 || hookUrl.IndexOf("outlook/folder") > 0 ||
                        hookUrl.IndexOf("outlook/upgrade") > 0 || hookUrl.IndexOf("outlook/im") > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Nesting: framed host, then a vertical-only scrolled composite, then a content container,
        /// then a Browser that fills it and loads the hook URL. The returned outer frame is what
        /// the caller lays out.
        /// </summary>
        private static Composite createFullBizCardWebContent(Composite parent, UserSelectionInfo userInfo)
        {
            TightContainer frame = new TightContainer(parent, SWT.NONE, 1, true, 1, 1);
            TightContainer browserHostBizCard = new TightContainer(frame, SWT.NONE, 1, false, 1, 1);
            browserHostBizCard.setLayoutData(new GridData(GridData.FILL_BOTH));
            JUIUtil.setFrame(browserHostBizCard);
            ScrolledComposite sc = new ScrolledComposite(browserHostBizCard, SWT.V_SCROLL);
            sc.setLayoutData(new GridData(GridData.FILL_BOTH));
            sc.setLayout(new GridLayout());
            sc.setExpandVertical(true);
            sc.setExpandHorizontal(true);

            TightContainer browserHostContent = new TightContainer(sc, SWT.NONE);
            browserHostContent.setLayoutData(new GridData(GridData.FILL_BOTH));
            browserHostContent.setBackgroundMode(SWT.INHERIT_FORCE);

            Browser link = new Browser(browserHostContent, SWT.NONE);
            link.setLayoutData(new GridData(GridData.FILL_BOTH));

            link.setUrl(userInfo.getHookUrl());
            sc.setContent(browserHostContent);
            return frame;
        }

        /// <summary>
        /// Builds the two-column title/value grid of fields not shown in the short view. Only the
        /// DEFAULT layout with a profile gets one; otherwise it returns null. The loop starts at
        /// min(shortViewLines, field count). For example, with 10 fields and 4 short lines it
        /// covers indices 4 to 9, and with 12 short lines it adds no rows. After the fields, a
        /// read-full-profile link may be added.
        /// </summary>
        private static Composite createDetailsComposite(Composite parent, UserSelectionInfo userInfo)
        {

            UserProfile2 profile = userInfo.getProfile2();

            if (BizcardConfig.getLayout() != BizcardConfig.Layout.DEFAULT || profile == null)
            {
                return null;
            }

            Composite details = new Composite(parent, 1);
            JUIUtil.setCompositedExStyle(details);

            GridLayout detailsLayout = new GridLayout(2, false);
            detailsLayout.horizontalSpacing = 5;
            detailsLayout.verticalSpacing = 10;
            detailsLayout.marginLeft = 0;
            detailsLayout.marginRight = 10;
            detailsLayout.marginTop = 0;
            detailsLayout.marginBottom = 15;
            details.setLayout(detailsLayout);

            FieldValueGetter fieldValueGetter = new FieldValueGetter(profile);

            // 0 for an extended social server and 1 otherwise. Only a non-zero value makes the
            // loop prefer getLabel2007 over getLabel.
            int linesStartIndex = (UserProfileHelper.isExtendedSocialServer(profile)) ? 0 : 1;
            for (int i = Math.Min(BizcardConfig.getShortViewLines(), BizcardConfig.getFields().Length); i < BizcardConfig.getFields().Length; i++)
            {

                BizcardConfig.BizcardField field = BizcardConfig.getField(i);
                if (field == null)
                {
                    Log.warning(java.lang.String.format("BizcardConfig.getField(%d) = null", java.lang.Integer.valueOf(i)));
                    continue;
                }
                // HTML fields never get a row in this grid.
                if (field.getType() == BizcardConfig.FieldType.HTML)
                {
                    continue;
                }

                // An extension field stores its label as its first configured name. Its names are
                // swapped to "extensions" for the lookup and put back afterwards, because the
                // field object comes from shared configuration and other cards read it later.
                bool isExtension = (field.getType() == BizcardConfig.FieldType.EXTENSION);
                string[] configuredNames = field.getNames();
                string label = isExtension ? configuredNames[0] : null;

                if (isExtension)
                {
                    field.setNames(new string[] { "extensions" });
                }

                object value = fieldValueGetter.getValue(field);

                if (isExtension)
                {
                    // The extension segment whose key matches the label becomes the value. For
                    // example, "Room:12B,Floor:3" with label "floor" gives "3".
                    value = getExtensionValue(label, value.ToString());
                    field.setNames(configuredNames);
                }

                if (fieldValueGetter.isEmpty(field, value))
                {
                    continue;
                }

                string title = null;
                if (linesStartIndex != 0)
                {
                    title = field.getLabel2007();
                }

                // Title fallbacks: the 2007 label, then the plain label, then "". A row is never
                // created with a null title.
                if (title == null)
                {
                    title = field.getLabel();
                }

                if (title == null)
                {
                    title = "";
                }

                // The title and value are added as two controls in that order, filling one row of
                // the two-column grid.
                addExtraInfoItem(details, title, value, field);
            }

            if (details != null)
            {
                addReadFullLink(details, userInfo);
            }
            return details;
        }

        /// <summary>
        /// Splits on commas and then on the first colon of each part. The key is trimmed and
        /// compared without regard to case. The text after the colon is returned as it is, so
        /// "Room: 12B" with label "room" gives " 12B". Parts without a colon, or with a colon at
        /// index 0, are skipped. A value that itself contains a comma is cut at that comma. With no
        /// match the result is "".
        /// </summary>
        private static object getExtensionValue(string label, string allExtensions)
        {
            string[] lines = allExtensions.Split(',');
            foreach (string line in lines)
            {
                int index = line.IndexOf(":");
                if (index > 0)
                {
                    string key = line.Substring(0, index);
                    if (string.Equals(key.Trim(), label, StringComparison.OrdinalIgnoreCase))
                    {
                        return line.Substring(index + 1);
                    }
                }
            }
            return "";
        }

        private static void addExtraInfoItem(Composite parent, string title, object value, BizcardConfig.BizcardField field)
        {
            createTitleLabel(parent, title);
            createValueText(parent, value, field);
        }

        /// <summary>
        /// The link is skipped when neither a profile URL nor a personal space is known. Otherwise
        /// it spans both columns of the grid.
        /// </summary>
        private static void addReadFullLink(Composite details, UserSelectionInfo userInfo)
        {
            string link = UserProfileHelper.getProfileUrlOrPersonalSpace(userInfo.getProfile2());
            //check that person already imported
            if (JTextUtil.IsNullOrEmpty(link))
            {
                return;
            }
            Text readFullProfile = JUIUtil.createLink(details, BizcardMessages.FullProfileCard_ReadFullProfile, "", new ReadFullProfileRunnable(link));
            readFullProfile.setLayoutData(new GridData(GridData.END | GridData.CENTER, GridData.CENTER, true, false, 2, 1));
            return;
        }

        /// <summary>
        /// Creates the label that expresses the title, or name of the personal data section (e.g.
        /// telephone, work email, colleagues, etc...)
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        private static Control createTitleLabel(Composite parent, string title)
        {
            // 125 is the fallback when the localized width hint is not an integer. The chosen
            // value is then scaled, and WidthLimitedLabel caps the label at that width so long
            // titles wrap.
            int labelWidthHint = 125;

            try
            {
                labelWidthHint = java.lang.Integer.parseInt(BizcardMessages.FieldLabelWidthHint);
            }
            catch (java.lang.NumberFormatException)
            {
                // use default value
            }

            int sLabelWidthHint = JUIUtil.scale(labelWidthHint);

            Label label = (Label)JUIUtil.setBoldFont(new WidthLimitedLabel(parent, SWT.WRAP | 1, sLabelWidthHint));
            label.setForeground(BizcardColors.TITLE_TEXT);
            label.setText(title);
            GridData gridData = new GridData(GridData.BEGINNING, GridData.BEGINNING, false, false);
            label.setLayoutData(gridData);
            return label;
        }

        /// <summary>
        /// Creates the value text label. Depending on the value type, a different control can be created
        /// and returned.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="value"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        private static Control createValueText(Composite parent, object value, BizcardConfig.BizcardField field)
        {
            Control valueText = null;
            if (field.getType() == BizcardConfig.FieldType.EMAIL)
            {
                valueText = createEmailLabel(parent, value.ToString());
            }
            else if (field.getType() == BizcardConfig.FieldType.LINKS_LIST)
            {
                valueText = createLinksLabel(parent, value, field.getMaxLines());
            }
            else if (field.getType() == BizcardConfig.FieldType.PHONE)
            {
                valueText = createPhoneLabel(parent, value.ToString());
            }
            else
            {
                valueText = createTextLabel(parent, value.ToString(), field.getMaxLines());
            }


            GridData gridData = new GridData(SWT.FILL, SWT.CENTER, true, false);
            valueText.setLayoutData(gridData);

            return valueText;

        }

        /// <summary>
        /// Creates a clickable link that opens an email program for sending mail to the user represented by the email given.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        private static Control createEmailLabel(Composite parent, string email)
        {
            if (JTextUtil.IsNullOrEmpty(email))
            {
                return null;
            }

            Text emailLink = JUIUtil.createLink(parent, email, JTextUtil.format(BizcardMessages.SendEmailTooltip, email), new SendMailRunnable(email));
            emailLink.setForeground(BizcardColors.LINK);
            emailLink.setData("emailLinkFlag", java.lang.Boolean.valueOf(true));
            return emailLink;

        }

        /// <summary>
        /// Creates a composite whose layout is wrapping, and each element in it is a link. value is
        /// an array of LinkData; a link is created for each given LinkData (up to maxLines) and the
        /// name and url of the LinkData are used.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="value"></param>
        /// <param name="maxLines"></param>
        /// <returns></returns>
        private static Control createLinksLabel(Composite parent, object value, int maxLines)
        {
            Composite links = new Composite(parent, SWT.NONE);
            RowLayout rowLayout = new RowLayout(SWT.HORIZONTAL);
            rowLayout.marginTop = 0;
            rowLayout.wrap = true;
            links.setLayout(rowLayout);

            FieldValueGetter.LinkData[] linkDatas = (FieldValueGetter.LinkData[])value;

            Label previousSeparator = null;
            int lines = 0;
            foreach (FieldValueGetter.LinkData ld in linkDatas)
            {
                TightContainer linkAndSep = new TightContainer(links, SWT.NONE, 2, false, 0, 0);

                if (previousSeparator != null)
                {
                    previousSeparator.setText(", ");
                    previousSeparator.setForeground(BizcardColors.CONTENT_TEXT);
                }

                JUIUtil.createLink(linkAndSep, ld.getName(), ld.getUrl(), BizcardColors.LINK, new LinkClickRunnable(parent, ld), false);

                previousSeparator = new Label(linkAndSep, SWT.NONE);

                ++lines;

                if (lines >= maxLines)
                    break;
            }

            if (lines < linkDatas.Length)
            {
                Label moreLinks = new Label(links, SWT.NONE);
                moreLinks.setText("...");
            }

            return links;
        }

        /// <summary>
        /// The number becomes a "tel:" URL that PhoneCallRunnable hands to the shell. The visible
        /// text and the tooltip use the number as it was given.
        /// </summary>
        private static Control createPhoneLabel(Composite parent, string phone)
        {
            if (JTextUtil.IsNullOrEmpty(phone))
            {
                return null;
            }
            string phoneUrl = "tel:" + phone;
            string toolTip = JTextUtil.format(BizcardMessages.PhoneTooltip, phone);
            Text phoneText = JUIUtil.createLink(parent, phone, toolTip, new PhoneCallRunnable(phoneUrl));

            phoneText.setForeground(BizcardColors.LINK);
            return phoneText;

        }

        /// <summary>
        /// Create a label whose maximum number of lines equals to given. the text is shortened according
        /// to boundaries. (ends with "..." in case shortening is neccessary)
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="text"></param>
        /// <param name="maxLines"></param>
        /// <returns></returns>
        private static StyledLabel createTextLabel(Composite parent, string text, int maxLines)
        {
            StyledLabel textLabel = new StyledLabel(parent, SWT.WRAP);
            textLabel.setForeground(BizcardColors.CONTENT_TEXT);
            textLabel.setText(JTextUtil.shorten(text, MAX_EXTRAINFO_ITEM_LENGTH));

            AutoEllipsisListener.addAutoEllipsis(textLabel, text, maxLines);
            return textLabel;
        }

        /// <summary>
        /// Creates a bizcard contains necessary personal data about the user, as configurable by the
        /// <see cref="BizcardConfig"/> class.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="userInfo"></param>
        /// <param name="showName"></param>
        /// <param name="nameSelectionListener"></param>
        /// <param name="fullProfile"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        private static BaseBizCard createBizCard(Composite parent, UserSelectionInfo userInfo,
                bool showName, SelectionListener nameSelectionListener, bool fullProfile, int style)
        {
            if (fullProfile)
            {
                FullProfileCard summary = new FullProfileCard(userInfo, nameSelectionListener, parent);
                summary.init();
                return summary;
            }

            if (!showName)
            {
                IntegratedBizCard summary = new IntegratedBizCard(userInfo, nameSelectionListener, parent);
                summary.init();
                return summary;
            }
            else
            {
                DynamicBizCard summary = new DynamicBizCard(userInfo, nameSelectionListener, parent);
                summary.init();
                return summary;
            }
        }

        /// <summary>
        /// Depth first: each child composite is handled before its own background is set, and the
        /// root is set last, so every descendant gets the configured color.
        /// </summary>
        private static void setBackgroundRecursive(Composite composite)
        {
            foreach (Control control in composite.getChildren())
            {
                if (control is Composite)
                {
                    setBackgroundRecursive((Composite)control);
                }
                BizcardConfig.setBackgroundColor(control);
            }
            BizcardConfig.setBackgroundColor(composite);
        }

        /// <summary>
        /// Fills a three-column grid inside the card. A picture cell comes first, then an optional
        /// name, an awareness control, and the configured field rows. The picture's row span starts
        /// at the configured picture lines and grows by one for the name and one for the awareness
        /// control. It is then clamped to the rows actually created. For example, with 3 picture
        /// lines, a name and awareness the span is 5 and the count starts at 2; if one field row is
        /// added the count is 3, so the span becomes 3.
        /// </summary>
        private static Composite createBizcardLabels(BaseBizCard summary, UserSelectionInfo userInfo,
                                                         bool showName, SelectionListener nameSelectionListener, int viewStatus)
        {

            TightContainer labels = new TightContainer(summary, SWT.NONE);
            labels.setLayoutData(new GridData(GridData.FILL_BOTH));

            GridLayout layout = new GridLayout(3, false);
            layout.verticalSpacing = 5;
            layout.marginTop = 0;
            labels.setLayout(layout);

            // A one-space placeholder holds the 64x64 scaled cell until the picture arrives
            // asynchronously. Its layout data is set only at the end, once the span is known.
            Label profile = new Label(labels, SWT.NONE);
            profile.setText(" ");
            GridData profileLayoutData = new GridData(GridData.CENTER, GridData.CENTER, false, false);
            profileLayoutData.verticalSpan = BizcardConfig.getPictureVerticalLines();
            profileLayoutData.widthHint = JUIUtil.scale(64);
            profileLayoutData.heightHint = JUIUtil.scale(64);
            summary.registerControl(profile);
            UserProfileHelper.loadProfilePictureAsync(UserProfileHelper.getDownloader(userInfo.getProfile2()),
                                                      profile, 64, 64);
            labels.layout(true);

            if (showName)
            {
                ++profileLayoutData.verticalSpan;

                // Both fonts are created from this grid on first use and shared by all later
                // cards.
                if (UnderlineBoldFont == null) {
					UnderlineBoldFont = JUIUtil.createFont(labels, true, true);
                    BoldFont = JUIUtil.createFont(labels, true, false);
                }

                Label nameLink = new Label(labels, SWT.NONE);
                summary.registerControl(nameLink);

                GridData nameLayoutData = new GridData();
                nameLayoutData.horizontalSpan = 1;
                nameLink.setLayoutData(nameLayoutData);

                nameLink.setFont(BoldFont);
                nameLink.setText(userInfo.getDisplayName());

                // The name is clickable only when a listener was given and the user has an email.
                // Without one of these it is plain bold text.
                if ((nameSelectionListener != null) && JTextUtil.notEmpty(userInfo.getEmail()))
                {
                    nameLink.setCursor(nameLink.getDisplay().getSystemCursor(SWT.CURSOR_HAND));
                    nameLink.addMouseTrackListener(new NameHoverListener());
                    nameLink.addMouseListener(new NameClickListener(nameSelectionListener));
                }
            }

            Control awarenessControl = com.daltedor.sharepoint.sidebar.controls.AwarenessControl.createAwarenessControl(labels, userInfo.toUserInfo(), false);
            if (awarenessControl != null)
            {
                ++profileLayoutData.verticalSpan;
                awarenessControl.setLayoutData(new GridData(GridData.FILL_HORIZONTAL, GridData.BEGINNING, true, false, 2, 1));
            }

            // Users who are not on the social server get a fixed span of 5 and at most an email
            // link. The configured fields are not shown for them.
            if (!userInfo.isOnSocialServer()) // disabling email relative ui
            {
                profileLayoutData.verticalSpan = 5;
                profile.setLayoutData(profileLayoutData);

                if (JTextUtil.notEmpty(userInfo.getEmail()))
                {
                    Text emailLink = JUIUtil.createLink(labels, userInfo.getEmail(), JTextUtil.format(BizcardMessages.SendEmailTooltip, userInfo.getEmail()), new UserMailRunnable(userInfo));
                    emailLink.setData("emailLinkFlag", java.lang.Boolean.valueOf(true));
                }

                return labels;
            }

            UserProfile2 profData = userInfo.getProfile2();

            FieldValueGetter fieldValueGetter = new FieldValueGetter(profData);
            BizcardConfig.BizcardField workingHoursField = null;
            // Counts the rows placed next to the picture: one for the name, one for awareness,
            // then one for each field row and each working-hours separator.
            int lineCounter = ((showName) ? 1 : 0) + ((awarenessControl == null) ? 0 : 1);
            // Every field is shown only in the DETAILED layout at FULL view status. Otherwise the
            // short view count is used, and either way it is clamped to the number of fields.
            int fullView = (BizcardConfig.getLayout() == BizcardConfig.Layout.DETAILED
                              && viewStatus == VIEW_STATUS_FULL) ? 1 : 0;

            int len = (fullView == 0) ? BizcardConfig.getShortViewLines() : BizcardConfig.getFields().Length;
            len = Math.Min(len, BizcardConfig.getFields().Length);
            for (int i = 0; i < len; i++)
            {
                // Rows inside the picture's lines get no extra span, because the picture takes the
                // first column. Later rows get one extra column so they reach under the picture.
                // For example, with 3 picture lines, fields 0 to 2 use spanIndex 0 and fields from
                // 3 on use 1.
                int spanIndex = (i < BizcardConfig.getPictureVerticalLines()) ? 0 : 1;
                BizcardConfig.BizcardField f = BizcardConfig.getField(i);
                if (f == null)
                {
                    Log.warning(java.lang.String.format("BizcardConfig.getField(%d) = null", java.lang.Integer.valueOf(i)));
                    continue;
                }

                object valueObj = fieldValueGetter.getValue(f);
                // Only string values are shown here. A LinkData[] value gives null, and that field
                // is skipped.
                string valueString = valueObj != null && valueObj is string ? valueObj.ToString() : null;
                Label titleControl = null;

                // A working-hours field gets no row of its own. The first one is remembered and
                // drawn as a separator before the next field that has a value. Others met before
                // then are dropped, and if no field with a value follows, no separator is drawn.
                if (f.getType() == BizcardConfig.FieldType.WORKING_HOURS)
                {
                    if (workingHoursField == null)
                    {
                        workingHoursField = f;
                    }
                    continue;
                }

                if (JTextUtil.notEmpty(valueString))
                {
                    if (workingHoursField != null)
                    { // Add working hours info
                        lineCounter++;
                        BizcardConfig.BizcardField workingHoursToInclude = workingHoursField;
                        workingHoursField = null;
                        Label line = new Label(labels, SWT.SEPARATOR | SWT.HORIZONTAL);
                        line.setLayoutData(new GridData(GridData.FILL_HORIZONTAL, GridData.BEGINNING, true, false, 2 + spanIndex, 1));

                        // The custom painter is added only when the configured color differs from
                        // the separator's default foreground.
                        if (!workingHoursToInclude.getColor(labels.getShell()).equals(line.getForeground()))
                        {
                            line.addPaintListener(new WorkingHoursLinePainter(workingHoursToInclude, labels, line));
                        }
                    }

                    lineCounter++;
                    if ((f.getLabel() != null) && (f.getType() != BizcardConfig.FieldType.WORKING_HOURS))
                    {
                        titleControl = new Label(labels, 1);
                    }

                    Control valueText = null;
                    // Phone numbers are bold plain labels here, not tel: links as in the details
                    // grid. Emails become mail links, and every other type is a plain label.
                    if (f.getType() == BizcardConfig.FieldType.PHONE)
                    {
                        valueText = new Label(labels, 1);

                        valueText.setFont(BoldFont);
                    }
                    else if (f.getType() == BizcardConfig.FieldType.EMAIL)
                    {
                        String emailValue = valueString;
                        valueText = JUIUtil.createLink(labels, emailValue, JTextUtil.format(BizcardMessages.SendEmailTooltip, emailValue), new SendMailRunnable(emailValue));
                        valueText.setData("emailLinkFlag", java.lang.Boolean.valueOf(true));
                    }
                    else
                    {
                        valueText = new Label(labels, 1);
                    }
                    if (f.getType() != BizcardConfig.FieldType.WORKING_HOURS)
                    {
                        // A value with no title takes the title's column too. For example, no
                        // title with spanIndex 1 spans 3 columns, while a title with spanIndex 0
                        // spans 1.
                        int titleWidth = 1 + ((titleControl != null) ? 0 : 1) + spanIndex;
                        valueText.setLayoutData(new GridData(GridData.BEGINNING, GridData.BEGINNING, false, false, titleWidth, 1));
                    }

                    if ((valueText != null) && (valueString != null))
                    {
                        if (titleControl != null)
                        {
                            titleControl.setLayoutData(new GridData(GridData.BEGINNING, GridData.BEGINNING, false, false, 1, 1));
                            titleControl.setText(f.getLabel());
                        }

                        // The email link already got its text when it was created, so only the
                        // other types are filled in here.
                        if (f.getType() != BizcardConfig.FieldType.EMAIL)
                        {
                            // A PERSON value is a user name. It is replaced by that user's display
                            // name, or by their email if the name is empty. If the lookup fails or
                            // finds nothing, the raw user name stays, and failures are logged as
                            // warnings.
                            if (f.getType() == BizcardConfig.FieldType.PERSON)
                            {
                                try
                                {
                                    UserProfile2 personUserProfile = UserProfileHelper.getProfileByUserName(valueString);
                                    if (personUserProfile != null)
                                    {
                                        String displayName = personUserProfile.getDisplayName();
                                        if (JTextUtil.IsNullOrEmpty(displayName))
                                        {
                                            displayName = personUserProfile.getEMail();
                                        }

                                        if (!JTextUtil.IsNullOrEmpty(displayName))
                                        {
                                            valueString = displayName;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.log(Level.WARNING, "Unable to retrieve user profile for 'person' type field " + valueString, e);
                                }
                            }
                            // "&amp;" is turned back into "&" before escaping. Without this, a
                            // value that arrives already encoded would show the entity literally.
                            valueString = JTextUtil.escapeUI(valueString.Replace("&amp;", "&"));
                            // The full text goes into the tooltip only when it is longer than the
                            // field's configured length, and the visible text is cut to that
                            // length.
                            if (f.getLength() < valueString.Length)
                            {
                                valueText.setToolTipText(valueString);
                            }
                            JUIUtil.setText(valueText, JTextUtil.shorten(valueString, f.getLength()));
                        }
                    }

                }
            }

            // The clamp keeps the picture from spanning rows that were never created.
            profileLayoutData.verticalSpan = Math.Min(profileLayoutData.verticalSpan, lineCounter);
            profile.setLayoutData(profileLayoutData);
            return labels;
        }

        /// <summary>
        /// Looks up the sidebar that owns the parent's shell when clicked, and passes the link URL
        /// and that sidebar's service-helper key to the social provider.
        /// </summary>
        private class LinkClickRunnable : java.lang.Runnable
        {
            private readonly Composite _parent;
            private readonly FieldValueGetter.LinkData _linkData;

            internal LinkClickRunnable(Composite parent, FieldValueGetter.LinkData linkData)
            {
                _parent = parent;
                _linkData = linkData;
            }

            public virtual void run()
            {
                object serviceHelperKey = SideBarViewPart.getSidebarForShell(_parent.getShell()).getServiceHelperKey();
                SocialProvider.instance().handleBizcardLinkClick(_linkData.getUrl(), serviceHelperKey);
            }
        }

        /// <summary>
        /// Stores the address fixed at creation time.
        /// </summary>
        private class SendMailRunnable : java.lang.Runnable
        {
            private readonly string _email;

            internal SendMailRunnable(string email)
            {
                _email = email;
            }

            public virtual void run()
            {
                sendMail(_email);
            }
        }

        /// <summary>
        /// Reads the user's email when the link is clicked, not when it is created.
        /// </summary>
        private class UserMailRunnable : java.lang.Runnable
        {
            private readonly UserSelectionInfo _userInfo;

            internal UserMailRunnable(UserSelectionInfo userInfo)
            {
                _userInfo = userInfo;
            }

            public virtual void run()
            {
                sendMail(_userInfo.getEmail());
            }
        }

        /// <summary>
        /// The tel: URL is passed to the Windows shell with SW_SHOW; whatever handler is registered
        /// for tel: decides what happens.
        /// </summary>
        private class PhoneCallRunnable : java.lang.Runnable
        {
            private readonly string _phoneUrl;

            internal PhoneCallRunnable(string phoneUrl)
            {
                _phoneUrl = phoneUrl;
            }

            public virtual void run()
            {
                Shell32Wrapper.getInstance().ShellExecuteEx(0L, null, _phoneUrl, null, null, Shell32Wrapper.SW_SHOW, false);
            }
        }

        private class ReadFullProfileRunnable : java.lang.Runnable
        {
            private readonly string _link;

            internal ReadFullProfileRunnable(string link)
            {
                _link = link;
            }

            /// <summary>
            /// The profile view is logged for usage tracking before the browser opens, with the
            /// current social user name.
            /// </summary>
            public virtual void run()
            {
                UsageLogManager.logActivity(UsageInfo.ViewProfile, _link, UserProfileHelper.getCurrentSocialUserName(), null, null);
                UserProfileHelper.openInBrowser(_link);
            }
        }

        /// <summary>
        /// Measures the label at its natural size first. If that is wider than the limit it
        /// measures again with the limit as the width hint, so a WRAP label reports a taller,
        /// narrower size.
        /// </summary>
        private class WidthLimitedLabel : Label
        {
            private readonly int _maxWidth;

            internal WidthLimitedLabel(Composite parent, int style, int maxWidth) : base(parent, style)
            {
                _maxWidth = maxWidth;
            }

            public override Point computeSize(int wHint, int hHint, bool changed)
            {
                Point size = base.computeSize(wHint, hHint, changed);
                if (size.x > _maxWidth)
                {
                    return base.computeSize(_maxWidth, hHint, changed);
                }
                return size;
            }

            /// <summary>
            /// SWT refuses subclasses of its widgets unless checkSubclass is overridden; the empty
            /// override allows this subclass.
            /// </summary>
            protected internal override void checkSubclass()
            {
            }
        }

        /// <summary>
        /// Rebuilds the card's rows when the profile container's height changes the view status.
        /// rpLast and lastViewStatus are updated before each early return, so every call is
        /// compared with the one just before it.
        /// </summary>
        private class SummaryResizeListener : ControlAdapter
        {
            internal int lastViewStatus = VIEW_STATUS_UNKNOWN;
            internal Rectangle rpLast = null;

            private readonly Composite _profileContainer;
            private readonly ScrolledComposite _scrolled;
            private readonly BaseBizCard _card;
            private readonly UserSelectionInfo _userInfo;
            private readonly bool _showName;
            private readonly SelectionListener _nameSelectionListener;
            private readonly Composite _parent;

            internal SummaryResizeListener(Composite profileContainer, ScrolledComposite scrolled, BaseBizCard card, UserSelectionInfo userInfo,
                                           bool showName, SelectionListener nameSelectionListener, Composite parent)
            {
                _profileContainer = profileContainer;
                _scrolled = scrolled;
                _card = card;
                _userInfo = userInfo;
                _showName = showName;
                _nameSelectionListener = nameSelectionListener;
                _parent = parent;
            }

            public override void controlResized(ControlEvent e)
            {
                try
                {
                    if (e != null)
                    {
                        base.controlResized(e);
                    }
                    Rectangle bounds = _profileContainer.getBounds();
                    Rectangle previousBounds = rpLast;
                    rpLast = bounds;
                    // Width-only changes are ignored; only a new height can change the status.
                    if (previousBounds != null && previousBounds.height == bounds.height)
                    {
                        return;
                    }

                    int viewStatus = VIEW_STATUS_UNKNOWN;
                    int minimizedHeight = BizcardConfig.getMinimizedViewHeight();
                    int shortHeight = BizcardConfig.getShortViewHeight();
                    // Thresholds come from BizcardConfig. For example, with minimized 80 and short
                    // 200: height 60 gives MINIMIZED, 200 gives SHORT, 250 gives FULL, and 150
                    // stays UNKNOWN.
                    if (bounds.height <= minimizedHeight)
                    {
                        viewStatus = VIEW_STATUS_MINIMIZED;
                    }
                    if (bounds.height == shortHeight)
                    {
                        viewStatus = VIEW_STATUS_SHORT;
                    }
                    if (bounds.height > shortHeight)
                    {
                        viewStatus = VIEW_STATUS_FULL;
                    }

                    int previousStatus = lastViewStatus;
                    lastViewStatus = viewStatus;
                    // The rows are rebuilt only when the status really changed. An UNKNOWN
                    // previous status always rebuilds, so two UNKNOWN heights in a row rebuild
                    // twice.
                    if (previousStatus != VIEW_STATUS_UNKNOWN && previousStatus == viewStatus)
                    {
                        return;
                    }

                    // The scroll content is created if missing, or emptied of its children, before
                    // the rows are rebuilt on the card.
                    Composite content = (Composite)_scrolled.getContent();
                    if (content == null)
                    {
                        content = new Composite(_scrolled, 1);
                        _scrolled.setContent(content);
                    }
                    else
                    {
                        foreach (Control child in content.getChildren())
                        {
                            child.dispose();
                        }
                    }

                    createBizcardLabels(_card, _userInfo, _showName, _nameSelectionListener, viewStatus);
                    // After the rebuild the scroll minimum is recomputed from the content and the
                    // parent is laid out again. The background is then reapplied to the whole
                    // scrolled tree, because the new controls do not have it yet.
                    _scrolled.setMinSize(content.computeSize(SWT.DEFAULT, SWT.DEFAULT));
                    _parent.layout();
                    setBackgroundRecursive(_scrolled);
                }
                catch (Exception ex)
                {
                    // Any failure during the rebuild is logged, so no exception leaves the resize
                    // event.
                    Log.log(Level.WARNING, "Exception occured in PeopleSelectionProfileComposite.createBizcardComposite  in controlResized() event.", ex);
                }
            }
        }

        /// <summary>
        /// Removes the given resize listener from the parent when the control it is attached to is
        /// disposed.
        /// </summary>
        private class ControlListenerRemover : DisposeListener
        {
            private readonly Composite _parent;
            private readonly ControlAdapter _listener;

            internal ControlListenerRemover(Composite parent, ControlAdapter listener)
            {
                _parent = parent;
                _listener = listener;
            }

            public virtual void widgetDisposed(DisposeEvent e)
            {
                _parent.removeControlListener(_listener);
            }
        }

        /// <summary>
        /// A feed item view that always reports no menu actions, so the bizcard shows no item menu.
        /// </summary>
        private class BizCardFeedItemView : SimpleFeedItemView
        {
            internal BizCardFeedItemView(string type, string template, IActivityParam[] parameters, string id) : base(type, template, parameters, id)
            {
            }

            public override IActionsInfo getActionsInfo()
            {
                return new NoMenuActionsInfo();
            }

            private class NoMenuActionsInfo : IActionsInfo
            {
                public virtual Boolean3 hasMenuActions()
                {
                    return Boolean3.False;
                }
            }
        }

        /// <summary>
        /// Used for selected users who are not on the social server; the restriction is in
        /// getActions below.
        /// </summary>
        private class NonLocatedActionsManager : ProfileActionsManager
        {
            internal NonLocatedActionsManager(UserSelectionInfo userInfo) : base(userInfo)
            {
            }

            public override IProfileAction[] getActions(IActionsControl actionsControl, IProfileActionsProvider.ActionType actionType,
                                                        UserSelectionInfo userInfo, Shell shell, BaseProfileCard profileCard)
            {
                // Users not on the social server keep only communication actions (the toolbar's
                // mail, chat and call icons). Every other action type returns an empty array,
                // never null.
                if (actionType == IProfileActionsProvider.ActionType.Toolbar)
                {
                    return base.getActions(actionsControl, actionType, userInfo, shell, profileCard);
                }
                return new IProfileAction[0];
            }
        }

        private class SuggestedActionsManager : ProfileActionsManager
        {
            internal SuggestedActionsManager(UserSelectionInfo userInfo) : base(userInfo)
            {
            }

            /// <summary>
            /// The drill-down becomes an ignore-colleague action. Its text and tooltip are the same
            /// message and it has no description.
            /// </summary>
            public override IProfileAction getDrillDownAction(UserSelectionInfo userInfo, BaseProfileCard profileCard)
            {
                return new IgnoreColleagueAction(FabricImages.IGNORE_COLLEAGUE, com.daltedor.sharepoint.social.profile.Messages.IgnoreColleague, com.daltedor.sharepoint.social.profile.Messages.IgnoreColleague, null,
                                                 FabricImages.IGNORE_COLLEAGUE.getImage(), profileCard, userInfo);
            }

            private class IgnoreColleagueAction : ProfileAction
            {
                private readonly BaseProfileCard _profileCard;
                private readonly UserSelectionInfo _userInfo;

                internal IgnoreColleagueAction(ImageKey imageKey, string text, string toolTip, string description, Image image,
                                               BaseProfileCard profileCard, UserSelectionInfo userInfo) : base(imageKey, text, toolTip, description, image)
                {
                    _profileCard = profileCard;
                    _userInfo = userInfo;
                }

                /// <summary>
                /// Fires ColleagueIgnored on the card with the user; the card's listeners decide
                /// what happens next.
                /// </summary>
                public override void run()
                {
                    _profileCard.fireEvent(BizcardEventType.ColleagueIgnored, _userInfo);
                }
            }
        }

        private class PeopleTagActionsManager : ProfileActionsManager
        {
            internal PeopleTagActionsManager(UserSelectionInfo userInfo) : base(userInfo)
            {
            }

            /// <summary>
            /// Returning null leaves people-tag cards with no drill-down action.
            /// </summary>
            public override IProfileAction getDrillDownAction(UserSelectionInfo userInfo, BaseProfileCard profileCard)
            {
                return null;
            }
        }

        /// <summary>
        /// Underlines the bold name while the pointer is over it and restores the plain bold font
        /// when it leaves; both fonts are the shared static ones.
        /// </summary>
        private class NameHoverListener : MouseTrackAdapter
        {
            public override void mouseEnter(MouseEvent e)
            {
                ((Control)e.widget).setFont(UnderlineBoldFont);
            }

            public override void mouseExit(MouseEvent e)
            {
                ((Control)e.widget).setFont(BoldFont);
            }
        }

        private class NameClickListener : MouseAdapter
        {
            private readonly SelectionListener _nameSelectionListener;

            internal NameClickListener(SelectionListener nameSelectionListener)
            {
                _nameSelectionListener = nameSelectionListener;
            }

            /// <summary>
            /// Only the first mouse button selects. The selection listener receives null instead of
            /// an event, so it must not rely on event fields.
            /// </summary>
            public override void mouseDown(MouseEvent e)
            {
                if (e.button == 1)
                {
                    _nameSelectionListener.widgetSelected(null);
                }
            }
        }

        /// <summary>
        /// Re-renders an alternative-layout card when the profile cache reports a new status for
        /// the same account.
        /// </summary>
        private class ProfileStatusListener : IEventListener
        {
            private readonly UserSelectionInfo _userInfo;
            private readonly GenericBizCard _card;
            private readonly UserProfileType _userProfileType;
            private readonly int _rating;
            private readonly ContentSite _socialSite;

            internal ProfileStatusListener(UserSelectionInfo userInfo, GenericBizCard card, UserProfileType userProfileType, int rating, ContentSite socialSite)
            {
                _userInfo = userInfo;
                _card = card;
                _userProfileType = userProfileType;
                _rating = rating;
                _socialSite = socialSite;
            }

            public virtual void handleEvent(ProfileUpdateEvent e)
            {
                // The event is handled only for the same account, using JTextUtil.notEmptyEquals
                // on the account name and user name. The card is rebuilt only for a non-null
                // status that differs from the one held in _userInfo, which this listener never
                // changes.
                if (e.getProfile() != null && JTextUtil.notEmptyEquals(e.getProfile().getAccountName(), _userInfo.getUserName()))
                {
                    string status = e.getProfile().getStatus();
                    if (status != null && !status.Equals(_userInfo.getStatus()))
                    {
                        _card.updateContent(createFeedItemViewForBizCard(_userInfo, _userProfileType, _rating, _socialSite, status));
                    }
                }
            }

            public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
            {
                // The cache's generic events are cast to ProfileUpdateEvent, so any other event
                // type delivered here would throw.
                handleEvent((ProfileUpdateEvent)e);
            }
        }

        private class ProfileListenerRemover : DisposeListener
        {
            private readonly UserProfilesCache _cache;
            private readonly IEventListener _listener;

            internal ProfileListenerRemover(UserProfilesCache cache, IEventListener listener)
            {
                _cache = cache;
                _listener = listener;
            }

            /// <summary>
            /// Unsubscribes from the cache when the card is disposed, so the cache does not notify
            /// a dead card.
            /// </summary>
            public virtual void widgetDisposed(DisposeEvent e)
            {
                _cache.removeProfileEventListener(_listener);
            }
        }

        private class WorkingHoursLinePainter : PaintListener
        {
            private readonly BizcardConfig.BizcardField _field;
            private readonly Composite _labels;
            private readonly Label _line;

            internal WorkingHoursLinePainter(BizcardConfig.BizcardField field, Composite labels, Label line)
            {
                _field = field;
                _labels = labels;
                _line = line;
            }

            /// <summary>
            /// Draws a line along the top pixel row of the separator, across its full width, in the
            /// working-hours field's configured color.
            /// </summary>
            public virtual void paintControl(PaintEvent e)
            {
                e.gc.setForeground(_field.getColor(_labels.getShell()));
                e.gc.drawLine(0, 0, _line.getBounds().width, 0);
            }
        }

        private class RedrawingContainer : TightContainer
        {
            internal RedrawingContainer(Composite parent, int style) : base(parent, style)
            {
            }

            /// <summary>
            /// Repaints after every move. ScrolledComposite scrolls by changing the content's
            /// location, so this repaints the content on each scroll step.
            /// </summary>
            public override void setLocation(int x, int y)
            {
                base.setLocation(x, y);
                JUIUtil.redraw(this, true);
            }
        }

        /// <summary>
        /// A one-shot handler for the activity control's loaded event. It adds click-to-focus to
        /// the loaded controls, then sizes the scroll area on a later UI pass and resizes it again
        /// on every content resize.
        /// </summary>
        private class ActivitiesLoadedListener : IEventListener
        {
            private MouseListener _mouseListener;
            private readonly ProfileActivitiesControl _activities;
            private readonly ScrolledComposite _scrolled;
            private readonly Composite _content;

            internal ActivitiesLoadedListener(ProfileActivitiesControl activities, ScrolledComposite scrolled, Composite content)
            {
                _activities = activities;
                _scrolled = scrolled;
                _content = content;
            }

            /// <summary>
            /// Every existing descendant gets the shared listener. Controls added after this call
            /// are not registered.
            /// </summary>
            private void registerForScroll(Control c)
            {
                c.addMouseListener(getMouseListener());
                if (!(c is Composite))
                {
                    return;
                }
                foreach (Control child in ((Composite)c).getChildren())
                {
                    registerForScroll(child);
                }
            }

            /// <summary>
            /// Created on first use and shared by every control registered in this instance.
            /// </summary>
            private MouseListener getMouseListener()
            {
                if (_mouseListener == null)
                {
                    _mouseListener = new FocusOnClickListener(_scrolled);
                }
                return _mouseListener;
            }

            /// <summary>
            /// The scroll height is the activity control's top plus its preferred height, measured
            /// at the content's current width. For example, a top of 120 and activities 800 high
            /// measure the content with a height hint of 920. Paging moves one visible height, and
            /// each scroll-arrow step moves 54 pixels.
            /// </summary>
            private void handleResize(Composite content)
            {
                Composite scrolledParent = _scrolled.getParent();
                // Layout of the activities stays deferred while they are measured; LayoutRunnable
                // clears it on a later pass after the final layout.
                _activities.setLayoutDeferred(true);
                content.layout(true, true);
                int top = _activities.getBounds().y;
                Point activitiesSize = _activities.computeSize(SWT.DEFAULT, SWT.DEFAULT, true);
                Point contentSize = content.computeSize(content.getBounds().width, activitiesSize.y + top, true);
                _scrolled.setMinSize(0, contentSize.y);
                ScrollBar verticalBar = _scrolled.getVerticalBar();
                verticalBar.setPageIncrement(scrolledParent.getBounds().height);
                verticalBar.setIncrement(54);
                JUIUtil.asyncExec(new LayoutRunnable(_scrolled, _activities));
            }

            public virtual void handleEvent(com.daltedor.sharepoint.sidebar.events.Event e)
            {
                // The listener removes itself first, so it runs once even if the control fires
                // again. Nothing more is done if the control was disposed before loading finished.
                _activities.removeListener(this);
                if (_activities.isDisposed())
                {
                    return;
                }
                registerForScroll(_activities);
                new BaseProfileCard.ClearSelectionHelper(_activities);
                // The first sizing is posted with asyncExec so it runs after the current event
                // handling has finished.
                JUIUtil.asyncExec(new InitialResizeRunnable(this, _content));
            }

            private class InitialResizeRunnable : java.lang.Runnable
            {
                private readonly ActivitiesLoadedListener _owner;
                private readonly Composite _content;

                internal InitialResizeRunnable(ActivitiesLoadedListener owner, Composite content)
                {
                    _owner = owner;
                    _content = content;
                }

                public virtual void run()
                {
                    _owner.handleResize(_content);
                    // The resize listener is added only after the first sizing, so later content
                    // resizes size the scroll area again.
                    _content.addControlListener(new ContentResizeListener(_owner, _content));
                }
            }

            private class ContentResizeListener : ControlAdapter
            {
                private readonly ActivitiesLoadedListener _owner;
                private readonly Composite _content;

                internal ContentResizeListener(ActivitiesLoadedListener owner, Composite content)
                {
                    _owner = owner;
                    _content = content;
                }

                public override void controlResized(ControlEvent e)
                {
                    _owner.handleResize(_content);
                }
            }

            private class LayoutRunnable : java.lang.Runnable
            {
                private readonly ScrolledComposite _scrolled;
                private readonly ProfileActivitiesControl _activities;

                internal LayoutRunnable(ScrolledComposite scrolled, ProfileActivitiesControl activities)
                {
                    _scrolled = scrolled;
                    _activities = activities;
                }

                public virtual void run()
                {
                    // The scrolled composite may be disposed before this queued task runs, so the
                    // task checks first.
                    if (_scrolled.isDisposed())
                    {
                        return;
                    }
                    _scrolled.layout(true, true);
                    _activities.setLayoutDeferred(false);
                }
            }

            private class FocusOnClickListener : MouseAdapter
            {
                private readonly ScrolledComposite _scrolled;

                internal FocusOnClickListener(ScrolledComposite scrolled)
                {
                    _scrolled = scrolled;
                }

                /// <summary>
                /// Any click inside the activity stream moves keyboard focus to the scrolled
                /// composite.
                /// </summary>
                public override void mouseDown(MouseEvent e)
                {
                    _scrolled.forceFocus();
                }
            }
        }
    }
}
