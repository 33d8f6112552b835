/*
 * Answers term lookups for a library from locally stored column data instead of querying term
 * sets. getTermsData collects the stored values of every visible taxonomy field into one cached
 * list. getTerms and resolveTermIDs both parse that list, where an entry holds terms separated by
 * ';' and each term is "label|id". Matches are keyed by id so each term appears once, and the
 * result is sorted.
 */
using System;
using System.Collections.Generic;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using System.Linq;
using com.daltedor.utils.log;
using com.daltedor.utils;
using com.daltedor.contentlibrary.syncOffline.storage;

namespace com.daltedor.contentlibrary.fileSystem
{
    class FsLibraryViewFactory : sharepoint.SPLibraryViewFactory
    {


        public FsLibraryViewFactory(VFContentLibrary lib)
            : base(lib)
        {
        }

        /// <summary>
        /// Raw stored column values from all tag fields, built on first use and rebuilt only when a
        /// caller asks for server data.
        /// </summary>
        List<object> _termsData;
        
        private List<object> getTermsData(bool fromServer)
        {
            // fromServer forces a rebuild; otherwise the first list built is reused even if the
            // stored data has since changed.
            if (fromServer || _termsData == null)
            {
                _termsData = new List<object>();
                foreach (TaxonomyFieldDefinition fd in GetTagFields())
                {
                    // A failure reading one field is logged and skipped, so the remaining fields
                    // still contribute terms.
                    try
                    {
                        _termsData.AddRange(OfflineListItemStorage.Instance.getColumnData(_library, fd, true).ToList<object>());
                    }
                    catch (Exception e)
                    {
                        Logger.Error("FsLibraryViewFactory:getTerms - Could not resolve terms from field " + fd.getName(), e);
                    }
                }
            }
            return _termsData;
        }

        /// <summary>
        /// Returns terms whose labels equal or start with startString.
        /// </summary>
        /// <param name="startString">String that is used to match terms' labels</param>
        /// <param name="matchOptions">0 - equals, 1 - starts</param>
        public override ITerm[] getTerms(string startString, int matchOptions, bool fromServer)
        {
            // Null or empty input returns an empty array before any storage read.
            if (string.IsNullOrEmpty(startString))
                return new ITerm[]{};
            Dictionary<string, ITerm> allTerms = new Dictionary<string, ITerm>();
            
            try
            {
                // Each entry is cast to string by the foreach. For example, "Red|a1;Blue|b2" with
                // startString "re" and matchOptions 1 yields only Red, keyed by a1.
                foreach (string ti in getTermsData(fromServer))
                {
                    foreach (string t in ti.Split(';'))
                    {
                        var separated = t.Split('|');
                        // Pieces without exactly one '|' are ignored. The first occurrence of an
                        // id wins, so a repeated id with another label is dropped.
                        if (separated.Length == 2 &&
                            ((matchOptions == 1 && separated[0].StartsWithIgnoreCase( startString)) ||
                            (matchOptions == 0 && separated[0].EqualsIgnoreCase( startString))) &&
                            !allTerms.ContainsKey(separated[1]))
                                allTerms.Add(separated[1], new SPTerm(SPTermSet.toGuid(separated[1]), separated[0]));
                    }
                }
            }
            catch (Exception e)
            {
                // An error stops parsing, but terms collected so far are still sorted and
                // returned.
                Logger.Error("FsLibraryViewFactory.getTerms failed.", e);                
            }
            
            List<ITerm> allTermsSorted = new List<ITerm>(allTerms.Values);
            allTermsSorted.Sort();            
            return allTermsSorted.ToArray();
        }

        public override ITerm[] resolveTermIDs(string[] ids)
        {
            Dictionary<string, ITerm> allTerms = new Dictionary<string, ITerm>();
            
            try
            {
                foreach (string ti in getTermsData(false))
                {
                    foreach (string t in ti.Split(';'))
                    {
                        var serparated = t.Split('|');
                        // Always reads the cached list without a server rebuild; ids match only by
                        // exact, case-sensitive comparison with the array entries.
                        if (serparated.Length == 2 && !allTerms.ContainsKey(serparated[1]) && Array.IndexOf(ids, serparated[1]) >= 0)
                            allTerms.Add(serparated[1], new SPTerm(SPTermSet.toGuid(serparated[1]), serparated[0]));
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("FsLibraryViewFactory:resolveTermIDs failed.", e);                
            }

            List<ITerm> allTermsSorted = new List<ITerm>(allTerms.Values);
            allTermsSorted.Sort();
            return allTermsSorted.ToArray();
        }
    }
}
