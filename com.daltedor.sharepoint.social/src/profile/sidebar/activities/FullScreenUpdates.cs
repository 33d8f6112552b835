/*
 * Serves as the abstract base for full-screen social update lists. It creates and owns a dedicated
 * activity manager named "Updates" and fixes the error message, image text, filter-scope entry and
 * selectability. The microblogging details, such as post URI, entity id, tooltips and titles, are
 * left to subclasses. The refresh flag given at construction decides whether the first query
 * parameters come from the base class or request a full refresh.
 */
using Obvaro.SDK.Social.Internal;
using com.daltedor.settings;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.social;
using IKVM.Attributes;
using org.eclipse.core.runtime;
using org.eclipse.swt.widgets;
using Object = System.Object;
using Console = System.Console;
using Exception = System.Exception;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
    /// <summary>
    /// Tells IKVM that the class implements the Java interface IMicroBloggerInfo, so Java code sees
    /// it as one.
    /// </summary>
    [Implements(new[] {"com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo"})]
    public abstract class FullScreenUpdates : BaseUpdates, IMicroBloggerInfo
    {
        // Fixed at construction; read only by initQueryParams.
        private bool _refresh;

        /// <summary>
        /// A full-screen list with an activity manager of its own (for the social server's feed),
        /// disposed with the view. refresh makes the first query a full one.
        /// </summary>
        protected FullScreenUpdates(com.daltedor.common.ImageManager imageManager, com.daltedor.sharepoint.sidebar.externaltabs.views.BaseToolBar toolbar, Composite parent, bool refresh, com.daltedor.sharepoint.sidebar.controls.repeater.Repeater.RepeaterControlType controlType)
            : base(imageManager, toolbar, new SocialActivityManager("Updates"), parent, controlType)
        {
            _refresh = refresh;
        }

        // True because the constructor creates the activity manager it passes to the base class
        // instead of sharing one.
        protected internal override bool isActivityManagerOwner()
        {
            return true;
        }

        // Subclasses supply these values; the HideFromJava flags keep these members out of Java
        // reflection, stack walks and stack traces.
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract string getPostUri();

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract string getUpdatedLocation();

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract string getEntityId();


        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract bool showOldComment();

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract string getBalloonTitle();

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract bool shouldDisableAction();

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract string getActionToolTip();

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract string getActionProgressToolTip();

        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public abstract string getDialogTitle();

        // The cause is ignored, so every failure is reported with the same
        // social-server-unavailable message.
        protected internal override string getErrorMessage(Exception cause)
        {
            return com.daltedor.sharepoint.sidebar.SideBarMessages.SocialServerUnavailable;
        }

        // Null for every instance, so this view offers callers no image text.
        public override string getImageText()
        {
            return null;
        }

        protected internal override string getFilterSearchScopeMenuEntry()
        {
            return com.daltedor.sharepoint.sidebar.SideBarMessages.FilterCurrentView;
        }

        // Example: with refresh true the result is a FeedGetParams carrying a full RefreshType;
        // with refresh false the base class's parameters are used unchanged.
        protected internal override FeedGetParams initQueryParams()
        {
            return !_refresh
                       ? base.initQueryParams()
                       : new FeedGetParams(new RefreshType.Full());
        }

        // Fixed at false for every full-screen update list, whatever the subclass.
        public override bool isSelectable()
        {
            return false;
        }
    }
}
