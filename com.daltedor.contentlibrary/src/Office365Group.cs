/*
 * Wraps one group read from a JSON object into a view of its id, name, mail, visibility and
 * favorite, archived and joined state. The URL and library id are kept in the shared _groupsInfo
 * store under the group id, so a group object rebuilt for the same id sees values set earlier.
 * Each constructed group is recorded there as a team. It also registers a channels manager in a
 * process-wide table, which later serves channel lookups by id.
 */
using com.daltedor.social;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.utils;
using com.daltedor.utils.log;

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace com.daltedor.contentlibrary
{
	class Office365Group : IOffice365Group, IOData
	{
		/// <summary>
		/// Process-wide, keyed by group id and guarded by locking the dictionary itself. The first
		/// group object registered for an id keeps its manager, and this class never removes
		/// entries.
		/// </summary>
		static readonly IDictionary<string, Office365TeamChannelsManager> ChannelsManagers = new Dictionary<string, Office365TeamChannelsManager>();

		const string IdKey = "id";
		const string DisplayNameKey = "displayName";
		const string FavoriteKey = "isFavorite";
		const string MailKey = "mail";
		const string AccessTypeKey = "accessType";
		const string VisibilityKey = "visibility";
		const string ResourceProvisioningOptionsKey = "resourceProvisioningOptions";
		const string TeamValue = "Team";
		/// <summary>
		/// Read once when the class is initialised and shared by every instance.
		/// </summary>
		private static readonly Office365GroupsInfo _groupsInfo = Office365Configuration.Office365GroupsInfo;

		private readonly sharepoint.SPSite _socialSite;
		private readonly string _id, _displayName, _email;
		private readonly bool _public, _favorite;
		private readonly bool _isTeam;
		private readonly bool _isArchived;
		private readonly bool _isJoined;

		private string _libId;

		public Office365Group(sharepoint.SPSite socialSite, IDictionary<string, object> jo, bool isJoined)
		{
			_socialSite = socialSite;
			_isJoined = isJoined;

			_id = ExtJson.getString(jo, IdKey);
			_displayName = ExtJson.getString(jo, DisplayNameKey);
			// A missing mail becomes an empty string, so getEmailAddress never returns null. Id
			// and name get no such default.
			_email = ExtJson.getString(jo, MailKey) ?? string.Empty;
			// Only a visibility equal to "public", ignoring case, makes the group public. Any
			// other value, or a missing one, gives false.
			_public = CultureUtils.EqualsIgnoreCase("public", ExtJson.getString(jo, VisibilityKey));
			_favorite = Utils.IsTrue(ExtJson.getString(jo, FavoriteKey));

			// Set unconditionally, so every instance reports being a team, is stored as one in
			// _groupsInfo and gets a channels manager below.
			_isTeam = true;

			_isArchived = ExtJson.getBool(jo, "isArchived");

			_groupsInfo.setIsTeam(_id, _isTeam);

			Logger.Debug("create group id: {0} mail: {1} url: {2}", getId(), getEmailAddress(), getUrl());

			// The check and the Add run under one lock, so two threads building the same group
			// cannot both add. A later instance for an existing id is not registered, and the
			// manager keeps pointing at the first instance.
			lock (ChannelsManagers)
				if (_isTeam && !ChannelsManagers.ContainsKey(_id))
					ChannelsManagers.Add(_id, new Office365TeamChannelsManager(this, socialSite));
		}

		public string getId()
		{
			return _id;
		}

		public string getUrl()
		{
			// Null when the group was constructed with isJoined false. Otherwise it is whatever
			// URL _groupsInfo holds for this id, which may be none.
			return _isJoined ? _groupsInfo.getGroupUrl(getId()) : null;
		}

		public string getDisplayName()
		{
			return _displayName;
		}

		public string getEmailAddress()
		{
			return _email;
		}

		public bool isFavorite()
		{
			return _favorite;
		}

		public bool isArchived()
		{
			return _isArchived;
		}

		public bool isPublic()
		{
			return _public;
		}

		public bool isTeam()
		{
			return _isTeam;
		}

		public sharepoint.SPSite getSocialSite()
		{
			return _socialSite;
		}

		public void setUrl(string url)
		{
			// An empty URL is stored only for non-teams. Because _isTeam is always true, an empty
			// value never overwrites a stored URL.
			if (CultureUtils.NotEmpty(url) || !isTeam())
				_groupsInfo.setGroupUrl(_id, url);
		}

		public string getSiteUrl()
		{
			string url = getUrl();
			// Drops the last path segment, so a URL ending in /sites/a/Shared Documents yields the
			// part ending in /sites/a. An empty or missing URL gives an empty string.
			return CultureUtils.NotEmpty(url) ? url.Substring(0, url.LastIndexOf('/')) : string.Empty;
		}

		/// <summary>
		/// Synchronized locks on this instance, so concurrent callers share one lookup. The id
		/// comes from the cached field first, then from _groupsInfo, and only then from the first
		/// id returned by getObjectIdsFromUrl, which is written back for other instances. With no
		/// URL the field stays unset, and its current value, possibly null, is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public string getLibId()
		{
			string url = getUrl();
			if (string.IsNullOrEmpty(_libId) && CultureUtils.NotEmpty(url))
			{
				_libId = _groupsInfo.getGroupLibId(_id);

				if (string.IsNullOrEmpty(_libId))
				{
					_libId = _socialSite.getObjectIdsFromUrl(url)[0];
					_groupsInfo.setGroupLibId(_id, _libId);
				}
			}
			return _libId;
		}

		public IOffice365TeamChannel[] getTeamChannels(bool refresh, bool resolveUrls)
		{
			Office365TeamChannelsManager manager;
			// Only the dictionary lookup holds the lock. The manager's own call, which can fetch
			// the channel feed, runs outside it.
			lock (ChannelsManagers)
				ChannelsManagers.TryGetValue(_id, out manager);
			// A group without a registered manager gets an empty array rather than null.
			return manager != null ? manager.getChannels(refresh, resolveUrls) : new IOffice365TeamChannel[0];
		}

		public IOffice365TeamChannel getTeamChannel(bool refresh, string channelId)
		{
			// Passes resolveUrls as false, so the match does not wait for channel URLs. Returns
			// null when no channel id matches, ignoring case.
			return Array.Find(getTeamChannels(refresh, false),
				ch => CultureUtils.EqualsIgnoreCase(ch.getId(), channelId));
		}
	}
}
