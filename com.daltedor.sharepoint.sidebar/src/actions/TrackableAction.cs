/*
 * Gives JFace actions usage tracking: every run or runWithEvent first reports the action to a
 * TrackableActionInvoked proxy, then delegates to the overridable trackedRun or
 * trackedRunWithEvent, and logs and rethrows any failure. The fluent track* setters record a name,
 * item type, action type, attribute and marketing flag, and the trackItem overloads map view items
 * and content nodes onto an ItemType. getInfo merges these values with the ActionInformation
 * annotation on the action's class, or on the operation behind an OperationMenuAction, into an
 * Info. The static register overloads build a Register action, set its tracking data and run it at
 * once, so an event is reported with no menu or button involved.
 */
using System;
using com.daltedor.common;
using java.util.logging;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.resource;

namespace com.daltedor.sharepoint.sidebar.actions
{
    public abstract class TrackableAction : org.eclipse.jface.action.Action
    {
        private static readonly Logger Log = Logger.getLogger(((java.lang.Class)typeof(TrackableAction)).getName());

        /// <summary>
        /// Set while a run is in progress so that a nested call does not report a second time.
        /// JFace's default Action.runWithEvent calls run(), so an event-driven invocation enters
        /// run() while this is already true and skips onRun.
        /// </summary>
        private bool _insideRun;

        /// <summary>
        /// Null means "no explicit name"; getInfo then uses the annotation's name or the
        /// class-derived name.
        /// </summary>
        string _trackedName;
        ActionInformation.ItemType _trackedItem;
        ActionInformation.ActionType _trackedType;
        ActionInformation.ActionAttribute _trackedAttribute;
        /// <summary>
        /// ACTION and a null type act as "not set" markers. getInfo replaces them with the values
        /// from the ActionInformation annotation, so keep these defaults in step across all four
        /// constructors.
        /// </summary>
        /// <summary>
        /// Makes sure the class is initialised before a subclass is.
        /// </summary>
        public static void ClassInit()
        {
        }

        public TrackableAction() {
            _trackedName = null;
            _trackedItem = ActionInformation.ItemType.ACTION;
            _trackedType = null;
            _trackedAttribute = ActionInformation.ActionAttribute.GENERAL;
            _marketing = false;
            // Fetched in each constructor, so every instance has the single onRun target that run
            // and runWithEvent notify.
            _invoker = ((TrackableActionInvoked)ExtensionPointInstantiator.getProxyForInstancesOf(typeof(TrackableActionInvoked)));
        }

        /// <summary>
        /// Combined by OR with the annotation's marketing flag in getInfo; it can add the flag but
        /// never clear it.
        /// </summary>
        private bool _marketing;
        private TrackableActionInvoked _invoker;

        public TrackableAction(string text) :
            base(text)
        {
            _trackedName = null;
            _trackedItem = ActionInformation.ItemType.ACTION;
            _trackedType = null;
            _trackedAttribute = ActionInformation.ActionAttribute.GENERAL;
            _marketing = false;
            _invoker = ((TrackableActionInvoked)ExtensionPointInstantiator.getProxyForInstancesOf(typeof(TrackableActionInvoked)));
        }

        public TrackableAction(string text, ImageDescriptor image) :
            base(text, image)
        {
            _trackedName = null;
            _trackedItem = ActionInformation.ItemType.ACTION;
            _trackedType = null;
            _trackedAttribute = ActionInformation.ActionAttribute.GENERAL;
            _marketing = false;
            _invoker = ((TrackableActionInvoked)ExtensionPointInstantiator.getProxyForInstancesOf(typeof(TrackableActionInvoked)));
        }

        public TrackableAction(string text, int style) :
            base(text, style)
        {
            _trackedName = null;
            _trackedItem = ActionInformation.ItemType.ACTION;
            _trackedType = null;
            _trackedAttribute = ActionInformation.ActionAttribute.GENERAL;
            _marketing = false;
            _invoker = ((TrackableActionInvoked)ExtensionPointInstantiator.getProxyForInstancesOf(typeof(TrackableActionInvoked)));
        }

