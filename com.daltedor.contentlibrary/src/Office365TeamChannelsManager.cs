/*
 * Caches one team's channel list, loading it from the team channels feed, sorting it and resolving
 * each channel's files-folder URL through batched requests. Callers get the cached array unless
 * they ask for a refresh. URL resolution runs inline when requested and otherwise on a background
 * thread, under a lock kept apart from the cache lock.
 */
using System;
using System.Collections.Generic;
using com.daltedor.utils;
using com.daltedor.social;
using com.daltedor.configurations;
using com.daltedor.sharepoint.services.microsoftgraph;
using System.Web;

namespace com.daltedor.contentlibrary
{
	class Office365TeamChannelsManager : GraphODataManager
	{
		readonly object _resolveLock = new object();

		Office365Group _team;
		IOffice365TeamChannel[] _channels;

		internal Office365TeamChannelsManager(Office365Group team, sharepoint.SPSite site) : base(site)
		{
			_team = team;
		}

		static void resolveChannels(IOffice365TeamChannel[] channels, object ClientId, object resolveLock)
		{
			if (Array.Exists(channels, ch => !ch.isUrlResolved()))
				lock (resolveLock) 
				{
					// Filtered again under the lock so that channels resolved by a concurrent run
					// are not requested twice. Each remaining channel becomes one entry in the
					// batch, and its webUrl is converted before being stored.
					var toResolve = Array.FindAll(channels, ch => !ch.isUrlResolved());
					Connectivity.runBatchRequests(ClientId, toResolve,
						ch => MiscExts.format("/teams/{0}/channels/{1}/filesFolder", ch.getTeam().getId(), ch.getId()),
						(ch, resp) => ch.setUrl(parseSharePointUrl(ExtJson.getString(resp, "webUrl"))));
				}
		}

		static string parseSharePointUrl(string url)
		{
			if (string.IsNullOrEmpty(url)) return null;
			var uri = new Uri(url);
			// When the query has an id, the result is the scheme and authority plus that id, so a
			// link whose query holds id=/sites/a/Docs becomes its host followed by /sites/a/Docs.
			// Otherwise the URL is returned unchanged.
			var id = HttpUtility.ParseQueryString(uri.Query).Get("id");
			if (CultureUtils.NotEmpty(id))
				  return uri.GetLeftPart(UriPartial.Authority) + id;
			return url;
		}

		public IOffice365TeamChannel[] getChannels(bool refresh, bool resolve)
		{
			IOffice365TeamChannel[] channels;

			lock (this) 
			{ 
				channels = _channels;
			}

			if (channels != null && !refresh)
			{
				if (resolve && Coll.notEmpty(channels))
					resolveChannels(channels, ClientId, _resolveLock);

				return channels;
			}

			var feed = MicrosoftGraphServices.ReadFeedToEnd(
				MicrosoftGraphServices.getTeamChannels(_team.getId(), ClientId),
				"application/json;odata.streaming=true;IEEE754Compatible=false");
			var list = MicrosoftGraphServices.ParseFeed(feed, 
				jo => new Office365TeamChannel(_team, ClientId, jo));

			list.Sort((a, b) => a.compareWith(b));

			channels = list.ToArray();

			if (resolve)
				resolveChannels(channels, ClientId, _resolveLock);
			else if (Array.Exists(channels, ch => !ch.isUrlResolved()))
				Localize.StartThread(() => resolveChannels(channels, ClientId, _resolveLock));

			lock (this)
			{
				_channels = channels;
				return _channels;
			}
		}
	}
}
