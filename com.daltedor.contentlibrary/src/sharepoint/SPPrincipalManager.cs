/*
 * Looks up site users and groups to offer prefix-based suggestions. getBeginsWith goes through a
 * SuggestionsManager that receives this object as its item service. GetItems queries the
 * "UserInfo" list directly and turns each row into a PrincipalData. IsMatch, GetKey and CacheKey
 * give the text-matching rule, the per-item identity and the cache scope that such a service
 * offers.
 */
using System;
using System.Collections.Generic;
using com.daltedor.sharepoint.services;
using com.daltedor.utils;
using System.Linq;
using System.Text;
using com.daltedor.contentlibrary;
using com.daltedor.social;

namespace com.daltedor.contentlibrary.sharepoint
{
    /// <summary>
    /// Provides read access to SPSite principal
    /// </summary>
    internal class SPPrincipalManager : IPrincipalManager, IService<PrincipalData>
    {
        private readonly SPSite _site;
        private readonly SuggestionsManager<PrincipalData> _suggestionsManager;

        public SPPrincipalManager(SPSite site)
        {
            _site = site;
            // The cache key is the root site's URL in lower case, so sites whose root URLs differ
            // only in case get the same key.
            CacheKey = ((ContentNode)_site.getRootSite()).getUrl().ToLowerInvariant();
            _suggestionsManager = new SuggestionsManager<PrincipalData>(this, 100, 3);
        }

        public PrincipalData[] getBeginsWith(string text, int limit)
        {
            return _suggestionsManager.GetSuggestions(text, limit);
        }

        public PrincipalData[] GetItems(string text, int limit)
        {
            var searchBuilder = new SPUserSearchRequestBuilder(text, limit);

            // The query, the first field node and the row limit all come from the user search
            // builder built from the text and limit.
            var reader = _site.getConnection(true).Lists.ExecuteReader("UserInfo", null, searchBuilder.GetQuery(), searchBuilder.GetFieldsNodes(false)[0], searchBuilder.RowLimit, null, null);

            List<PrincipalData> result = new List<PrincipalData>();

            while (reader.Read())
            {
                // The Name, Title, EMail and ContentType columns become the account name, display
                // name, email and principal type.
                var accountName = reader.GetString(reader.GetOrdinal("Name"));
                var displayName = reader.GetString(reader.GetOrdinal("Title"));
                var email = reader.GetString(reader.GetOrdinal("EMail"));
                var contentType = reader.GetString(reader.GetOrdinal("ContentType"));

                var user = new PrincipalData()
                {
                    AccountName = accountName,
                    DisplayName = displayName,
                    Email = email,
                    PrincipalType = GetPrincipalType(contentType)
                };

                result.Add(user);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Only the content type "Person" maps to a user; any other value, including null, falls to
        /// the default branch and becomes a group.
        /// </summary>
        private static int GetPrincipalType(string contentType)
        {
            switch (contentType)
            {
                case "Person":
                    return PrincipalType.User;
                default:
                    return PrincipalType.Group;
            }
        }

        public bool IsMatch(PrincipalData item, string text)
        {
            // A null item never matches. Otherwise the item matches when the display name starts
            // with the text (culture-aware, ignoring case), or the email starts with it, or the
            // account name contains a backslash followed by it. For example, "dom\jsmith" matches
            // "js" through that last rule.
            return item != null && (
                (item.DisplayName.StartsWith(text, StringComparison.CurrentCultureIgnoreCase) || item.Email.StartsWithIgnoreCase(text)) ||
                item.AccountName.ContainsIgnoreCase(@"\" + text));
        }


        public string CacheKey { get; private set; }

        public string GetKey(PrincipalData item)
        {
            // Lower-casing gives two entries whose account names differ only in case the same key.
            return item.AccountName.ToLowerInvariant();
        }
    }
}
