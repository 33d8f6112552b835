using System;
using java.util.logging;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.swt.graphics;
using java.io;
using org.eclipse.jface.resource;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.configurations;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.utils;
using com.daltedor.sharepoint.sidebar.adapters;

namespace com.daltedor.sharepoint.sidebar.social
{
    public class UserProfileHelper
    {
        public enum CacheRefreshLevel
        {
            OnlyCached,
            CachedSameHost,
            None,
            RefreshOnError,
            UserRefresh,
            iuf = OnlyCached,
            iug = CachedSameHost,
            iuh = None,
            iui = RefreshOnError,
            iuj = UserRefresh,
            // Every cached level refreshed: the user-requested refresh.
            All = UserRefresh,
            // Connect when nothing is cached, keep a cached failure (the mail links and folder checks).
            FromSiteOnly = None,
            CACHE_REFRESH_LEVEL_USER_TREE_CAHCE = None,
            // Retry a cached failure (the access checks and the location pickers).
            REFRESH_CACHE_UNTIL_MAX_RETRIES = RefreshOnError,
            OnContentSiteLevel = RefreshOnError,
            // The location managers: a retry after an error drops the failed entry, otherwise the cached one is reused.
            Full = RefreshOnError,
            IfNotUpdatedRecently = None,
            // The external tabs: a user refresh looks the social site up again, other refreshes use the cache.
            SITE_LOOKUP = UserRefresh,
            SOFT = None
        }

        public const string UserRefreshKey = "com.daltedor.sharepoint.social.UserRefresh";
        private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<UserProfileHelper>.Value.getName());
        private static UserProfilesCacheManager _cachedProfiles = new UserProfilesCacheManager();

        #region Profile picrure async loader

        public static void loadProfilePictureAsync(IDownloader downloader, org.eclipse.swt.widgets.Label targetControl, int width, int height)
        {
            loadProfilePictureAsync(downloader, targetControl, width, height, null);
        }

        public static void loadProfilePictureAsync(IDownloader downloader, org.eclipse.swt.widgets.Label targetControl, int width, int height, org.eclipse.swt.graphics.Image loadingImage)
        {
            org.eclipse.swt.graphics.Image cached = PictureCache.loadImage(downloader, width, height);
            if (cached != null)
            {
                targetControl.setImage(cached);
                JUIUtil.ensureDisposed(targetControl, cached);
                if (null != loadingImage)
                {
                    loadingImage.dispose();
                }
                return;
            }

            org.eclipse.swt.graphics.Image loading = loadingImage == null ?
                PictureCache.getNoPersonPicture(downloader == null ? "NoPerson" : downloader.getDefaultResourceId(), width, height) :
                JUIUtil.createScaledImage(loadingImage, width, height);

            if (null != loadingImage && loadingImage != loading)
            {
                loadingImage.dispose();
            }

            targetControl.setImage(loading);
            new JobImpl(true, downloader, width, height, targetControl, loading).schedule();
        }

        private class JobImpl : SecondJob
        {
            IDownloader downloader;
            int width;
            int height;
            Label targetControl;
            Image loadingImage;


            protected internal override void run()
            {
                Image temp = createPicture(downloader, width, height);
                JUIUtil.asyncExec(new RunnableImpl(this, targetControl, temp, loadingImage));
            }

            private class RunnableImpl : java.lang.Object, java.lang.Runnable
            {
                private org.eclipse.swt.widgets.Label targetControl;
                private org.eclipse.swt.graphics.Image temp;
                private org.eclipse.swt.graphics.Image loadingImage;
                internal JobImpl _parent;

                public RunnableImpl(JobImpl parent, Label targetControl, Image temp, Image loadingImage)
                {
                    _parent = parent;
                    this.targetControl = targetControl;
                    this.temp = temp;
                    this.loadingImage = loadingImage;
                }

                public void run()
                {
                    if (!targetControl.isDisposed() && temp != null)
                    {
                        targetControl.setImage(temp);
                        JUIUtil.ensureDisposed(targetControl, temp);
                        if (loadingImage != null)
                        {
                            loadingImage.dispose();
                        }
                        JUIUtil.redraw(targetControl, false);
                    }
                    else
                    {
                        if (temp != null)
                        {
                            temp.dispose();
                        }
                    }
                    if (targetControl.isDisposed())
                        loadingImage.dispose();
                    else
                        JUIUtil.ensureDisposed(targetControl, loadingImage);
                }


            }

            public JobImpl(bool system, IDownloader downloader, int width, int height, Label targetControl, Image loadingImage)
                : base(system)
            {
                this.downloader = downloader;
                this.width = width;
                this.height = height;
                this.targetControl = targetControl;
                this.loadingImage = loadingImage;
            }
        }



        #endregion

        #region Downloader
        public static IDownloader getDownloader(UserProfile2 profile)
        {
            if (null == profile || null == profile.getSite())
            {
                return null;
            }
            return new ProfileDownloader(profile);
        }

        private class ProfileDownloader : java.lang.Object, IDownloader
        {
            private UserProfile2 profile;

            public ProfileDownloader(UserProfile2 profile)
            {
                this.profile = profile;
            }

            public string getUrl()
            {
                UserProperty property = profile.getProperty("PictureURL");
                return property == null ? null : (string)property.getValue();
            }

            public string downloadToFile()
            {
                return downloadImageToTemp(profile.getSite(), getUrl());
            }

            public string getDefaultResourceId()
            {
                return "NoPerson";
            }

            public string getUniqueId()
            {
                return profile.getSite().getId() + "_" + profile.getAccountName();
            }
        }

