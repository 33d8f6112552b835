/*
 * Gets a fresh change token for a SharePoint library by sending a minimal change request, and
 * falls back to the token in the library schema. The request asks only for the ID field, sorted by
 * ID, with a query built from the single value 1.
 */
using System.Xml;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint.Utils
{
    class TokenUpdateRequestBuilder : SPLibraryRequestBuilder
    {
        public static string getRefreshedChangeToken(SPLibrary lib)
        {
            // The stored schema token is where the change request starts, and it is also returned
            // if the request throws.
            string res = lib.getLibrarySchema().LatestChangeToken;
            try
            {
                SPContentChanges changes = SPUtils.directGetChanges(new TokenUpdateRequestBuilder(lib), res, false, false);
                res = changes.getChangesToken();
            }
            catch (System.Exception ex)
            {
                // The error is logged and not rethrown, so the caller still gets a token, which
                // may be the older one from the schema.
                Logger.Error(ex, "Unable to get latest change token for library {0}", lib.getName());
            }
            return res;
        }

        public TokenUpdateRequestBuilder(Folder folder) : base(folder, false) { }

        public override SortingField[] getOrderByFields()
        {
            return SortingField.Id.asArray();
        }

        public override XmlNode GetQuery()
        {
            return SPXmlUtils.GetCAMLQuery(new long[] { 1 }, false);
        }

        public override XmlNode[] GetFieldsNodes(bool forStreamRender)
        {
            return SPXmlUtils.CreateViewFields(new XmlDocument(), new string[] { "ID" }, Library);
        }

    }
}
