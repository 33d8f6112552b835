/*
 * Keeps numbered editing sessions in a static map keyed by an increasing integer. Each session
 * holds a working list of site configurations cloned from SiteHelper's list. mHandle opens a
 * session, and every later message passes its key as the first parameter so that all of them act
 * on the same list. UpdateList commits that list, and EndSitesSession drops it.
 */
using System;

using ISiteConfiguration = com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	
	public partial class SiteListSessionOperation : DirectMessage.Multi
	{
		
		/// <summary>
		/// Maps each session key to its SessionValue, and also serves as the lock object for every
		/// map access, including UpdateList's.
		/// </summary>
		private static java.util.Map sessions;
		
		/// <summary>
		/// Next key to hand out; it starts at 0 and is incremented on each new session, so a
		/// removed key is not handed out again.
		/// </summary>
		private static int sessionKey;
		
		public static java.util.ArrayList getList(com.daltedor.common.IMessage msg)
		{
			return SiteListSessionOperation.getList(SiteListSessionOperation.getKey(msg.getParams()));
		}
		
		public static void replySiteInfo(com.daltedor.common.IMessage msg, ISiteConfiguration config)
		{
			msg.replySuccess(MessageListener.createMessage(null, SiteListSessionOperation.getSiteInfo(config)));
		}
		
		public static java.lang.Integer getKey(string[] msg)
		{
			// The key is always the first message parameter; a non-numeric value makes
			// Integer.valueOf throw NumberFormatException.
			return global::java.lang.Integer.valueOf(msg[0]);
		}
		
		public static object[] getSiteInfo(ISiteConfiguration config)
		{
			// Reply layout shared with GetSite: name, URL, sub-sites-hidden flag, read-only flag.
			return new object[]{config.getFriendlyName(), config.getSiteUrl(), global::java.lang.Boolean.valueOf(config.getSubSitesHidden()), global::java.lang.Boolean.valueOf(config.isReadOnly())};
		}
		
		private static java.util.ArrayList getList(java.lang.Integer key)
		{
			lock (SiteListSessionOperation.sessions)
			{
				SiteListSessionOperation.SessionValue value = (SiteListSessionOperation.SessionValue) SiteListSessionOperation.sessions.get(key);
				// An unknown or already removed key gets a fresh empty session instead of null.
				if (value == null)
				{
					value = new SiteListSessionOperation.SessionValue(new java.util.ArrayList());
					SiteListSessionOperation.sessions.put(key, value);
				}
				return value.list;
			}
		}
		
		public static int createNewSession()
		{
			java.util.List sitesConfigurationList = SiteHelper.getSitesConfigurationList();
			java.util.ArrayList newList = new java.util.ArrayList(sitesConfigurationList.size());
			java.util.Iterator iterator = sitesConfigurationList.iterator();
			while (iterator.hasNext())
			{
				ISiteConfiguration siteConfiguration = (ISiteConfiguration) iterator.next();
				// The objects returned by clone() are stored, so session edits go to them rather
				// than to the entries in SiteHelper's list.
				newList.add((ISiteConfiguration) siteConfiguration.clone());
			}
			lock (SiteListSessionOperation.sessions)
			{
				java.lang.Integer key = global::java.lang.Integer.valueOf(SiteListSessionOperation.sessionKey++);
				SiteListSessionOperation.sessions.put(key, new SiteListSessionOperation.SessionValue(newList));
				return key.intValue();
			}
		}
		
		public static int getSitesListCount(java.lang.Integer key)
		{
			return SiteListSessionOperation.getList(key).size();
		}
		
		public override object[] mHandle(string[] msg)
		{
			int key = SiteListSessionOperation.createNewSession();
			// Replies with the key and the list size as strings, e.g. {"2", "5"} for the third
			// session opened over five sites.
			return new string[]{global::java.lang.Integer.toString(key), global::java.lang.Integer.toString(SiteListSessionOperation.getSitesListCount(global::java.lang.Integer.valueOf(key)))};
		}
		
		public static void removeSession(string[] msg)
		{
			lock (SiteListSessionOperation.sessions)
			{
				SiteListSessionOperation.sessions.remove(SiteListSessionOperation.getKey(msg));
			}
		}
		
		public static java.util.List getList(string[] msg)
		{
			return SiteListSessionOperation.getList(SiteListSessionOperation.getKey(msg));
		}
		
		public static ISiteConfiguration getConfig(java.lang.Integer key, int ind)
		{
			return (ISiteConfiguration) SiteListSessionOperation.getList(key).get(ind);
		}
		
		public SiteListSessionOperation()
		{
		}
		
		static SiteListSessionOperation()
		{
			SiteListSessionOperation.sessionKey = 0;
			SiteListSessionOperation.sessions = new java.util.HashMap();
		}
		
		internal static java.util.Map getSessions()
		{
			return SiteListSessionOperation.sessions;
		}
	}
}
