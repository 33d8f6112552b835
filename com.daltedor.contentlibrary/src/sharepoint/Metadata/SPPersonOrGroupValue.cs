/*
 * Represents a person-or-group field whose raw value is a ";#"-joined string of user ids, where
 * each id may be followed by a name. It parses ids out of the several raw formats and turns them
 * into display names through the site's user cache, falling back to the raw value. Users are
 * written back in the same id-and-name format. A principal helper chosen from the field definition
 * handles search, listing and lookup by id, and its results are wrapped so they show the column
 * the field is set to display. Values compare by joined names and ids and hash by ids.
 */
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.contentlibrary.sharepoint.Utils;
using com.daltedor.utils;
using com.daltedor.utils.log;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {
    class SPPersonOrGroupValue : SPValue, PersonOrGroupValue {

        /// <summary>
        /// Used as the shown column when the definition names none.
        /// </summary>
        public const string DefaultUserFieldName = "Title"; 
      
        /// <summary>
        /// Marks users that are not SPUserInfo, whom BuildServerValue then leaves out.
        /// </summary>
        private const string NotDefinedUserId = "-1"; 
        private readonly String _colName;
        private readonly ISPPrincipalHelper _principals;


        internal SPPersonOrGroupValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl) {
            SPFieldPersonOrGroup defn = (SPFieldPersonOrGroup)definition;
            _colName = defn.getShowField() ?? DefaultUserFieldName;
            bool personOnly = defn.isPersonOnly();
            ContentSite site = _impl.getLibrary().getSite();
            // A field open to all users gets SPAllPrincipalHelper; otherwise the helper is bound
            // to the definition's scope. Both receive the person-only flag.
            if (defn.isAllUsers()) _principals = new SPAllPrincipalHelper(site, personOnly, defn.getList());
            else _principals = new SPGroupPrincipalHelper(defn.getScope(), site, personOnly, defn.getList());
         }

        protected SPFieldPersonOrGroup FieldDefinition
        {
            get { return (SPFieldPersonOrGroup) getDefinition(); }
        }

        public override object getQueryValue()
        {
            return getJoinedUserNames();
        }

        /// <summary>
        /// Resolved entries that have an account name are first passed to SPUtils.resolveUserInfos
        /// as one batch. An unresolved entry is rebuilt as an unresolved person whose display name
        /// is the name found after its index in the raw value. Every entry, resolved or not, comes
        /// back wrapped in SPPrincipalAdapter, and a null array gives an empty one.
        /// </summary>
        private UserInfo[] Convert(UserInfoData[] infosData) {
            if (infosData == null) 
                return new UserInfo[0];
                        
            ContentSite site = _impl.getLibrary().getSite();
            List<string> accounts = new List<string>(infosData.Length);
            foreach (UserInfoData data in infosData)
                if (data.resolved && data.accountName.NotEmpty())
                    accounts.Add(data.accountName);
            SPUtils.resolveUserInfos(site, FieldDefinition.getList(), accounts.ToArray(), new long[0]);
            

            List<UserInfo> infos = new List<UserInfo>(infosData.Length);
            foreach (UserInfoData data in infosData) {
                UserInfoData d = data;
                if (!d.resolved) 
                    d = new UserInfoData(data.accountName, null, GetDisplayName(data.userIndex.ToString()), null, null, null, null, data.userIndex, SPUserInfoType.Person, false);
                infos.Add(new SPPrincipalAdapter(site, d, _colName));
            }

            return infos.ToArray();
        }

        /// <summary>
        /// Writes each user as id;#name and joins them with ;#, so two users give "7;#Ann;#9;#Bob".
        /// Users that are not SPUserInfo are skipped. The name comes from the UserFullName property
        /// when present, which for SPUserInfo is the stored display name rather than an adapter's
        /// shown column. Null input gives an empty string.
        /// </summary>
        public static string BuildServerValue(params UserInfo[] users) {
            if (users == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (UserInfo userInfo in users) {
                string id = userInfo is SPUserInfo ? ((SPUserInfo) userInfo).getUserIndex().ToString() : NotDefinedUserId;
                if (id == NotDefinedUserId)
                    continue;

                if (sb.Length > 0) sb.Append(Separator);

                UserProperty prop = userInfo.getUserProperty("UserFullName");
                string name = prop != null ? (string)prop.getValue() : userInfo.getDisplayName();

                sb.AppendFormat("{0}{1}{2}", id, Separator, name);
            }

            return sb.ToString();
        }

        private static string GetJoinedStrings(string[] values) {
            return string.Join(Separator, values);
        }

        /// <summary>
        /// Matches an id followed by a name, as in "7;#Ann", and captures the id.
        /// </summary>
        private static readonly Regex UserIdsRegex = new Regex(@"(\d+);#[^;]*", RegexOptions.Compiled);
        /// <summary>
        /// Matches an id that is immediately repeated, so "7;#7;#9;#9" gives 7 and 9 once each.
        /// </summary>
        private static readonly Regex IdIdsRegex = new Regex(@"(?<=^|;#)(\d+)(?=;#\1(?:$|;#))", RegexOptions.Compiled);
        /// <summary>
        /// True when the whole value is ids only, such as "7;#9".
        /// </summary>
        private static readonly Regex OnlyIdsRegex = new Regex(@"^(?:\d+(?:$|;#))+$", RegexOptions.Compiled);
        /// <summary>
        /// Captures each id in an id-only value.
        /// </summary>
        private static readonly Regex IdsRegex = new Regex(@"(\d+)(?=$|;#)", RegexOptions.Compiled);

        /// <summary>
        /// An id-only value whose ids come in repeated pairs yields each pair once. Any other
        /// id-only value yields every id, and a value with names yields the id before each name, so
        /// "7;#Ann;#9;#Bob" gives 7 and 9. Null or empty gives no ids.
        /// </summary>
        public virtual string[] getIds() {
            string s = _impl.getStringValue(_name);
            if (string.IsNullOrEmpty(s)) return new string[0];

            MatchCollection matches = OnlyIdsRegex.IsMatch(s)
                                            ? (IdIdsRegex.IsMatch(s) ? IdIdsRegex.Matches(s) : IdsRegex.Matches(s))
                                            : UserIdsRegex.Matches(s);

            string[] ids = new string[matches.Count];
            for (int i = 0; i < ids.Length; i++)
                ids[i] = matches[i].Groups[1].Value;

            return ids;
        }

        /// <summary>
        /// An empty raw string still counts as a value, in which case getIds returns none.
        /// </summary>
        public override bool hasValue() {
            return !(this.getNodeValue() == null);
        }

        /// <summary>
        /// Each id must parse as a 64-bit integer, or System.Convert throws.
        /// </summary>
        private static long[] Convert(string[] items) {
            long[] ids = new long[items.Length];
            for (int i = 0; i < items.Length; i++)
                ids[i] = System.Convert.ToInt64(items[i]);
            return ids;
        }

        public override object[] getComparableValues() {            
            return getUserNames();
        }

        public UserInfo[] search(string name) {
            return Convert(_principals.Search(name));
        }

        /// <summary>
        /// Orders by joined user names, ignoring case in the current culture, and breaks ties by
        /// the joined ids. Anything that is not an SPPersonOrGroupValue gets 1.
        /// </summary>
        protected override int compareToInternal(object obj) {
            SPPersonOrGroupValue other = obj as SPPersonOrGroupValue;
            if (other == null) 
                return 1; // have value is used in TypeComparer for nulls. 

            int cmp = string.Compare(getJoinedUserNames(), other.getJoinedUserNames(), StringComparison.CurrentCultureIgnoreCase);
            return cmp != 0 ? cmp : string.Compare(GetJoinedIds(), other.GetJoinedIds(), StringComparison.OrdinalIgnoreCase);
        }

        private string getJoinedUserNames() {
            return string.Join(Separator, getUserNames());
        }

        private string GetJoinedIds() {
            return GetJoinedStrings(getIds());
        }

        /// <summary>
        /// Hashes only the ids, ignoring case, so values that compare equal also hash alike.
        /// </summary>
        public override int GetHashCode() {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(GetJoinedIds());
        }

        /// <summary>
        /// A PersonOrGroupValue that is not an SPPersonOrGroupValue is never equal, because
        /// compareToInternal returns 1 for it.
        /// </summary>
        public override bool Equals(object obj) {
            return (obj is PersonOrGroupValue && compareToInternal(obj) == 0);
        }

        /// <summary>
        /// No users, or none that BuildServerValue can write, stores null rather than an empty
        /// string.
        /// </summary>
        public void setValue(params UserInfo[] items) {
            Logger.Debug("PersonOrGroupValue.setValue({0}) - show field {1}", items.Length, _colName);

            string postData = string.Empty;
            if (items.Length > 0) {
                postData = BuildServerValue(items);

                Logger.Debug("PersonOrGroupValue.setValue({0})", postData);
            }

            setNodeValue(postData != String.Empty ? postData : null);
        }

        // this implementation does not exactly follow the parent interface
        // the parent states that just the names of the users will be returned
        // here we also return the DisplayName
        public virtual string[] getUserNames() { 
            // A field showing ContentTypeDisp takes its names from the resolved principals instead
            // of the cache.
            if (!this.hasValue())
                return new string[0];

            if (_colName == "ContentTypeDisp")
                return GetPresentation();

            string[] ids = getIds();
            string[] names = new string[ids.Length];
            ContentSite site = _impl.getLibrary().getSite();
            bool hasMissingInfo = false;

            for (int i = 0; i < ids.Length; i++) {
                string id = ids[i];
                // Outside an SPLibrary this is an empty map, so the name always comes from the raw
                // value.
                IDictionary<string, object> user = ResolveUserInfo(site, id);
                object val;
                // When the cache lacks the shown column, the name from the raw value is stored
                // through SPCache.AddUserFields so later calls find it there.
                if (user == null || !user.TryGetValue(_colName, out val) || val == null) {
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    map[_colName] = val = GetDisplayName(id);
                    SPCache.AddUserFields(site, id, map);
                }

                names[i] = val.ToString();
                hasMissingInfo = hasMissingInfo || string.IsNullOrEmpty(names[i]);
            }

            // Ids whose name came out empty are dropped, so the result can be shorter than the id
            // list.
            return hasMissingInfo ? Array.FindAll<string>(names, delegate(string s) { return s.NotEmpty(); }) : names;
        }

        /// <summary>
        /// Finds the name that follows the given id in the raw value, e.g. id 9 in "7;#Ann;#9;#Bob"
        /// gives "Bob". A single-part value has no names, so a separate display key is read
        /// instead; a bare id list such as "7;#9" has none either and gives an empty name.
        /// </summary>
        private string GetDisplayName(string id) {
            string userString = _impl.getStringValue(_name);
            if (string.IsNullOrEmpty(userString)) return string.Empty;

            string[] parts = userString.Split(new string[] { Separator }, StringSplitOptions.None);
            if (parts.Length == 1) return _impl.getStringValue(":Display:" + _name) ?? string.Empty;
            if (OnlyIdsRegex.IsMatch(userString) && !IdIdsRegex.IsMatch(userString)) return string.Empty;

            // The leading ^ or ;# in the pattern keeps id 9 from matching inside 19.
            Match mname = Regex.Match(userString, string.Format(@"(?:^|{0})(?:{1}{0})(.*?)(?:{0}|$)", Separator, id));
            return mname.Success && mname.Groups.Count > 1 ? mname.Groups[1].Value : string.Empty;
        }

        private IDictionary<string, object> ResolveUserInfo(ContentSite site, string id) {
            if (!(_impl.getLibrary() is SPLibrary)) return new Dictionary<string, object>();

            return SPCache.GetUserFields(site, id);
        }

        private string[] GetPresentation() {
            UserInfo[] users = getPrincipals();
            string[] val = new string[users.Length];
            for (int i = 0; i < users.Length; i++)
                val[i] = users[i].getDisplayName();
            return val;
        }

        public long[] getUserIds() {
            if (!this.hasValue()) 
                return new long[0];

            return Convert(getIds());
        }

        public UserInfo[] getAllPrincipals() {
            return Convert(_principals.GetAll());
        }

        /// <summary>
        /// Meant to return an array of UserInfo objects, which are metadata
        /// entries for the corresponding user names as described in
        /// PersonOrGroupValue.getUserNames() method signature. 
        ///
        /// One reason this is useful is for getting the user Ids associated with each
        /// user name entry. 
        /// </summary>
        /// <returns></returns>
        public virtual UserInfo[] getPrincipals() {
            if (!this.hasValue()) 
                return new UserInfo[0];
            
            return Convert(_principals.GetById(getIds()));
        }

        /// <summary>
        /// Wraps user data so that getDisplayName returns the field's shown column, with
        /// ContentTypeDisp read as ContentType. Job title, account and department fall back to the
        /// site's cached user fields when the data leaves them empty.
        /// </summary>
        class SPPrincipalAdapter : SPUserInfo {
            internal const string CONTENT_TYPE_DISP = "ContentTypeDisp";
            readonly string _showColName;
            readonly IDictionary<string, object> _userFields;
            readonly SPUserInfoType _infoType;

            public SPPrincipalAdapter(ContentSite site, UserInfoData info, string showColName)
                : base(site, info) {
                _infoType = info.infoType;
                _showColName = showColName != CONTENT_TYPE_DISP ? showColName : "ContentType";
                // Read once from the cache by user index. It may be null, which getFieldValue
                // handles.
                _userFields = SPCache.GetUserFields(site, getUserIndex().ToString());
            }

            private string getFieldValue(string val, string fidldName) {
                if (val.NotEmpty()) return val;
                object field = null;
                if (_userFields != null)
                    _userFields.TryGetValue(fidldName, out field);
                return field as string;
            }

            public override string getDisplayName() {
                return getValue(_showColName);
            }

            private string getRealDisplayName() {
                return base.getDisplayName();
            }

            public override string getJobTitle() {
                return getFieldValue(base.getJobTitle(), "JobTitle");
            }

            public override string getAccountName() {
                return getFieldValue(base.getAccountName(), "Account");
            }

            public override string getDepartment() {
                return getFieldValue(base.getDepartment(), "Department");
            }

            /// <summary>
            /// Person and SharePoint group map to their display strings; any other principal type
            /// gives null.
            /// </summary>
            private string GetContentType() {
                if (_infoType == SPUserInfoType.Person)
                    return DisplayStrings.Person;

                if (_infoType == SPUserInfoType.SharePointGroup)
                    return DisplayStrings.SharePointGroup;

                return null;
            }

            /// <summary>
            /// Columns not listed, such as Title, give the underlying display name.
            /// </summary>
            private string getValue(string colName) {
                switch (colName) {
                    case "ID"           : return getUserIndex().ToString();
                    case "EMail"        : return getEmail();
                    case "Department"   : return getDepartment();
                    case "JobTitle"     : return getJobTitle();
                    case "ContentType"  : return GetContentType();
                    case "Account"      : return getAccountName();
                    default             : return getRealDisplayName();
                }
            }
        }
    }
}
