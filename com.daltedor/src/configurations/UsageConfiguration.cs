/*
 * Keeps one counter per UsageInfo, either the item's own value provider or a property under the
 * Usage key. The static constructor fills the map once and migrates counters from an older
 * BrowsingData key. Increments add to an item's counter and, for items ordered before
 * LinksGenerated, to a shared absolute total under a lock. The reporting methods sum or list the
 * stored values, and ClearAll empties the counters and resets the seen flags.
 */
using System;
using System.Collections.Generic;
using com.daltedor.settings;
using com.daltedor.utils;

namespace com.daltedor.configurations
{
    public class UsageConfiguration : BaseConfigurationElement<UsageConfiguration>, IValueProvider
    {
        /// <summary>
        /// Filled only in the static constructor. Values that are not UsageConfiguration are
        /// skipped by the increment, sum and clear methods but are still listed by
        /// GetColonDelimitedUsageData.
        /// </summary>
        private static readonly IDictionary<UsageInfo, IValueProvider> UsageData = new Dictionary<UsageInfo, IValueProvider>();
        public static readonly UsageConfiguration UsageRoot = Create("Usage");
        public static readonly UsageConfiguration MixpanelToken = UsageRoot.KeyCreate("MixpanelToken", "YOUR_MIXPANEL_TOKEN").Cache();
        public static readonly UsageConfiguration MixpanelEnabled = UsageRoot.KeyCreate("MixpanelEnabled", true).Cache();
        public static readonly UsageConfiguration UsageCounterAbsolute = UsageRoot.PropCreate("999");
        public static readonly UsageConfiguration SpVersions = UsageRoot.PropCreate("998");
        
        /// <summary>
        /// Field initializers have already run, so UsageRoot exists here. A UsageInfo returned
        /// twice by GetItems makes Dictionary.Add throw and fails type initialization.
        /// </summary>
        static UsageConfiguration()
        {
            var usageInfos = UsageInfo.GetItems();
            foreach (var usageInfo in usageInfos)
            {
                UsageData.Add(usageInfo, usageInfo.ValueProvider ?? UsageRoot.PropCreate(usageInfo.ID));
            }

            MigrateOnceIfNeeded(usageInfos);
        }

        /// <summary>
        /// Runs only while BrowsingData exists and copies counters only if the Usage key is still
        /// absent. The old key is then deleted in both cases, so the migration never repeats.
        /// </summary>
        private static void MigrateOnceIfNeeded(IList<UsageInfo> usageInfos)
        {
            UsageConfiguration oldConfig = Create("BrowsingData");
            if (!oldConfig.keyExists()) return;

            uint ordinal, newValue;
            UsageConfiguration config;

            if (!UsageRoot.keyExists())
            {
                foreach (var oldId in oldConfig.getValueNames())
                {
                    // Skips entries whose name or value is not an unsigned integer, and entries
                    // whose value is zero.
                    if (!uint.TryParse(oldId, out ordinal) || !uint.TryParse(oldConfig.getProperty(oldId), out newValue) || (newValue == 0)) continue;

                    // Ordinal 126 goes to the absolute total and 125 to LinksGenerated. A smaller
                    // ordinal below LinksGenerated's ordinal is used as a list index, so an old
                    // entry "3"="17" sets usageInfos[3] to 17. Other ordinals give null and are
                    // dropped.
                    if (ordinal == 126)
                    {
                        UsageCounterAbsolute.setValue((long)newValue);
                        continue;
                    }
                
                    config = GetUsageConfig(ordinal == 125 ? UsageInfo.LinksGenerated :
                            ordinal < UsageInfo.LinksGenerated.ToOrdinal() ? usageInfos[(int)ordinal] : null);

                    if (config != null) config.setValue((long)newValue);
                }
            }

            oldConfig.deleteKey();
        }

        /// <summary>
        /// Serves this element as an IValueProvider by returning its stored string unchanged.
        /// </summary>
        public string GetValue()
        {
            return getValue();
        }
        
        public static void Increment(UsageInfo usageInfo)
        {
            IncrementMultiple(usageInfo, 1);
        }

        public static void IncrementMultiple(UsageInfo usageInfo, long addition)
        {
            var usage = GetUsageConfig(usageInfo);
            if (usage != null) usage.IncrementMultipleInternal(usageInfo, addition);
        }

        /// <summary>
        /// Locks this counter; the absolute total is taken as a second lock inside it.
        /// </summary>
        private void IncrementMultipleInternal(UsageInfo usageInfo, long addition)
        {
            lock (this)
            {
                if (usageInfo.Visibility != null)
                {
                    // An item with Visibility counts at most once until ClearAll resets Seen.
                    if (usageInfo.Visibility.Seen) return;
                    usageInfo.Visibility.Seen = true;
                }

                // For example, a stored 4 plus an addition of 1 stores 5.
                setValue(getLong() + addition);
                
                // Only items ordered before LinksGenerated feed the absolute total; this is the
                // same range that GetOldCountersSum adds up.
                if (usageInfo.ToOrdinal() < UsageInfo.LinksGenerated.ToOrdinal())
                {
                    lock (UsageCounterAbsolute)
                    {
                        UsageCounterAbsolute.setValue(UsageCounterAbsolute.getLong() + addition);
                    }
                }
            }
        }

        public static UsageConfiguration GetUsageConfig(UsageInfo usageInfo)
        {
            // Returns null for a null item and for an item whose provider is not a
            // UsageConfiguration. An item missing from the map makes the indexer throw
            // KeyNotFoundException.
            return usageInfo != null ? UsageData[usageInfo] as UsageConfiguration : null;
        }

        public static string GetOldCountersSum()
        {
            long oldCounterSum = 0;
            UsageInfo usageInfo;
            UsageConfiguration config;

            foreach (var kvp in UsageData)
            {
                usageInfo = kvp.Key;
                if (usageInfo.ToOrdinal() < UsageInfo.LinksGenerated.ToOrdinal())
                {
                    config = kvp.Value as UsageConfiguration;
                    if (config != null)
                    {
                        // Null or empty strings count as 0, so unset counters add nothing.
                        string value = config.GetValue();
                        // Convert.ToInt64 throws on text that is not a number.
                        oldCounterSum += String.IsNullOrEmpty(value) ? 0 : Convert.ToInt64(value);
                    }
                }
            }

            return oldCounterSum.ToString();
        }

        /// <summary>
        /// Produces entries of the form ID:value, for example "X:5", and skips providers whose
        /// value is null or empty.
        /// </summary>
        public static string[] GetColonDelimitedUsageData()
        {
            var outList = new List<string>();
            string value;

            foreach (var kvp in UsageData)
            {
                value = kvp.Value.GetValue();
                if (!String.IsNullOrEmpty(value))
                {
                    outList.Add(kvp.Key.ID + ":" + value);
                }
            }

            return outList.ToArray();
        }

        /// <summary>
        /// Clears only UsageConfiguration entries held in UsageData. Setting the value to an empty
        /// string makes each counter count as 0 in the sum and drop out of the colon-delimited
        /// list.
        /// </summary>
        public static void ClearAll()
        {
            UsageConfiguration config;
            UsageInfo usageInfo;

            foreach (var kvp in UsageData)
            {
                config = kvp.Value as UsageConfiguration;
                if (config != null)
                {
                    lock (config)
                    {
                        usageInfo = kvp.Key;
                        if (usageInfo.Visibility != null)
                        {
                            usageInfo.Visibility.Seen = false;
                        }

                        config.setValue(string.Empty);
                    }
                }
            }
        }
    }
}