        public sealed override void run()
        {
            // The report comes before the real work, so a run that later throws has still been
            // reported.
            if (!_insideRun)
            {
                _invoker.onRun(this);
            }
            _insideRun = true;

            try
            {
                trackedRun();
            }
            catch (Exception e)
            {
                // rethrow leaves the method, so the last reset below would be skipped; this
                // finally clears the flag on the failure path instead.
                try
                {
                    // Names the action by its text, or by its simple class name when the text has
                    // no value.
                    Log.log(Level.SEVERE, JTextUtil.format("Action {0} failed!", new object[] { JTextUtil.valOrDefault(getText(), ((java.lang.Class)GetType()).getSimpleName()) }), e);
                    com.daltedor.utils.Utils.rethrow(e);
                }
                finally
                {
                    _insideRun = false;
                }
            }

            _insideRun = false;
        }

        /// <summary>
        /// Subclasses override this rather than run, which is sealed so that the notification
        /// cannot be bypassed.
        /// </summary>
        protected internal virtual void trackedRun()
        {
            base.run();
        }

        /// <summary>
        /// Same pattern as run. If the base runWithEvent calls run(), the flag set here keeps that
        /// inner call from reporting again.
        /// </summary>
        public sealed override void runWithEvent(org.eclipse.swt.widgets.Event @event)
        {
            if (!_insideRun)
            {
                _invoker.onRun(this);
            }
            _insideRun = true;

            try
            {
                trackedRunWithEvent(@event);
            }
            catch (Exception e)
            {
                try
                {
                    Log.log(Level.SEVERE, JTextUtil.format("Action {0} failed!", new object[] { JTextUtil.valOrDefault(getText(), ((java.lang.Class)GetType()).getSimpleName()) }), e);
                    com.daltedor.utils.Utils.rethrow(e);
                }
                finally
                {
                    _insideRun = false;
                }
            }

            _insideRun = false;
        }

        /// <summary>
        /// Override point for event-driven work; the base version hands off to JFace, which may go
        /// on into run().
        /// </summary>
        protected internal virtual void trackedRunWithEvent(org.eclipse.swt.widgets.Event @event)
        {
            base.runWithEvent(@event);
        }

        /// <summary>
        /// The shorter register overloads fill in GENERAL as the attribute and false for marketing,
        /// then forward to a fuller overload.
        /// </summary>
        public static void register(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ItemType item)
        {
            register(name, type, item, ActionInformation.ActionAttribute.GENERAL, false);
        }

        /// <summary>
        /// Takes items instead of an ItemType; the item type is worked out from the first item.
        /// </summary>
        public static void register(ActionInformation.ActionNames name, ActionInformation.ActionType type, bool marketing, params com.daltedor.sharepoint.view.BaseViewItem[] items)
        {
            register(name, type, ActionInformation.ActionAttribute.GENERAL, marketing, items);
        }

        public static void register(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ItemType item, bool marketing)
        {
            register(name, type, item, ActionInformation.ActionAttribute.GENERAL, marketing);
        }

        public static void register(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ItemType item, ActionInformation.ActionAttribute att)
        {
            new Register(name, type, item, att, false).run();
        }

        public static void register(ActionInformation.ActionNames name, ActionInformation.ActionType type, params com.daltedor.sharepoint.view.BaseViewItem[] items)
        {
            register(name, type, ActionInformation.ActionAttribute.GENERAL, false, items);
        }

        public static void register(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ItemType item, ActionInformation.ActionAttribute att, bool marketing)
        {
            new Register(name, type, item, att, marketing).run();
        }
        /// <summary>
        /// Register only carries tracking data. Running it goes through TrackableAction.run, so
        /// onRun fires with the values set by track().
        /// </summary>
        public class Register : TrackableAction
        {
            public Register(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ItemType item, ActionInformation.ActionAttribute att, bool marketing) :
                base()
            {
                // Sets all five tracking values at once; ACTION and null defaults from the base
                // constructor are overwritten here.
                track(name, type, item, att, marketing);
            }
        }

        public static void register(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ActionAttribute attr, params com.daltedor.sharepoint.view.BaseViewItem[] items)
        {
            // UNKNOWN_CONTENT_NODE is only a placeholder: trackItem(items) replaces it with the
            // type mapped from the first item before run.
            new Register(name, type, ActionInformation.ItemType.UNKNOWN_CONTENT_NODE, attr, false).trackItem(items).run();
        }
        public static void register(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ActionAttribute attr, bool marketing, params com.daltedor.sharepoint.view.BaseViewItem[] items)
        {
            new Register(name, type, ActionInformation.ItemType.UNKNOWN_CONTENT_NODE, attr, marketing).trackItem(items).run();
        }

