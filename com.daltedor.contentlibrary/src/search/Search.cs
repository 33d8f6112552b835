using System;
using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.search
{
    /// <summary>
    /// Built incrementally: every begin...Section must be closed by endSection, and buffered free
    /// text is sent only on flushFreeTextElement.
    /// </summary>
    public interface ContentQuery
    {

        /// <summary>
        /// String form of the query that can be used to run it again.
        /// </summary>
        String getQueryContext();

        /// <summary>
        /// the method Starts a new OR grouping section, a grouping can consist of multiple metadata clauses (equals, like, more..) or other groupings.
        /// </summary>
        /// <remarks></remarks>
        void beginOrSection();

        /// <summary>
        /// he method Starts a new AND grouping section, a grouping can consist of multiple metadata clauses (equals, like, more..) or other groupings.
        /// </summary>
        /// <remarks></remarks>
        void beginAndSection();

        /// <summary>
        /// An end grouping element.
        /// </summary>
        /// <remarks></remarks>
        void endSection();
        
        /// <summary>
        /// Adds a freetext search element.
        /// </summary>
        /// <remarks></remarks>
        void addFreeTextElement(String text);
        
        /// <summary>
        /// the method Flushes all buffered freetext search elements.
        /// </summary>
        /// <remarks></remarks>
        void flushFreeTextElement();

        /// <summary>
        /// The method Adds a clause in which a field match a text value. The matching is "like a value%" or "like %a value%" depending on the last param.
        /// </summary>
        /// <param name="field">the field to compare to</param>
        /// <param name="value">the value to be compared</param>
        /// <param name="valueIsPrefix">indiaction wether the value is a suffix only.</param>
        /// <remarks>A property in the search clause compared to string value. The match will be according to the property data type, For singleline/multiline
        ///  fields- The match is a "wild-card" search (case-less, accent-less).
        ///  If previous element was an "and" search clause, update the "and" search clause. Otherwise, rebuild the query sub-section.</remarks>
        void addTextMatchElement(SearchMetadata field, String value, Boolean valueIsPrefix);

        /// <summary>
        /// the method Adds a clause in which a field equals a value.
        /// </summary>
        /// <param name="field">the field to compare the value to</param>
        /// <param name="value">the value to compare to</param>
        /// <remarks>If previous element was an "and" search clause, update the "and" search clause. Otherwise, rebuild the query sub-section.</remarks>
        void addFieldEqualsElement(SearchMetadata field, String value);

        /// <summary>
        /// Compared with addFieldEqualsElement, this is a plain equality clause on the search
        /// property.
        /// </summary>
        void addEqualsElement(SearchMetadata field, String value);

        /// <summary>
        /// Inequality clause on a search property, the opposite of addEqualsElement.
        /// </summary>
        void addNotEqualsElement(SearchMetadata field, String value);

        /// <summary>
        /// The method adds a clausein which a field is less than  a value
        /// </summary>
        /// <param name="field">the field to compare the value to</param>
        /// <param name="value">the value to compare to</param>
        /// <remarks>If previous element was an "and" search clause, update the "and" search clause. Otherwise, rebuild the query sub-section.</remarks>
        void addLessThanElement(SearchMetadata field, String value);

        /// <summary>
        /// the method adds a clause in which a field is like a value
        /// </summary>
        /// <param name="field">the field to compare the value to</param>
        /// <param name="value">the value to compare to with the like prefix</param>
        /// <remarks></remarks>
        void addBiggerThanElement(SearchMetadata field, String value);

        /// <summary>
        /// the method adds a clause in which a field is like a value
        /// </summary>
        /// <param name="field">the field to compare the value to</param>
        /// <param name="value">the value to compare</param>
        /// <remarks></remarks>
        void addEqualsOrLessThanElement(SearchMetadata field, String value);

        /// <summary>
        /// the method adds a clause in the field is like a value
        /// </summary>
        /// <param name="field">the field to compare the value to</param>
        /// <param name="value">the value to be compared</param>
        /// <remarks></remarks>
        void addEqualsOrBiggerThanElement(SearchMetadata field, String value);
    }

    /**
     * A search node is a results of a query. WS implementation-specific static interface.
     */
    public interface ContentQueryNode
    {

        /**
         * Gets a string appearing in brwosers Address bar which will allow re-running this query.
         *
         * @return
         */
        String getQueryContext();

        /**
         * Gets an URL to be launched through Obvaro (ms-obvaro) which should provide the same query as one specified
         * in this xml. The method ignores the "save query" flag and will provide a proper query regardless of the
         * saving policy.
         *
         * @return empty string on failure.
         */
        String getQueryUrl();

        /**
         * Equality comparator.
         *
         * @param other
         * @return true if the underlying query node and the query provider are same.
         */
        Boolean equals(ContentQueryNode other);
    }

    /**
     * A static interface defining all methods which are not call in a context of
     * specific ContentLibrary (current one).
     */

    public interface QueryManager
    {

        /**
         * Gets a list of all names of Search Metadata fields. Costs time and server queries.
         *
         * @param extendedOnly get only non-native fields.
         * @return search fields as stored on the server.
         */
        SearchMetadata[] getSearchMetadata(Boolean extendedOnly);

        /**
         * Gets a list of all names of people Search Metadata. Costs time and server queries.
         *
         * @return search fields as stored on the server.
         */
        SearchMetadata[] getPeopleSearchMetadata();

        /**
         * Creates (empty) query object. Starting with queryLang, the resulting or return URI is bound to a certain ContentLibrary site.
         * Queries which run on a different ContentLibrary Contents throw an Error exception.
         *
         * @param string Query description
         * @param string query language
         * @return Content Query object.
         */
        ContentQuery createQuery(String description, QueryLanguage queryLang);

        /**
         * Creates (empty) people query object. Starting with queryLang, the resulting or return URI is bound to a certain ContentLibrary site.
         * Queries which run on a different ContentLibrary Contents throw an Error exception.
         *
         * @param string Query description
         * @param string query language
         * @return Content Query object.
         */
        ContentQuery createPeopleQuery(String description, QueryLanguage queryLang);

        /// <summary>
        /// Performs the search on a given site. Include sub-sites or not (include sub-sites only if 'host'+'query library' is included).
        /// </summary>
        /// <param name="site">the site to pe</param>
        /// <param name="query">the query - sharepoint format</param>
        /// <param name="includeSubSites">indication wether the search is to be performed on the sub sites as well</param>
        /// <param name="refresh">the mode of refresh</param>
        /// <param name="monitor">the progress monitor.</param>
        /// <returns>search results object will null as the results' parent - all results have not null parent objects</returns>
        /// <remarks></remarks>
        ContentChanges search(ContentSite site, ContentQuery query, Boolean includeSubSites, ChangeRefreshType refresh, ContentTaskProgress monitor);
        
        /// <summary>
        /// the method performs the search on a given folder or site, the site is looked on the first folder of every site.
        /// </summary>
        /// <param name="folder">the folder to perform the search on.</param>
        /// <param name="query">the query - sharepoint format</param>
        /// <param name="refresh">the mode of refresh</param>
        /// <param name="monitor">the progress monitor.</param>
        /// <returns>search results object will null as the results' parent - all results have not null parent objects</returns>
        /// <remarks></remarks>
        ContentChanges search(Folder folder, ContentQuery query, ChangeRefreshType refresh, ContentTaskProgress monitor);
        
        /// <summary>
        /// pageArgs limits the result to one page, so large directories are read over several
        /// calls.
        /// </summary>
        UserProfile[] peopleSearch(ContentQuery query, com.daltedor.social.PageArguments pageArgs);

        /// <summary>
        /// the method gets the search metadata field by name
        /// </summary>
        /// <param name="name">the name of the search metadata field</param>
        /// <returns>a searchmetadata field of specific name</returns>
        /// <remarks></remarks>
        SearchMetadata getSearchMetadataField(String name);
    }

    /// <summary>
    /// the search manager intreface extends the interface above is more specific
    /// </summary>
    /// <remarks></remarks>
    public interface QueryManagerEx : QueryManager
    {
        /// <summary>
        /// the method creates a specified content query on based upon the enterprise search parameter 
        /// </summary>
        /// <param name="description">the description of the query</param>
        /// <param name="queryLang">the language of the query</param>
        /// <param name="useEnterpriseSearch">to query based on enterprise search flag</param>
        /// <returns>a content query based upon the enterprise search parameter</returns>
        /// <remarks></remarks>
        ContentQuery createQuery(String description, QueryLanguage queryLang, Boolean useEnterpriseSearch);

        /// <summary>
        /// the method sets a people query manager for the queries that contain people properties
        /// </summary>
        /// <param name="peopleQueryManager">the people query manager to set</param>
        /// <remarks></remarks>
        void setPeopleQueryManager(QueryManagerEx peopleQueryManager);
    }
    /// <summary>
    /// wraps a search node
    /// </summary>
    /// <remarks></remarks>
    public interface SearchNode
    {
    
        /// <summary>
        /// the method gets the description of the node
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        String getDescription();
    
        /// <summary>
        /// the method gets the hit summary as html
        /// </summary>
        /// <returns>html having a shortened description, with the search term encapsulated with &lt;strong&gt; tags</returns>
        /// <remarks></remarks>
        String getHitHighlightedSummary();
    
        /// <summary>
        /// the method gets the rank of the node (normalized from 0 to 1)
        /// </summary>
        /// <returns>result rating</returns>
        /// <remarks></remarks>
        double getRank();
    
        /// <summary>
        /// the method gets the query url from the search node
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        String getQueryUrl();
        /// <summary>
        /// The library node behind the hit; search data such as rank and summary stays on this
        /// wrapper.
        /// </summary>
        ContentNode getUnderlyingNode();
    }

    /// <summary>
    /// A search hit that also carries field values, so it can be sorted and displayed without
    /// loading the node.
    /// </summary>
    public interface SearchNodeWithMetadata : SearchNode
    {
        /// <summary>
        /// forSort returns the value in a form that sorts correctly, which may differ from the
        /// displayed one.
        /// </summary>
        String getFieldValue(String fieldName, Boolean forSort);

        /**
         * Get comparable values for a definition in a search result. Can return empty array (or null)
         * for a comparator which can't provide values.
         * @param fieldName the field for which are we looking for comparisons
         * @return array of different comparable elements for a given node - may have null values!
         */
        Object[] getFieldComparableValues(String fieldName);
    }
}
