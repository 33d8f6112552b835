/*
 * Reads and changes SharePoint document sharing through the site's document sharing service,
 * mapping between its permission objects and generic sharing assignments with integer id,
 * principal and access codes. Reading an entry's sharings fetches them once and caches the list,
 * owner, everyone entry and capability flags on the SPSharedListEntry, and getSharedWith, canShare
 * and checkPermissions read those cached properties first. Sharing groups assignments by access
 * and invitation flag and sends one request per group, while removal and update each send a single
 * request. Host capabilities are fetched lazily and cached only after a successful call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;

using com.daltedor.sharepoint.services;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.utils.log;
using com.daltedor.contentlibrary.sharepoint;

namespace com.daltedor.contentlibrary.social
{
    internal class SPSharingManager: IFileShareManager, IPropertiesBase {
		public const string CustomAccessRolesProperty = "CustomRoleNames";
		/// <summary>
		/// When an entry has at least this many sharings, it is marked with
		/// PROP_MORETHANCANBESHOWN.
		/// </summary>
		protected const int MaxCanBeShown = 30;

		private const string EveryoneId = "c:0(.s|true";
		private const string InternalEveryone = "c:0-.f|rolemanager|spo-grid-all-users/4c14a291-c9d6-457c-b875-cbfae0ec05c1";

        protected readonly SPSite _site;

		private readonly SharePointConnection.DocumentSharingService _sharingService;
		
		internal SPSharingManager(SPSite site)
        {
			// Sharing reads and writes go through this service, while stopSharing posts through
			// the site itself.
			_sharingService = site.getConnection(true).DocumentSharing;
            _site = site;
        }

		public virtual IListEntry getFullEntry(string link)
		{
			// Falls back to the given link when no current-version URL is found; library and item
			// ids are left empty, so the entry is identified by its URL alone.
			link = SPUtils.GetCurrentVersionFileUrl(link) ?? link;
			return new SPSharedListEntry(link, string.Empty, string.Empty);
		}

		public virtual IListEntry getFullEntry(ContentNode node, bool full)
		{
			return new SPSharedListEntry(node);
		}

		public ISharingAssignment[] getSharedWith(IListEntry entry)
		{
			SPSharedListEntry item = entry as SPSharedListEntry;
			// Entries of other types have no sharing data here and get an empty array.
			if (null == item) return new ISharingAssignment[0];
			
			object[] cached = item.getProperty(SPSharedListEntry.PROP_SHARINGS);
			// The cached array keeps its runtime type because the object[] overload of addProperty
			// stores it directly, so this cast succeeds.
			if (null != cached) return (ISharingAssignment[])cached;
			
			// Binds to the private SPSharedListEntry overload, which fetches the sharings and
			// fills the cache.
			return getSharedWith(item);
        }
		
		public virtual ISharingAssignment[] getShareWithMatch(string scope, string term, bool fastList, bool internalOnly)
        {
			return null;
        }

        public ISharingAssignment[] getRecentSharedWith()
        {
			throw new NotImplementedException();
        }

		public IListEntry[] getCommunitiesMatch(string namePrefix)
		{
            throw new NotImplementedException();	
        }

		public IListEntry[] getGroupsMatch(string namePrefix, bool fastList)
		{
            throw new NotImplementedException();
        }

        public void addToFolder (Folder folder, IListEntry doc, bool allowMembersToEdit)
        {
			throw new NotImplementedException();
        }

        public void moveToFolder(Folder target, ContentNode source, IPropertiesBase moveOptions)
		{
			throw new NotImplementedException();
		}

        public void changeVisibility (IListEntry fileOfFolderEntry, string visibility)
        {
			throw new NotImplementedException();
        }

		public void removeExternalShare (IListEntry fileOrFolderEntry)
        {
			throw new NotImplementedException();
        }
		
		public Folder[] getFolderDetails(ContentLibrary library, IListEntry entry)
        {
			throw new NotImplementedException();
        }

        public void updateFolderDetails(IListEntry entry, string fileId)
		{
			throw new NotImplementedException();
        }
		
		public void removeFromFolder(string folderId, string fileId)
		{
			throw new NotImplementedException();
        }

		public void removeShare (IListEntry fileOrFolderEntry, ISharingAssignment share)
		{
			// Removal is a single permission set to None for the assignee, with its id type
			// rebuilt from the assignment's id and principal codes.
			SharePointDocumentSharingData data = new SharePointDocumentSharingData
			{
				new DocumentSharingPermission(share.Id, GetIdType(share.IdType, share.PrincipalType), DocumentSharingPermission.AccessEnum.None, false)
			};
			removeShare(fileOrFolderEntry, data);
		}

		protected virtual void removeShare(IListEntry fileOrFolderEntry, SharePointDocumentSharingData data)
		{
			// Uses the same service call as updateShare: no message, true where addShare passes
			// false, and no invitation.
			_sharingService.SetPermissions(fileOrFolderEntry.getUrl(), data, null, true, false);
		}

		public void updateShare (IListEntry entry, ISharingAssignment[] shareWith, bool forcePublic)
		{
			SharePointDocumentSharingData data = new SharePointDocumentSharingData();

			foreach (ISharingAssignment assignment in shareWith)
			{
				// Here the last argument comes from the assignment's IsNewUser property, whereas
				// share passes true only for principal type 5.
				DocumentSharingPermission sp = new DocumentSharingPermission(assignment.Id, GetIdType(assignment.IdType, assignment.PrincipalType), GetAccess(assignment.Access), assignment.Properties.isTrue("IsNewUser"));
				data.Add(sp);
			}

			updateShare(entry, data);
		}
		
		public virtual string createOrganizationLink(string itemUrl, bool canEdit)
		{
			return null;
		}
		
		public void share(IListEntry entry, ISharingAssignment[] shareWith, bool forcePublic, string message)
        {
			// Nothing is sent for a null or empty list, and the host settings are not fetched.
			if (Coll.isEmptyOrNull(shareWith)) return;
			
			// An over-long message is cut to the limit minus four characters plus an ellipsis, so
			// with a limit of 100 a 150-character message becomes 99 characters.
			if (message != null && message.Length > GetHostSettings().CustomMessageMaxLength)
			{
				message = message.Substring(0, GetHostSettings().CustomMessageMaxLength - 1 - 3) + "...";
			}

			// Group shares by access level and invitation flag.
			SharePointDocumentSharingData[] dataGroup = new SharePointDocumentSharingData[16];
			
			// Buckets 0 to 7 hold assignments without invitation and 8 to 15 those with it, each
			// indexed by the access enum's value, so Edit with invitation lands at Edit's value
			// plus 8.
			const int INVITE_DELTA = 8;
            foreach (ISharingAssignment assignment in shareWith)
            {
                DocumentSharingPermission sp = new DocumentSharingPermission(assignment.Id, GetIdType(assignment.IdType, assignment.PrincipalType), GetAccess(assignment.Access), assignment.PrincipalType == 5);

				int groupIndex = (int)sp.Access;
				if (assignment.Properties.isTrue("PROP_INVITE_PEOPLE")) groupIndex += INVITE_DELTA;
				
                if (null == dataGroup[groupIndex])
                {
				    dataGroup[groupIndex] = new SharePointDocumentSharingData();
                }
                dataGroup[groupIndex].Add(sp);
            }

			// Send each group separatly.
			for (int groupIndex=0; groupIndex<dataGroup.Length; groupIndex++)
			{
				SharePointDocumentSharingData group = dataGroup[groupIndex];
				// Buckets go out in index order, all without invitation before any with it; the
				// first member's access is passed for the whole bucket, and an index of 8 or more
				// turns the invitation on.
				if (null != group) addShare(entry, group, group[0].Access, groupIndex >= INVITE_DELTA, message);
			}
		}

		protected virtual void addShare(IListEntry fileOrFolderEntry, SharePointDocumentSharingData shareWith, DocumentSharingPermission.AccessEnum access, bool sendInvitation, string message)
		{
			_sharingService.SetPermissions(fileOrFolderEntry.getUrl(), shareWith, message, false, sendInvitation);
		}

		protected virtual void updateShare(IListEntry fileOrFolderEntry, SharePointDocumentSharingData shareWith) 
		{
			_sharingService.SetPermissions(fileOrFolderEntry.getUrl(), shareWith, null, true, false);
		}
		
		public void setAllowOthersToShare (IListEntry fileEntry, bool allowOthersToShare)
		{
			throw new NotImplementedException();        
		}
		
		public virtual void stopSharing(Document document)
		{
			if (document == null || document.getLibrary() == null) return;
			// Posts the item's ResetRoleInheritance() call with no body; a missing document or
			// library makes this a no-op.
			UriQueryBuilder endpoint = LibraryRestExt.getItemEndpoint(document).addPathSegment("ResetRoleInheritance()");
            postRequest(endpoint, null);
		}

        public bool canShare(IListEntry item, bool escapeSpecialCharacters)
		{
			try
			{
				object[] cached = item.getProperty(SPSharedListEntry.PROP_CAN_SHARE);
                // A cached answer, from an earlier call or from getSharedWith, skips the service.
                if (null != cached) return (bool)cached[0];

                string link = item.getUrl();
				if (escapeSpecialCharacters)
				{
					link = WebHelpers.escapeSpecialCharacters(link);
				}

                DocumentSharingUserCapabilities capabilities = _sharingService.GetUserSharingAttributes(link);
                // Only a successful answer is cached, and caching requires the item to be an
                // SPSharedListEntry.
                bool ret = capabilities.CanShare;

				((SPSharedListEntry)item).addProperty(SPSharedListEntry.PROP_CAN_SHARE, ret);
                return ret;
                
			}
			catch (Exception e)
			{
				// Any failure, including a failed cast or a service error, yields false without
				// caching, so the next call asks again.
				Logger.Debug(e, "User cannot share the document \"{0}\".", item.getUrl());
				return false;
			}
		}

        public bool isAvailable()
        {
			// GetHostSettings returns a new object on failure instead of null, so only a cached
			// successful fetch counts as available.
			GetHostSettings();
			return (null != _hostSettings);
		}

        public virtual string getString(string propName)
        {
            switch (propName)
            {
				case "file.share.manager.SupportsPermissionsUrl":
                    return bool.TrueString;
                case "file.share.manager.CanSendInvitation":
                    // These two read the host capabilities, which are defaults when the fetch
                    // fails.
                    return GetHostSettings().SupportsServerNotifications.ToString();
				case "file.share.manager.CanDisableSendInvitation":
					return GetHostSettings().SupportsDisablingServerNotifications.ToString();
				default:
                    return null;
            }
        }

        public bool isTrue(string propName)
        {
			return Utils.IsTrue(getString(propName));
        }

		private HostSharingCapabilities GetHostSettings() 
		{
			// Because a failure is not cached, every later call retries the service until one
			// succeeds.
			if (null != _hostSettings) return _hostSettings;
			try
			{
				_hostSettings = _sharingService.GetHostSharingCapabilities(_site.getRootSite().getUrl());
			}
			catch (Exception e)
			{
				Logger.Debug(e, "Sharing service disabled.");
				return new HostSharingCapabilities();
			}
            return _hostSettings;
		}
		private HostSharingCapabilities _hostSettings;
		
		public int getGrantPermission(IListEntry entry)
		{
			// Always 2, the code GetAccess uses for Edit.
			return 2;
		}

		/// <summary>Returns permission level for item for specific user.</summary>
		public int checkPermissions(IListEntry entry, string id, int idType)
        {
            // The fetch must come first: it sets the owner from any Access 3 entry, which the next
            // check reads.
            ISharingAssignment[] sharingAssignments = getSharedWith(entry);
            if (entry is SPSharedListEntry && ((SPSharedListEntry)entry).getOwner() != null && ((SPSharedListEntry)entry).getOwner().Id == id) {
                return 3;
            }
			ISharingAssignment sharedEntry = Array.Find(sharingAssignments, delegate(ISharingAssignment sharedWithEntry) { return sharedWithEntry.Id == id; });
			// An owner id returns 3; otherwise a match returns its access code, with 0 raised to
			// 1, and no match returns 0, so an Edit sharing gives 2.
			return sharedEntry != null ? (sharedEntry.Access != 0 ? sharedEntry.Access : 1) : 0;
        }

		public bool isFileLink(string link)
		{
			return _site.isFile(link);
        }

		protected IDictionary<string, object> postRequest(UriQueryBuilder endpoint, IDictionary<string, object> req)
		{
            // Both overloads post the body through the site with null as the second argument.
            return _site.sendJsonPost(endpoint, null, req);
		}

		protected IDictionary<string, object> postRequest(string endpoint, IDictionary<string, object> req)
		{
            return _site.sendJsonPost(endpoint, null, req);
		}

		private ISharingAssignment[] getSharedWith(SPSharedListEntry item)
		{
			SharePointDocumentSharingData data = GetSharedWithRest(item);

			// Each service permission becomes a SharingAssignment with integer codes; for example,
			// an external Manager id maps to id type 2 and principal type 5.
			ISharingAssignment[] entries = new ISharingAssignment[data.Count];
			for (int i = 0; i < data.Count; i++)
			{
                var assignment = data[i];
                entries[i] = new SharingAssignment(assignment.Id, GetIdType(assignment.IdType), GetPrincipalType(assignment), GetAccess(assignment.Access), assignment.DisplayName, assignment.CustomAccessLevel);
				// An Access 3 entry becomes the owner, and the last one wins if several appear; a
				// principal type 2 entry matching an everyone id is cached as PROP_EVERYONE.
				if (entries[i].Access == 3) item.setOwner(entries[i]);
				if (entries[i].PrincipalType == 2 && isEveryone(assignment)) item.addProperty(SPSharedListEntry.PROP_EVERYONE, entries[i]);
			}

			// Caching these lets getSharedWith, canShare and checkPermissions answer later calls
			// without asking the service again.
			item.addProperty(SPSharedListEntry.PROP_SHARINGS, entries);
			item.addProperty(SPSharedListEntry.PROP_CAN_SHARE, data.CanShare);
			item.addProperty(SPSharedListEntry.PROP_CAN_REMOVE_SHARE, data.CanUnshare);
			item.addProperty(SPSharedListEntry.PROP_MORETHANCANBESHOWN, data.Count >= MaxCanBeShown);
			// A missing permissions URL becomes an empty string before escaping.
			item.setPermissionsUrl(Uri.EscapeUriString(data.PermissionsUrl ?? string.Empty));

			return entries;
		}
		
		protected virtual SharePointDocumentSharingData GetSharedWithRest(SPSharedListEntry item)
		{
			return _sharingService.GetPermissions(item.getUrl());
		}

		private static bool isEveryone(DocumentSharingPermission sharingData)
		{
			// True only when the id equals one of the two constant ids exactly.
			return sharingData.Id == EveryoneId || sharingData.Id == InternalEveryone;
		}
		
		private static int GetIdType(DocumentSharingPermission.IdTypeEnum type)
		{
			// FormsRole and SamlProvider map to 1, Manager and AzureAd to 2, and anything else to
			// 1.
			switch (type)
			{
				case DocumentSharingPermission.IdTypeEnum.FormsRole:
				case DocumentSharingPermission.IdTypeEnum.SamlProvider: return 1;
				case DocumentSharingPermission.IdTypeEnum.Manager:
				case DocumentSharingPermission.IdTypeEnum.AzureAd: return 2;
				default:
					return 1;
			}
		}

		private static int GetAccess(DocumentSharingPermission.AccessEnum access)
		{
			switch (access)
			{
				case DocumentSharingPermission.AccessEnum.Read: return 1;
				case DocumentSharingPermission.AccessEnum.Edit: return 2;
				case DocumentSharingPermission.AccessEnum.Owner: return 3;
				case DocumentSharingPermission.AccessEnum.Custom: return 6;
				default: return 0;
			}
		}
		
		private static int GetPrincipalType(DocumentSharingPermission documentSharingPermission)
		{
			// The external flag only affects FormsRole and Manager ids, giving principal 5;
			// SamlProvider and AzureAd always give principal 2.
			switch (documentSharingPermission.IdType)
			{
				case DocumentSharingPermission.IdTypeEnum.FormsRole:
				case DocumentSharingPermission.IdTypeEnum.Manager:
				return documentSharingPermission.IsExternal ? 5 : 1;
    
				case DocumentSharingPermission.IdTypeEnum.SamlProvider:
				case DocumentSharingPermission.IdTypeEnum.AzureAd:
				return 2;
    
				default:
				return 1;
			}
		}

		private static DocumentSharingPermission.IdTypeEnum GetIdType(int idType, int principalType)
		{
			// Inverts GetIdType and GetPrincipalType: id type 1 picks FormsRole, or SamlProvider
			// with principal 2, and id type 2 picks Manager, or AzureAd with principal 2;
			// principal 5 falls to the default, so an external Manager read as (2, 5) maps back to
			// Manager.
			switch (idType)
			{
				case 1:
					switch (principalType)
					{
						case 1: return DocumentSharingPermission.IdTypeEnum.FormsRole;
						case 2: return DocumentSharingPermission.IdTypeEnum.SamlProvider;
						default: return DocumentSharingPermission.IdTypeEnum.FormsRole;
					}
				case 2:
					switch (principalType)
					{
						case 1: return DocumentSharingPermission.IdTypeEnum.Manager;
						case 2: return DocumentSharingPermission.IdTypeEnum.AzureAd;
						default: return DocumentSharingPermission.IdTypeEnum.Manager;
					}
				default: 
					return DocumentSharingPermission.IdTypeEnum.Manager;
			}
		}

		private static DocumentSharingPermission.AccessEnum GetAccess(int access)
		{
			// Codes 1, 2, 3 and 6 map to Read, Edit, Owner and Custom and back, and any other
			// value becomes None or 0, so the two GetAccess overloads round-trip.
			switch (access)
			{
				case 1: return DocumentSharingPermission.AccessEnum.Read;
				case 2: return DocumentSharingPermission.AccessEnum.Edit;
				case 3: return DocumentSharingPermission.AccessEnum.Owner;
				case 6: return DocumentSharingPermission.AccessEnum.Custom;
				default: return DocumentSharingPermission.AccessEnum.None;
			}
		}
	}
}
