/*
 * Caches the results of Outlook and Redemption address lookups in one process-wide instance so
 * repeated COM calls can be avoided. Arbitrary addresses map to name and SMTP pairs in a
 * case-insensitive dictionary that is read and written under a lock and filled by GetSMTPInfo and
 * GetRefreshedSMTPInfo. The current user's accounts are loaded lazily into a list through
 * CacheCurrentUser, which each current-user getter calls while that list is null, so a failed load
 * is retried on the next call. Getters return null when loading left the list null, and otherwise
 * return new lists built from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daltedor.Harmony;
using Daltedor.Native;
using Microsoft.Office.Interop.Outlook;
using com.daltedor.utils;

namespace Daltedor.Harmony.Utils
{
    /// <summary>
    /// A cache for all addresses required in Harmony.
    /// Helps optimize COM Interop use by holding cached results of COM Interop objects,
    /// which are expensive to fetch. 
    /// The cache can hold the current user information, as well as general
    /// address resolutions.
    /// </summary>
    public partial class MailAddressCache
    {
        /// <summary>
        /// A structure for holding an outlook recipient's name and SMTP address info, without
        /// holding the actual Recipient or other COM Interop objects.
        /// </summary>
        public class UserSMTPInfo
        {
            public string Name
            {
                get;
                private set;
            }
            public string SMTPAddress
            {
                get;
                private set;
            }
            public UserSMTPInfo()
                : this(string.Empty, string.Empty)
            {
            }
            public UserSMTPInfo(string name, string address)
            {
                Name = name;
                SMTPAddress = address;
            }
        }

        /// <summary>
        /// A structure for holding information about a user address.
        /// </summary>
        public class UserAddressInfo
        {
            public Redemption.rdoAccountType Type
            {
                get;
                private set;
            }
            public UserSMTPInfo SMTPInfo
            {
                get;
                private set;
            }
            public bool IsExchange
            {
                get;
                private set;
            }
            public UserAddressInfo(string name, string address, Redemption.rdoAccountType type, bool isExchange)
                : this(new UserSMTPInfo(name, address), type, isExchange)
            {
            }
            public UserAddressInfo(UserSMTPInfo info, Redemption.rdoAccountType type, bool isExchange)
            {
                Type = type;
                IsExchange = isExchange;
                SMTPInfo = info;
            }
        }

        /// <summary>
        /// Sole instance; the private constructor keeps any other from being created.
        /// </summary>
        public static readonly MailAddressCache Instance = new MailAddressCache();

        private const int PropMapiIdentityEntryId = 0x20020102;

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private string _currentUserName;
        private string _currentUserSMTPAddress;
        /// <summary>
        /// Keys compare case-insensitively, so spellings of an address that differ only in case
        /// share one entry.
        /// </summary>
        private readonly IDictionary<string, UserSMTPInfo> _smtpAddressCache = new Dictionary<string, UserSMTPInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Stays null until a current-user load succeeds; the list-based getters treat null as not
        /// loaded and try again.
        /// </summary>
        private List<UserAddressInfo> _currentUserAddressesInfo = null;

        private MailAddressCache()
        {
        }
        /// <summary>
        /// Returns a refreshed, updated UserSMTPInfo based on the current Outlook session.
        /// Use this if the provided information is empty or incorrect for some other reason.
        /// </summary>
        public UserSMTPInfo GetRefreshedSMTPInfo(IHarmony obvaro, string address, UserSMTPInfo smtpInfo)
        {
            return GetRefreshedSMTPInfo(obvaro.Application, address, smtpInfo);
        }

        public UserSMTPInfo GetRefreshedSMTPInfo(Application obvaro, string address, UserSMTPInfo smtpInfo)
        {
            try {
                if (Log.IsDebugEnabled) Log.DebugFormat("GetRefreshedSMTPInfo for address '{0}'. Name: '{1}' SMTP address: '{2}'", address, smtpInfo.Name, smtpInfo.SMTPAddress);
                // Refreshes only when the name or address is empty or starts with '/'; otherwise
                // smtpInfo is returned as given. A null smtpInfo throws here and is caught, so
                // null comes back.
                if (string.IsNullOrEmpty(smtpInfo.Name) || string.IsNullOrEmpty(smtpInfo.SMTPAddress) ||
                    smtpInfo.Name.StartsWith("/") || smtpInfo.SMTPAddress.StartsWith("/"))
                {
                    using (var pNameSpace = obvaro.GetNamespace("MAPI").RefDisposer())
                    {
                        // The recipient is created from the given address, since the cached
                        // SMTPAddress may be empty or a legacy DN.
                        var recipient = pNameSpace.Item.CreateRecipient(address).RefSave(pNameSpace);
                        if (recipient!=null && recipient.Resolve()) {
                            string name = recipient.AddressEntry.RefSave(pNameSpace).Name;
                            string smtpAddress = MailUtils.GetSMTPAddress(recipient);
                            if (Log.IsDebugEnabled) Log.DebugFormat("GetRefreshedSMTPInfo resolved SMTP address: {0}", smtpAddress);
                            smtpInfo = new UserSMTPInfo(name, smtpAddress);
                            // The resolved pair replaces the value to be returned and is cached
                            // under the original address.
                            CacheSMTPInfo(address, smtpInfo);
                        } else {
                            // On failure the address is cached as both name and SMTP address, but
                            // the caller still receives the unchanged smtpInfo.
                            CacheSMTPInfo(address, new UserSMTPInfo(address, address));
                            if (Log.IsDebugEnabled) Log.DebugFormat("GetRefreshedSMTPInfo failed to create recipient via MAPI namespace for address {0}", address);
                        }
                    }
                }
            } catch (System.Exception ex) {
                // Errors are only logged; the caller gets smtpInfo as far as it had been replaced
                // before the failure.
                Log.Error("GetRefreshedSMTPInfo failed:", ex);                
            }
            return smtpInfo;
        }

        /// <summary>
        /// Like the type and exchange overloads, this returns null when CacheCurrentUser fails to
        /// load the addresses.
        /// </summary>
        public IEnumerable<string> GetCurrentUserAddresses(Application application) {
            if (_currentUserAddressesInfo == null) CacheCurrentUser(application);
            if (_currentUserAddressesInfo == null) return null;
            // ToList hands out a copy, so callers cannot change the cached list.
            return _currentUserAddressesInfo.Select(info => info.SMTPInfo.SMTPAddress).ToList();
        }

        /// <summary>
        /// Returns the current user SMTP address which matches the given account type.
        /// </summary>
        public string GetCurrentUserSMTPAddress (Application application, Redemption.rdoAccountType type) {
            UserAddressInfo info = null;
            if (_currentUserAddressesInfo == null) CacheCurrentUser(application);
            if (_currentUserAddressesInfo != null) {
                // Find returns the first account of the given type and ignores later ones; the
                // plural overload returns them all.
                info = _currentUserAddressesInfo.Find(userAddressInfo => userAddressInfo.Type == type);
            }
            return info==null ? null : info.SMTPInfo.SMTPAddress;
        }

        public IEnumerable<string> GetCurrentUserSMTPAddresses(Application application, Redemption.rdoAccountType type) {
            if (_currentUserAddressesInfo == null) CacheCurrentUser(application);
            if (_currentUserAddressesInfo != null) {
                // Returns an empty list when the user is loaded but has no account of this type,
                // and null only when loading left the list null.
                return _currentUserAddressesInfo.FindAll(userAddressInfo => userAddressInfo.Type == type)
                    .Select(info => info.SMTPInfo.SMTPAddress).ToList();
            }
            return null;
        }

        /// <summary>
        /// Returns the current exchange user SMTP address.
        /// </summary>
        public string GetCurrentUserSMTPAddress (Application application, bool exchangeServerProviderOnly) {
            UserAddressInfo info = null;
            if (_currentUserAddressesInfo == null) CacheCurrentUser(application);
            if (_currentUserAddressesInfo != null) {
                // Passing false matches only non-Exchange accounts, not all accounts.
                info = _currentUserAddressesInfo.Find(userAddressInfo => userAddressInfo.IsExchange == exchangeServerProviderOnly);
            }
            return info == null ? null : info.SMTPInfo.SMTPAddress;
        }

        public IEnumerable<string> GetCurrentUserSMTPAddresses(Application application, bool exchangeServerProviderOnly) {
            if (_currentUserAddressesInfo == null) CacheCurrentUser(application);
            if (_currentUserAddressesInfo != null) {
                var userAddressInfos = _currentUserAddressesInfo.FindAll(userAddressInfo => userAddressInfo.IsExchange == exchangeServerProviderOnly);
                return userAddressInfos.Select(info => info.SMTPInfo.SMTPAddress).ToList();
            }
            return null;
        }

        /// <summary>
        /// Returns the current user SMTP address.
        /// </summary>
        public string GetCurrentUserSMTPAddress(Application application)
        {
            // Tests the address field rather than the list, so while that field is empty every
            // call reruns CacheCurrentUser and rebuilds the list even if it was already loaded.
            if (string.IsNullOrEmpty(_currentUserSMTPAddress))
            {
                CacheCurrentUser(application);
            }
            return _currentUserSMTPAddress;
        }

        public IEnumerable<string> GetCurrentUserSMTPAddresses(Application application)
        {
            if (_currentUserAddressesInfo == null)
            {
                CacheCurrentUser(application);
            }
            // Like GetCurrentUserAddresses, this returns null when loading left the list null.
            if (_currentUserAddressesInfo == null) return null;
            return _currentUserAddressesInfo.Select(info => info.SMTPInfo.SMTPAddress).ToList();
        }

        /// <summary>
        /// Returns the current user name which matches the given account type.
        /// </summary>
        public string GetCurrentUserName(Application application, Redemption.rdoAccountType type) {
            UserAddressInfo info = null;
            if (_currentUserAddressesInfo == null) CacheCurrentUser(application);
            if (_currentUserAddressesInfo != null) {
                info = _currentUserAddressesInfo.Find(userAddressInfo => userAddressInfo.Type == type);
            }
            return info == null ? null : info.SMTPInfo.Name;
        }

        /// <summary>
        /// Returns the current user name.
        /// </summary>
        public string GetCurrentUserName(Application application)
        {
            // As with the address getter, an empty name field makes every call reload the current
            // user.
            if (string.IsNullOrEmpty(_currentUserName))
            {
                CacheCurrentUser(application);
            }
            return _currentUserName;
        }

        private void CacheCurrentUser (Application application) {
            // Session creation sits outside the try, so anything it throws reaches the caller; a
            // null session leaves the list as it was.
            var rdoSession = MailUtils.CreateRdoSession(application);
            try {
                if (rdoSession != null)_currentUserAddressesInfo = CacheCurrentUserAddresses(rdoSession, application);
                // The logged name and address are the separate fields, not values taken from the
                // list just assigned.
                Log.DebugFormat("Current User Name: {0}, Address: {1}", _currentUserName, _currentUserSMTPAddress);
            }
            catch (System.Exception e) {
                // Any exception is logged and swallowed, leaving a null list null so that the next
                // getter call retries.
                Log.Error("Failed caching user addresses or name", e);
            }
        }

        /// <summary>
        /// Prefers the account's CurrentUser; only when that is null does it look up an entry ID
        /// stored under PropMapiIdentityEntryId. Returns null when neither yields an entry or
        /// anything throws.
        /// </summary>
        private static Redemption.RDOAddressEntry GetAddressEntryFromId (Redemption.IRDOSession session, Redemption.IRDOMAPIAccount account) {
            try {
                var addressEntry = account.CurrentUser;      // must not use 'using': closes the underlying Object
                if (addressEntry != null) return addressEntry;
                string id = account.Fields[PropMapiIdentityEntryId] as String;
                return id!=null ? session.GetAddressEntryFromID(id) : null;
            } catch (System.Exception e) {
                Log.Error("Failed getting address entry from entry id", e);
                return null;
            }
        }

        public void CacheSMTPInfo(string address, UserSMTPInfo info)
        {
            lock (_smtpAddressCache)
            {
                // Overwrites any existing entry for the address.
                _smtpAddressCache[address] = info;
            }
        }

        public UserSMTPInfo GetSMTPInfo(string address, Func<UserSMTPInfo> getInfo)
        {
            // An empty address bypasses the cache: nothing is read or stored for it, and getInfo
            // runs on every call.
            var useCache = address.NotEmpty();
            UserSMTPInfo info = null;
            lock (_smtpAddressCache)
            {
                if (useCache && _smtpAddressCache.TryGetValue(address, out info)) return info;
            }
            // getInfo runs outside the lock, so two threads missing the same address may both
            // resolve it, and the later store wins.
            try
            {
                info = getInfo();
            }
            catch (System.Exception e)
            {
                Log.Warn(string.Format("Could not resolve address for recipient: {0}", address), e);
            }
            // An exception, a null result or an empty SMTP address yields the address as both name
            // and SMTP address; this fallback is not cached, so the next call runs getInfo again.
            if (info == null || string.IsNullOrEmpty(info.SMTPAddress)) return new UserSMTPInfo(address, address);

            // Only results whose SMTP address differs from the key are cached, for example a key
            // starting with '/' that resolves to a real SMTP address; an address that already
            // equals its SMTP address is resolved again on each call.
            if (useCache && !info.SMTPAddress.EqualsIgnoreCase(address))
            {
                lock (_smtpAddressCache)
                {
                    // A new copy is stored rather than the object returned to the caller.
                    _smtpAddressCache[address] = new UserSMTPInfo(info.Name, info.SMTPAddress);
                }
            }
            return info;
        }

        public UserSMTPInfo GetSMTPInfo (Recipient r) {
            // Keyed by the recipient's address; on a miss, the AddressEntry overload runs a second
            // cached lookup keyed by the entry's own address.
            return GetSMTPInfo(r.Address, () => {
                using (var entry = r.AddressEntry.RefDisposer()) {
                    return this.GetSMTPInfo(entry.Item);
                }
            });
        }

        public UserSMTPInfo GetSMTPInfo(AddressEntry entry) {
            return GetSMTPInfo(entry.Address, () => {
                using (var exchangeUserRef = entry.GetExchangeUser().RefDisposer()) {
                    ExchangeUser exchangeUser = exchangeUserRef.Item;
                    // An Exchange user supplies its name and primary SMTP address directly.
                    if (exchangeUser != null) return new UserSMTPInfo(exchangeUser.Name, exchangeUser.PrimarySmtpAddress);

                    // Otherwise the SMTP address and the name come from two MAPI properties read
                    // through the PropertyAccessor; an empty address from there turns into the
                    // fallback pair in GetSMTPInfo.
                    string smtpAddress = MailUtils.GetProperty<string>(entry.PropertyAccessor.RefSave(exchangeUserRef), "http://schemas.microsoft.com/mapi/proptag/0x0C1F001F");
                    string name = MailUtils.GetProperty<string>(entry.PropertyAccessor.RefSave(exchangeUserRef), "http://schemas.microsoft.com/mapi/proptag/0x0C1A001F");
                    return new UserSMTPInfo(name, smtpAddress);
                }
            });
        }

        public UserSMTPInfo GetSMTPInfo (Redemption.IRDOAddressEntry entry) {
            // Redemption entries already expose name and SMTP address, so the delegate only copies
            // them.
            return GetSMTPInfo(entry.Address, () => new UserSMTPInfo(entry.Name, entry.SMTPAddress));
        }

        private void CacheCurrentUser(string address, string name)
        {
            // Only the first call takes effect: once a name is stored, even an empty one, later
            // values are ignored.
            if (_currentUserName != null) return;
            // Null becomes empty; any other address is stored lower-cased with invariant rules, so
            // a mixed-case address and its lower-case form are saved identically.
            _currentUserSMTPAddress = address == null ? string.Empty : address.ToLowerInvariant();
            _currentUserName = name ?? string.Empty;
        }
    }
}