        /**
         * Copies the picture to a temporary file.
         * UNC paths are copied directly, other URLs are downloaded from the given site.
         * @param site          The site from which to download the picture
         * @param pictureURL    The URL of the picture
         * @return              The path of the temporary file, or null on failure
         */
        public static string downloadImageToTemp(ContentSite site, string pictureURL)
        {
            string result = null;
            try
            {
                if (pictureURL.StartsWith("\\\\", StringComparison.Ordinal))
                {
                    java.io.FileInputStream input = null;
                    java.io.FileOutputStream output = null;
                    try
                    {
                        input = new java.io.FileInputStream(new java.io.File(pictureURL));
                        java.io.File tempFile = java.io.File.createTempFile("card", guessFileExtension(pictureURL));
                        output = new java.io.FileOutputStream(tempFile);
                        byte[] buffer = new byte[4096];
                        int read;
                        while ((read = input.read(buffer)) != -1)
                        {
                            output.write(buffer, 0, read);
                        }
                        result = tempFile.getAbsolutePath();
                    }
                    finally
                    {
                        try
                        {
                            if (null != input)
                            {
                                input.close();
                            }
                            if (null != output)
                            {
                                output.close();
                            }
                        }
                        catch (java.io.IOException)
                        {
                        }
                    }
                }
                else
                {
                    byte[] bytes = site.downloadURL(pictureURL);
                    if (bytes != null && bytes.Length > 0)
                    {
                        java.io.File tempFile = java.io.File.createTempFile("card", guessFileExtension(pictureURL));
                        java.io.FileOutputStream output = new java.io.FileOutputStream(tempFile);
                        try
                        {
                            output.write(bytes);
                            result = tempFile.getAbsolutePath();
                        }
                        finally
                        {
                            output.close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.log(Level.SEVERE, "downloadImageToTemp failed. Picture url is " + pictureURL, e);
            }
            return result;
        }

        internal class GeneralProfileUrlResolver : java.lang.Object
        {
            private string _lastSocialServer = null;
            private static java.util.Map _mySiteURLs = java.util.Collections.synchronizedMap(new java.util.HashMap());
            private string _urlTemplate = null;

            public static bool isMySiteURL(string url)
            {
                url = JTextUtil.toLower(JFileUtil.removeTrailingSlash(url));
                return _mySiteURLs.containsKey(url);
            }

            public string getMySiteUrl(UserProfile2 profile)
            {
                if (com.daltedor.configurations.SocialConfiguration.ShowMySite.isFalse())
                {
                    return null;
                }

                if (null == profile || null == profile.getProperty("PersonalSpace") || null == profile.getSite())
                {
                    return null;
                }

                ContentSite socialSite = profile.getSite();
                string url = JWebUtil.getTopLevelSiteURL(socialSite.getUrl());
                if (null == url ||
                    JTextUtil.isFalse(socialSite, "config.site.SupportsMySite"))
                {
                    //no mySite url for that site
                    return null;
                }

                string mySiteHost = MySiteHostMapping.getMySiteHostMapping().getMySiteHost(url);
                if (false == string.Equals(mySiteHost, url, StringComparison.OrdinalIgnoreCase))
                {
                    ISiteConfiguration serverConfig = UserProfileHelper.getSocialServerConfiguration();
                    if (null == serverConfig)
                    {
                        return null;
                    }
                    // clone site configuration
                    serverConfig = (ISiteConfiguration)serverConfig.clone();
                    serverConfig.setUrl(mySiteHost);
                    serverConfig.setAnyOneDriveSite();

                    try
                    {
                        if (null != getSiteForConfig(serverConfig))
                        {
                            socialSite = getSiteForConfig(serverConfig);
                            if (MySiteHostMapping.getMySiteHostMapping().useMyServerProfileForMySiteURLKey())
                            {
                                string accountName = getUserFromAccount(profile.getAccountName());
                                UserProfile2 userProfile = getProfileByUserName(accountName, serverConfig, false, true);
                                if (null != userProfile && null != userProfile.getProperty("PersonalSpace"))
                                {
                                    profile = userProfile;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.log(Level.SEVERE, "Failed querying custom my site.", ex);
                    }
                }

                string mySiteUrl = JFileUtil.removeTrailingSlash(mySiteHost + profile.getProperty("PersonalSpace").getValue());
                mySiteUrl = JTextUtil.toLower(mySiteUrl);

                //check if the url exists in the map. No need to test twice same URL
                string val = ((string)_mySiteURLs.get(mySiteUrl));
                if (null == val)
                {
                    val = probeUrl(socialSite, mySiteUrl, profile);
                    _mySiteURLs.put(mySiteUrl, val);
                }

                if (false == JTextUtil.notEmpty(val))
                {
                    return null;
                }
                return mySiteUrl;
            }
        }

        internal class PictureCache
        {
            private static string DIR_PREFIX = JUIUtil.EMBEDDED_WINDOW ? "obvaro-pic-temp" : "spin-pic-temp";

            private static java.io.File _currentDirectory;


            static PictureCache()
            {
                Logger LOGGER = Logger.getLogger(ikvm.@internal.ClassLiteral<PictureCache>.Value.getName());

                //cleanup old pictures, from previous runs
                java.io.File tempRoot = new java.io.File(java.lang.System.getProperty("java.io.tmpdir"), DIR_PREFIX);
                try
                {
                    java.io.File[] dirs = tempRoot.listFiles();
                    if (null != dirs)
                    {
                        foreach (java.io.File dir in dirs)
                        {
                            java.io.File[] files = dir.listFiles();
                            if (null != files)
                            {
                                foreach (java.io.File file in files)
                                {
                                    file.delete();
                                }
                            }
                            dir.delete();
                        }
                    }
                }
                catch (Exception e)
                {
                    LOGGER.log(Level.SEVERE, "Exception during PictureCache cleanup", e);
                }

                //create new folder for our pics
                _currentDirectory = new java.io.File(tempRoot, java.lang.Long.toString(new java.util.Date().getTime()));
                _currentDirectory.mkdirs();
            }

            private PictureCache()
            {
            }

            /**
             * Downloads the image saves it and returns an Image instance.<br>
             * The method checks to see if the picture was downloaded before, and uses a cached version if available.
             * @param downloader            Downloads the picture and gives the unique id used for caching
             * @param width                 Width of the picture.  Picures will be resized if necessary.
             * @param height                Height of the picture.  Picures will be resized if necessary.
             * @return                      An Image instance of the downloaded picture.
             */
            public static Image createPicture(IDownloader downloader, int width, int height)
            {
                Image result = loadImage(downloader, width, height);

                string imageKey = null;
                if (null == result && null != downloader.getUrl())
                {
                    result = createPictureInternal(downloader, width, height);
                    imageKey = createImageKey(downloader, width, height);
                }

                if (null != result)
                {
                    saveImage(imageKey, width, height, result);
                }

                return result;
            }

            internal static Image loadImage(IDownloader downloader, int width, int height)
            {
                Image result = null;
                if (null != downloader)
                {
                    result = loadImage(createImageKey(downloader, width, height));
                }
                return result;
            }

            private static Image createPictureInternal(IDownloader downloader, int width, int height)
            {
                Image result = null;

                string pictureURL = downloader.getUrl();
                if (JTextUtil.notEmpty(pictureURL))
                {
                    try
                    {
                        Log.fine(JTextUtil.format("Downloading image {0}", pictureURL));
                        string downloadedFile = downloader.downloadToFile();
                        if (JTextUtil.notEmpty(downloadedFile))
                        {
                            result = JUIUtil.createScaledImageDescriptor(ImageDescriptor.createFromFile(null, downloadedFile)).createImage();
                            new java.io.File(downloadedFile).delete();
                        }
                    }
                    catch (Exception e)
                    {
                        Log.log(Level.SEVERE, "getPictureInternal failed", e);
                    }
                }

                if (null != result)
                    if (result.getBounds().width != width || result.getBounds().height != height)
                    {
                        Image original = result;
                        result = JUIUtil.createScaledImage(result.getImageData(), width, height);
                        original.dispose();
                    }

                return result;
            }

            private static string createImageKey(IDownloader downloader, int width, int height)
            {
                string uniqueId = downloader.getUniqueId();
                Log.fine("createImageKey = " + uniqueId);
                return Utils.URLEncode(JTextUtil.format("{0}_{1}_{2}_{3}", uniqueId, java.lang.Integer.valueOf(width), java.lang.Integer.valueOf(height), ".jpg"));
            }

            private static void saveImage(string imageKey, int width, int height, Image image)
            {
                if (null == image || null == imageKey)
                {
                    return;
                }

                lock (typeof(PictureCache))
                {
                    if (_currentDirectory.exists())
                    {

                        java.io.File picFile = new java.io.File(_currentDirectory, imageKey);

                        if (false == picFile.exists())
                        {
                            ImageLoader loader = new ImageLoader();
                            loader.data = new ImageData[] { image.getImageData() };
                            loader.save(picFile.getAbsolutePath(), org.eclipse.swt.SWT.IMAGE_PNG);
                        }
                    }
                }
            }

            private static Image loadImage(string key)
            {
                if (_currentDirectory.exists())
                {

                    java.io.File picFile = new java.io.File(_currentDirectory, key);

                    if (picFile.exists())
                    {
                        lock (typeof(PictureCache))
                        {
                            return new Image(Display.getDefault(), picFile.getAbsolutePath());
                        }
                    }
                }

                return null;
            }

            private static string getNoPersonImageKey(string imageKey, int width, int height)
            {
                string server = "SharePoint";
                if (getSocialServerConfiguration() != null)
                {
                    server = getSocialServerConfiguration().getServerType();
                }
                return "noperson_" + server + "_" + width + "_" + height + ".jpg";
            }

            /**
             * API for returning default person picture
             * The person picture resource is scaled to the given width and height
             */
            internal static Image getNoPersonPicture(string imageKey, int width, int height)
            {
                string imageKeyNew = getNoPersonImageKey(imageKey, width, height);
                Image image = loadImage(imageKeyNew);
                if (null == image)
                {
                    // save image in cache
                    image = JUIUtil.createScaledImage(SocialProvider.getImage(imageKey), width, height);
                    saveImage(imageKeyNew, width, height, image);
                }
                return image;
            }
        }
        #endregion

        #region Public Methods
        public static ContentSite getSiteForConfig(ISiteConfiguration config, CacheRefreshLevel cacheRefresh, bool throwOnError)
        {
            UserProfilesCache cache = _cachedProfiles.getCacheForServer(config, false, cacheRefresh, throwOnError);
            return cache == null ? null : cache.getSite();
        }

        /// <summary>
        /// Gets the social server type as a displayable string.
        /// </summary>
        /// <returns></returns>
        public static string getSocialServerTypeDisplayName()
        {
            return getSocialServerFactory() == null ? "" : getSocialServerFactory().getDisplayName();

        }

        public static UserProfile2 getProfileByUserName(string userName, bool newProfile)
        {
            return getProfileByUserName(userName, newProfile, false);
        }

        public static UserProfile2 getProfileByUserName(string userName)
        {
            return getProfileByUserName(userName, false);
        }

        /**
         * This method is used for read only purpose, thus the configuration doesn't need to contain the credentials.
         * 
         * @return
         */
        public static ISiteConfiguration getSocialServerConfiguration()
        {
            return getSocialServerConfiguration(false, false, null);
        }

        public static ISiteConfiguration getSocialServerConfiguration(bool edit, bool userRefresh, Shell shell)
        {
            return SiteHelper.createSocialServerConfiguration(edit, userRefresh, shell);
        }

        public static bool isSocialServerEmailHidden()
        {
            ISiteConfiguration config = getSocialServerConfiguration();
            return config != null && config.isEmailHidden();
        }

        /**
         * Answers true if we could connect to the social server and login
         * We don't ask for login here - if you called this yourself - you need to use the loginLevel NoWindow
         * 
         * @return
         */
        public static bool isSocialServerConnected()
        {
            return _cachedProfiles.isSocialServerConnected();
        }

        /// <summary>
        /// Get the social site.
        /// </summary>
        /// <returns></returns>
        public static ContentSite getSocialSite()
        {
            return getSocialSite(CacheRefreshLevel.None);
        }

        /**
         * Returns or creates a valid cached instance of {@link UserProfilesCache} for the given {@link ISiteConfiguration}<br>
         * 
         * @param serverConfig	A site configuration of a social X site.
         * @param refreshLevel	Cache refresh level. Use <code>getCacheForServer(serverConfig)</code> for default settings.
         * @return				The cache object. May be <code>null</code> if a valid cache doesn't exist.
         */
        public static UserProfilesCache getCacheForServer(ISiteConfiguration serverConfig, CacheRefreshLevel refreshLevel)
        {
            return _cachedProfiles.getCacheForServer(serverConfig, refreshLevel);
        }

        public static UserProfilesCache getCacheForServer(ISiteConfiguration serverConfig)
        {
            return getCacheForServer(serverConfig, CacheRefreshLevel.None);
        }

        public static void setCacheForServer(ISiteConfiguration serverConfig, ContentSite site)
        {
            _cachedProfiles.setServerCache(serverConfig, site);
        }

        public static bool isMySiteURL(string url)
        {
            return GeneralProfileUrlResolver.isMySiteURL(url);
        }

        public static void clearCache()
        {
            _cachedProfiles.clearCache();
        }

        #region Site Methods
        /**
         * Returns a social site for the given configuration.<br>
         * Does not force reloading of the cached data.
         * If a cached social site profile exists and it is for the same social server host - will return it. Otherwise
         * it will preform a login to the social server and return it
         * @param config		The site configuration that points to a social site
         * @return				The social server site
         */
        public static ContentSite getSiteForConfig(ISiteConfiguration config)
        {
            return getSiteForConfig(config, CacheRefreshLevel.None, false);
        }

        /**
         * Returns my site URL if configured to use My-Site, or null if not.
         */
        public static string getMySiteUrl()
        {
            //This function needs to do a webservices lookup & cache the result in UserProfileHelper for all IXXXSubject classes
            ISiteConfiguration serverConfig = UserProfileHelper.getSocialServerConfiguration();
            if (serverConfig == null || false == SiteHelper.hasCredentials(serverConfig))
            {
                return null;
            }

            string mySiteUrl = ISiteConfiguration.Properties.PROP_MY_SITE.getString(serverConfig);

            if ("None".Equals(mySiteUrl))
            {
                return null;
            }
            else if (mySiteUrl != null && mySiteUrl.IndexOf(';') > 0)
            {
                // the URL is saved in format "logged-in-username;MYSITE_URL"
                return mySiteUrl.Split(';')[1];
            }
            else
            {
                getSocialSite();
                UserProfile2 profile = getCurrentSocialUser();
                if (null == profile)
                {
                    return null;
                }

                mySiteUrl = getMySiteUrl(profile);
                string originalUrlKey = ISiteConfiguration.Properties.PROP_MY_SITE.getString(serverConfig);
                string userName = serverConfig.getActualUsername();
                ISiteConfiguration.Properties.PROP_MY_SITE.setProperty(serverConfig, mySiteUrl == null ? "None" : userName + ";" + mySiteUrl);
                if (JTextUtil.notEquals(originalUrlKey, ISiteConfiguration.Properties.PROP_MY_SITE.getString(serverConfig)))
                {
                    ExtensionsHelper.getConfigurationProvider().updateSiteConfiguration(serverConfig, true, false, true);
                }

                return mySiteUrl;
            }
        }

        /**
         * Creates a site configuration for the current user's my site, or null if there is none.
         */
        public static ISiteConfiguration createMySiteConfiguration(bool silent)
        {
            ISiteConfiguration socialConfig = getSocialServerConfiguration();
            string mySiteUrl = getMySiteUrl();
            if (socialConfig != null && mySiteUrl == null)
            {
                ISiteConfiguration.Properties.PROP_MY_SITE.setProperty(socialConfig, null);
                mySiteUrl = getMySiteUrl();
            }

            if (mySiteUrl == null)
            {
                return null;
            }

            ISiteConfiguration mySiteConfig = SiteConfiguration.createSiteConfiguration(socialConfig, mySiteUrl, getMySiteDisplayName(socialConfig));
            mySiteConfig.setAnyOneDriveSite();
            ISiteConfiguration.Properties.IsMySite.setProperty(mySiteConfig, "true");
            return mySiteConfig;
        }
        #endregion

        #region Social Server host
        public static bool noSocialServer()
        {
            return JTextUtil.IsNullOrEmpty(getSocialServerUrl());
        }

        /// <summary>
        /// Return the string type of the social server (LotusConnections, Facebook, etc.)
        /// </summary>
        /// <returns></returns>
        public static string getSocialServerType()
        {
            return getSocialServerFactory() == null ? "" : getSocialServerFactory().getServerType();
        }

        public static string getSocialServerUrl()
        {
            return SiteHelper.getSocialServerUrl();
        }
        #endregion

        /**
        * Answers true if we can tell that the social server was cached (successful login)
        * 
        * @return
        */
        public static bool isSocialServerCached()
        {
            return _cachedProfiles.isSocialServerCached();
        }

        public static UserProfile2 createUserProfile(UserProperties profile)
        {
            return profile == null ? null : new UserProfile2(profile);
        }

        /// <summary>
        /// Answers true if UserProfile was sent from the social site
        /// </summary>
        /// <param name="prof"></param>
        /// <returns></returns>
        public static bool fromSocialSite(UserProfile2 prof)
        {
            if (prof == null)
                return false;

            UserProfilesCache cache = getSocialServerCache();
            if (prof.getSite() == null)
                return false;
            return cache != null && fromSite(cache.getSite(), prof);

        }

        public static bool fromSocialSite(UserProperties prof)
        {
            return fromSocialSite(createUserProfile(prof));
        }

        /// <summary>
        /// Answers true if UserProfile was sent from the connections site
        /// </summary>
        /// <param name="prof"></param>
        /// <returns></returns>
        public static bool fromSite(ContentSite site, UserProfile2 prof)
        {
            if (prof.getSite() != null)
            {
                if (string.Equals(prof.getSite().getRootSite().getUrl(), site.getRootSite().getUrl(), StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;

        }

        public static object parseUpdateDate(string dateString)
        {
            //this if filters invalid dates in IE 
            int index = JTextUtil.toLower(dateString).IndexOf('t');
            if (index != -1)
            {
                int timeZoneOffset = dateString.IndexOf('+');
                if (timeZoneOffset == -1 || timeZoneOffset < index)
                {
                    timeZoneOffset = dateString.LastIndexOf('-');
                }
                if (timeZoneOffset > index)
                {
                    dateString = dateString.Substring(0, timeZoneOffset);
                }
            }

            return Utils.parseDateTime(dateString, true);
        }

        public static bool noSocial(string socialServer)
        {
            return (JTextUtil.IsNullOrEmpty(socialServer) || "None".Equals(socialServer)) ? true : false;
        }
        public static string getUserPrincipalNameFromAccountName(string accountName)
        {
            if (JTextUtil.notEmpty(accountName) && accountName.Contains("|"))
            {
                //remove claims...
                string[] splits = accountName.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                return splits[splits.Length - 1];
            }
            return accountName;
        }

        public static UserProfilesCache getSocialServerCache(bool forceCacheRefresh)
        {
            return getSocialServerCache(forceCacheRefresh ? CacheRefreshLevel.UserRefresh : CacheRefreshLevel.None);
        }

        public static UserProfilesCache getSocialServerCache()
        {
            return getSocialServerCache(CacheRefreshLevel.None);
        }

        public static Image createPicture(IDownloader downloader, int width, int height)
        {
            return downloader == null ? null : PictureCache.createPicture(downloader, width, height);
        }


        private static string guessFileExtension(string url)
        {
            int index = url.LastIndexOf('.');
            int sep = url.LastIndexOf('/');
            if (index >= 0 && url.IndexOf('?') < 0 && sep < index)
            {
                return url.Substring(index);
            }
            return ".gif";
        }

        public static ContentSiteFactory getSocialServerFactory()
        {
            ISiteConfiguration defaultConfig = getSocialServerConfiguration();
            if (defaultConfig != null)
            {
                ContentSiteFactory factory = ContentSiteConnection.getFactory(defaultConfig.getServerType());
                if (factory != null)
                {
                    return factory;
                }
            }

            if (_defaultSocialServerFactory != null)
            {
                return _defaultSocialServerFactory;
            }

            ContentSiteFactory lotusFactory = ContentSiteConnection.getFactory("LotusConnections");
            if (lotusFactory != null)
            {
                return _defaultSocialServerFactory = lotusFactory;
            }

            return _defaultSocialServerFactory = ContentSiteConnection.getFactory("SharePoint");
        }

        private static ContentSiteFactory _defaultSocialServerFactory;

        /**
        * Create a map of parameters to be sent to a personal page URL.
        * Default is ProfilePage or OrgChartPage.
        * @param profile
        */
        public static java.util.Map generatePersonalPageUrlParams(UserProfile2 profile)
        {
            java.util.HashMap urlVarMap = new java.util.HashMap();

            ContentSite socialSite = getSocialSite();
            urlVarMap.put(SOCIAL_SITE, socialSite == null ? null : JWebUtil.getTopLevelSiteURL(socialSite.getAccessUrl()));
            urlVarMap.put(PERSONAL_SITE, getMySiteBaseUrl(profile));
            urlVarMap.put(ACCOUNT_NAME, (string)Utils.URLEncode(profile.getAccountName()));
            return urlVarMap;
        }
        private const string SOCIAL_SITE = "social_site_host";
        private const string PERSONAL_SITE = "personal_site_host";
        private const string ACCOUNT_NAME = "account_name";



        /// <summary>
        /// Answers the url in the general profile property
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public static string getGeneralProfileUrl(UserProfile2 profile)
        {
            if (profile == null)
            {
                return null;
            }

            UserProperty up = profile.getProperty("ProfileUrl");
            if (up == null)
            {
                return null;
            }
            return (string)up.getValue();
        }

        public static string getMySiteUrl(UserProfile2 profile)
        {
            profile = getFullProfile(profile, false);
            return _generalProfileUrlResolver.getMySiteUrl(profile);
        }

        /**
         * Returns the my site host for the site of the given profile, or null if the site has no my site.
         */
        public static string getMySiteBaseUrl(UserProfile2 profile)
        {
            ContentSite site = profile.getSite();
            string url = site == null ? null : JWebUtil.getTopLevelSiteURL(site.getUrl());
            if (null == url || JTextUtil.isFalse(site, "config.site.SupportsMySite"))
            {
                return null;
            }
            return MySiteHostMapping.getMySiteHostMapping().getMySiteHost(url);
        }

        private static string getMySiteDisplayName(ISiteConfiguration config)
        {
            return ISiteConfiguration.Properties.PROP_CUSTOM_BRANDING.isTrue(config) ?
                ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getPersonalSite() :
                SideBarMessages.MySite;
        }

        public static UserProfile2 getFullProfile(UserProfile2 profile, bool newProfile)
        {
            if (null == profile)
            {
                return null;
            }
            string accountName = profile.getAccountName();

            return (JTextUtil.notEmpty(accountName) && fromSocialSite(profile)) ? getProfileByUserName(accountName, newProfile) : getProfileByEmail(profile.getEMail(), newProfile);
        }

        /**
         * This function resolves the passed {@link UserProfile2} Object
         * This function first checks if the profile given is not null
         * Than it uses the {@link getFullProfile} function to get the full profile valid for this site
         * If no full profile object was returned at the end the function uses the original profile object
         * If after these escaping clauses we have a profile object then we call the {@link resolve} function
         * for this profile and merge it with the mail contact of the same e-mail, if any.
         *
         * @param profile The UserProfile2 object which we want to resolve
         * @param newProfile Get a new profile object or a cached one..
         * 
         * @return
         */
        public static UserProfile2 resolveFullProfile(UserProfile2 profile, bool newProfile)
        {
            UserProfile2 fullProfile = getFullProfile(profile, newProfile);
            if (fullProfile == null)
            {
                fullProfile = profile;
            }

            if (null != fullProfile)
            {
                fullProfile.resolve();

                MailProvider mailProvider = (MailProvider)IServiceRegistry.instance.getGlobalService(ikvm.@internal.ClassLiteral<MailProvider>.Value);

                string email = fullProfile.getEMail();
                if (JTextUtil.notEmpty(email) && null != mailProvider)
                {
                    UserProfile2 emailProfile = mailProvider.getContact(email);
                    if (null != emailProfile)
                    {
                        fullProfile = UserProfile2.merge(fullProfile, emailProfile);
                    }
                }
            }

            return fullProfile;
        }

        public static UserProfile2 resolveFullProfile(UserProfile2 profile)
        {
            return resolveFullProfile(profile, false);
        }

        public static UserProfile2 resolveFullProfile(UserProperties info)
        {
            return resolveFullProfile(createUserProfile(info));
        }

        public static UserProfile2 getProfileByEmail(string email, bool newProfile)
        {
            Log.fine(JTextUtil.format("UserProfileHelper:getProfileByEmail - email={0}", email));

            if (JTextUtil.IsNullOrEmpty(email))
            {
                return null;
            }

            UserProfile2[] profile = new UserProfile2[1];
            JUIUtil.execJob(new ProfileByEmailJob(true, profile, email, newProfile));
            return logUserProfileResult(profile[0]);
        }

        private class ProfileByEmailJob : SecondJob
        {
            private UserProfile2[] profile;
            private string email;
            private bool newProfile;

            public ProfileByEmailJob(bool system, UserProfile2[] profile, string email, bool newProfile)
                : base(system)
            {
                this.profile = profile;
                this.email = email;
                this.newProfile = newProfile;
            }

            protected internal override void run()
            {
                UserProfilesCache cache = getSocialServerCache();
                if (null != cache)
                {
                    profile[0] = cache.getFullProfileByEmail(email, newProfile);
                }
            }
        }

        #region Site retrieval
        public static ContentSite getSocialSite(CacheRefreshLevel refLevel)
        {
            UserProfilesCache cache = getSocialServerCache(refLevel);
            return cache == null ? null : cache.getSite();
        }

        public static UserProfilesCache getSocialServerCache(CacheRefreshLevel refreshLevel)
        {
            UserProfilesCache cache = getCacheForServer(getSocialServerConfiguration(), refreshLevel);

            if (cache == null || cache.getSite() == null)
            {
                return null;
            }

            return cache;
        }

        /**
         * Attempts to login to the social server and initializes the social data<br>
         * 
         * Do not run this method in the UI thread!
         * 
         * @return  The social server site, or null if not available
         */
        public static ContentSite initSocialSites()
        {
            return initSocialSites(CacheRefreshLevel.None);
        }

        public static ContentSite initSocialSites(CacheRefreshLevel refreshLevel)
        {
            UserProfilesCache cache = getSocialServerCache(refreshLevel);

            if (cache != null && cache.getSite() != null)
            {
                if (cache.getColleaguesManager() != null && needsColleaguesManager())
                {
                    // initialize colleagues, there were bugs with lazy initialization, and this is needed for colleagues viewpart
                    cache.getColleaguesManager().getColleagues(false);
                }
                SiteHelper.getUnfilteredFollowedSites(cache.getSite(), false);
                if (cache.setSocialInialized())
                {
                    new Job(true).schedule();
                }
            }

            return cache == null ? null : cache.getSite();
        }
        #endregion

        private static bool needsColleaguesManager()
        {
            return com.daltedor.configurations.SocialConfiguration.EnablePeopleViews.isTrue() || SocialProvider.SHOW_REPORTTOS.isTrue();
        }

        private class Job : SecondJob
        {
            public Job(bool system)
                : base(system)
            {
            }

            protected internal override void run()
            {
                getMySiteUrl();
            }
        }

        private static UserProfile2 logUserProfileResult(UserProfile2 result)
        {
            if (null == result)
            {
                Log.fine(JTextUtil.format("UserProfileHelper:getProfileByUserName - profile is empty, not resolved"));
            }
            else
            {
                Log.fine(JTextUtil.format("serProfileHelper:getProfileByUserName - profile resolved: displayName={0}, email={1}, accountName={2}", result.getDisplayName(), result.getEMail(), result.getAccountName()));
            }

            return result;
        }

        public static UserProfile2 getProfileByUserName(string userName, bool newProfile, bool silent)
        {
            Log.fine(JTextUtil.format("UserProfileHelper:getProfileByUserName - userName={0} silent={1}", userName, java.lang.Boolean.valueOf(silent)));

            UserProfile2 result = logUserProfileResult(getProfileByUserName(userName, getSocialServerConfiguration(), newProfile, silent));

            return result;
        }

        public static UserProfile2 getProfileByUserName(string userName, ISiteConfiguration siteConfig, bool newProfile, bool silent)
        {
            UserProfile2[] profile = new UserProfile2[1];
            JUIUtil.execJob(new ProfileByUsernameJob(true, siteConfig, silent, profile, userName, newProfile));
            return profile[0];
        }

        private class ProfileByUsernameJob : SecondJob
        {
            private ISiteConfiguration siteConfig;
            private bool silent;
            private UserProfile2[] profile;
            private string userName;
            private bool newProfile;

            public ProfileByUsernameJob(bool system, ISiteConfiguration siteConfig, bool silent, UserProfile2[] profile, string userName, bool newProfile)
                : base(system)
            {
                this.siteConfig = siteConfig;
                this.silent = silent;
                this.profile = profile;
                this.userName = userName;
                this.newProfile = newProfile;
            }

            protected internal override void run()
            {
                UserProfilesCache cache = _cachedProfiles.getCacheForServer(siteConfig, silent, UserProfileHelper.CacheRefreshLevel.None, false);
                if (null != cache && null != cache.getSite())
                {
                    profile[0] = cache.getFullProfileByName(userName, newProfile);
                }
            }
        }

        /**
         * Returns the profile of the user logged in to the social site
         * 
         * @return
         */
        public static UserProfile2 getCurrentSocialUser()
        {
            ContentSite socialServerSite = getSocialSite();
            if (null != socialServerSite && null != socialServerSite.getUserProfileManager())
            {
                return createUserProfile(socialServerSite.getUserProfileManager().getCurrentUser());
            }

            return null;
        }

        public static string getCurrentSocialUserName()
        {
            UserProfile2 profile = getCurrentSocialUser();
            return profile == null ? "" : profile.getDisplayName();
        }

        /**
         * Checks if a site is an Extended Social Server by checking
         * the extended social server property of the profile's site
         * @param profile
         * @return 
         */
        public static bool isExtendedSocialServer(UserProfile2 profile)
        {
            return profile != null && JTextUtil.isTrue(profile.getSite(), "site.SupportsExtendedSocialServer");
        }

        public static UserProfile2 getProfileByEmail(string email)
        {
            return getProfileByEmail(email, false);
        }
        #region Client utils
        public static string getOrgChartUrl(UserProfile2 profile)
        {
            string customURL = com.daltedor.configurations.SocialConfiguration.CustomizedOrganizationPage.getValue();
            if (null != customURL)
            {
                return JTextUtil.formatUrl(customURL, generatePersonalPageUrlParams(profile));
            }

            //page is for social site, if user is not from social site, do not resolve to social URL
            if (false == fromSocialSite(profile))
            {
                return null;
            }

            /*
             * For org chart we are using a different formula then site.url + user accountname
             * The site url would be .../sites/john (in case we support my-site), so we assume the actual site is located at the root
             * We are not using the site url of the user profile, because the site might reside at my-site location (i.e. sites/john )
             *
             */
            string serverUrl = JFileUtil.removeTrailingSlash(JWebUtil.getTopLevelSiteURL(profile.getSite().getUrl()));
            if (null == serverUrl) return null;
            Log.fine("Server url: " + serverUrl);
            string mySite = JFileUtil.removeTrailingSlash(MySiteHostMapping.getMySiteHostMapping().getMySiteHost(serverUrl));
            Log.fine("Server url: " + (mySite != null ? mySite : "NULL"));
            if (String.Equals(serverUrl, mySite, StringComparison.OrdinalIgnoreCase))
            {
                string orgChartURLPrefix = MySiteHostMapping.getMySiteHostMapping().getOrgChartURLPrefix();
                Log.fine("orgChartURLPrefix: " + (orgChartURLPrefix != null ? orgChartURLPrefix : "NULL"));
                if (JTextUtil.notEmpty(orgChartURLPrefix))
                {
                    mySite += JTextUtil.format("/{0}", JFileUtil.removeTrailingSlash(orgChartURLPrefix));
                }
            }

            string escapedAccountName = WebHelpers.EscapeDataStringEx(profile.getAccountName()); 
            return JTextUtil.format("{0}/OrganizationView.aspx?ProfileType=User&accountname={1}", mySite, escapedAccountName);
        }

        /// <summary>
        /// Gets the URL of the user's personal page
        /// where data can be filled: profile, org chart, network, sites and blogs
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public static string getProfileUrlOrPersonalSpace(UserProfile2 profile)
        {
            string customURL = com.daltedor.configurations.SocialConfiguration.CustomizedProfilePage.getValue();
            if (null != customURL)
            {
                return JTextUtil.formatUrl(customURL, generatePersonalPageUrlParams(profile));
            }

            string profileURL = UserProfileHelper.getGeneralProfileUrl(profile);
            return (null != profileURL) ? profileURL : UserProfileHelper.getMySiteUrl(profile);
        }

        /// <summary>
        /// get sites and blog url
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public static string getSitesAndBlogsUrl(UserProfile2 profile)
        {
            string personalSpace = getMySiteUrl(profile);
            if (!JTextUtil.notEmpty(personalSpace))
            {
                return null;
            }
            return JTextUtil.isTrue(profile.getSite(), "PropIsOffice365") ?
                JTextUtil.format("{0}/blog", personalSpace) :
                JTextUtil.format("{0}/_layouts/viewlsts.aspx", personalSpace);
        }
        #endregion

        /**
         * Checks whether the my site URL of a user exists.
         * 
         * This function sends a head request to the my site URL
         * and analyzes the http status code returned:
         * 404 - Not Found, or an unexpected error - the URL is dropped (an empty string is returned)
         * Any other status, including 403 - Forbidden - keeps the URL.
         * 
         * @param site The content site to send the request with
         * @param mySiteUrl The probed url
         * @param profile We need the profile to access each user's login name
         */

        public static string probeUrl(ContentSite site, string mySiteUrl, UserProfile2 profile)
        {
            string[] retVal = new string[] { mySiteUrl };
            JUIUtil.execJob(new JobWithoutReturnValueImpl(false, site, mySiteUrl, profile, retVal));
            return retVal[0];
        }

        private class JobWithoutReturnValueImpl : SecondJob
        {
            private ContentSite site;
            private string mySiteUrl;
            private UserProfile2 profile;
            private string[] retVal;


            public JobWithoutReturnValueImpl(bool system, ContentSite site, string mySiteUrl, UserProfile2 profile, string[] retVal)
                : base(system)
            {
                this.site = site;
                this.mySiteUrl = mySiteUrl;
                this.profile = profile;
                this.retVal = retVal;
            }

            protected internal override void run()
            {
                try
                {
                    site.sendHeadRequest(mySiteUrl);
                }
                catch (Exception e)
                {
                    string user = getUserFromAccount(profile.getAccountName());

                    int status = ExceptionUtils.getStatusCode(e);
                    if (-1 == status)
                    {
                        Log.log(Level.INFO, JTextUtil.format("UserProfileHelper.getMySiteUrl: Unexpected error occirred for user '{0}'.", user), e);
                        retVal[0] = "";
                    }
                    else if (404 == status)
                    {
                        Log.log(Level.INFO, JTextUtil.format("UserProfileHelper.getMySiteUrl: My site for '{0}' doesn't exist.", user));
                        retVal[0] = "";
                    }
                    else if (403 != status)
                    {
                        Log.log(Level.INFO, JTextUtil.format("UserProfileHelper.getMySiteUrl: My site for {0} with status {1} is valid.", user, java.lang.Integer.valueOf(status)));
                    }
                }
            }

        }

        private static string getUserFromAccount(string str)
        {
            int sep = str.IndexOf('\\');
            if (sep >= 0 && sep < str.Length - 1)
            {
                str = str.Substring(sep + 1);
            }
            return str;
        }

        private static GeneralProfileUrlResolver _generalProfileUrlResolver = new GeneralProfileUrlResolver();

        /// <summary>
        /// Updates or adds a user link.
        /// </summary>
        /// <param name="link">
        /// The link.
        /// </param>
        /// <returns>
        /// The new link that holds the id change (if any).
        /// </returns>
        public static ContentLink updateOrAddLink(ContentLink link)
        {
            ContentSite site = getSocialSite();

            if (null == site)
                return null;

            string user = site.getConnectionInfo().getUser();
            return site.getUserProfileManager().updateOrAddLink(user, link);
        }

        /// <summary>
        /// Remove a user link.
        /// </summary>
        /// <param name="id">
        /// The link id (to be removed)
        /// </param>
        public static void removeLink(string id)
        {
            ContentSite site = getSocialSite();

            if (null == site)
                return;

            string user = site.getConnectionInfo().getUser();
            site.getUserProfileManager().removeLink(user, int.Parse(id));
        }

        /// <summary>
        /// Updates the server with users links.
        /// </summary>
        /// <param name="changed">
        /// The changed.
        /// </param>
        /// <param name="removed">
        /// The removed.
        /// </param>
        public static void updateLinks(ContentLink[] changed, string[] removed)
        {
            ContentSite site = getSocialSite();

            if (null == site)
                return;

            string user = site.getConnectionInfo().getUser();
            site.getUserProfileManager().updateServerWithLinks(user, changed, removed);
        }

        /**
         * Open user's site URL in this sidebar
         * 
         * @param URL
         * @param name
         * @param shell 
         */
        public static void openUserSiteInSideBar(string URL, string name, Shell shell)
        {
            SideBarViewPart dccv = null;
            if (!(JUIUtil.EMBEDDED_WINDOW))
            {
                dccv = SideBarViewPart.getMainSidebarView();
            }
            else
            {
                dccv = SideBarViewPart.getSidebarForShell(shell);

            }
            ISiteConfiguration config = SiteConfiguration.createSiteConfiguration(getSocialServerConfiguration(), URL, name);
            config.setAnyOneDriveSite();
            dccv.getUserOperations().navigateToSomeoneDocuments(config, true);
        }

        /**
         * open AddSiteDialog
         * 
         * @param URL
         * @param name
         * @param shell 
         */
        public static void openAddMySiteDialog(string URL, string name, Shell shell)
        {
            ISiteConfiguration existingSiteConfig = SiteHelper.resolveFullUrlConfiguration(URL, true);

            if (null != existingSiteConfig && true == ISiteConfiguration.Properties.PROP_IS_SOCIAL_SERVER.isFalse(existingSiteConfig) && existingSiteConfig.getSiteUrl().Equals(URL, StringComparison.OrdinalIgnoreCase))
            {
                //Edit the URL for the configuration, since we don't have the credentials for the URL we really wanted to add
                AddSiteDialog.editSiteAndUpdate(shell, existingSiteConfig, false);
            }
            else
            {
                ISiteConfiguration socialConf = getSocialServerConfiguration();
                ISiteConfiguration newConf = SiteConfiguration.createSiteConfiguration(socialConf, URL, name);

                // In case this site already exists under a different name, resetting it,
                // so the new name will be added.
                newConf.resetBaseConfiguration();

                SideBarViewPart.addNewSite(newConf, null, shell);
            }
        }
        #endregion

        #region Utils
        /**
    * Check that profiles match - we check various keys apart from display name
    * @param first
    * @param second
    * @return
    */
        public static bool areProfilesMatch(UserProfile2 first, UserProfile2 second)
        {
            if (first == null || second == null)
            {
                return false;
            }
            string firstId, firstAccount, firstEmail;
            firstId = first.getUserId();
            firstAccount = first.getAccountName();
            firstEmail = first.getEMail();

            bool idMatch = JTextUtil.notEmptyEqualsIgnoreCase(firstId, second.getUserId());
            bool accMatch = JTextUtil.notEmptyEqualsIgnoreCase(firstAccount, second.getAccountName());
            bool emailMatch = JTextUtil.notEmptyEqualsIgnoreCase(firstEmail, second.getEMail());
            if (idMatch || accMatch || emailMatch)
                return true;
            return false;
        }
        /**
         * Gets the user name from an account name<br>
         * Works with Lotus Connection, SharePoint 2010, and SharePoint WebServices format<br>
         * 
         * Current rule - take the part after the last '\', then the part after the last '|',
         * then the part before the last '@'
         * @param accountName
         * @return	Returns null if input is null
         */
        public static string getUserNameFromAccountName(string accountName)
        {
            if (accountName == null)
            {
                return null;
            }

            if (accountName.IndexOf('\\') >= 0)
            {
                accountName = accountName.Substring(accountName.LastIndexOf('\\') + 1);
            }
            if (accountName.IndexOf('|') >= 0)
            {
                accountName = accountName.Substring(accountName.LastIndexOf('|') + 1);
            }
            if (accountName.IndexOf('@') >= 0)
            {
                accountName = accountName.Substring(0, accountName.LastIndexOf('@'));
            }

            return accountName;
        }

        #endregion

        #region Images
        /**
         * Returns the default person picture
         * @param width
         * @param height
         * @return
         */
        public static Image getNoPersonPicture(int width, int height)
        {
            return PictureCache.getNoPersonPicture("NoPerson", width, height);
        }
        #endregion

        /**
    * Opens the URL in the user's preferred web browser
    * This method checks to see if we're in embedded mode
    * In embedded mode we don't have access to the main browser
    * 
    * Use this instad of org.eclipse.ui.browser.IWorkbenchBrowserSupport.openURL().
    *
    * @param URL
    */
        public static void openInBrowser(string URL)
        {
            if (JTextUtil.IsNullOrEmpty(URL))
            {
                return;
            }

            WebUtils.browseTo(URL, null, Log);
        }
    }
}
