/*
 * Describes a person-or-group field: whether it holds several users, whether it takes people only,
 * its selection scope, and the list and field used to show a user. getJsonValue turns JSON user
 * entries into the "id;#text" form sent to the server. It also stores each user's details in
 * SPCache for the site, so later lookups by id can use them. IsEmpty treats only a UserInfo array
 * with entries as a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPFieldPersonOrGroup : SPFieldDefinition, PersonOrGroupFieldDefinition
{
        private readonly bool _isMulti;
        private readonly bool _isPersonOnly;
        private readonly bool _isAllUsers;
        private readonly int _scope;
        private readonly string _showField;
        private readonly string _list;

        public SPFieldPersonOrGroup(
		SharePointListSchemaTable tbl, DataRow row, VFContentLibrary library, SPContentType contentType) : base(tbl, row, library, contentType)
	{
            // Multi-user only when the type column is exactly "UserMulti".
            _isMulti = GetStringValue(row, tbl.TypeColumn) == "UserMulti";
            // A scope of 0, which is also the fallback, marks the field as open to all users; any
            // other scope leaves _isAllUsers false.
            _scope = GetIntValue(row, tbl.UserSelectionScopeColumn, 0);
            if (_scope == 0)
                _isAllUsers = true;
            _isPersonOnly = "PeopleOnly" == GetStringValue(row, tbl.UserSelectionModeColumn);
            if (!row.IsNull(tbl.ShowFieldColumn))
                _showField = (string) row[tbl.ShowFieldColumn];
            if (!row.IsNull(tbl.ListColumn))
                _list = (string) row[tbl.ListColumn];
            // A list of "Docs", in any case, is replaced by "UserInfo" shown by "Title".
            if (CultureUtils.EqualsIgnoreCase("Docs", _list))
            {
                _list = "UserInfo";				 
                _showField = "Title";
            }
        }

        public override bool IsEmpty(object value)
        {
            // Any value that is not a UserInfo array, a string for instance, counts as empty.
            UserInfo[] strs = value as UserInfo[];
            return strs == null || strs.Length == 0;
        }

        public override bool isFilterable()
        {
            // Filterable unless _isFilterable has been given a value.
            return _isFilterable ?? true;
        }

        public bool isMulti()
	    {
            return _isMulti;
	    }

	    public FieldTypeEnum getSingleQueryType()
	    {
	        return FieldTypeEnum.SingleString;
	    }

	    public bool isPersonOnly()
	    {
	        return _isPersonOnly;
	    }

	    public bool isAllUsers()
	    {
	        return _isAllUsers;
	    }

        public string getScope()
	    {
	        return _scope.ToString();
	    }

        protected override string getValueType()
        {
            return "User";
        }

        internal override object getJsonValue(System.Collections.Generic.IDictionary<string, object> json, object value)
        {
			// Only the first element is checked for being a dictionary; later elements are cast
			// without a check. Example: {id:"5", title:"Alice"} gives "5;#Alice", and a second
			// user {id:"9", value:"Bob"} appends ";#9;#Bob".
			object[] jsonUserInfos = value as object[];
			if (Coll.isEmptyOrNull(jsonUserInfos) || !(jsonUserInfos[0] is System.Collections.Generic.IDictionary<string, object>))
				return null;
			
            StringBuilder sb = new StringBuilder();
            foreach (var jsonUserInfo in jsonUserInfos) 
            {
                IDictionary<string, object> ju = (IDictionary<string, object>) jsonUserInfo;
                if (sb.Length > 0) 
                    sb.Append(";#");
                string id = ExtJson.getString(ju, "id");
                string title = ExtJson.getString(ju, "title");
                string valueText = ExtJson.getString(ju, "value");
                sb.Append(id).Append(";#").Append(valueText ?? title ?? string.Empty);
                // cache it
                string email = ExtJson.getString(ju, "email");
                string sip = ExtJson.getString(ju, "sip");
                // The cached entry is always typed as a person, with the id parsed as a long.
                UserInfoData userInfo = new UserInfoData(null, null, title,
                                    null, email, sip,
                                    null, CultureUtils.InvParseLong(id),
                                    SPUserInfoType.Person, true);
                SPCache.SetUserInfo(_library.getSite(), id, userInfo, false);

                // Keys compare case-insensitively, so a show field such as "title" matches the
                // Title entry and is not added a second time.
                Dictionary<string, object> fields = new Dictionary<string, object>(5, StringComparer.OrdinalIgnoreCase);
                fields["ID"] = id;
                fields["Email"] = email;
                fields["SipAddress"] = sip;
                fields["Title"] = title;
                // The shown-field entry is added only when valueText is non-empty and the show
                // field is not one of the four keys already set.
                if (CultureUtils.NotEmpty(valueText)
                    && CultureUtils.NotEmpty(getShowField())
                    && !fields.ContainsKey(getShowField()))
                {
                    fields[getShowField()] = valueText ?? String.Empty;
                }
                SPCache.AddUserFields(_library.getSite(), id, fields);
            }
            return sb.ToString();
        }

        public string getList()
	    {
	        return _list;
	    }

	    public string getShowField()
	    {
	        return _showField;
	    }
	}
}