        public virtual TrackableAction trackName(ActionInformation.ActionNames name)
        {
            // Stores the enum's string form, so an explicit name always wins over the annotation
            // in getInfo.
            _trackedName = name.toString();
            return this;
        }
        public virtual TrackableAction trackItem(ActionInformation.ItemType item)
        {
            _trackedItem = item;
            return this;
        }

        public virtual TrackableAction trackItem(com.daltedor.sharepoint.view.BaseViewItem[] items)
        {
            // Only the first element counts. If firstOrDefault yields null, the BaseViewItem
            // overload maps that null to ALL_FAVORITES.
            return trackItem((BaseViewItem)com.daltedor.common.collections.JColl.firstOrDefault(items));
        }
        public virtual TrackableAction trackType(ActionInformation.ActionType type)
        {
            _trackedType = type;
            return this;
        }
        public virtual TrackableAction trackAttribute(ActionInformation.ActionAttribute att)
        {
            _trackedAttribute = att;
            return this;
        }
        /// <summary>
        /// The first matching test wins, so the order of these checks decides the result for any
        /// type that matches more than one. A null node matches none and becomes
        /// UNKNOWN_CONTENT_NODE.
        /// </summary>
        public virtual TrackableAction trackItem(com.daltedor.contentlibrary.ContentNode item)
        {
            if (item is com.daltedor.contentlibrary.ContentSite) {
                return trackItem(ActionInformation.ItemType.SITE);
            }
            else if (item is com.daltedor.contentlibrary.CustomList) {
                return trackItem(ActionInformation.ItemType.LIST);
            }
            else if (item is com.daltedor.contentlibrary.ContentLibrary) {
                return trackItem(ActionInformation.ItemType.LIBRARY);
            }
            else if (item is com.daltedor.contentlibrary.DocumentSet) {
                return trackItem(ActionInformation.ItemType.DOCUMENT_SET);
            }
            else if (item is com.daltedor.contentlibrary.Folder) {
                return trackItem(ActionInformation.ItemType.FOLDER);
            }
            else if (item is com.daltedor.contentlibrary.CustomListItem) {
                return trackItem(ActionInformation.ItemType.LIST_ELEMENT);
            }
            else {
                return trackItem(ActionInformation.ItemType.UNKNOWN_CONTENT_NODE);
            }
        }
        /// <summary>
        /// Dispatches on the runtime view-item class. Several branches recurse into other
        /// overloads, so one call can set both the item type and the attribute.
        /// </summary>
        public virtual TrackableAction trackItem(com.daltedor.sharepoint.view.BaseViewItem item)
        {
            if (item is com.daltedor.sharepoint.view.VirtualLibraryItem)
            {
                return trackItem(ActionInformation.ItemType.VIRTUAL_SHARED_DOCUMENTS_TEAM_CHANNEL_OR_GROUP);
            }
            else if (item is com.daltedor.sharepoint.view.ViewItem)
            {
                ViewItem viewItem = (ViewItem)item;
                if (viewItem.isOfflineItem())
                {
                    // The attribute is set before the item type is resolved, so OFFLINE_ITEM
                    // remains even though the next call only looks at the content node.
                    trackAttribute(ActionInformation.ActionAttribute.OFFLINE_ITEM);
                }
                // Hands off to the ContentNode overload, so a view item is recorded with the type
                // of the node it wraps.
                return trackItem(viewItem.getContentNode());
            }
            else if (item is com.daltedor.sharepoint.view.ContainerViewItem)
            {
                return trackItem(ActionInformation.ItemType.VIRTUAL);
            }
            else if (item is com.daltedor.sharepoint.view.Office365TeamChannelViewItem)
            {
                var channel = ((com.daltedor.sharepoint.view.Office365TeamChannelViewItem) item).getChannel();
                // Private membership gives TEAMS_PRIVATE_CHANNEL, Shared gives
                // TEAMS_SHARED_CHANNEL, and any other value gives plain TEAMS_CHANNEL.
                return trackItem(channel.getMembershipType() == com.daltedor.configurations.MembershipType.Private ? ActionInformation.ItemType.TEAMS_PRIVATE_CHANNEL : channel.getMembershipType() == com.daltedor.configurations.MembershipType.Shared ? ActionInformation.ItemType.TEAMS_SHARED_CHANNEL : ActionInformation.ItemType.TEAMS_CHANNEL);
            }
            else if (item is com.daltedor.sharepoint.view.Office365TeamViewItem)
            {
                return trackItem(ActionInformation.ItemType.TEAMS);
            }
            else if (item is com.daltedor.sharepoint.view.Office365GroupViewItem)
            {
                return trackItem(ActionInformation.ItemType.GROUP);
            }
            else if (item is com.daltedor.sharepoint.view.SiteConfigViewItem)
            {
                return trackItem(ActionInformation.ItemType.SITE_CONFIG);
            }
            else if (item is com.daltedor.sharepoint.view.BrowseUpItem)
            {
                var browseUpItem = (BrowseUpItem) item;
                // Prefers the real view item behind the browse-up entry and falls back to its
                // virtual form. Either result goes back through this same overload to be
                // classified.
                return trackItem(browseUpItem.toViewItem() != null ? (BaseViewItem) browseUpItem.toViewItem() : browseUpItem.toVirtualBaseViewItem());
            }
            else if (item is com.daltedor.sharepoint.view.FavoriteViewItem)
            {
                var favorite = ((FavoriteViewItem)item).getFavorite();
                // A favorite that is missing counts as a plain FAVORITE, not a FAVORITE_FOLDER.
                return trackItem(favorite != null && favorite.getType() == IFavorite.FavoriteType.FOLDER ? ActionInformation.ItemType.FAVORITE_FOLDER : ActionInformation.ItemType.FAVORITE);
            }
            else if (item is com.daltedor.sharepoint.view.AllFavoritesViewItem || item == null)
            {
                // A null item lands here as well, because every earlier `is` test is false for
                // null.
                return trackItem(ActionInformation.ItemType.ALL_FAVORITES);
            }
            else if (item is com.daltedor.sharepoint.view.AllFavoritesRootItem)
            {
                return trackItem(ActionInformation.ItemType.ALL_FAVORITES_ROOT);
            }
            else if (item is com.daltedor.sharepoint.view.FavoritesFolderViewItem)
            {
                return trackItem(ActionInformation.ItemType.FAVORITES_FOLDER);
            }
            else if (item is com.daltedor.sharepoint.view.AllSharePointSitesViewItem)
            {
                return trackItem(ActionInformation.ItemType.ALL_SHAREPOINT_SITES);
            }
            else if (item is com.daltedor.sharepoint.view.AllOffice365TeamsViewItem)
            {
                return trackItem(ActionInformation.ItemType.ALL_OFFICE_365_TEAMS);
            }
            else if (item is com.daltedor.sharepoint.view.RecentLocationsViewItem)
            {
                return trackItem(ActionInformation.ItemType.RECENT_LOCATIONS);
            }
            else
            {
                // Any other BaseViewItem subclass is recorded under this generic type.
                return trackItem(ActionInformation.ItemType.UNKNOWN_BASE_VIEW_ITEM);
            }
        }
        public virtual TrackableAction track(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ItemType item, ActionInformation.ActionAttribute att, bool marketing)
        {
            // item is an ItemType here, so the plain setter overload is chosen, not one of the
            // mapping overloads.
            return trackName(name).trackType(type).trackItem(item).trackAttribute(att).trackMarketing(marketing);
        }
        public virtual TrackableAction track(ActionInformation.ActionNames name, ActionInformation.ActionType type, ActionInformation.ItemType item, bool marketing)
        {
            return track(name, type, item, ActionInformation.ActionAttribute.GENERAL, marketing);
        }
        public virtual TrackableAction trackMarketing(bool marketing)
        {
            _marketing = marketing;
            return this;
        }
        public virtual ActionInformation.ItemType getItemType()
        {
            return _trackedItem;
        }
        /// <summary>
        /// Each tracked value set explicitly overrides the annotation, and the annotation overrides
        /// the defaults. Nothing is cached; the result is rebuilt on every call.
        /// </summary>
        public virtual Info getInfo()
        {
            object theAction = this;

            if (this is com.daltedor.sharepoint.sidebar.operations.OperationMenuAction)
            {
                // Annotation and fallback name both come from the operation's class, not from the
                // menu wrapper.
                theAction = ((com.daltedor.sharepoint.sidebar.operations.OperationMenuAction)this).getOperation();
            }

            ActionInformation info = (ActionInformation)((java.lang.Class)theAction.GetType()).getAnnotation(typeof(ActionInformation));
            // Strips a trailing "Action" and then a trailing "Operation". For example,
            // "SyncOperationAction" becomes "SyncOperation" and then "Sync", while
            // "CopyLinkOperation" becomes "CopyLink".
            string name = java.lang.String.instancehelper_replaceAll(java.lang.String.instancehelper_replaceAll(((java.lang.Class)theAction.GetType()).getSimpleName(), "Action$", ""), "Operation$", "");
            if (info == null)
            {
                // With no annotation the tracked values pass through unchanged, so the type can
                // stay null and the item can stay ACTION.
                return new Info(JTextUtil.valOrDefault(_trackedName, name), _trackedItem, _trackedType, _trackedAttribute,
                            _marketing);
            }

            // A GENERAL annotation attribute defers to the tracked one; any other annotation
            // attribute wins.
            ActionInformation.ActionAttribute att = info.attribute() == ActionInformation.ActionAttribute.GENERAL ? _trackedAttribute : info.attribute();
            // Name order: the explicit tracked name first, then the annotation name unless it is
            // NONE, then the class-derived name.
            string actionName = JTextUtil.valOrDefault(_trackedName, info.name() != ActionInformation.ActionNames.NONE ? info.name().toString() : name);
            // ACTION counts as "not tracked", so only then does the annotation's item type apply.
            ActionInformation.ItemType itemType = _trackedItem == ActionInformation.ItemType.ACTION ? info.item() : _trackedItem;
            // A non-null tracked type wins; otherwise the annotation's type is used.
            ActionInformation.ActionType actionType = (ActionInformation.ActionType)JTextUtil.valOrDefault(_trackedType, info.type());
            Info resultInfo = new Info(actionName, itemType, actionType, att, info.marketing() || _marketing);
            // complexName comes only from an annotation; Infos built without one keep the NONE set
            // by the constructor.
            resultInfo.complexName = info.complextName();
            return resultInfo;
        }

