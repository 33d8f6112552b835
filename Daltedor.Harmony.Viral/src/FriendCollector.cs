using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Daltedor.Harmony.Utils;
using Daltedor.Utils;
using Microsoft.Office.Interop.Outlook;
using log4net;
using Redemption;

namespace Daltedor.Harmony.Viral
{
    /// <summary>
    /// Maps each friend's message count onto a popularity level from 1 to 5, relative to the most
    /// frequent contact.
    /// </summary>
    internal class PopularityHelper
    {
        private readonly double _popularityKey;
        public PopularityHelper(IEnumerable<FriendInfo> friends)
        {
            // Max throws on an empty sequence, so at least one friend is required.
            int numMaxFriends = friends.Select(f => f.Friend.Count).Max();
            // The top count divided into fifths; with a maximum of 40, the key is 8.
            _popularityKey = numMaxFriends / 5.0;
        }



        public int GetPopularity(FriendInfo friendInfo)
        {
            // Rounds up, so any non-zero count scores at least 1 and the maximum scores 5; with
            // key 8, a count of 9 gives 2.
            return (int)Math.Ceiling(friendInfo.Friend.Count / _popularityKey);
        }
    }
    /// <summary>
    /// Tallies how often each address entry appears in sent and received mail, then keeps the most
    /// frequent same-domain colleagues.
    /// </summary>
    internal class FriendsCollector : DisposableBase
    {
        private const int MaxFriends = 25;
        private const int MaxMailItemsToSearch = 1000;
        private readonly Dictionary<string, RecipientAddress> _collectedFriends;
        private readonly RDOSession _rdoSession;
        private readonly static ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        private readonly string _userEmail;
        private readonly string _userEmailDomain;

        private int _numMailItemsSearched;

        public FriendsCollector(Application application)
        {
            Log.Debug("Friends collector");
            _collectedFriends = new Dictionary<string, RecipientAddress>();
            System.Threading.Thread.Sleep(30);

            _rdoSession = application.CreateRdoSession();
            if (_rdoSession == null)
            {
                Log.Error("RDOSession creation failed");
                return;
            }

            try
            {
                Log.Debug("Getting smtp address");
                _userEmail = application.GetCurrentUserSMTPAddress().ToLowerInvariant();
                Log.DebugFormat("Got address {0}", _userEmail);
                // Keeps the "@" so that the EndsWith check later matches a whole domain rather
                // than a bare suffix.
                _userEmailDomain = _userEmail.Remove(0, _userEmail.IndexOf('@'));
            }
            catch (Exception e)
            {
                Log.Error("Failed getting email address", e);
                return;
            }

            _numMailItemsSearched = 0;
        }

        private void AddEntry(RDOAddressEntry entry, string entryId)
        {
            if (string.IsNullOrEmpty(entryId))
                return;

            RecipientAddress address;

            // Entries are keyed by entry ID, so repeated appearances of one contact add to a
            // single count.
            if (!_collectedFriends.TryGetValue(entryId, out address))
            {
                address = entry != null ?
                               new RecipientAddress(entry) : new RecipientAddress(entryId);

                _collectedFriends.Add(entryId, address);
            }
            address.Count++;
        }

        private void CollectFolder(IRDOFolder folder, bool isIncomming)
        {
            Log.DebugFormat("Collecting folder {0}", folder.Name);

            var items = folder.Items;
            // Limits the columns fetched per row and sorts newest first, so the item cap keeps the
            // most recent mail.
            items.MAPITable.Columns = "SenderEmailAddress, SenderName";
            items.MAPITable.Sort("CreationTime", true);

            foreach (RDOMail mail in items)
            {
                // The counter is shared across every folder and subfolder in one pass, so the cap
                // covers the whole scan.
                if (++_numMailItemsSearched > MaxMailItemsToSearch)
                    return;

                System.Threading.Thread.Sleep(10);
                if (isIncomming)
                {
                    AddEntry(null, mail.SenderEntryID);
                }
                else
                {
                    foreach (var entry in mail.Recipients.Cast<RDORecipient>().Select(recipient => recipient.AddressEntry))
                    {
                        try
                        {
                            // Only recipients with display type 0 are counted; a failing entry is
                            // logged and skipped without stopping the message.
                            if (entry != null && entry.DisplayType == 0)
                            {
                                AddEntry(entry, entry.EntryID);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Debug("Failed adding AdressEntry of recipient", e);
                        }
                    }

                }
            }

            // Subfolders are walked only after the folder's own items, and are skipped entirely
            // once the cap is hit.
            foreach (RDOFolder subFolder in folder.Folders)
            {
                CollectFolder(subFolder, isIncomming);
            }
        }

        public void Collect(Action<IEnumerable<Friend>> collectionCompleted)
        {
            try
            {
                Log.Info("CollectionThreadProc begin");
                // Clears the tally so a repeated call starts fresh; the item counter is not reset
                // here.
                _collectedFriends.Clear();

                var folder = _rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderSentMail);
                CollectFolder(folder, false);

                folder = _rdoSession.GetDefaultFolder(rdoDefaultFolders.olFolderInbox);
                CollectFolder(folder, true);

                var friends = new List<Friend>();
                var recepients = new List<RecipientAddress>(_collectedFriends.Values);

                // Most frequent first, so the MaxFriends cutoff keeps the top contacts.
                recepients.Sort((l, r) => r.Count - l.Count);
                foreach (var friend in recepients.Select(recepient => recepient.ResolveFriend(folder.Session)))
                {
                    if (friend != null && ValidateEmail(friend.Email))
                    {
                        var email = friend.Email;
                        // Different entry IDs can resolve to the same email; their counts are
                        // merged into the first one found.
                        var fr = friends.FirstOrDefault(f1 => f1.Email == email);
                        if (fr != null)
                        {
                            fr.Count += friend.Count;
                        }
                        else
                        {
                            friends.Add(friend);
                        }
                    }
                    if (friends.Count == MaxFriends)
                        break;
                }
                collectionCompleted(friends);
                Log.Info("CollectionThreadProc end");
            }
            catch (Exception e)
            {
                // Signals failure with null, not an empty list.
                collectionCompleted(null);
                Log.Error("Failed collecting data", e);
            }
        }

        private bool ValidateEmail(string email)
        {
            // Keeps only addresses in the user's own domain and drops the user's own address; the
            // comparison is case-sensitive.
            return (email.EndsWith(_userEmailDomain) && !email.Equals(_userEmail));
        }
    }
}
