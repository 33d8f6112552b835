/*
 * Contract for building location lists and favorites and for resolving the target location. Each
 * list-building call takes the attachment services to query as an argument instead of storing
 * them. A location can also be rebuilt from its serialized string against the same services.
 */
using System.Collections.Generic;

namespace Daltedor.Harmony
{
    public interface IAttachmentsLocations
    {
        IList<ILocation> GetLocations(IList<IAttachmentsService> services);
        IList<ILocation> GetFavorites(IList<IAttachmentsService> services);
        ILocation TargetLocation { get; }
        ILocation CreateLocation(string serializedLocation, IList<IAttachmentsService> services);
        void SelectLocation(ILocation location, IList<IAttachmentsService> services);
        int FixedLocationsNumber { get; }
    }
}
