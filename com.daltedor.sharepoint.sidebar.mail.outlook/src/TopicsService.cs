/*
 * Adds topic metadata to mail items before they are uploaded. onBeforeUpload derives an identifier
 * from the item's Conversation-Index field. getTopics looks up and parses the topic names for that
 * identifier. mapToSharepoint writes the joined names into every field configured for the Topics
 * header. Failures in lookup or mapping are logged, and the upload then proceeds through the base
 * adapter.
 */
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.tabs;
using com.daltedor.utils;
using Obvaro.SDK;
using IKVM.Runtime;
using ikvm.@internal;
using java.util;
using java.util.logging;
using System;
using com.daltedor.sharepoint.sidebar.services;

namespace com.daltedor.sharepoint.sidebar.mail.outlook
{

public class TopicsService : UploadFilesAdapter
{
    private new static readonly Logger Log = Logger.getLogger(ClassLiteral<TopicsService>.Value.getName());

    private const string TOPICS_Column = "Topics";

    /// <summary>
    /// Dotted path into the JSON reply where the topics array is read; each element's name property
    /// supplies one topic.
    /// </summary>
    private const string TOPICS_PATH = "data.updateById.topics";
    private const string NAME = "name";
    private const string CONVERSATION_INDEX = "Conversation-Index";

    private string getConversationId(IUploadItemData single)
    {
        // The cast happens before the null check, so only a null entry, not a missing one, is
        // covered by it.
        var m = (MetaDataValue)single.Fields[CONVERSATION_INDEX];
        if (m != null)
        {
            string s = m.Value;
            // Values shorter than 44 characters yield null. Otherwise the first 12 characters are
            // skipped and the next 32 are used.
            if(s != null && s.Length >= 44)
            {
                s = s.Substring(12, 32);
                // A leading zero byte is followed by 16 bytes, each from two characters via
                // Utils.toByte, giving 17 bytes before Base64 encoding.
                var data = new byte[17];
                data[0] = 0;
                for (int i = 0; i < 16; i++)
                {
                    data[i + 1] = (byte)Utils.toByte(s.Substring(i * 2, 2));
                }

                return Utils.toBase64(data);
            }
        }
        return null;
    }
    /// <summary>
    /// Returns an empty list when the lookup gives nothing. Any exception is logged, and whatever
    /// names were added before it are still returned, so the result is never null.
    /// </summary>
    public virtual List getTopics(string conversationId)
    {
        var result = new ArrayList();
        try
        {
            var topics = BaseCollageTab.getCollageTopicsForConversationId(conversationId);
            if (JTextUtil.IsNullOrEmpty(topics))
                return result;

            var json = ExtJson.readJsonObject(topics);
            if (json != null)
            {
                var res = ExtJson.getJsonArray(json, TOPICS_PATH);
                if (res != null)
                {
                    foreach (var topic in res)
                    {
                        var name = ExtJson.getValue(topic, NAME);

                        // Elements without a non-empty name are skipped.
                        if (JTextUtil.notEmpty(name))
                        {
                            result.add(name);
                            Log.warning("FOUND TOPICS: " + name);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.log(Level.WARNING, "Failed setting topics", ex);
        }

        return result;
    }

    /// <summary>
    /// The same metadata string is added to each field named in the configured mapping for the
    /// Topics header, whose field list is split on semicolons.
    /// </summary>
    private void mapToSharepoint(IUploadItemData single, String metadata)
    {
        ProvisionedMailHeaderMappingList mapping = MailIntegrationConfiguration.getMailIntegrationConfiguration().getMailHeaderMappingList();
        String fields = mapping.getMappingForHeader(TOPICS_Column).getFields();
        String[] splitedFields = JTextUtil.splitAndTrim(fields, ";");

        foreach (var field in splitedFields)
        {
            single.Fields.Add(field, new ManagedMetadataValue(metadata, true));

        }
    }

    public override UploadAction onBeforeUpload(IUploadItemData single)
    {
        // When topics are disabled or no server URL is set, Continue is returned directly and
        // base.onBeforeUpload is not called.
        if (SocialConfiguration.TopicsEnabled.isFalse() || JTextUtil.IsNullOrEmpty(SocialConfiguration.TopicsServerUrl.getValue()))
        {
            return UploadAction.Continue;
        }
        
        try
        {
            String conversationId = getConversationId(single);
            if (JTextUtil.notEmpty(conversationId))
            {
                List list = getTopics(conversationId);
                if (!(list.isEmpty()))
                {
                    java.lang.StringBuilder all = new java.lang.StringBuilder();
                    var iterator = list.iterator();
                    while (iterator.hasNext())
                    {
                        String item = (string) iterator.next();
                        // Each name gets a trailing semicolon, so topics A and B produce "A;B;".
                        all.append(item + ";");
                    }
                    Log.warning("FOUND TOPICS: " + all);
                    mapToSharepoint(single, all.toString());
                }
            }
        }
        catch (Exception ex)
        {
            Log.log(Level.WARNING, "Failed adding topics", ex);
        }
        // Reached after success or a logged failure, so the base adapter decides the final action.
        return base.onBeforeUpload(single);
    }

}
}
