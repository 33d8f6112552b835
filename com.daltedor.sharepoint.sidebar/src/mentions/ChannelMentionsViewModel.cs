/*
 * Builds mention suggestions for a team channel from a typed term. Candidate sharing assignments
 * come from three sources: the channel's members, the team's channels and the team itself. Only
 * those whose title or email address contains the term are kept, and the rest are sorted by
 * principal type. Members and the team carry an email address under the EmailAddress property key,
 * while channel entries carry none. The nested transformer, predicate and comparator classes are
 * the callbacks that searchPeopleOrCommunity hands to the JColl helpers and to Collections.sort.
 * Term extraction from typed text is delegated to the MentionsHelper passed at construction.
 */
using System;
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.common.collections;
using com.daltedor.common;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils;
using com.daltedor.social;

namespace com.daltedor.sharepoint.sidebar.mentions
{
    public class ChannelMentionsViewModel : java.lang.Object, SuggestedViewModel
    {
        /// <summary>
        /// Property key under which member and team email addresses are stored; TermPredicate reads
        /// the same key back when matching a term.
        /// </summary>
        public const string EMAIL_ADDRESS = "EmailAddress";

        [Modifiers(Modifiers.Final | Modifiers.Private)]
        private MentionsHelper _helper;

        [Modifiers(Modifiers.Final | Modifiers.Private)]
        private IOffice365TeamChannel _channel;

        /// <summary>
        /// A minimum of zero lets the length check in searchPeopleOrCommunity pass for every term,
        /// including an empty one.
        /// </summary>
        [LineNumberTable(84)]
        public virtual int getMinSuggestionLength()
        {
            return 0;
        }

