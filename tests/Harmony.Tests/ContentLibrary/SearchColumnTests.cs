using com.daltedor.contentlibrary.search;
using Xunit;

namespace Harmony.Tests.ContentLibrary
{
    /// <summary>
    /// How a search managed-property name is shown as a column when no display name is
    /// configured for it.
    /// </summary>
    public class SearchColumnTests
    {
        [Fact]
        public void ManagedPropertyName_LosesItsTaxonomyPrefixOrItsCrawledColumnSuffix()
        {
            Assert.Equal("TaxKeyword", ProvisionedSearchColumn.decodeSPSearchFieldName("owstaxIdTaxKeyword"));
            Assert.Equal("Region", ProvisionedSearchColumn.decodeSPSearchFieldName("Regionowschcs"));
            Assert.Equal("Title", ProvisionedSearchColumn.decodeSPSearchFieldName("Title"));
        }
    }
}
