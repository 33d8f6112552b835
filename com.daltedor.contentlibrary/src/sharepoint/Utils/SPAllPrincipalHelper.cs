using System;
using System.Collections.Generic;
using System.Xml;

namespace com.daltedor.contentlibrary.sharepoint.Utils
{
	/// <summary>
	/// Lookups over every principal of the site: the whole user list, read once and then cached,
	/// narrowed to persons when only users are wanted.
	/// </summary>
	internal class SPAllPrincipalHelper : SPBasePrincipalHelper
	{
		private UserInfoData[] _principals;

		public SPAllPrincipalHelper(ContentSite site, bool onlyUsers, string userListName)
			: base(site, onlyUsers, userListName)
		{
		}

		public override UserInfoData[] GetAll()
		{
			if (_principals == null)
			{
				if (SharePointConnection == null)
					return new UserInfoData[0];
				var query = new XmlDocument();
				query.LoadXml("<Query/>");
				List<UserInfoData> all = SPUtils.resolveUserInfos(_site, _userListName, new List<string>(), query, int.MaxValue);
				_principals = (_onlyUsers ? all.FindAll(u => (u.infoType & SPUserInfoType.Person) != 0) : all).ToArray();
			}
			return _principals;
		}

		/// <summary>
		/// The search results whose display name equals the name, ignoring case.
		/// </summary>
		public override UserInfoData[] GetByName(string name)
		{
			return Array.FindAll(Search(name), u => SPUtils.OrdinalNoCaseEquals(u.displayName, name));
		}
	}
}
