/*
 * Presents the files shared with the current user as a virtual SharePoint library. getChildren
 * requests one page of up to 100 sharedWithMe entries from the site's drive API. It authenticates
 * with a bearer token that getTokenBearer gets from the site's OAuth endpoint and caches until it
 * expires. Each remote item becomes a document or folder node. Field definitions and the default
 * view add the sharing columns, and ChatsAndMeetingLibrary overrides getChildren and getString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.social;
using com.daltedor.utils;
using System.IO;

namespace com.daltedor.contentlibrary.sharepoint
{
	internal class SharedWithMeLibrary : SPVirtualBaseLibrary
	{
		public SharedWithMeLibrary(SPSite site) : base(site) { }

		public override String getName()
		{
			return Properties.DisplayStrings.SharedWithMeLibraryName;
		}

		public override String getAccessUrl()
		{
			return _site.getAccessUrl() + "/_layouts/15/onedrive.aspx?view=3";
		}

		/// <summary>
		/// The default view's columns are icon, linked name, sharer and share date, sorted on
		/// SharedDate.
		/// </summary>
		protected override LibraryViewFactory createViewFactory() {
			FieldDefinition[] fields = Coll.ConvertAll(
				new string[] { "DocIcon", "LinkFileName", "SharedBy",
					"SharedDate" },
					(n) => getFieldDefinition(n, false));
			return new SPVirtualViewFactory(this, new SPVirtualBaseView(this, new SortingField("SharedDate", false).asArray(), fields));
		}


		private static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Token cache shared across threads; both fields are read and written only under
		/// lock(this).
		/// </summary>
		private String _accessToken;
		private DateTime _tokenExpiration;

		private String getTokenBearer() 
		{
			String access_token;
			bool expired;
			lock(this)
			{
				access_token = _accessToken;
				expired = CultureUtils.isEmpty(access_token) || DateTime.UtcNow > _tokenExpiration;
			}
			// The request runs outside the lock, so concurrent callers that find an expired token
			// may each fetch one. The last response stored wins, and each caller uses its own
			// result.
			if (expired)
			{
				// https://msdn.microsoft.com/en-us/library/office/apps/spfx/spfx-accessTokens#server-side-code---rest-endpoint
				UriQueryBuilder queryBuilder = new UriQueryBuilder("/_api/SP.OAuth.Token/Acquire()");
				IDictionary<String, Object> parameters = ExtJson.CreateJsonObj();
				parameters["resource"] = WebHelpers.getHostPartAndSchema(_site.getUrl());
				parameters["tokenType"] = "SPO";
				IDictionary<String, Object> response = _site.sendJsonPost(queryBuilder, null, parameters);
				lock(this)
				{
					_accessToken = access_token = ExtJson.getString(response, "access_token");
					// expires_on is read as seconds after the Unix epoch in UTC, which matches the
					// UtcNow comparison above.
					_tokenExpiration = UnixEpoch.AddSeconds(CultureUtils.InvParseLong(ExtJson.getString(response, "expires_on")));
				}
			}
			return "Bearer " + access_token;
		}

		public override ContentChanges getChildren(QueryArguments args, ChangeRefreshType refresh, ContentTaskProgress monitor)
		{
			// https://msdn.microsoft.com/en-us/office/office365/api/drive-rest-concepts#sharewithme
			UriQueryBuilder uri = new UriQueryBuilder("/_api/v2.0/me/drive/sharedWithMe");
			uri.addQueryParam("$select", "remoteItem");
			// Only one request is made, so at most 100 shared items are listed and no further
			// pages are followed.
			uri.addQueryParam("$top", 100L);
			IDictionary<String, String> headers = new Dictionary<String, String>();
			headers["Authorization"] = getTokenBearer();
			IDictionary<String, Object> result = _site.sendJsonGet(uri, headers, false);
			List<ContentNode> nodes = new List<ContentNode>();
			// A missing value array yields no nodes.
			foreach (IDictionary<String, Object> item in (ExtJson.getArray(result, "value") ?? new IDictionary<String, Object>[0]))
			{
				ExtSearchItem searchNode = new ExtSearchItem(new MSDriveItem(ExtJson.getJsonObj(item, "remoteItem")));
				// IsDocument decides between a document node and a folder node.
				nodes.Add(searchNode.IsDocument ? (ContentNode) new SharedWithMeDocument(this, searchNode) : new SharedWithMeFolder(this, searchNode));
			}
			return new AllChildren(nodes.ToArray());
		}

		/// <summary>
		/// Adds the sharing columns after the base definitions; SharedDate is a date-time field and
		/// the rest are single strings.
		/// </summary>
		protected override void createFieldDefinitions(List<FieldDefinition> list)
		{
			base.createFieldDefinitions(list);
			list.Add(new FieldDefinitionAdapter("Editor", com.daltedor.contentlibrary.Properties.DisplayStrings.FieldTitle_ModifiedBy, true, true, false, true, FieldTypeEnum.SingleString, null, true));
			list.Add(new DateTimeFieldDefinitionAdapter("SharedDate", com.daltedor.contentlibrary.Properties.DisplayStrings.FieldTitle_SharedDate, true, true, false, true, null));
			list.Add(new FieldDefinitionAdapter("SharedBy", com.daltedor.contentlibrary.Properties.DisplayStrings.FieldTitle_SharedBy, true, true, false, true, FieldTypeEnum.SingleString, null, true));
			list.Add(new FieldDefinitionAdapter("Path", com.daltedor.contentlibrary.Properties.DisplayStrings.FieldTitle_Path, true, true, false, true, FieldTypeEnum.SingleString, null, true));
		}

		public override string getString(string propertyName)
		{
			switch (propertyName)
			{
				case "library.LibraryIcon": return "People";
				case "searchnode.NoContainingParent": return bool.TrueString;
				default: return base.getString(propertyName);
			}

		}
	}
}
