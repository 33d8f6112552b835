/*
 * Applies proxy settings sent as a ten-field message: a mode selector, a host and port for each of
 * HTTP, HTTPS and SOCKS, a user name, a password and a comma-separated list of hosts to bypass.
 * aHandle turns empty credentials into null, keeps them in memory, then sets the proxy service to
 * system, direct or manual mode. Only manual mode rebuilds the per-protocol entries, through
 * createProxyData, and all three entries get the same credentials.
 */
using System;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.messaging
{
	public class SaveProxySettingsOperation : DirectMessage.Async
	{
		private const int UseIESettings = 0;

		private const int UseDirectConnection = 1;

		private const int UseManualSettings = 2;

		/// <summary>
		/// Empty hosts become null. In embedded-window mode the credentials are dropped, and the
		/// authentication flag is true only when a user name is left.
		/// </summary>
		private static org.eclipse.core.@internal.net.ProxyData createProxyData(string type, string host, int port, string userName, string password)
		{
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(host))
			{
				host = null;
			}
			if (com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
			{
				password = null;
				userName = null;
			}
			org.eclipse.core.@internal.net.ProxyData proxyData = new org.eclipse.core.@internal.net.ProxyData(type, host, port, userName != null, null);
			proxyData.setUserid(userName);
			proxyData.setPassword(password);
			return proxyData;
		}

		protected internal override void aHandle(string[] msg)
		{
			int setting = java.lang.Integer.parseInt(msg[0]);
			string httpHost = msg[1];
			int httpPort = java.lang.Integer.parseInt(msg[2]);
			string sslHost = msg[3];
			int sslPort = java.lang.Integer.parseInt(msg[4]);
			string socksHost = msg[5];
			int socksPort = java.lang.Integer.parseInt(msg[6]);
			string username = msg[7];
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(username))
			{
				username = null;
			}
			string password = msg[8];
			if (com.daltedor.common.JTextUtil.IsNullOrEmpty(password))
			{
				password = null;
			}
			string nonProxiedHosts = msg[9];
			com.daltedor.common.WebProxySettings.saveInMemoryUserAndPassword(username, password);
			org.eclipse.core.net.proxy.IProxyService proxyManager = com.daltedor.common.Activator.getProxyService();
			// Mode 0 turns on proxies and system proxies, and mode 1 turns both off. Mode 2, or
			// any other number, turns on proxies but not system proxies, and only mode 2 writes
			// the proxy data.
			proxyManager.setProxiesEnabled(setting != UseDirectConnection);
			proxyManager.setSystemProxiesEnabled(setting == UseIESettings);
			if (setting == UseManualSettings)
			{
				org.eclipse.core.@internal.net.ProxyData[] proxyDatas = new org.eclipse.core.@internal.net.ProxyData[]
				{
					createProxyData("HTTP", httpHost, httpPort, username, password),
					createProxyData("HTTPS", sslHost, sslPort, username, password),
					createProxyData("SOCKS", socksHost, socksPort, username, password)
				};
				if (com.daltedor.common.JTextUtil.IsNullOrEmpty(nonProxiedHosts))
				{
					// An empty list sets the bypass list to no hosts.
					proxyManager.setNonProxiedHosts(new string[0]);
				}
				else
				{
					proxyManager.setNonProxiedHosts(java.lang.String.instancehelper_split(nonProxiedHosts, ","));
				}
				proxyManager.setProxyData(proxyDatas);
			}
		}
	}
}
