/*
 * Support types for filtering a set of user profiles and for describing a status-update action.
 * AndQueryOperator hands a query the set's profiles along with itself, so the query can report
 * matches through addProfile. The set is then cut down to the reported profiles. BaseProfileQuery
 * and EventQueryOperator are empty bases whose methods do nothing. DefaultMicroBloggerInfo
 * supplies the status-update texts and the post location for the microblog UI.
 */
using System.Runtime.CompilerServices;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.daltedor.sharepoint.sidebar.social
{
    public sealed class AndQueryOperator : Object, QueryOperator
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/Collection<Lcom/daltedor/contentlibrary/UserProfile2;>;")]
        private Collection _profiles;

        [LineNumberTable(new byte[]
        {
            159, 139, 130, 137, 104, 108
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AndQueryOperator(UserProfileQuery query)
        {
            // The profile list lives as long as the operator and is never cleared. A second
            // runOperator call therefore keeps profiles collected in earlier runs as well.
            _query = query;
            _profiles = new ArrayList();
        }

        [LineNumberTable(new byte[]
        {
            159, 137, 130, 108, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addProfile(UserProperties user)
        {
            // A single user's properties are wrapped in a one-element array so they can be stored
            // as a UserProfile2 like any other match.
            UserProperties[] properties = new UserProperties[]
            {
                user
            };
            addProfile(new UserProfile2(properties));
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 66, 110
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addProfile(UserProfile2 user)
        {
            _profiles.add(user);
        }

        [LineNumberTable(new byte[]
        {
            159, 134, 98, 115, 111
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void runOperator(UserProfileSet set)
        {
            // The query receives this operator so it can call addProfile for each match. retainAll
            // then keeps only set members equal to a collected profile. For example, a set {A, B,
            // C} with reported matches B and D ends as {B}.
            _query.runQuery(set.getUserProfiles(), this);
            set.retainAll(_profiles);
        }

        private UserProfileQuery _query;
    }

    public abstract class BaseProfileQuery : java.lang.Object
    {
        /// <summary>
        /// The operator argument is not stored.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 140, 98, 137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseProfileQuery(QueryOperator @operator)
        {
        }

        [LineNumberTable(15)]
        [Signature("(Ljava/util/List<Lcom/daltedor/contentlibrary/UserProfile2;>;)V")]
        internal virtual void runQuery(List profiles)
        {
        }
    }
    public class DefaultMicroBloggerInfo : IMicroBloggerInfo.Adapter
    {
        [LineNumberTable(7)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultMicroBloggerInfo()
        {
        }

        [LineNumberTable(11)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getActionProgressToolTip()
        {
            return SideBarMessages.UpdatingYourStatus;
        }

        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getActionToolTip()
        {
            return SideBarMessages.UpdateYourStatus;
        }

        [LineNumberTable(21)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getBalloonTitle()
        {
            return SideBarMessages.UpdateForOthers;
        }

        [LineNumberTable(26)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getDialogTitle()
        {
            return SideBarMessages.StatusUpdate;
        }

        [LineNumberTable(31)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getUpdatedLocation()
        {
            // The updated location is the post URI taken from the adapter base.
            return getPostUri();
        }

        [LineNumberTable(36)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool showOldComment()
        {
            // Whether the previous comment is shown follows the SocialProvider.feb flag.
            return SocialProvider.feb.isTrue();
        }
    }
    public abstract class EventQueryOperator : Object, QueryOperator
    {
        [LineNumberTable(new byte[]
        {
            159, 140, 66, 137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventQueryOperator()
        {
        }

        /// <summary>
        /// Both addProfile overloads discard their argument, so subclasses only supply runOperator.
        /// </summary>
        [LineNumberTable(14)]
        public void addProfile(UserProperties user)
        {
        }

        [LineNumberTable(18)]
        public void addProfile(UserProfile2 user)
        {
        }

        public abstract void runOperator(UserProfileSet ups);
    }
}
