/*
 * Outcome values for one attachment upload; the members have no explicit numbers, so OK is 0 and
 * is the default.
 */
namespace Daltedor.Harmony
{
    public enum AttachmentUploadStatus
    {
        OK,
        Skiped,
        Failed,

    }
}
