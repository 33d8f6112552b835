/*
 * Builds the list of attachment locations shown to the user by merging a recent-locations list
 * kept in application settings with locations supplied by the attachments services, and tracks the
 * current target location. The recent list is loaded into _locationsDataCache once, by parsing
 * each serialized entry and asking the service with the matching module short name to recreate it.
 * Entries with no matching service or no resulting location are dropped, and duplicates, as judged
 * by LocationData equality, are skipped. GetLocations fills FixedLocationsNumber and
 * TargetLocation as side effects. SelectLocation moves the chosen location to the front, trims the
 * list, writes it and the target back to settings, and replaces the cache with the trimmed list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.utils;

namespace Daltedor.Harmony.AddIn
{
    public class AttachmentsLocations : IAttachmentsLocations
    {
        /// <summary>
        /// Null until first loaded; GetLocations and UpdateLocatoinsData change this same list in
        /// place, and SelectLocation replaces it with the trimmed list that was saved.
        /// </summary>
        private List<LocationData> _locationsDataCache;

        /// <summary>
        /// The services argument is only used on the first call; later calls return the cache
        /// whatever services are passed.
        /// </summary>
        private List<LocationData> GetLocationsData(IList<IAttachmentsService> services)
        {
            if (_locationsDataCache == null)
            {
                _locationsDataCache = new List<LocationData>();

                var serializedLocation = Properties.Settings.Default.RecentLocations;
                if (serializedLocation != null)
                {
                    foreach (string serialized in serializedLocation)
                    {
                        LocationData locationData = GetLocation(serialized, services);
                        if (locationData != null && !_locationsDataCache.Contains(locationData))
                            _locationsDataCache.Add(locationData);
                    }
                }
            }
            return _locationsDataCache;
        }

        #region IAttachmentsLocations Members

        /// <summary>
        /// Reset on every GetLocations call to the sum of FixedLocationsNumber over the
        /// IAttachmentsService3 services.
        /// </summary>
        public int FixedLocationsNumber { get; private set; }
        public ILocation TargetLocation { get; private set; }


        /// <summary>
        /// Each IAttachmentsService3 moves its AdditionalLocations to the front, so later services
        /// end up before earlier ones. For example, recent [A,B], then service one adds [B,C]
        /// giving [B,C,A], then service two adds [D] giving [D,B,C,A].
        /// </summary>
        public IList<ILocation> GetLocations(IList<IAttachmentsService> services)
        {
            List<LocationData> locationsData = GetLocationsData(services);
            var resLocations = new List<ILocation>(locationsData.Count);
            resLocations.AddRange(locationsData.Select(x=>x.Location));

            FixedLocationsNumber = 0;
            foreach (IAttachmentsService service in services)
            {
                if (service is IAttachmentsService3)
                {
                    IAttachmentsService3 service3 = (IAttachmentsService3)service;
                    var addLocaitons = service3.AdditionalLocations;
                    resLocations.RemoveAll(addLocaitons.Contains);
                    resLocations.InsertRange(0, addLocaitons);
                    FixedLocationsNumber += service3.FixedLocationsNumber;
                }
                else
                {
                    // These go into the cached recent data, not into resLocations, so they show up
                    // only on later calls.
                    foreach (ILocation location in service.FixedLocations)
                        UpdateLocatoinsData(location, locationsData);
                }
            }
            // Runs after the list is complete because its last fallback is the list's first entry.
            SetTargetLocation(resLocations, services);
            return resLocations;
        }

        /// <summary>
        /// Uses the same move-to-front merge as GetLocations, but returns null as soon as any
        /// IAttachmentsService3 reports null favorites, dropping what was already gathered; other
        /// services add nothing.
        /// </summary>
        public IList<ILocation> GetFavorites(IList<IAttachmentsService> services)
        {
            var favorites = new List<ILocation>();
            foreach (IAttachmentsService service in services)
            {
                if (service is IAttachmentsService3)
                {
                    IAttachmentsService3 service3 = (IAttachmentsService3)service;
                    var serviceFavorites = service3.Favorites;
                    if (serviceFavorites == null) return null;
                    favorites.RemoveAll(serviceFavorites.Contains);
                    favorites.InsertRange(0, serviceFavorites);
                }
            }
            return favorites;
        }

        public ILocation CreateLocation(string serializedLocation, IList<IAttachmentsService> services)
        {
            LocationData locationData = GetLocation(serializedLocation, services);
            return locationData != null ? locationData.Location : null;
        }

        /// <summary>
        /// Picks the target in this order: the saved LastTargetLocation resolved through its
        /// service, then the first IAttachmentsService3's LastTargetLocation, then the first listed
        /// location, else null.
        /// </summary>
        private void SetTargetLocation(IList<ILocation> locations, IEnumerable<IAttachmentsService> services)
        {
            ILocation targetLocation = null;
            if (CultureUtils.NotEmpty(Properties.Settings.Default.LastTargetLocation))
                targetLocation = GetTargetLocation(Properties.Settings.Default.LastTargetLocation, services);

            if (targetLocation == null && services != null && services.Count() > 0)
            {
                IAttachmentsService3 service3 = services.OfType<IAttachmentsService3>().FirstOrDefault();
                if (service3 != null)
                    targetLocation = service3.LastTargetLocation;
            }
            if (targetLocation == null && locations.Count > 0)
                targetLocation = locations[0];
            TargetLocation = targetLocation;
        }


        public void SelectLocation(ILocation location, IList<IAttachmentsService> services)
        {
            // Set before saving so that SaveRecentLocations persists this location as
            // LastTargetLocation.
            TargetLocation = location;
            List<LocationData> locationsData = GetLocationsData(services);
            UpdateLocatoinsData(location, locationsData);
            _locationsDataCache = SaveRecentLocations(locationsData);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The key is only passed to the service to create the location; the LocationData keeps the
        /// module name, user and location.
        /// </summary>
        private static LocationData GetLocation(string serializedLocation, IEnumerable<IAttachmentsService> services)
        {
            string moduleName;
            string user, key;
            LocationData.ParseLocationData(serializedLocation, out moduleName, out user, out key);

            IAttachmentsService service = GetServiceByName(services, moduleName);
            
            ILocation location = service != null ? service.CreateAttachmentsLocation(user, key) : null;
            if (location == null) return null;
            return new LocationData(moduleName, user, location); 
        }

        private static ILocation GetTargetLocation(string serializedLocation, IEnumerable<IAttachmentsService> services)
        {
            string moduleName;
            string user, key;
            LocationData.ParseLocationData(serializedLocation, out moduleName, out user, out key);

            IAttachmentsService3 service3 = GetServiceByName(services, moduleName) as IAttachmentsService3;
            return service3 != null ? service3.GetTargetLocation(user, key) : null;
        }

        /// <summary>
        /// Returns null for an empty module name; otherwise returns the first service whose module
        /// has that short name, or null if none does.
        /// </summary>
        internal static IAttachmentsService GetServiceByName(IEnumerable<IAttachmentsService> services, string moduleName)
        {
            return CultureUtils.NotEmpty(moduleName) ? services.FirstOrDefault(service => service.Module.HasShortName(moduleName)) : null;
        }

        /// <summary>
        /// Keeps at most RecentLocationsLimit entries per LocationData.Key in list order, so the
        /// entries nearest the front win; with a limit of 2 and three entries sharing a key, the
        /// third is dropped. Saves the kept entries' serialized forms and the target, or an empty
        /// string if there is no target, and returns the kept list for the cache.
        /// </summary>
        private List<LocationData> SaveRecentLocations(List<LocationData> locationsData)
        {
            var shortLocationsToSave = new System.Collections.Specialized.StringCollection();
            var mediumLocationsToSave = new List<LocationData>();
            var locationsLookup = new Dictionary<string, int>();

            foreach (LocationData locationData in locationsData)
            {
                if (!locationsLookup.ContainsKey(locationData.Key))
                    locationsLookup.Add(locationData.Key, 0);

                if (++locationsLookup[locationData.Key] <= SidebarConfiguration.RecentLocationsLimit.getInt())
                {
                    mediumLocationsToSave.Add(locationData);
                    shortLocationsToSave.Add(locationData.Serialized);
                }
            }

            var settings = Properties.Settings.Default;
            settings.RecentLocations = shortLocationsToSave;
            settings.LastTargetLocation = TargetLocation != null ? new LocationData(TargetLocation.ModuleName, TargetLocation.User, TargetLocation).Serialized : string.Empty;
            settings.Save();
            return mediumLocationsToSave;
        }

        /// <summary>
        /// Moves the location to the front, taking out one equal entry first so it is not listed
        /// twice; a null location or null list is ignored.
        /// </summary>
        private void UpdateLocatoinsData(ILocation location, List<LocationData> locationsData)
        {
            if (location == null || locationsData == null) return;
            var lD = new LocationData(location.ModuleName, location.User, location);

            lock (locationsData)
            {
                if (locationsData.Contains(lD))
                {
                    locationsData.Remove(lD);
                }

                locationsData.Insert(0, lD);
            }
        }
        #endregion
    }
}
