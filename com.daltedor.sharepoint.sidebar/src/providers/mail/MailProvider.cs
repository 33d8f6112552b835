/*
 * Supplies colleague profiles for the sidebar from a mail repository, optionally merged with
 * document-activity suggestions and with mock contacts taken from configuration. The MailProvider
 * constructor pulls its repositories from the global service registry, and the create methods then
 * hand out query objects. Each query's runQuery pushes either single UserProperties or whole
 * UserProfile2 objects into the caller's QueryOperator. The nested queries reach the provider's
 * private state through the static access helpers or directly through its fields. Mock contacts
 * are parsed from a configuration string every time they are requested, and the recent and
 * recommended queries append them after the real results.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using java.util;
using java.util.logging;
using System.Collections.Generic;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.data;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.providers.updates;
using com.daltedor.sharepoint.sidebar.social;
namespace com.daltedor.sharepoint.sidebar.providers.mail {
    public class MailProvider : object {
        private static Logger Log;
        private IMailRepository _mailRepository;
        private ActivitiesRepository _activitiesRepository;
        private SocialConfiguration _socialConfiguration;
        /// <summary>
        /// Set lazily by getCallerId, which the static constructor calls, so it is already filled
        /// in by the time Log exists.
        /// </summary>
        private static CallerID callerId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClassInit() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailProvider() {
            // Both repositories are fetched once per provider instance, and every query created
            // from this provider shares them.
            this._mailRepository = (IMailRepository)global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry.instance.getGlobalService(ClassLiteral<IMailRepository>.Value);
            this._activitiesRepository = (ActivitiesRepository)global::com.daltedor.sharepoint.sidebar.adapters.IServiceRegistry.instance.getGlobalService(ClassLiteral<ActivitiesRepository>.Value);
            // The configuration is captured once here, while getMockMailProviderData reads the
            // current configuration again on each call.
            this._socialConfiguration = SocialConfiguration.getSocialConfiguration();
        }

        static MailProvider() {
            // The logger is named after the full class name.
            Log = Logger.getLogger(ClassLiteral<MailProvider>.Value.getName(), getCallerId());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UserProfile2 getContact(string email) {
            IContact[] contacts = this._mailRepository.getContacts(new string[1] {
                email
            });
            if (contacts == null || contacts.Length == 0) {
                return (UserProfile2)null;
            }
            UserProperties[] userPropertiesArray = new UserProperties[contacts.Length];
            for (int index = 0; index < contacts.Length; ++index) {
                MailUserProperties.ClassInit();
                MailUserProperties mailUserProperties = new MailUserProperties(contacts[index]);
                userPropertiesArray[index] = mailUserProperties;
            }
            return new UserProfile2(userPropertiesArray);
        }

        /// <summary>
        /// These static helpers let the nested query classes reach private members of a given
        /// provider instance.
        /// </summary>
        internal static SocialConfiguration accessSocialConfiguration(MailProvider mp) {
            return mp._socialConfiguration;
        }

        internal static IMailRepository accessMailRepository(MailProvider mp) {
            return mp._mailRepository;
        }

        internal static Logger accessLog() {
            return MailProvider.Log;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void addMockData(QueryOperator @operator) {
            foreach (IContact contact in this.getMockMailProviderData()) {
                @operator.addProfile((UserProperties)new MailUserProperties(contact));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IContact[] getMockMailProviderData() {
            string mockMailProviderData = SocialConfiguration.getSocialConfiguration().getMockMailProviderData();
            if (JTextUtil.IsNullOrEmpty(mockMailProviderData)) {
                return new IContact[0];
            }

            List<IContact> list = new List<IContact>();

            // Java split takes a regular expression, but these separators have no special meaning,
            // so they split literally; an entry like "a@x:Ann" has only two fields and is skipped.
            foreach (string s1 in java.lang.String.instancehelper_split(mockMailProviderData, ";")) {
                string[] s = java.lang.String.instancehelper_split(s1, ":");
                if (s.Length >= 3) {
                    string email = s[0];
                    if (!JTextUtil.IsNullOrEmpty(email)) {
                        string displayName = s[1];
                        string jobTitle = s[2];
                        string id = null;
                        // A fifth or later field is ignored.
                        if (s.Length >= 4) {
                            id = s[3];
                        }
                        // MockContact returns the email as its obvaro id, so mock contacts are
                        // grouped and matched against the signed-in user by address.
                        list.Add(new MockContact(this, email, displayName, jobTitle, id));
                    }
                }
            }

            return list.ToArray();
        }

        private bool isLoggedInUser(
            string loggedInEmail,
            string loggedInAccountName,
            IContact contact) {
            // When the signed-in email is known, only the obvaro id is compared and the account
            // name is ignored. The account name is used only when the email is null. Both
            // comparisons ignore case.
            if (loggedInEmail != null) {
                return java.lang.String.instancehelper_equalsIgnoreCase(loggedInEmail, contact.getObvaroId());
            } else if (loggedInAccountName != null && java.lang.String.instancehelper_equalsIgnoreCase(loggedInAccountName, contact.getAccountName())) {
                return true;
            } else {
                 return false;
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List getUserProperties(Map sameContacts, IContact contact) {
            // Contacts with the same obvaro id share one list, which is created the first time
            // that id is seen. Java HashMap accepts a null key, so contacts with a null id are
            // grouped together.
            string obvaroId = contact.getObvaroId();
            if (!sameContacts.containsKey((object)obvaroId)) {
                sameContacts.put((object)obvaroId, (object)new ArrayList());
            }

            return (List)sameContacts.get((object)obvaroId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UserProfileQuery createRecentMailQuery() {
            MailProvider.RecentMailQuery recentMailQuery = new MailProvider.RecentMailQuery(this);
            return (UserProfileQuery)recentMailQuery;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UserProfileQuery createRecommendedMailQuery(int amount, long millis) {
            // The constructor takes millis before amount, so the arguments are passed in that
            // order. millis is an epoch time in milliseconds that becomes the Calendar given to
            // getSuggestedColleagues.
            MailProvider.RecommendedMailQuery recommendedMailQuery = new MailProvider.RecommendedMailQuery(this, millis, amount);
            return (UserProfileQuery)recommendedMailQuery;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool accessIsLoggedInUser(MailProvider mp, string str1, string str2, IContact ic) {
            return mp.isLoggedInUser(str1, str2, ic);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List accessUserProperties(Map m, IContact ic) {
            return MailProvider.getUserProperties(m, ic);
        }

        internal static ActivitiesRepository accessActivitiesRepository(MailProvider mp) {
            return mp._activitiesRepository;
        }

        internal static CallerID getCallerId() {
            // Created on first request, then reused for later calls.
            if (callerId == null) {
                callerId = new MailProvider.MailProviderCallerID();
            }
            return callerId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual UserProfileQuery createSearchMailQuery() {
            return (UserProfileQuery)new SearchMailQuery(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IContact[] getContacts(IContact[] source) {
            string[] ids = new string[source.Length];
            for (int index = 0; index < source.Length; ++index) {
                ids[index] = source[index].getObvaroId();
            }

            return this._mailRepository.getContacts(ids);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void hideRecommendation(string entryId) {
            this._mailRepository.hideRecommendation(entryId);
        }

        internal class RecentMailQuery : object, UserProfileQuery {
            internal MailProvider provider;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RecentMailQuery(MailProvider mp) {
                this.provider = mp;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator) {
                Calendar firstLaunchDate = MailProvider.accessSocialConfiguration(this.provider).getFirstLaunchDate();
                foreach (IContact contact in this.provider._mailRepository.getRecent(firstLaunchDate)) {
                    
                    // This loop only logs at fine level and does not change what is added.
                    foreach (IActivity activity in contact.getActivities()) {
                        MailProvider.accessLog().fine(JTextUtil.format("runQuery activity date for contact: {0} in java: {1}",
                            new object[] { contact, activity }));
                    }
                    MailUserProperties mailUserProperties = new MailUserProperties(contact);
                    @operator.addProfile((UserProperties)mailUserProperties);
                }
                this.provider.addMockData(@operator);
            }
        }

        internal class RecommendedMailQuery : object, UserProfileQuery {
            internal MailProvider provider;
            private long millis;
            private int amount;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal RecommendedMailQuery(MailProvider mp, long l, int i) {
                this.provider = mp;
                this.millis = l;
                this.amount = i;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator
            )
            {
                // Until collecting is done, the method returns without adding anything, mock
                // contacts included.
                if (!MailProvider.accessSocialConfiguration(this.provider).isDoneCollecting()) {
                    
                } else {
                    // The signed-in profile is needed to exclude the user from suggestions; if it
                    // can't be found, nothing is added.
                    UserProfile2 profileByUserName = UserProfileHelper.getProfileByUserName((string)null);
                    if (profileByUserName == null) {
                        
                    } else {
                        Calendar instance = Calendar.getInstance();
                        instance.setTimeInMillis(this.millis);
                        HashMap hashMap = new HashMap();
                        string loggedInEmail = profileByUserName.getEMail();
                        string loggedInAccountName = profileByUserName.getAccountName();
                        // Both sources are grouped by obvaro id into one map before any profile
                        // is built. This lets a colleague found in both mail and documents become
                        // a single profile with both counts.
                        foreach (IContact contact in this.provider._mailRepository.getSuggestedColleagues(this.amount, instance)) {
                            // The signed-in user is excluded by the rules in isLoggedInUser, so
                            // the user never appears among their own suggestions.
                            if (!MailProvider.accessIsLoggedInUser(this.provider, loggedInEmail, loggedInAccountName, contact)) {
                                List userProperties = MailProvider.accessUserProperties((Map)hashMap, contact);
                                userProperties.add((object)new MailUserProperties(contact));
                            }
                        }
                        foreach (IContact contact in MailProvider.accessActivitiesRepository(this.provider).getDocumentsSuggestions()) {
                            if (!MailProvider.accessIsLoggedInUser(this.provider, loggedInEmail, loggedInAccountName, contact)) {
                                List userProperties = MailProvider.accessUserProperties((Map)hashMap, contact);
                                userProperties.add((object)new DocumentUpdateUserProperties(contact));
                            }
                        }
                        // HashMap iteration order is unspecified, so profiles reach the operator
                        // in no fixed order.
                        Iterator iterator = ((Map)hashMap).values().iterator();
                        while (iterator.hasNext()) {
                            List userPropertyList = (List)iterator.next();
                            UserProfile2 userProfile2 = new UserProfile2((UserProperties[])userPropertyList.toArray(
                                new UserProperties[userPropertyList.size()]));
                            // A grouped profile is kept when either count is above 5; for example,
                            // a recent count of 3 with a documents count of 6 passes, while 5 and
                            // 5 is dropped.
                            if (userProfile2.getRecentActivityCount() > 5.0 ||
                                userProfile2.getDocumentsActivityCount() > 5.0) {
                                @operator.addProfile(userProfile2);
                            }
                        }
                        // Mock contacts are appended without the signed-in-user check or the
                        // activity threshold.
                        this.provider.addMockData(@operator);
                    }
                }
            }
        }

        internal class SearchMailQuery : object, UserProfileQuery {
            internal MailProvider provider;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal SearchMailQuery(MailProvider mp) {
                this.provider = mp;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator
            )
            {
                // Only non-empty emails from the given profiles are collected, so if none are set
                // the repository gets an empty array.
                ArrayList arrayList = new ArrayList();
                for (int index = 0; index < profiles.Length; ++index) {
                    string email = profiles[index].getEMail();
                    if (JTextUtil.notEmpty(email)) {
                        arrayList.add((object)email);
                    }
                }

                // A single repository call covers all the addresses, and each returned contact is
                // added on its own; this query adds no mock data.
                foreach (IContact contact in this.provider._mailRepository.getContacts(
                            (string[])arrayList.toArray(new string[arrayList.size()]))) {
                    MailUserProperties mailUserProperties = new MailUserProperties(contact);
                    @operator.addProfile((UserProperties)mailUserProperties);
                }
                
            }
        }
        public class MockContact : object, IContact {
            private string email;
            private string displayName;
            private string jobTitle;
            private string id;
            internal MailProvider provider;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public MockContact(MailProvider mp, string email,
                               string displayName, string jobTitle, string id) {
                this.provider = mp;
                this.email = email;
                this.displayName = displayName;
                this.jobTitle = jobTitle;
                this.id = id;
            }

            public virtual string getDisplayName() {
                return this.displayName;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual double getActivityCount() {
                // Gives a pseudo activity count between 1 and 100 that stays fixed for a given
                // display name. C# remainder keeps the sign, so a hash of -37 gives -37 and then
                // 38, a hash of 0 gives 1, -99 gives 100, and 137 gives 37. A null display name
                // throws.
                int count = java.lang.String.instancehelper_hashCode(this.getDisplayName()) % 100;
                if (count <= 0)
                    count = count * -1 + 1;
                return (double)count;
            }

            /// <summary>
            /// The account name and the provider id both return the optional fourth mock field, so
            /// both are null when the entry had only three fields.
            /// </summary>
            public virtual string getAccountName() {
                return this.id;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual IActivity[] getActivities() {
                // Each call builds a new array holding one activity for this contact.
                return new IActivity[] { new MailProvider.MockContact.MockActivity(this) };
            }

            internal class MockActivity : object, IActivity {
                internal MailProvider.MockContact contact;

                [MethodImpl(MethodImplOptions.NoInlining)]
                internal MockActivity(MailProvider.MockContact mpmc) {
                    this.contact = mpmc;
                }

                public virtual int getActivityType() {
                    return 4;
                }

                public virtual string getActivityTypeString() {
                    return "From";
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public virtual object getDate() {
                    // The date is taken at the moment of each call, so every mock activity looks
                    // current.
                    return global::com.daltedor.utils.Utils.getNow(false);
                }
            }

            public virtual string getBusinessPhone() {
                return (string)null;
            }

            public virtual string getDepartment() {
                return (string)null;
            }

            /// <summary>
            /// The email field serves as the obvaro id. This is the key used to group profiles
            /// and to match the signed-in user.
            /// </summary>
            public virtual string getObvaroId() {
                return this.email;
            }

            public virtual string getJobTitle() {
                return this.jobTitle;
            }

            public virtual string getMobilePhone() {
                return (string)null;
            }

            public virtual object getPictureBytes() {
                return (object)null;
            }

            public virtual string getProviderId() {
                return this.id;
            }
        }

        /// <summary>
        /// An empty subclass, used here as the caller identity passed when the logger is created.
        /// </summary>
        private sealed class MailProviderCallerID : CallerID {
            internal MailProviderCallerID() {
            }
        }
    }
}
