/*
 * Exposes a membership's display name and URL, copied from MembershipData once at construction and
 * then returned unchanged through the IMembership getters.
 */
using com.daltedor.sharepoint.services.Profile;

using com.daltedor.contentlibrary.sharepoint;

namespace com.daltedor.contentlibrary
{
    internal class GroupMembership : IMembership
    {
        private readonly string _url;
        private readonly string _name;

        /// <summary>
        /// membershipData must be non-null; later changes to its properties are not seen here.
        /// </summary>
        internal GroupMembership(MembershipData membershipData)
        {
            _name = membershipData.DisplayName;
            _url = membershipData.Url;
        }


        #region IMembership Members

        public string getName()
        {
            return _name;
        }

        public string getUrl()
        {
            return _url;
        }

		#endregion
	}
}
