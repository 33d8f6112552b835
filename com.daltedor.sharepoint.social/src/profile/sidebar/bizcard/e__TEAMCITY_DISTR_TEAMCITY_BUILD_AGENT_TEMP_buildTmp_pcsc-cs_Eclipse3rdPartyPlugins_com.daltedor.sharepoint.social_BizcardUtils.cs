/*
 * Builds a clickable arrow label that runs a given task when selected, and builds the task that
 * opens the full-screen all-comments view for a feed item. createShowMoreArrow wraps the Runnable
 * in TaskSelectionListener, so each selection event calls its run method. createAllCommentsTask
 * captures the item view, the scroller, the tab name and an origin-dependent value. When run, the
 * task fills a property bag and hands it to the scroller as an AllComments request. The
 * AllCommentsOrigin constant decides whether the captured value is read as a user name or as a
 * list entry.
 */
using System;


namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
    public class BizcardUtils : java.lang.Object
    {
        public static com.daltedor.sharepoint.sidebar.controls.ClickableLabel createShowMoreArrow(org.eclipse.swt.widgets.Composite parent, string tooltip, com.daltedor.common.FabricImages image, java.lang.Runnable task)
        {
            com.daltedor.sharepoint.sidebar.controls.DisablingSupportedLabel result = new com.daltedor.sharepoint.sidebar.controls.DisablingSupportedLabel(parent, image);

            // Places the label at the end of its cell horizontally and centred vertically,
            // grabbing extra vertical space but not horizontal space.
            result.setLayoutData(new org.eclipse.swt.layout.GridData(org.eclipse.swt.layout.GridData.END, org.eclipse.swt.layout.GridData.CENTER, false, true));
            result.setToolTipText(tooltip);
            // The task runs directly inside the selection handler, once per selection.
            result.addSelectionListener(new TaskSelectionListener(task));
            return result;
        }
        internal class TaskSelectionListener : org.eclipse.swt.events.SelectionAdapter
        {
            internal TaskSelectionListener(java.lang.Runnable r)
            {
                this.task = r;
            }
            public override void widgetSelected(org.eclipse.swt.events.SelectionEvent e)
            {
                task.run();
            }
            private java.lang.Runnable task;
        }
        [Serializable]
        public sealed class AllCommentsOrigin : java.lang.Enum
        {
            public enum __Enum
            {
                FULL_BIZCARD,
                MAIN_UPDATES
            }

            public static AllCommentsOrigin FULL_BIZCARD
            {
                get { return AllCommentsOrigin.fullBizcard; }
            }

            public static AllCommentsOrigin MAIN_UPDATES
            {
                get { return AllCommentsOrigin.mainUpdates; }
            }

            public static AllCommentsOrigin[] values()
            {
                // Returns a copy, so a caller that edits the array cannot change the shared order
                // of constants.
                return (AllCommentsOrigin[])AllCommentsOrigin.allValues.Clone();
            }

            public static AllCommentsOrigin valueOf(string str)
            {
                // Looks up a constant by its exact name: "MAIN_UPDATES" yields mainUpdates, and an
                // unknown name makes java.lang.Enum.valueOf throw.
                return (AllCommentsOrigin)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<AllCommentsOrigin>.Value, str);
            }

            internal static AllCommentsOrigin fullBizcard;
            internal static AllCommentsOrigin mainUpdates;
            private static AllCommentsOrigin[] allValues;
            private AllCommentsOrigin(string str, int i) : base(str, i)
            {
                GC.KeepAlive(this);
            }

            static AllCommentsOrigin()
            {
                // Ordinals 0 and 1 follow the declaration order in __Enum.
                fullBizcard = new AllCommentsOrigin("FULL_BIZCARD", 0);
                mainUpdates = new AllCommentsOrigin("MAIN_UPDATES", 1);
                allValues = new AllCommentsOrigin[2]
                {
                    fullBizcard,
                    mainUpdates
                };
            }
        }

        /// <summary>
        /// originPropValue must match origin: a string user name for FULL_BIZCARD or an IListEntry
        /// for MAIN_UPDATES, otherwise the cast in run throws.
        /// </summary>
        public static java.lang.Runnable createAllCommentsTask(Obvaro.SDK.Social.Internal.IFeedItemView itemView, Obvaro.SDK.Social.Internal.IFullScreenScroller fsScroller, string tabName, object originPropValue, AllCommentsOrigin origin)
        {
            return new AllCommentsTask(tabName, itemView, origin, originPropValue, fsScroller);
        }
        internal class AllCommentsTask : java.lang.Object, java.lang.Runnable
        {
            internal AllCommentsTask(string str, Obvaro.SDK.Social.Internal.IFeedItemView ifiv, AllCommentsOrigin buaco, object obj, Obvaro.SDK.Social.Internal.IFullScreenScroller ifss)
            {
                tabName = str;
                itemView = ifiv;
                this.origin = buaco;
                this.originPropValue = obj;
                fsScroller = ifss;
            }
            public virtual void run()
            {
                com.daltedor.utils.IProperties tmp = new com.daltedor.utils.PropertyBag();
                ((com.daltedor.utils.IProperties)tmp.setProperty("TAB_NAME", tabName)).setProperty("id", itemView.getString("id"));
                if (this.origin == AllCommentsOrigin.fullBizcard)
                {
                    string user = (string)originPropValue;

                    com.daltedor.contentlibrary.UserProfile2 currentUser = com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getProfileByUserName(null, false);
                    // Adds user only when the profile belongs to someone other than the current
                    // account, using a case-sensitive comparison; the name must not be null.
                    if (!user.Equals(currentUser.getAccountName()))
                    {
                        tmp.setProperty("user", user);
                    }
                }
                else if (this.origin == BizcardUtils.AllCommentsOrigin.mainUpdates)
                {
                    // A null list entry is left out of the bag rather than stored.
                    BizcardUtils.addPropertyIfExists(tmp, "ilistentry", (com.daltedor.social.IListEntry)originPropValue);
                }
                // Each optional item field is copied only when the item view returns a non-null
                // value for it.
                addPropertyIfExists(tmp, "activity.rollup.id", itemView.getString("activity.rollup.id"));
                addPropertyIfExists(tmp, com.daltedor.contentlibrary.feed.AtomManager.ActivityType, itemView.getString(com.daltedor.contentlibrary.feed.AtomManager.ActivityType));
                addPropertyIfExists(tmp, "entryUri", itemView.getString("entryUri"));
                addPropertyIfExists(tmp, "communityId", itemView.getString("communityId"));
                // The scroller receives the filled bag together with the AllComments screen type.
                fsScroller.ScrollTo(Obvaro.SDK.Social.Internal.FullScreenType.AllComments, tmp);
            }
            private string tabName;
            private Obvaro.SDK.Social.Internal.IFeedItemView itemView;
            private AllCommentsOrigin origin;
            private object originPropValue;
            private Obvaro.SDK.Social.Internal.IFullScreenScroller fsScroller;
        }

        public static void addPropertyIfExists(com.daltedor.utils.IProperties props, string propertyName, object value)
        {
            // A null value is skipped, so the bag keeps whatever it already held under that name.
            if (value != null) props.setProperty(propertyName, value);
        }
    }
}
