/*
 * Looks up SharePoint users and groups for a ContentSite through the People and UserGroups web
 * services and the shared SPCache. The base class turns PrincipalInfo results into UserInfoData,
 * resolves logon names or numeric IDs into the cache and reads them back, and returns empty
 * results when the site is not an SPSite. SPGroupPrincipalHelper lazily resolves a group ID to a
 * name and a member list and limits GetByName, Search and GetAll to those members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Collections;
using com.daltedor.configurations;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.People;
using com.daltedor.utils;
using com.daltedor.utils.log;


namespace com.daltedor.contentlibrary.sharepoint.Utils
{
	/// <summary> Collect: 1. The users from the group.
	/// 		  2. Search users and groups.
	/// 		  If the group name is illegal / doesn't contains user members / the specified user isn't member of the specified group
	/// 		  an empty principals data will be created. 
	/// </summary>
	internal abstract class SPBasePrincipalHelper : ISPPrincipalHelper
	{
		protected readonly ContentSite _site;
		protected readonly bool _onlyUsers;
		protected readonly string _userListName;
		/// <summary>
		/// Caps only the SearchPrincipals call; ResolvePrincipals gets no limit.
		/// </summary>
		private const int MaxResults = 100;

		public abstract UserInfoData[] GetByName(string name);
		public abstract UserInfoData[] GetAll();

		public SPBasePrincipalHelper(ContentSite site, bool onlyUsers, string userListName)
		{
			_site = site;
			_onlyUsers = onlyUsers;
			_userListName = userListName;
		}

		/// <summary>
		/// Flattens depth-first, putting each entry before its MoreMatches; entries with a negative
		/// UserInfoID are left out, but their MoreMatches are still walked.
		/// </summary>
		protected UserInfoData[] Create(PrincipalInfo[] infos)
		{
			List<UserInfoData> users = new List<UserInfoData>(infos.Length);

			foreach(PrincipalInfo info in infos)
			{
				if (info.UserInfoID >= 0)
					users.Add(new UserInfoData(
										  info.AccountName, null, info.DisplayName, info.Title,
										  info.Email, null, info.Department, info.UserInfoID, info.PrincipalType, true));

				if(info.MoreMatches != null)
					users.AddRange(Create(info.MoreMatches));
			}
			return users.ToArray();
		}

		protected SharePointConnection SharePointConnection
		{
			// Asks the site for a connection on every access and gives null for any ContentSite
			// that is not an SPSite, which the callers treat as no results.
			get { return _site is SPSite ? ((SPSite)_site).getConnection(true) : null; }
		}

		/// <summary>
		/// Resolves the numeric ID into SPCache, then reads the cached entry back by the same key
		/// string; a non-numeric key or a missing cache entry gives null.
		/// </summary>
		protected String GetGroupName(string groupIdKey)
		{
			long groupId;
			if (!long.TryParse(groupIdKey, out groupId))
				return null;  // Avoiding WCF 3.5.0.0 error on empty userInfoIDs.

			// Just in case the group IDs are not yet in cache.
			SPUtils.resolveUserInfos(_site, "UserInfo", new string[0], new[] { groupId });

			UserInfoData user = SPCache.GetUserInfo(_site, groupIdKey);
			return user != null ? user.accountName : null;
		}

		public virtual UserInfoData[] Search(string name)
		{
			if (SharePointConnection == null)
				return new UserInfoData[0];

			// With onlyUsers the lookup covers users only; otherwise security groups and
			// SharePoint groups are searched too.
			SPPrincipalType types = _onlyUsers ? SPPrincipalType.User : SPPrincipalType.User | SPPrincipalType.SecurityGroup | SPPrincipalType.SharePointGroup;

			if (SPSiteConfiguration.PreferSearchPrincipals.isTrue())
				return Create(SharePointConnection.People.SearchPrincipals(name, MaxResults, types));
			else
				return Create(SharePointConnection.People.ResolvePrincipals(new[] { name }, types, true));
		}

		public virtual UserInfoData[] GetById(string[] keys)
		{
			return keys.notEmpty()
					   ? ResolveUsers(new string[0], keys)
					   : new UserInfoData[0];

		}

		/// <summary>
		/// Resolve keys from claims / id
		/// </summary>
		protected UserInfoData[] ResolveUsers(string[] logonNames, string[] idKeys)
		{
			// Keys that do not parse resolve as ID 0. The result lists cache hits for logon names
			// first and then for ID keys, skipping misses and keeping duplicates.
			long[] ids = new long[idKeys.Length];
			for (int i = 0; i < idKeys.Length; ++i)
				long.TryParse(idKeys[i], out ids[i]);

			SPUtils.resolveUserInfos(_site, _userListName, logonNames, ids);

			List<UserInfoData> list = new List<UserInfoData>(logonNames.Length);

			foreach (string name in logonNames)
			{
				UserInfoData user = SPCache.GetUserInfo(_site, name);
				if (user != null)
					list.Add(user);
			}
			foreach (string accountID in idKeys)
			{
				UserInfoData user = SPCache.GetUserInfo(_site, accountID);
				if (user != null)
					list.Add(user);
			}

			return list.ToArray();
		}
	}

	internal class SPGroupPrincipalHelper : SPBasePrincipalHelper
	{
		private string _groupName;
		private string _groupId;

		private UserInfoData[] _principals;

		public SPGroupPrincipalHelper(string groupId, ContentSite site, bool onlyUsers, string userListName)
			: base(site, onlyUsers, userListName)
		{
			_groupId = groupId;
		}

		public string GroupName
		{
			// A null name is not remembered, so each access retries the lookup.
			get { return _groupName ?? (_groupName = GetGroupName(_groupId)); }
		}

		public UserInfoData[] Principals
		{
			get
			{
				// Init leaves _principals null when there is no connection, so the next access
				// tries again.
				if (_principals == null)
				{
					Init();
				}
				return _principals;
			}
		}

		public void Init()
		{
			SharePointConnection cnn = SharePointConnection;
			if (cnn == null)
				return;

			if (GroupName != null)
			{
				try
				{
					XmlNode groupMembers = cnn.UserGroups.GetUserCollectionFromGroup(GroupName);
					XmlNamespaceManager ns = new XmlNamespaceManager(groupMembers.OwnerDocument.NameTable);
					ns.AddNamespace("AAA", "http://schemas.microsoft.com/sharepoint/soap/directory/");

					// Member logon names come from each User element's LoginName attribute and are
					// resolved as logon names, not as IDs.
					var nds = groupMembers.SelectNodes("//AAA:User/@LoginName", ns);
					var users = new string[nds.Count];
					for(int i = 0; i < nds.Count; i++)
						users[i] = nds[i].Value;

					_principals = ResolveUsers(users, new string[0]);
				}
				catch (Exception e)
				{
					// SecGroupMem.asmx returns "Access is denied." if member of security group
					// or returns "Object reference not set to an instance of an object." for distribution group.
					Logger.Debug(e, "failed getting user collection from group, return empty userInfoData");
					_principals = new UserInfoData[0];
				}
			}
			else
			{
				_principals = new UserInfoData[0];
			}
		}

		/// <summary>
		/// Matches display names ordinally, ignoring case.
		/// </summary>
		public override UserInfoData[] GetByName(string name)
		{
			var lst = new ArrayList();
			if (Principals == null)
				return new UserInfoData[0];
			for (int i = 0; i < Principals.Length; i++)
			{
				if (SPUtils.OrdinalNoCaseEquals(Principals[i].displayName, name))
					lst.Add(Principals[i]);
			}
			return (UserInfoData[])lst.ToArray(typeof(UserInfoData));
		}

		private bool Belongs(UserInfoData itm)
		{
			for (int i = 0; i < Principals.Length; i++)
			{
				if (Principals[i].accountName == itm.accountName)
					return true;
			}
			return false;
		}


		public override UserInfoData[] Search(string name)
		{
			var lst = new ArrayList();
			UserInfoData[] usrs = base.Search(name);

			// Results are filtered to members, compared by exact accountName, only when the group
			// name resolved; otherwise every search result is returned.
			bool isSharePointGroup = GroupName != null;

			for (int i = 0; i < usrs.Length; i++)
			{
				if (!isSharePointGroup || Belongs(usrs[i]))
					lst.Add(usrs[i]);
			}

			return (UserInfoData[])lst.ToArray(typeof(UserInfoData));
		}

		/// <summary>
		/// Returns null when the site has no SharePoint connection.
		/// </summary>
		public override UserInfoData[] GetAll()
		{
			return Principals;
		}
	}
}
