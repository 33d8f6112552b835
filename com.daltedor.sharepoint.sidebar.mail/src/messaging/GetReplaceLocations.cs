/*
 * Answers a direct message with the recent-locations history encoded as Base64. The first time it
 * is handled, it also turns on the attachment action in the shared mail integration configuration.
 * A static flag shared by all instances keeps later calls from repeating that configuration
 * change.
 */
namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public class GetReplaceLocations : com.daltedor.sharepoint.sidebar.messaging.DirectMessage
    {
        
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(10)]
        public GetReplaceLocations() : 
                base()
        {
        }
        
        /// <summary>
        /// The flag is set after the first configuration update, and later handle calls check it to
        /// skip the update.
        /// </summary>
        private static volatile bool _handledConfig;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws("java.lang.Throwable")]
        [IKVM.Attributes.LineNumberTable(new byte[] {
                159, 138, 66, 103, 106, 105, 174})]
        protected internal override string handle(string[] msgParams)
        {
            com.daltedor.sharepoint.sidebar.mail.MailIntegrationConfiguration mailIntegrationConfiguration = com.daltedor.sharepoint.sidebar.mail.MailIntegrationConfiguration.getMailIntegrationConfiguration();
            if (!_handledConfig)
            {
                mailIntegrationConfiguration.setAttachmentActionUsable(true);
                _handledConfig = true;
            }
            // The history is encoded to Base64 so that it can be returned as the reply string.
            return com.daltedor.sharepoint.sidebar.SiteHelper.toBase64(com.daltedor.sharepoint.view.RecentLocationsViewItem.getRecentLocationsHistory());
        }
    }
}
