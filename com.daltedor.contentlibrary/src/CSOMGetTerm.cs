namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// CSOM request that reads terms by id from the default site-collection term store: the
    /// taxonomy session, its term store, GetTermsById with the ids as a Guid array, and a query
    /// returning every term's properties and its term set.
    /// </summary>
    public class CSOMGetTerm
    {
        private const string TaxonomySessionTypeId = "{981cbc68-9edc-4f8d-872f-71146fcbb84f}";

        private readonly CSOMRequest _request = new CSOMRequest();

        public CSOMGetTerm(string[] ids)
        {
            CSOMPathStaticMethod session = new CSOMPathStaticMethod();
            session.Name = "GetTaxonomySession";
            session.TypeId = TaxonomySessionTypeId;
            _request.AddObjectPath(session);

            CSOMMethod termStore = new CSOMMethod();
            termStore.Name = "GetDefaultSiteCollectionTermStore";
            termStore.ParentId = session.Id;
            _request.AddObjectPath(termStore);

            CSOMMethod getTerms = new CSOMMethod();
            getTerms.Name = "GetTermsById";
            getTerms.ParentId = termStore.Id;
            CSOMParameter idsParam = new CSOMParameter();
            idsParam.Type = "Array";
            foreach (string id in ids) idsParam.AddObject(new CSOMArrayElement("Guid", id));
            getTerms.AddParam(idsParam);
            _request.AddObjectPath(getTerms);

            CSOMObjectIdentityActionQuery query = new CSOMObjectIdentityActionQuery();
            query.ObjectPathId = getTerms.Id;
            query.ChildItemQuery = new CSOMActionQuery();
            query.ChildItemQuery.SelectAllProperties = true;
            CSOMActionQueryProperty termSet = new CSOMActionQueryProperty();
            termSet.Name = "TermSet";
            termSet.SelectAll = true;
            query.ChildItemQuery.Properties = new CSOMActionQueryProperty[] { termSet };
            _request.AddAction(query);
        }

        public CSOMRequest Request
        {
            get { return _request; }
        }

        public string toXML()
        {
            return CSOMSerializer.ToXml<CSOMRequest>(_request);
        }
    }
}
