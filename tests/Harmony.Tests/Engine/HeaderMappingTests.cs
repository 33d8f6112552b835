using System.Linq;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.view;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J8 mail header mapping: the mail plug-in turns the header mappings (defaults merged with the stored ones) into
    // the optional columns the sidebar's plug-in chain offers, each naming the SharePoint fields a mail header is
    // written to.
    public class HeaderMappingTests
    {
        public HeaderMappingTests()
        {
            EmbeddedEngine.Start();
        }

        private static ListColumn column(string name) =>
            ExtensionsHelper.getSidebarPluginsChain().extendedVisibleColumns().SingleOrDefault(c => c.getName() == name);

        [Fact]
        public void EachMailHeaderIsAnOptionalColumnOverItsSharePointFields()
        {
            ListColumn from = column("From");
            Assert.True(from.isOptional());
            Assert.True(from.getVisible());
            Assert.Equal("hrmV2From", from.getServerNames(false)[0]);
            Assert.Contains("Sender", from.getServerNames(false));

            Assert.False(column("Date").getVisible());
            // Header names become column names the way SharePoint encodes field names.
            Assert.Equal("hrmReplyTo", column("Reply_x002d_To").getServerNames(false)[0]);
        }

        // A mapping added in the mapping dialog is stored in the list; saving the mail settings rebuilds the columns.
        [Fact]
        public void ASavedNewMappingBecomesAColumn()
        {
            MailIntegrationConfiguration configuration = MailIntegrationConfiguration.getMailIntegrationConfiguration();
            ProvisionedMailHeaderMapping added = configuration.getMailHeaderMappingList().addNewMapping("X-Project", "X-Project", "ProjectCode;Project;", 0);
            try
            {
                MailIntegrationConfiguration.saveMailIntegrationConfiguration(configuration);

                Assert.Equal(new[] { "ProjectCode", "Project" }, column("X_x002d_Project").getServerNames(false));
            }
            finally
            {
                configuration.getMailHeaderMappingList().removeItem(added);
                MailIntegrationConfiguration.saveMailIntegrationConfiguration(configuration);
            }
        }
    }
}
