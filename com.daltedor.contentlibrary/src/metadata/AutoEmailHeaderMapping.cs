/*
 * Plain holder for three string settings exposed as read/write auto-properties, with no logic of
 * its own.
 */
using com.daltedor.usagelogs;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.metadata
{
    [MarketingAttribute]
    public class AutoEmailHeaderMapping
    {
        public string UserChoice { get; set; }
        public string LocationType { get; set; }
        public string UserSettings { get; set; }
    }
}
