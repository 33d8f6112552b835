/*
 * Wraps an address-book entry, identified by its entry ID, and turns it into a Friend with a
 * lowercased SMTP email. Equality and hashing use only EntryID, so instances with the same ID
 * collapse in hash-based collections. The entry can be passed in up front or looked up from the
 * session on the first ResolveFriend call, and is then cached in Address. ResolveFriend accepts
 * only mail-user entries of type EX whose SMTP address contains '@'. Any other outcome, including
 * an exception, yields null.
 */
using System;
using Redemption;
using log4net;
using System.Reflection;

namespace Daltedor.Harmony.Viral
{
    class RecipientAddress
    {
        #region Ctor

        /// <summary>
        /// Chains to the ID constructor so EntryID is set first, which means address must not be
        /// null.
        /// </summary>
        public RecipientAddress(RDOAddressEntry address): this(address.EntryID)
        {
            Address = address;
        }

        public RecipientAddress(string entryId)
        {
            EntryID = entryId;
        }
        
        #endregion

        #region Properties

        public RDOAddressEntry Address { get; private set; }

        /// <summary>
        /// Copied into the resolved Friend's Count and ignored by equality.
        /// </summary>
        public int Count { get; set; }

        public string EntryID { get; private set; }
        
        #endregion

        #region Methods
        public override bool Equals(object obj)
        {
            var other = obj as RecipientAddress;
            if (other == null) return false;
            // Count and Address are not compared, so two instances with the same ID but different
            // counts are equal.
            return EntryID == other.EntryID;
        }

        public override int GetHashCode()
        {
            // Matches Equals, because the same EntryID always gives the same hash.
            return EntryID.GetHashCode();
        }

        public Friend ResolveFriend(RDOSession session)
        {
            Log.Debug("Resolving Friend");
            try
            {
                if (Address == null)
                {
                    Log.DebugFormat("Resolving Address for entry {0}", EntryID);
                    // Caches the lookup so later calls skip it; a null result leaves Address null,
                    // and the next call tries again.
                    Address = session.AddressBook.GetAddressEntryFromID(EntryID);
                }
                
                if (Address == null)
                {
                    Log.DebugFormat("RecipientAddress:ResolveFriend Failed - Address is null");
                    return null;
                }

                if (Address.DisplayType != (int)rdoDisplayType.DT_MailUser)
                {
                    Log.DebugFormat("RecipientAddress:ResolveFriend Failed - Address.DisplayType = {0}",
                                    Address.DisplayType);
                    return null;
                }
                Log.DebugFormat("RecipientAddress:ResolveFriend - Address.Type = {0}", Address.Type);
                // The comparison ignores case, so "ex" and "Ex" also pass.
                if (String.Compare(Address.Type, "EX", true) != 0)
                {
                    Log.DebugFormat("RecipientAddress:ResolveFriend Failed - address type is {0}", Address.Type);
                    return null;
                }

                string email = FetchEmail();
                if (String.IsNullOrEmpty(email))
                {
                    Log.DebugFormat("RecipientAddress:ResolveFriend Failed - email is {0}", email);
                    return null;
                }

                Friend friend = new Friend
                                    {Name = Address.Name ?? email, Email = email, Count = Count};
                Log.DebugFormat("RecipientAddress:ResolveFriend Succeeded - {0}", friend);
                return friend;
            }
            catch (Exception e)
            {
                // Address may still be null here if the lookup itself threw.
                string message = String.Format("Could not resolve Friend for name {0}",
                                               Address != null ? Address.Name : "'null'");
                Log.Debug(message, e);
                return null;
            }
        }

        private string FetchEmail()
        {
            if (Address == null) return null;
            string email = Address.SMTPAddress;
            if (String.IsNullOrEmpty(email))
            {
                Log.DebugFormat("NULL email {0} {1}", Address.Name, email);
                return null;
            }

            if (!email.Contains("@"))
            {
                Log.DebugFormat("Invalid email {0} {1}", Address.Name, email);
                return null;
            }

            // Lowercasing makes addresses that differ only in case come out identical.
            return email.ToLowerInvariant();
        }

        #endregion

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