        /// <summary>
        /// Read-only result of getInfo: the setters are private, so only complexName can change
        /// after construction.
        /// </summary>
        public class Info
        {
            public Info(string name, ActionInformation.ItemType item, ActionInformation.ActionType type, ActionInformation.ActionAttribute attribute, bool marketing)
            {
                this.name = name;
                this.item = item;
                this.type = type;
                this.attribute = attribute;
                this.complexName = ActionInformation.ComplexName.NONE;
                this.marketing = marketing;
            }

            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
            public string name
            {
                [IKVM.Attributes.HideFromJava]
                get
                {
                    return this.name_1;
                }
                [IKVM.Attributes.HideFromJava]
                private set
                {
                    this.name_1 = value;
                }
            }

            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
            public ActionInformation.ItemType item
            {
                [IKVM.Attributes.HideFromJava]
                get
                {
                    return this.item_1;
                }
                [IKVM.Attributes.HideFromJava]
                private set
                {
                    this.item_1 = value;
                }
            }

            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
            public ActionInformation.ActionType type
            {
                [IKVM.Attributes.HideFromJava]
                get
                {
                    return this.type_1;
                }
                [IKVM.Attributes.HideFromJava]
                private set
                {
                    this.type_1 = value;
                }
            }

            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
            public ActionInformation.ActionAttribute attribute
            {
                [IKVM.Attributes.HideFromJava]
                get
                {
                    return this.attribute_1;
                }
                [IKVM.Attributes.HideFromJava]
                private set
                {
                    this.attribute_1 = value;
                }
            }

            [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
            public bool marketing
            {
                [IKVM.Attributes.HideFromJava]
                get
                {
                    return this.marketing_1;
                }
                [IKVM.Attributes.HideFromJava]
                private set
                {
                    this.marketing_1 = value;
                }
            }

            internal string name_1;

            internal ActionInformation.ItemType item_1;

            internal ActionInformation.ActionType type_1;

            internal ActionInformation.ActionAttribute attribute_1;

            /// <summary>
            /// Left public and writable because getInfo assigns it after construction, when an
            /// annotation provides it.
            /// </summary>
            public ActionInformation.ComplexName complexName;

            // The same values under the names the usage trackers read.
            public ActionInformation.ItemType itemType => item;

            public ActionInformation.ActionType actionType => type;

            public ActionInformation.ActionAttribute actionAttribute => attribute;

            public bool marketingEvent => marketing;


            internal bool marketing_1;
        }


    }
}
