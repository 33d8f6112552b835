/*
 * Exposes a site's recent locations as a virtual library. getChildren asks the site's recent
 * locations manager for the list and wraps each entry as a RecentDocument built from an
 * ExtSearchItem. The single view shows icon, linked file name, sharer and shared date, sorted on
 * SharedDate. Two extra field definitions, Editor and Path, are added after the base definitions,
 * and the library icon property answers People.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.social;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint
{
    class RecentDocumentsLibrary : SPVirtualBaseLibrary
    {
        public RecentDocumentsLibrary(SPSite site):base(site)
        {
        }

        public override String getName()
        {
            return "Recent documents";
        }

        /// <summary>
        /// Appends the fixed layouts page path and its view query to the site's access URL.
        /// </summary>
        public override String getAccessUrl()
        {
            return _site.getAccessUrl() + "/_layouts/15/onedrive.aspx?view=3";
        }
        protected override LibraryViewFactory createViewFactory()
        {
            // Turns the four internal names, in column order, into field definitions through
            // getFieldDefinition with its second argument false.
            FieldDefinition[] fieldsDef = Coll.ConvertAll(new[]{
                    "DocIcon", "LinkFileName", "SharedBy", "SharedDate"
                },
                n => getFieldDefinition(n, false));
            // Builds the one view this library offers, sorted on SharedDate, and wraps it in a
            // factory bound to this library.
            return new SPVirtualViewFactory(this, new SPVirtualBaseView(this, new SortingField("SharedDate", false).asArray(), fieldsDef));
        }
        
        private string _accessToken;
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private DateTime _tokenExpiration;
        private string getTokenBearer()
        {
            bool getNewToken;
            string accessToken;
            lock (this)
            {
                accessToken = _accessToken;
                getNewToken = CultureUtils.isEmpty(accessToken) || DateTime.UtcNow > _tokenExpiration;
            }
            if (getNewToken)
            {
                var reqUri = new UriQueryBuilder("/_api/SP.OAuth.Token/Acquire()");
                var postData = ExtJson.CreateJsonObj();
                postData["resource"] = WebHelpers.getHostPartAndSchema(_site.getUrl());
                postData["tokenType"] = "SPO";

                var response = _site.sendJsonPost(reqUri, null, postData);
                lock (this)
                {
                    _accessToken = accessToken = ExtJson.getString(response, "access_token");
                    _tokenExpiration =
                        UnixEpoch.AddSeconds(CultureUtils.InvParseLong(ExtJson.getString(response, "expires_on")));
                }
            }
            return "Bearer " + accessToken;
        }

        public override ContentChanges getChildren(QueryArguments args,
            ChangeRefreshType refresh, ContentTaskProgress monitor)
        {
            // Passes true only for ChangeRefreshType.Refresh; any other refresh type passes false
            // to the manager.
            var recentDocuments = _site.getRecentLocationsManager().getRecentLocations(refresh == ChangeRefreshType.Refresh);
            return new AllChildren(
                Coll.ConvertAll(recentDocuments,
                loc => new RecentDocument(this, new ExtSearchItem(loc as MSDriveItem)))
                );
        }

        protected override void createFieldDefinitions(System.Collections.Generic.List<com.daltedor.contentlibrary.metadata.FieldDefinition> list)
        {
            // The base definitions come first, so Editor and Path are appended after them.
            base.createFieldDefinitions(list);

            list.Add(new FieldDefinitionAdapter("Editor", DisplayStrings.FieldTitle_ModifiedBy, true, true, false, true, FieldTypeEnum.SingleString, null, true));
            list.Add(new FieldDefinitionAdapter("Path", DisplayStrings.FieldTitle_Path, true, true, false, true, FieldTypeEnum.SingleString, null, true));
        }

        public override string getString(string propertyName)
        {
            // Only the library icon property is answered here; every other name falls through to
            // the base implementation.
            switch(propertyName)
            {
                case "library.LibraryIcon":
                    return "People";
            }
            return base.getString(propertyName);
        }
    }
}
