/*
 * Derives two star-size thresholds from a set of user profiles, one for recent activity and one
 * for documents activity. runOperator keeps each count above 5, sorts them, takes the middle
 * element and divides it by 3, storing the results in two fields that the getters return. Run the
 * operator before reading the getters; until then, or after an empty profile set, the fields keep
 * their earlier values.
 */
using System;
using ikvm.runtime;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.social;

namespace com.daltedor.sharepoint.sidebar.peopletab.views
{
    public class ComputeStarValue:EventQueryOperator
    {
        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(Util.getClassFromTypeHandle(typeof(ComputeStarValue).TypeHandle).getName());
        /// <summary>
        /// Zero until runOperator has run on a non-empty profile set.
        /// </summary>
        private double _recentStarValue;
        private double _documentsStarValue;
        
        public override void runOperator(UserProfileSet set)
        {
            UserProfile2[] profiles = set.getUserProfiles();
            if (profiles.Length > 0)
            {
                java.util.ArrayList recentList = new java.util.ArrayList();
                foreach (UserProfile2 profile in profiles)
                {
                    double recentScore = profile.getRecentActivityCount(); 
                    // Counts of 5 or less are left out of the median.
                    if (recentScore > 5)
                    {
                        recentList.add(java.lang.Double.valueOf(recentScore));
                    }
                }
                // sort and get median recent value
                java.util.Collections.sort(recentList);
                // Index size/2 picks the upper middle for even sizes, so sorted [6, 9, 12, 15]
                // gives 12 and a star value of 4. With no count above 5, the default of 5 gives
                // about 1.667.
                double medianRecentValue = recentList.size() != 0 ? ((java.lang.Double)recentList.get(recentList.size() / 2)).doubleValue() : 5;
                // sep star value to 1/3 from median value
                _recentStarValue = medianRecentValue / 3;
                // The same list is reused for documents counts, so it must be emptied first, or
                // recent values would mix into the second median.
                recentList.clear();
                foreach (UserProfile2 profile in profiles)
                {
                    double documentsScore = profile.getDocumentsActivityCount();
                    if (documentsScore > 5)
                    {
                        recentList.add(java.lang.Double.valueOf(documentsScore));
                    }
                }
                // sort and get median Documents value
                java.util.Collections.sort(recentList);
                medianRecentValue = recentList.size() != 0 ? ((java.lang.Double)recentList.get(recentList.size() / 2)).doubleValue() : 5;
                // sep star value to 1/3 from median value
                _documentsStarValue = medianRecentValue / 3;

                String message = JTextUtil.format("Recent star value: {0}, Documents star value: {1}", new object[] { java.lang.Double.valueOf(_recentStarValue), java.lang.Double.valueOf(_documentsStarValue) });
			    Log.fine(message);
            }
            else
            {
                // Both star values are left unchanged on this path.
                Log.fine("No profiles returned from database recommended query - no star value was calculated");
            }
        }

        public virtual double getDocumentsStarValue()
        {
            return this._documentsStarValue;
        }
        
        public virtual double getRecentStarValue()
        {
            return this._recentStarValue;
        }

    }
}
