/*
 * Answers sidebar messages about which social networking server is in use and what each configured
 * server supports. GetSocialServer and SetSocialServer read and write the current server through
 * the configuration provider. GetSocialServers lists each distinct server found across the site
 * configurations. Each SocialEnabledBaseOperation subclass answers one yes/no question for the
 * server named in msg[0], using the site configurations that name it. Every call looks its data up
 * again, and no state is shared apart from the static logger.
 */
#pragma warning disable 1591

namespace com.daltedor.sharepoint.sidebar.messaging
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Reflection;
	using global::System.Runtime.CompilerServices;

	public class SocialServerPreferenceOperations
	{
		/// <summary>
		/// Logger named after this class's full name, assigned once by the static constructor.
		/// </summary>
		private static global::java.util.logging.Logger Log;

		static SocialServerPreferenceOperations()
		{
			global::java.util.logging.Logger logger = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.messaging.SocialServerPreferenceOperations>.Value.getName());
			global::com.daltedor.sharepoint.sidebar.messaging.SocialServerPreferenceOperations.Log = logger;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SocialServerPreferenceOperations()
		{
		}

		public class GetSocialServer : global::com.daltedor.sharepoint.sidebar.messaging.DirectMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public GetSocialServer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override string handle(string[] msg)
			{
				string socialServer = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getSocialServer();
				// A provisioned default takes precedence: when one exists, the auto-selection
				// settings checked further down are never consulted.
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration provisionedDefault = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().getProvisionedDefaultSocialServer();
				if (provisionedDefault != null)
				{
					// The marker is added only when the default is read-only and the current
					// server equals its server exactly, with case counted. For example, current
					// "srv1" with read-only default "srv1" gives "srv1?force=true", while "SRV1"
					// comes back unchanged.
					if (provisionedDefault.isReadOnlyProvisionedDefaultSocialServer() && global::java.lang.String.instancehelper_equals(socialServer, (object)provisionedDefault.getSocialNetworkingServer()))
					{
						// String.valueOf turns a null server into "null", so a null current server
						// still yields "null?force=true" on this path.
						return new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)socialServer)).append("?force=true").toString();
					}
					return socialServer;
				}
				// Without a provisioned default, both flags must hold: auto selection disabled and
				// that setting read-only. Either one alone returns the plain server.
				if (global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().isDisableSocialServerAutoSelection() && global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().isDisableSocialServerAutoSelectionReadOnly())
				{
					return new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)socialServer)).append("?force=true").toString();
				}
				return socialServer;
			}
		}

		public class GetSocialServers : global::com.daltedor.sharepoint.sidebar.messaging.DirectMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public GetSocialServers()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual string getServerData(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration conf, string server)
			{
				global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.far.isTrue(conf);
				bool sharepointOnline = conf.isSharepointOnline();
				return new global::java.lang.StringBuilder(global::java.lang.String.valueOf((object)server)).append("|").append(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.far.isTrue(conf)).append("|").append(sharepointOnline).toString();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override string handle(string[] msg)
			{
				// 1000 is only an initial capacity, and the builder grows past it as needed.
				global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(1000);
				global::java.util.List sitesConfigurationList = global::com.daltedor.sharepoint.sidebar.SiteHelper.getSitesConfigurationList();
				// Remembers servers already written, so each server appears once, with the flags
				// of the first configuration in list order that names it. Later configurations for
				// that server are skipped even if their flags differ. Matching here is exact
				// string equality, unlike the case-insensitive lookup in bHandle.
				global::java.util.HashSet hashSet = new global::java.util.HashSet();
				global::java.util.Iterator iterator = sitesConfigurationList.iterator();
				while (iterator.hasNext())
				{
					global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration current = (global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)iterator.next();
					string socialNetworkingServer = current.getSocialNetworkingServer();
					// Configurations without a server contribute nothing.
					if (socialNetworkingServer != null)
					{
						if (hashSet.contains(socialNetworkingServer))
						{
							continue;
						}
						hashSet.add(socialNetworkingServer);
						// The U+FFF1 character follows every record, including the last. An empty
						// list therefore gives an empty string, and a reader splitting on it must
						// drop the trailing empty piece.
						stringBuilder.append(getServerData(current, socialNetworkingServer)).append('\uFFF1');
					}
				}
				return stringBuilder.toString();
			}
		}

		public class IsBrowserAuthenticationServer : global::com.daltedor.sharepoint.sidebar.messaging.SocialServerPreferenceOperations.SocialEnabledBaseOperation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public IsBrowserAuthenticationServer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override global::java.lang.Boolean isEnabled(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
			{
				// Never returns null, so the first matching configuration always decides and the
				// default is not reached once any configuration matches.
				if (config != null && config.isBrowserAuthentication())
				{
					return global::java.lang.Boolean.valueOf(true);
				}
				return global::java.lang.Boolean.valueOf(false);
			}
		}

		public class IsEmailHiddenForServer : global::com.daltedor.sharepoint.sidebar.messaging.SocialServerPreferenceOperations.SocialEnabledBaseOperation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public IsEmailHiddenForServer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override global::java.lang.Boolean isEnabled(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
			{
				// Never returns null either, so the first matching configuration settles the
				// answer.
				return global::java.lang.Boolean.valueOf(config.isEmailHidden());
			}
		}

		public class IsFollowedSieEnabledForServer : global::com.daltedor.sharepoint.sidebar.messaging.SocialServerPreferenceOperations.SocialEnabledBaseOperation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public IsFollowedSieEnabledForServer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override global::java.lang.Boolean isEnabled(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
			{
				string @string = global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fat.getString(config);
				// An empty property yields null rather than false, so bHandle keeps checking later
				// configurations for the same server. If none of them set it, the answer falls
				// back to getDefaultValue, which is true here.
				return (!global::com.daltedor.common.JTextUtil.notEmpty(@string)) ? null : global::java.lang.Boolean.valueOf(global::com.daltedor.common.JTextUtil.isTrue(@string));
			}
		}

		public class IsMySiteEnabledForServer : global::com.daltedor.sharepoint.sidebar.messaging.SocialServerPreferenceOperations.SocialEnabledBaseOperation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public IsMySiteEnabledForServer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override global::java.lang.Boolean isEnabled(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
			{
				// Reads "config.site.SupportsMySite" from the object SiteHelper.getFactory returns
				// for this configuration. The cast throws if that object is not a PropertyBag.
				return global::java.lang.Boolean.valueOf(((global::com.daltedor.utils.PropertyBag)global::com.daltedor.sharepoint.sidebar.SiteHelper.getFactory(config)).isTrue("config.site.SupportsMySite"));
			}
		}

		public class IsSupportOfficeGroups : global::com.daltedor.sharepoint.sidebar.messaging.SocialServerPreferenceOperations.SocialEnabledBaseOperation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public IsSupportOfficeGroups()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override global::java.lang.Boolean isEnabled(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
			{
				return global::java.lang.Boolean.valueOf(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fbh.isTrue(config));
			}
		}

		public class IsTopicsEnabledForServer : global::com.daltedor.sharepoint.sidebar.messaging.SocialServerPreferenceOperations.SocialEnabledBaseOperation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public IsTopicsEnabledForServer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override global::java.lang.Boolean isEnabled(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
			{
				return global::java.lang.Boolean.valueOf(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fbi.isTrue(config));
			}
		}

		public class SetSocialServer : global::com.daltedor.sharepoint.sidebar.messaging.DirectMessage.Async
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public SetSocialServer()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void aHandle(string[] msg)
			{
				// Runs through the Async base, so nothing is returned to the sender. msg[0]
				// becomes the new server, and an empty msg array throws before the provider is
				// called.
				global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().setSocialServer(msg[0], true, null);
			}
		}

		/// <summary>
		/// Each subclass supplies only isEnabled. A null result means "no opinion", which lets
		/// bHandle move on to the next configuration for the same server.
		/// </summary>
		public abstract class SocialEnabledBaseOperation : global::com.daltedor.sharepoint.sidebar.messaging.DirectMessage.Bool
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal SocialEnabledBaseOperation()
			{
			}

			/// <summary>
			/// Answer used when no configuration names the server, or when every matching one
			/// returns null from isEnabled.
			/// </summary>
			protected internal virtual bool getDefaultValue()
			{
				return true;
			}

			protected internal abstract global::java.lang.Boolean isEnabled(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration isc);

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool bHandle(string[] msg)
			{
				global::java.util.Iterator iterator = global::com.daltedor.sharepoint.sidebar.SiteHelper.getSitesConfigurationList().iterator();
				while (iterator.hasNext())
				{
					global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration current = (global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration)iterator.next();
					string socialNetworkingServer = current.getSocialNetworkingServer();
					if (global::com.daltedor.common.JTextUtil.notEmptyEqualsIgnoreCase(socialNetworkingServer, msg[0]))
					{
						global::java.lang.Boolean enabled = isEnabled(current);
						if (enabled != null)
						{
							return enabled.booleanValue();
						}
					}
				}
				return getDefaultValue();
			}
		}
	}
}

#pragma warning restore 1591
