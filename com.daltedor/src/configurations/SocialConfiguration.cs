/*
 * Declares the social-feature settings as static instances of this class, each made by Create or
 * derived from an earlier entry by PropCreate, and exposes subscription to their shared Change
 * event. Some entries are cached or marked TrackUsageOnly. The two Topics URL entries compute
 * their values from TopicsServerUrl while the class initializes, which ties them to declaration
 * order.
 */
using com.daltedor.settings;
using com.daltedor.utils;
using System.Web;

namespace com.daltedor.configurations
{
    public class SocialConfiguration: BaseConfigurationElement<SocialConfiguration>
	{
		/// <summary>
		/// Unlike the addHandler of the other configuration classes, this one returns the listener
		/// it was given, so a caller can register it and keep a reference in one expression.
		/// </summary>
		public static ISettingChangeListener addHandler(ISettingChangeListener handler)
		{
			SocialConfiguration.Change += handler.OnChange;
			return handler;
		}

		/// <summary>
		/// Pass the same instance given to addHandler; delegate removal matches by target and
		/// method.
		/// </summary>
		public static void removeHandler(ISettingChangeListener handler)
		{
			SocialConfiguration.Change -= handler.OnChange;
		}
		
		public static readonly SocialConfiguration ActivitiesInterval = 
			Create("ActivitiesInterval", 60L)
			.Cache();

		public static readonly SocialConfiguration ShowFollowedSites = 
			Create("ShowFollowedSites", true);

		public static readonly SocialConfiguration ShowPeopleIntegration = 
			Create("ShowPeopleIntegration");

		public static readonly SocialConfiguration ShowMySite = 
			Create("ShowMySite", true);

		public static readonly SocialConfiguration EnablePeopleViews = 
			Create("EnablePeopleViews");

		public static readonly SocialConfiguration PeopleSearchServerOverride = 
			Create("PeopleSearchServerOverride")
			.Cache();

		public static readonly SocialConfiguration PeopleSearchUseAlternate = 
			Create("PeopleSearchUseAlternate")
			.Cache();

	    public static readonly SocialConfiguration EnableSocialTab = 
	        Create("EnableSocialTab")
	            .Cache();

        public static readonly SocialConfiguration ShareLocations =
			Create("ShareLocations", true);

		public static readonly SocialConfiguration Open365ShareInBrowser =
			Create("Open365ShareInBrowser");

		public static readonly SocialConfiguration OnlyDirectEmails =
			Create("OnlyDirectEmails");

		/// <summary>
		/// AcountNamePrefixFilter, YammerNetwork, YammerNetworkForUserFeed and
		/// YammerEmailDomainMapping are marked TrackUsageOnly and not cached.
		/// </summary>
		public static readonly SocialConfiguration AcountNamePrefixFilter =
			Create("AcountNamePrefixFilter")
            .TrackUsageOnly();

		public static readonly SocialConfiguration YammerEnabled =
			Create("YammerEnabled");
		/// <summary>
		/// Derived from YammerEnabled, so it must be declared after that field.
		/// </summary>
		public static readonly SocialConfiguration YammerAllowPopups =
			YammerEnabled.PropCreate("AllowPopups");

		public static readonly SocialConfiguration YammerEmbedUrl =
			Create("YammerEmbedUrl", "http://product.example/yammer/yammer_v4.5.3.html");

		public static readonly SocialConfiguration YammerNetwork =
			Create("YammerNetwork")
            .TrackUsageOnly();
		
		public static readonly SocialConfiguration YammerNetworkForUserFeed =
			Create("YammerNetworkForUserFeed")
            .TrackUsageOnly();
      
		public static readonly SocialConfiguration YammerProcessMaxMemMB =
			Create("YammerProcessMaxMemMB", 400L);

		public static readonly SocialConfiguration YammerEmailDomainMapping =
			Create("YammerEmailDomainMapping")
            .TrackUsageOnly();
		
