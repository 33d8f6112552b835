using System;
using System.Collections.Generic;
using System.Linq;

namespace Daltedor.Harmony.Viral
{
    /// <summary>
    /// What the Outlook invite dialog edits: the invitation text and the contacts offered, each
    /// with whether it is ticked.
    /// </summary>
    internal class InviteOutlookFriendsModel
    {
        public string MessageBody { get; set; }

        public List<FriendInfo> FriendInfos { get; set; }

        /// <summary>
        /// Stores the text and the list, one "name|email|count|selected" line per contact, beside
        /// the other invite-friends state.
        /// </summary>
        public void Persist()
        {
            var state = Module.State;
            state.setProperty(Module.StateKey, "InviteMessageBody", MessageBody ?? string.Empty);
            state.setProperty(Module.StateKey, "InviteFriends", string.Join(Environment.NewLine,
                (FriendInfos ?? new List<FriendInfo>()).Select(f => string.Join("|", f.Friend.Name, f.Friend.Email, f.Friend.Count, f.Selected))));
        }
    }
}
