using System.Linq;

namespace Daltedor.Harmony
{
    public static class AttachmentsProcessingSessionExt
    {
        /// <summary>
        /// The session's service of the module with that name, or null.
        /// </summary>
        public static IAttachmentsService GetServiceByName(this IAttachmentsProcessingSession session, string moduleName)
        {
            return session.Services.FirstOrDefault(service => service.Module.Name == moduleName);
        }
    }
}