		/// <summary>
		/// Parent of CustomizedProfilePage and CustomizedOrganizationPage, which are derived from
		/// it and must follow it.
		/// </summary>
		public static readonly SocialConfiguration CustomizePersonalUrls =
			Create("CustomizePersonalUrls");
		public static readonly SocialConfiguration CustomizedProfilePage =
			CustomizePersonalUrls.PropCreate("ProfilePage");
		public static readonly SocialConfiguration CustomizedOrganizationPage =
			CustomizePersonalUrls.PropCreate("OrganizationPage");

		public static readonly SocialConfiguration AllowShareAccessRequests =
			Create("AllowShareAccessRequests", true)
            .Cache();
		public static readonly SocialConfiguration AllowShareInTeamSites =
			Create("AllowShareInTeamSites", true)
            .Cache();

		public static readonly SocialConfiguration AllowShareExternalUsers =
			Create("AllowShareWithExternalUsers", true)
            .Cache();

		public static readonly SocialConfiguration TopicsEnabled =
			Create("TopicsEnabled");

		/// <summary>
		/// Must stay above TopicsTabUrl and TopicsCardUrl, whose initializers call getValue on it.
		/// Declared after them, it would still be null and the type initializer would throw.
		/// </summary>
		public static readonly SocialConfiguration TopicsServerUrl =
			Create("TopicsServerUrl", string.Empty);

		/// <summary>
		/// The value is computed once at type initialization. If the server value passes NotEmpty,
		/// one trailing slash is dropped and "/static/index.html" is appended, so a value ending
		/// "/topics/" gives one ending "/topics/static/index.html"; otherwise the value is empty.
		/// Changing TopicsServerUrl later does not update it.
		/// </summary>
		public static readonly SocialConfiguration TopicsTabUrl =
			Create("TopicsTabUrl", TopicsServerUrl.getValue().NotEmpty()?
				VirtualPathUtility.RemoveTrailingSlash(TopicsServerUrl.getValue()) + "/static/index.html"
				: string.Empty);

		/// <summary>
		/// Same rule as TopicsTabUrl, with "/static/mini.html" appended.
		/// </summary>
		public static readonly SocialConfiguration TopicsCardUrl =
			Create("TopicsCardUrl", TopicsServerUrl.getValue().NotEmpty()?
				VirtualPathUtility.RemoveTrailingSlash(TopicsServerUrl.getValue()) + "/static/mini.html"
				: string.Empty);

		public static readonly SocialConfiguration TopicsCardOpenMinimized =
			Create("TopicsCardOpenMinimized", false);

		/// <summary>
		/// Parent of the seven Migration entries below, which are derived from it and must follow
		/// it.
		/// </summary>
		public static readonly SocialConfiguration Migration365 =
			Create("365Migration");

		public static readonly SocialConfiguration MigrationFileLocation =
			Migration365.PropCreate("FileLocation");
		
		public static readonly SocialConfiguration MigrationHostPatterns = 
			Migration365.PropCreate("HostPatterns");
		
		public static readonly SocialConfiguration MigrationMigratingMessage = 
			Migration365.PropCreate("MigratingMessage");
		
		public static readonly SocialConfiguration MigrationSuccessMessage = 
			Migration365.PropCreate("SuccessMessage");
		
		public static readonly SocialConfiguration MigrationNoChangeMessage = 
			Migration365.PropCreate("NoChangeMessage");
		
		public static readonly SocialConfiguration MigrationErrorMessage = 
			Migration365.PropCreate("ErrorMessage");
		
		/// <summary>
		/// The only Migration entry given a value: 1, as a long.
		/// </summary>
		public static readonly SocialConfiguration MigrationErrorPeriod = 
			Migration365.PropCreate("ErrorPeriod", 1L);

		public static readonly SocialConfiguration SupportRecommendedLocations =
			Create("SupportRecommendedLocations", true)
			    .Cache();

		public static readonly SocialConfiguration MySiteHostMapping =
			Create("MySiteHostMapping");

		public static readonly SocialConfiguration HideSocialFromNavigation =
			Create("HideSocialFromNavigation")
				.Cache();
	}

}
