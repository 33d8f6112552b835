/*
 * Holds one search's query text, its last results and its page arguments. Equality and hashing use
 * the query alone, so two contexts with the same query compare equal even when their results or
 * pages differ.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.sharepoint.sidebar.peopletab.views;
using com.daltedor.social;
using java.util;

namespace com.daltedor.sharepoint.sidebar.peopletab.views {
    [SourceFile("Search.java")]
    internal class SearchHistoryContext : java.lang.Object {
        public string _query;

        /// <summary>
        /// The signature types this raw List as holding UserProfileRepeaterItem elements.
        /// </summary>
        [Signature("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/peopletab/controls/repeater/UserProfileRepeaterItem;>;")]
        public List _lastQueryResults;

        public PageArguments page;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(434)]
        internal SearchHistoryContext() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {159, 32, 130, 105, 131, 104})]
        public override bool equals(object other) {
            bool result;
            // A null argument or an object of any other type gives false, since the is test fails
            // for null.
            if (!(other is SearchHistoryContext)) {
                result = false;
            } else {
                SearchHistoryContext searchHistoryContext = (SearchHistoryContext)other;
                result = java.lang.String.instancehelper_equals(searchHistoryContext._query, _query);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(451)]
        public override int hashCode() {
            // Hashes only the query, matching equals, so contexts that compare equal share a hash
            // code.
            return java.lang.String.instancehelper_hashCode(_query);
        }
    }
}
