/*
 * Declares operations on one message, identified by an olContext string and its internet message
 * id. They resolve fields selected by an int, list the visible attachments, and replace named
 * attachments.
 */
using com.daltedor.obvaro.data;


namespace com.daltedor.obvaro.bridge
{
    public interface IMailPropertiesBridge {
        MailProperty[] resolveFields(string olContext, string internetMessageId, int fieldsIds);

        string[] getVisibleAttachments(string olContext, string internetMessageId);

        MailProperty replaceAttachments(string olContext, string internetMessageId, string serializedLocation,
                                        string[] attNames, string[] htmlFiles, bool saveConvertedMsg);
    }
}