        /// <summary>
        /// Builds the single entry for the whole team. Its second numeric argument is 3, where
        /// channel entries use 2 and members use 1. It also stores the team's email address under
        /// EMAIL_ADDRESS so the term filter can match on it.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            124,
            66,
            119,
            120
        })]
        private ISharingAssignment createTeamSharingAssignment(IOffice365Group team)
        {
            SharingAssignment sharingAssignment = new SharingAssignment(((IOData)team).getId(), 3, 3, 1, team.getDisplayName(), (string)null);
            sharingAssignment.Properties.setProperty("EmailAddress", (object)team.getEmailAddress());
            return (ISharingAssignment)sharingAssignment;
        }

        /// <summary>
        /// Both references are kept as given. Each search reads the members and team channels
        /// afresh from this channel object, so the suggestions reflect its state at call time.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            134,
            162,
            137,
            104,
            104
        })]
        public ChannelMentionsViewModel(MentionsHelper helper, IOffice365TeamChannel channel)
        {
            this._helper = helper;
            this._channel = channel;
        }

        /// <summary>
        /// Static so that TeamChannelTransformer can reuse it. No EmailAddress property is set, so
        /// for channel entries the predicate's email check has nothing stored under that key.
        /// </summary>
        [LineNumberTable(43)]
        public static ISharingAssignment createSharingAssignment(IOffice365TeamChannel channel)
        {
            return (ISharingAssignment)new SharingAssignment(((IOData)channel).getId(), 3, 2, 1, channel.getDisplayName(), (string)null);
        }

        /// <summary>
        /// Candidates are built in a fixed order before filtering and sorting: channel members
        /// first, then every team channel added to the same list, then the team last.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159,
            130,
            66,
            114,
            248,
            69,
            121,
            35,
            135,
            121,
            238,
            69,
            173,
            147
        })]
        public virtual ISharingAssignment[] searchPeopleOrCommunity(string term, string scope, bool fastList)
        {
            // With the base minimum of zero this branch is always taken; the empty-array branch
            // only matters when an override returns a larger minimum.
            if (java.lang.String.instancehelper_length(term) >= this.getMinSuggestionLength())
            {
                // The list returned here is the one the next two steps extend, so it must accept
                // additions.
                java.util.List list = JColl.collect(this._channel.getChannelMembers(), (Transformer)new ChannelMentionsViewModel.ChannelMemberTransformer(this));
                // The result of this four-argument overload is not kept, so it is relied on to add
                // the transformed channels into list, which is passed as the target collection
                // with a null predicate.
                JColl.collect(this._channel.getTeam().getTeamChannels(false, false), (Transformer)new ChannelMentionsViewModel.TeamChannelTransformer(this), (java.util.Collection)list, (Predicate)null);
                // The team entry is appended after all members and channels.
                list.add(this.createTeamSharingAssignment(this._channel.getTeam()));
                // The return value is discarded and list is what gets sorted and returned, so the
                // filtering takes effect on list itself.
                JColl.filter((java.lang.Iterable)list, (Predicate)new ChannelMentionsViewModel.TermPredicate(this, term));
                // Collections.sort is stable, so entries with the same PrincipalType keep the
                // member, channel, team order in which they were added.
                java.util.Collections.sort(list, (java.util.Comparator)new ChannelMentionsViewModel.PrincipalTypeComparator(this));
                // Passing a zero-length ISharingAssignment array makes toArray allocate a new
                // array of that element type at the right size, which is why the cast to
                // ISharingAssignment[] succeeds.
                return (ISharingAssignment[])list.toArray((object[])new ISharingAssignment[0]);
            }
            else
                return new ISharingAssignment[0];
        }

        /// <summary>
        /// This view model offers no search-directory option, so the text is empty.
        /// </summary>
        [LineNumberTable(79)]
        public virtual string getSearchDirectoryOptionText()
        {
            return "";
        }

        [LineNumberTable(89)]
        public virtual string getNoResultFoundMessage()
        {
            return ShareDialogMessages.NoResultFound;
        }

        /// <summary>
        /// Delegates term extraction to the MentionsHelper given at construction.
        /// </summary>
        [LineNumberTable(94)]
        public virtual string getTerm(string startsWith)
        {
            return this._helper.getTerm(startsWith);
        }

        /// <summary>
        /// Turns a channel member into a sharing assignment keyed by the member's user id. The
        /// second numeric argument is 1, and the member's email address is stored under
        /// EMAIL_ADDRESS for the term filter.
        /// </summary>
        [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Transformer<Lcom/daltedor/social/IChannelMemeber;Lcom/daltedor/social/ISharingAssignment;>;")]
        [EnclosingMethod(null, "searchPeopleOrCommunity", "(Ljava.lang.String;Ljava.lang.String;Z)[Lcom.daltedor.social.ISharingAssignment;")]
        internal class ChannelMemberTransformer : java.lang.Object, Transformer
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ChannelMentionsViewModel _outer;

            [LineNumberTable(new byte[]
            {
            159,
            130,
            130,
            119,
            120
            })]
            public virtual ISharingAssignment transform(IChannelMemeber val)
            {
                SharingAssignment assignment = new SharingAssignment(val.getUserId(), 3, 1, 1, val.getDisplayName(), (string)null);
                assignment.Properties.setProperty(ChannelMentionsViewModel.EMAIL_ADDRESS, (object)val.getEmailAddress());
                return (ISharingAssignment)assignment;
            }

            [LineNumberTable(new byte[]
            {
            159,
            142,
            98,
            232,
            112
            })]
            internal ChannelMemberTransformer(ChannelMentionsViewModel cmvm)
            {
                this._outer = cmvm;
            }

            /// <summary>
            /// Untyped overload for collection helpers that pass plain objects; it casts and
            /// forwards to the typed transform, so any element that is not an IChannelMemeber fails
            /// at the cast.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [LineNumberTable(1)]
            public virtual object transform(object obj)
            {
                return (object)this.transform((IChannelMemeber)obj);
            }
        }

        /// <summary>
        /// Reuses the static createSharingAssignment, so channels listed as suggestions have the
        /// same shape as a single channel entry created elsewhere.
        /// </summary>
        [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Transformer<Lcom/daltedor/social/IOffice365TeamChannel;Lcom/daltedor/social/ISharingAssignment;>;")]
        [EnclosingMethod(null, "searchPeopleOrCommunity", "(Ljava.lang.String;Ljava.lang.String;Z)[Lcom.daltedor.social.ISharingAssignment;")]
        internal class TeamChannelTransformer : java.lang.Object, Transformer
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ChannelMentionsViewModel _outer;

            [LineNumberTable(new byte[]
            {
            159,
            142,
            98,
            232,
            117
            })]
            internal TeamChannelTransformer(ChannelMentionsViewModel cmvm)
            {
                this._outer = cmvm;
            }

            [LineNumberTable(55)]
            public virtual ISharingAssignment transform(IOffice365TeamChannel val)
            {
                return ChannelMentionsViewModel.createSharingAssignment(val);
            }

            /// <summary>
            /// Untyped overload that casts each element to IOffice365TeamChannel and forwards to
            /// the typed transform.
            /// </summary>
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            [LineNumberTable(1)]
            public virtual object transform(object obj)
            {
                return (object)this.transform((IOffice365TeamChannel)obj);
            }
        }

        /// <summary>
        /// Keeps suggestions that match the term captured at construction; the same instance is
        /// applied to every candidate in one search.
        /// </summary>
        [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/social/ISharingAssignment;>;")]
        [EnclosingMethod(null, "searchPeopleOrCommunity", "(Ljava.lang.String;Ljava.lang.String;Z)[Lcom.daltedor.social.ISharingAssignment;")]
        internal class TermPredicate : java.lang.Object, Predicate
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ChannelMentionsViewModel _outer;

            [Modifiers(Modifiers.Final | Modifiers.Private | Modifiers.Synthetic)]
            private string _term;

            [LineNumberTable(new byte[]
            {
            159,
            142,
            98,
            239,
            120
            })]
            internal TermPredicate(ChannelMentionsViewModel cmvm, string str)
            {
                this._outer = cmvm;
                this._term = str;
            }

            [LineNumberTable(new byte[]
            {
            159,
            128,
            130,
            120,
            127,
            3,
            22
            })]
            public virtual bool evaluate(ISharingAssignment item)
            {
                // An item is dropped only when all three checks fail: the term is not found in its
                // title, not found in its EmailAddress property, and is not empty. With an empty
                // term the last check makes the condition false, so every item is kept even after
                // both lookups run.
                if (JTextUtil.indexOf(item.Title, this._term, 0, true, true) == -1 && JTextUtil.indexOf(((IPropertiesBase)item.Properties).getString(ChannelMentionsViewModel.EMAIL_ADDRESS), this._term, 0, true, true) == -1 && !java.lang.String.instancehelper_equals("", (object)this._term))
                    return false;
                return true;
            }

            [LineNumberTable(1)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((ISharingAssignment)obj);
            }
        }

        /// <summary>
        /// Orders entries by ascending PrincipalType only. Ties return 0, which leaves their
        /// relative order to the stable sort.
        /// </summary>
        [EnclosingMethod(null, "searchPeopleOrCommunity", "(Ljava.lang.String;Ljava.lang.String;Z)[Lcom.daltedor.social.ISharingAssignment;")]
        [Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/daltedor/social/ISharingAssignment;>;")]
        internal class PrincipalTypeComparator : java.lang.Object, java.util.Comparator
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ChannelMentionsViewModel _outer;

            [LineNumberTable(new byte[]
            {
            159,
            142,
            98,
            232,
            125
            })]
            internal PrincipalTypeComparator(ChannelMentionsViewModel cmvm)
            {
                this._outer = cmvm;
            }

            [LineNumberTable(63)]
            public virtual int compare(ISharingAssignment item1, ISharingAssignment item2)
            {
                if (item1.PrincipalType == item2.PrincipalType)
                    return 0;
                // This is reached only with unequal types, so the <= acts as <. For example, types
                // 1 and 3 give -1, which puts the first item before the second.
                if (item1.PrincipalType <= item2.PrincipalType)
                    return -1;
                return 1;
            }

            [LineNumberTable(1)]
            [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
            public virtual int compare(object obj1, object obj2)
            {
                // Untyped overload used by Collections.sort; it casts both arguments to
                // ISharingAssignment before comparing.
                return this.compare((ISharingAssignment)obj1, (ISharingAssignment)obj2);
            }

            /// <summary>
            /// The combinator methods from here down forward to Comparator's shared default
            /// implementations, so chaining or reversing this comparator behaves as it would for
            /// any Java comparator.
            /// </summary>
            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.Comparator a) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator reversed() => java.util.Comparator.__n0fc25931f46fc65a052dbe47((java.util.Comparator)this);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a, b);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparing(java.util.function.Function a) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a) => java.util.Comparator.__nb04b953c84fde04b7646fdaf((java.util.Comparator)this, a);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a) => java.util.Comparator.__na9863834c1fecd6e3862a9ac((java.util.Comparator)this, a);

            [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
            public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a) => java.util.Comparator.__nf585929e0bbd59de4c59f838((java.util.Comparator)this, a);

            /// <summary>
            /// Equality is plain object identity: two comparators are equal only when they are the
            /// same instance.
            /// </summary>
            bool java.util.Comparator.equals(object a) => java.lang.Object.instancehelper_equals((object)this, a);
        }
    }
}
