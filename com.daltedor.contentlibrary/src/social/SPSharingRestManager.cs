/*
 * Connects the content library's sharing features to SharePoint REST endpoints: people search,
 * reading who an item is shared with, creating organization links, and adding, updating, removing
 * or stopping shares. Each operation builds a JSON body with ExtJson, sends it through the
 * inherited postRequest, and maps response fields into SharingAssignment,
 * DocumentSharingPermission or entry properties. Several operations pick an endpoint from
 * _site.SupportsAdvancedSharing and site configuration, falling back to base-class behaviour or to
 * UpdateDocumentSharingInfo. Access levels are encoded two ways: ShareRoles flags for ShareObject
 * and ordinal UpdateRoles for UpdateDocumentSharingInfo, so the two mappings must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.social;
using com.daltedor.sharepoint.services;
using System.Security.Principal;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.utils;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;

namespace com.daltedor.contentlibrary.social
{
  class SPSharingRestManager : SPSharingManager {
    /// <summary>
    /// Combined with Base into the "role:N" string for ShareObject; for example Read gives
    /// View|Base = 2 + 0x40000000 = 1073741826, and Contribute or Full gives Edit|View|Base =
    /// 1073741827.
    /// </summary>
    [Flags]
    private enum ShareRoles {
      None = 0,
      Edit = 1,
      View = 2,
      Custom = 4,
      Base = 0x40000000
    }

    /// <summary>
    /// Not flags: values run None 0, View 1, Edit 2, Custom 3, and the integer is sent as Role in
    /// userRoleAssignments, so reordering members changes what is sent.
    /// </summary>
    private enum UpdateRoles {
      None = 0,
      View = 1,
      Edit,
      Custom
    }

    /// <summary>
    /// Summed for the people picker's PrincipalType; All (15) is the sum of the four kinds.
    /// </summary>
    [Flags]
    private enum ACPrincipalType
    {
        None = 0,
        User = 1,
        DistributionList = 2,
        SecurityGroup = 4,
        SharePointGroup = 8,
        All = 15
    };

    [Flags]
    private enum ACPrincipalSource
    {
        None = 0,
        UserInfoList = 1,
        Windows = 2,
        MembershipProvider = 4,
        RoleProvider = 8,
        All = 15
    };

    /// <summary>
    /// Both values are compared with the user's EntityData.PrincipalType in IsExternal to mark a
    /// picker result as external.
    /// </summary>
    private const string EXTERNAL_USER_TYPE = "UNVALIDATED_EMAIL_ADDRESS";
    private const string GUEST_USER = "GUEST_USER";

    internal SPSharingRestManager(SPSite site)
      : base(site) { }

    /// <summary>
    /// Forces only the permissions-URL capability to report false; every other property falls
    /// through to the base class.
    /// </summary>
    public override string getString(string propName) {
      switch(propName) {
        case "file.share.manager.SupportsPermissionsUrl":
          return bool.FalseString;
      }
      return base.getString(propName);
    }

    /// <summary>
    /// Searches people through the picker service, returning up to 30 suggestions; internalOnly
    /// turns off email-address matches. The response field holds a JSON string that is parsed a
    /// second time by readJsonArray. Every result gets a default Edit role.
    /// </summary>
    public override ISharingAssignment[] getShareWithMatch(string scope, string term, bool fastList, bool internalOnly) {
      string url = "/_api/SP.UI.ApplicationPages.ClientPeoplePickerWebServiceInterface.ClientPeoplePickerSearchUser";
      var requestEntity = ExtJson.CreateJsonObj();
      var queryParams = ExtJson.CreateJsonObj(requestEntity, "queryParams");
      queryParams["QueryString"] = term;
      queryParams["MaximumEntitySuggestions"] = 30;
      queryParams["AllowEmailAddresses"] = !internalOnly;
      queryParams["PrincipalType"] = (int)(ACPrincipalType.User | ACPrincipalType.SecurityGroup | ACPrincipalType.SharePointGroup);
      queryParams["PrincipalSource"] = (int)ACPrincipalSource.All;

      var json = postRequest(url, requestEntity);
      string result = ExtJson.getString(json, "ClientPeoplePickerSearchUser");
      // A missing result field yields null rather than an empty array, so callers must handle
      // both.
      if (result == null) return null;

      var users = ExtJson.readJsonArray(result);
      List<SharingAssignment> list = new List<SharingAssignment>(users.Length);
      // Each array element is cast to a dictionary, so a non-object element would throw
      // InvalidCastException.
      foreach (IDictionary<string, object> user in users) {
        var item = new SharingAssignment(
          ExtJson.getString(user, "Key"), 
          PrincipalType.User, 
          getPrincipalTypeForAC(user), 
          (int)RoleType.Edit, 
          ExtJson.getString(user, "DisplayText"), 
          ExtJson.getString(user, CustomAccessRolesProperty));
        item.Properties.setProperty("PROP_EMAIL", ExtJson.getString(user, "EntityData.Email"));
        list.Add(item);
      }
      return list.ToArray();
    }

    /// <summary>
    /// Picker entity types SecGroup, SPGroup and DL become Group; any other type, including a
    /// missing one, is External or User depending on IsExternal.
    /// </summary>
    private int getPrincipalTypeForAC(IDictionary<string, object> user)
    {
        string type = ExtJson.getString(user, "EntityType");
        switch (type)
        {
            case "SecGroup":
            case "SPGroup":
            case "DL":
                return PrincipalType.Group;
            default:
                return IsExternal(user) ? PrincipalType.External : PrincipalType.User;
        }
    }

    private bool IsExternal(IDictionary<string, object> user)
    {
        string loginType = ExtJson.getString(user, "EntityData.PrincipalType");
        // Ordinal string comparison, so a missing or differently cased PrincipalType counts as not
        // external.
        return (loginType == GUEST_USER) || (loginType == EXTERNAL_USER_TYPE);
    }


    /// <summary>
    /// Resolves the link to its current-version URL when one is found, otherwise keeps it, and
    /// returns null unless both of the first two ids are resolved.
    /// </summary>
    public override IListEntry getFullEntry(string link) {
      link = SPUtils.GetCurrentVersionFileUrl(link) ?? link;
      string[] ids = _site.getObjectIdsFromUrl(link);
      return ids[0] == null || ids[1] == null ? null : new SPSharedListEntry(link, ids[0], ids[1]);
    }

    public override string createOrganizationLink(string itemUrl, bool canEdit) {
      const string url = "/_api/SP.Web.CreateOrganizationSharingLink";
      var requestEntity = ExtJson.CreateJsonObj();
      requestEntity["url"] = itemUrl;
      requestEntity["isEditLink"] = canEdit;
      var json = postRequest(url, requestEntity);
      // Returns the generated link as the CreateOrganizationSharingLink field of the response.
      return ExtJson.getString(json, "CreateOrganizationSharingLink");
    }

    protected override SharePointDocumentSharingData GetSharedWithRest(SPSharedListEntry item) {
      var json = GetSharedWithResult(item);
      // A missing user collection becomes an empty array, so the result then carries only the
      // CanShare and CanUnshare flags.
      var users = ExtJson.getArray(json, "SharedWithUsersCollection.results") ?? new object[0];
      var data = new SharePointDocumentSharingData {
        CanShare = ExtJson.getBool(json, "CanBeShared"),
        CanUnshare = ExtJson.getBool(json, "CanBeUnshared")
      };
      foreach (IDictionary<string, object> user in users) {
        // The access level comes from getAccess, which checks site admin, then edit, then view,
        // then custom roles, in that order.
        var permission = new DocumentSharingPermission(
          ExtJson.getString(user, "LoginName"), 
          getIdType(user), 
          getAccess(user), 
          ExtJson.getBool(user, "IsExternalUser")) {
              DisplayName = ExtJson.getString(user, "Name"),
              CustomAccessLevel = ExtJson.getString(user, CustomAccessRolesProperty)
          };
          
        data.Add(permission);
      }
      return data;
    }

    /// <summary>
    /// Only a full request builds an SPSharedListEntry and queries the server; otherwise the base
    /// class handles it.
    /// </summary>
    public override IListEntry getFullEntry(ContentNode node, bool full) {
      if(!full) return base.getFullEntry(node, full);
      var entry = new SPSharedListEntry(node);
      populateFullEntry(entry);
      return entry;
    }

    private void populateFullEntry(SPSharedListEntry item) {
      if(_site.SupportsAdvancedSharing) {
        populateFullEntryAdvancedSharing(item);
      }
      else {
        var json = GetSharedWithResult(item);
        bool hasPerm = ExtJson.getBool(json, "CanManagePermissions");
        item.addProperty("PROP_CAN_ASSIGN_ROLES", hasPerm);
      }
    }

    private IDictionary<string, object> GetSharedWithResult(SPSharedListEntry item)
    {
        var endpoint = item.getItemEndpoint()
          .addPathSegment("GetObjectSharingInformation")
          .addQueryParam("$expand", "SharedWithUsersCollection,permissionsInformation");
        var request = ExtJson.CreateJsonObj();
        // Chained assignment sets all three exclusion flags to false, so the current user, site
        // admins and security groups stay in the result.
        request["excludeCurrentUser"] = request["excludeSiteAdmin"] = request["excludeSecurityGroups"] = false;
        request["retrieveAnonymousLinks"] = request["retrieveUserInfoDetails"] = request["checkForAccessRequests"] = request["retrievePermissionLevels"] = true;

        return postRequest(endpoint, request);
    }
    
    /// <summary>
    /// The four properties are added before the configuration check, so when Forbidden is thrown
    /// the entry is already partly filled but getFullEntry never returns it.
    /// </summary>
    private void populateFullEntryAdvancedSharing(SPSharedListEntry item) {
      var endpoint = item.getEndpoint().addPathSegment("GetSharingInformation");
      var request = ExtJson.CreateJsonObj();
      var json = postRequest(endpoint, request);
      item.addProperty("PROP_ALLOW_ACCESS_REQUEST", ExtJson.getBool(json, "canRequestAccessForGrantAccess"));
      item.addProperty("PROP_CAN_SEND_INVITE", ExtJson.getBool(json, "canSendEmail"));
      item.addProperty("PROP_CAN_ASSIGN_ROLES", true);
      item.addProperty("PROP_ALLOW_EXTERNAL_EMAILS", ExtJson.getBool(json, "canAddExternalPrincipal"));
      // Throws when configuration disallows access requests while the server reports that granting
      // access by request is possible.
      if(SocialConfiguration.AllowShareAccessRequests.isFalse() && ExtJson.getBool(json, "canRequestAccessForGrantAccess"))
        throw ContentLibraryError.Forbidden.create();
    }


    /// <summary>
    /// The access argument is used only on the ShareObject path; the UpdateDocumentSharingInfo path
    /// reads each permission's own Access, in additive mode.
    /// </summary>
    protected override void addShare(IListEntry item, SharePointDocumentSharingData shareWith, DocumentSharingPermission.AccessEnum access, bool sendInvitation, string message) {
        if (!_site.SupportsAdvancedSharing || SPSiteConfiguration.UseStrictShareAPI.isTrue()) {
            updateShare(item, shareWith, true, sendInvitation, message);
        }
        else {
            var spitem = item as SPSharedListEntry;
            // On the ShareObject path, an item that is not an SPSharedListEntry is ignored without
            // posting anything.
            if (spitem == null) return;
            var endpoint = new UriQueryBuilder(string.Format("/_api/web/Lists('{0}')/GetItemById('{1}')/ShareObject", spitem.getLibraryId(),spitem.getItemId()));
            var request = ExtJson.CreateJsonObj();
            request["sendEmail"] = sendInvitation;
            // The custom email body is sent only when an invitation goes out and the message is
            // not empty.
            if(sendInvitation && CultureUtils.NotEmpty(message))
            	request["emailBody"] = message;
            request["includeAnonymousLinkInEmail"] = request["propagateAcl"] = false;
            request["roleValue"] = string.Concat("role:", (int)getShareRole(access));
            request["useSimplifiedRoles"] = true;
            var principles = new List<object>(shareWith.Count);
            foreach (DocumentSharingPermission permission in shareWith) {
                var principle = ExtJson.CreateJsonObj();
                principle["Key"] = permission.Id;
                principle["DisplayText"] = permission.DisplayName;
                principles.Add(principle);
            }
            // peoplePickerInput is a JSON string of Key and DisplayText objects, not a nested
            // array.
            request["peoplePickerInput"] = ExtJson.toJsonString(principles.ToArray());
            postRequest(endpoint, request);
        }
    }

    /// <summary>
    /// Sends the permissions non-additively and without a notification email.
    /// </summary>
    protected override void updateShare(IListEntry item, SharePointDocumentSharingData shareWith){
      updateShare(item, shareWith, false, false, null);
    }

    private void updateShare(IListEntry item, SharePointDocumentSharingData shareWith, bool additiveMode, bool sendInvitation, string message) {
      const string url = "/_api/SP.Sharing.DocumentSharingManager.UpdateDocumentSharingInfo";
      var requestEntity = ExtJson.CreateJsonObj();
      requestEntity["resourceAddress"] = item.getUrl();
      requestEntity["includeAnonymousLinksInNotification"] = requestEntity["propagateAcl"] = false;
      requestEntity["additiveMode"] = additiveMode;
      var shareWithMasks = new List<object>(shareWith.Count);
      foreach (DocumentSharingPermission permission in shareWith) {
        var shareWithMask = ExtJson.CreateJsonObj();
        shareWithMask["UserId"] = permission.Id;
        // Each permission's Access maps through getUpdateRole; for example Contribute sends Role 2
        // and None sends 0.
        shareWithMask["Role"] = (int)getUpdateRole(permission.Access);
        shareWithMasks.Add(shareWithMask);
      }
      requestEntity["userRoleAssignments"] = shareWithMasks.ToArray();
      requestEntity["sendServerManagedNotification"] = sendInvitation;
      if(sendInvitation && CultureUtils.NotEmpty(message))
        requestEntity["customMessage"] = message;
      postRequest(url, requestEntity);
    }

    /// <summary>
    /// Removal reuses the non-additive update, so each permission's Access in data decides the Role
    /// that is sent.
    /// </summary>
    protected override void removeShare(IListEntry item, SharePointDocumentSharingData data) {
      updateShare(item, data);
    }

    public override void stopSharing(Document document) {
      // Without advanced sharing the base class stops sharing. Otherwise allowSpecialCharacters
      // chooses between the item's own UnshareObject endpoint with an empty body and the web-level
      // UnshareObject call, which takes the document URL in its body.
      if(!_site.SupportsAdvancedSharing) {
        base.stopSharing(document);
      } else {
          var data = ExtJson.CreateJsonObj();
          if (_site.allowSpecialCharacters())
          {
              var endpoint = document.getItemEndpoint().addPathSegment("UnshareObject");
              postRequest(endpoint, data);
          }
          else
          {
              const string url = "/_api/SP.Web.UnshareObject";
              data["url"] = document.getUrl();
              postRequest(url, data);
          }
      }
    }

    private DocumentSharingPermission.IdTypeEnum getIdType(IDictionary<string, object> user) {
      // A true IsDomainGroup gives ActiveDirectoryId; any other value gives SystemAccountId.
      return ExtJson.getBool(user, "IsDomainGroup") ?
	      DocumentSharingPermission.IdTypeEnum.ActiveDirectoryId : DocumentSharingPermission.IdTypeEnum.SystemAccountId;
    }

    /// <summary>
    /// Base is always set, so an unmapped access such as None still sends "role:1073741824".
    /// </summary>
    private ShareRoles getShareRole(DocumentSharingPermission.AccessEnum access) {
        switch (access)
        {
            case DocumentSharingPermission.AccessEnum.Contribute:
            case DocumentSharingPermission.AccessEnum.Full:
                return ShareRoles.Edit | ShareRoles.View | ShareRoles.Base;
            case DocumentSharingPermission.AccessEnum.Read:
                return ShareRoles.View | ShareRoles.Base;
            case DocumentSharingPermission.AccessEnum.Custom:
                return ShareRoles.Custom | ShareRoles.Base;
            default:
                return ShareRoles.Base;
        }
	}

    private UpdateRoles getUpdateRole(DocumentSharingPermission.AccessEnum access) {
	  switch(access) {
	    case DocumentSharingPermission.AccessEnum.Contribute:
	    case DocumentSharingPermission.AccessEnum.Full:
	      return UpdateRoles.Edit;
	    case DocumentSharingPermission.AccessEnum.Read:
	      return UpdateRoles.View;
            case DocumentSharingPermission.AccessEnum.Custom:
                return UpdateRoles.Custom;
	  }
	  // Any access other than the four named values, including None, becomes UpdateRoles.None (0).
	  return UpdateRoles.None;
	}

    private DocumentSharingPermission.AccessEnum getAccess(IDictionary<string, object> user)
    {
        if (ExtJson.getBool(user, "IsSiteAdmin"))
            return DocumentSharingPermission.AccessEnum.Full;
        if (ExtJson.getBool(user, "HasEditPermission"))
            return DocumentSharingPermission.AccessEnum.Contribute;
        if (ExtJson.getBool(user, "HasViewPermission"))
            return DocumentSharingPermission.AccessEnum.Read;
        // Custom is chosen only when no standard permission flag is set and the custom roles
        // property is not empty.
        if (CultureUtils.NotEmpty(ExtJson.getString(user, CustomAccessRolesProperty)))
            return DocumentSharingPermission.AccessEnum.Custom;
        return DocumentSharingPermission.AccessEnum.None;
    }
  }
}
