namespace com.daltedor.sharepoint.sidebar
{
    using com.daltedor.common;
    using com.daltedor.common.collections;
    using com.daltedor.contentlibrary;
    using com.daltedor.contentlibrary.syncoffline;
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.sharepoint.sidebar.favorites;
    using org.eclipse.jface.resource;
    using org.eclipse.swt.layout;
    using org.eclipse.swt.widgets;
    using System;
    using System.Runtime.Serialization;
    using System.Security;

    public partial class SiteHelper : java.lang.Object
    {
        internal partial class SerializableFavorite : java.lang.Object, java.io.Serializable.__Interface, IFavorite.WithAltServerTypeDisplayName, IFavorite, ISyncedItem, ISerializable
        {
            public virtual string getAltServerDisplayName()
            {
                return this._altServerTypeDisplayNameOverride;
            }

            public virtual bool ifFollowSubFolders()
            {
                return this._followSubFolders;
            }

            public virtual bool isHidden()
            {
                return this._isHidden;
            }

            public virtual void setIsHidden(bool value)
            {
                this._isHidden = value;
            }

            public virtual SyncOrigin getLinkOrigin()
            {
                return this._linkOrigin;
            }

            public virtual SyncOrigin getSyncOrigin()
            {
                return this._syncOrigin;
            }

            /// <summary>
            /// "Resolved" is tracked by the _persistent field.
            /// </summary>
            public virtual bool isResolved()
            {
                return this._persistent;
            }

            public virtual void setResolved()
            {
                this._persistent = true;
            }

            public virtual bool isReadOnly()
            {
                return this._readonly;
            }

            public virtual string getOriginalUrl()
            {
                return this._originalUrl;
            }     

            /// <summary>
            /// Document libraries are grouped under favourites; every other list type goes under
            /// lists.
            /// </summary>
            public virtual string getFavoritesGroupName()
            {
                return this.getListType() == ContentLibraryListType.DocumentLibrary ? SideBarMessages_DoNotTranslate.FavoritesGroupName : SideBarMessages_DoNotTranslate.ListsGroupName;
            }

            /// <summary>
            /// This reflects the live offline-sync state of the full URL, unlike getOffline, which
            /// returns the stored flag.
            /// </summary>
            public virtual bool isOffline()
            {
                return (OfflineSyncHelper.isSyncedOffline(this.getFullUrl()));
            }

            public virtual bool getOffline()
            {
                return this._offline;
            }

            public virtual void setOffline(bool value)
            {
                this._offline = value;
            }

            public virtual bool isOfflineUserDecision()
            {
                return this._offlineUserDecision;
            }

            public virtual void setOfflineUserDecision(bool value)
            {
                this._offlineUserDecision = value;
            }

            public virtual bool getSyncWithOutlook()
            {
                return this._syncWithOutlook;
            }

            public virtual void setSyncWithOutlook(bool value)
            {
                this._syncWithOutlook = value;
            }

            public virtual bool getSyncOutlookFolderHandled()
            {
                return this._syncWithOutlookFolderHandled;
            }

            public virtual void setSyncOutlookFolderHandled(bool value)
            {
                this._syncWithOutlookFolderHandled = value;
            }

            public virtual string getSyncMetadataFieldName()
            {
                return this._syncMetadataFieldName;
            }

            public virtual void setSyncMetadataFieldName(string value)
            {
                this._syncMetadataFieldName = value;
            }

            public virtual string getSyncMetadataFieldValue()
            {
                return this._syncMetadataFieldValue;
            }

            public virtual void setSyncMetadataFieldValue(string value)
            {
                this._syncMetadataFieldValue = value;
            }

            public virtual void setCollageSyncStatus(IFavorite.CollageSyncStatus status)
            {
                this._collageSyncStatus = status;
            }

            public virtual IFavorite.CollageSyncStatus getCollageSyncStatus()
            {
                return this._collageSyncStatus;
            }

            public virtual string getInternetLink()
            {
                return this._internetLink;
            }

            public virtual void setInternetLink(string newLink)
            {
                this._internetLink = newLink;
            }

            public virtual bool hasInternetLink()
            {
                return JTextUtil.notEmpty(this._internetLink);
            }

            public virtual bool isEncoded()
            {
                return this._isEncoded;
            }

            public virtual bool escapeSpecial()
            {
                return this._escapeSpecial;
            }

            public virtual object getContainingFolder()
            {
                return null;
            }

            [SecurityCritical]
            protected virtual void GetObjectData(SerializationInfo a, StreamingContext b)
            {
                ikvm.@internal.Serialization.writeObject(this, a);
            }

            void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
            {
                this.GetObjectData(p0, p1);
            }

            protected SerializableFavorite(SerializationInfo a, StreamingContext b)
            {
                ikvm.@internal.Serialization.readObject(this, a);
            }
        }

        public class SiteMultiPatternMatcher : java.lang.Object, SiteHelper.ISitePatternMatcher
        {
            private const string BlackListProperty = "BlackList";
            private const string IsDenyListProperty = "IsDenyList";
            private const string ExceptionsProperty = "Exceptions";

            private bool _isAllowedByDefault;
            private SiteHelper.ISitePatternMatcher[] _siteRegistrationPatterns;

            /// <summary>
            /// Exclude patterns are added before the include patterns, and the first matcher that
            /// returns a verdict wins, so an exclusion always takes precedence over any include
            /// that also matches.
            /// </summary>
            public SiteMultiPatternMatcher(bool matchPrefix, string patterns, string excludePatterns, bool isAllowedByDefault)
            {
                java.util.ArrayList list = new java.util.ArrayList();
                string[] excludeArray = JTextUtil.splitAndTrim(excludePatterns, ";");
                for (int i = 0; i < excludeArray.Length; i++)
                {
                    string pattern = excludeArray[i];
                    // An exclude pattern yields the default verdict; a leading "-" on the pattern
                    // inverts it.
                    list.add(new SiteHelper.SitePatternMatcher(pattern, isAllowedByDefault, matchPrefix));
                }
                string[] patternArray = JTextUtil.splitAndTrim(patterns, ";");
                for (int j = 0; j < patternArray.Length; j++)
                {
                    string pattern = patternArray[j];
                    // An include pattern yields the opposite of the default, so with
                    // isAllowedByDefault false an include entry allows the site.
                    list.add(new SiteHelper.SitePatternMatcher(pattern, !isAllowedByDefault, matchPrefix));
                }
                // When no include patterns are given, anything that no exclusion matches is
                // allowed, even if isAllowedByDefault was false.
                this._isAllowedByDefault = isAllowedByDefault || JTextUtil.IsNullOrEmpty(patterns);
                this._siteRegistrationPatterns = (SiteHelper.ISitePatternMatcher[]) list.toArray(new SiteHelper.ISitePatternMatcher[list.size()]);
            }

            /// <summary>
            /// Returns null when there are no patterns at all, letting callers skip a matcher that
            /// could only answer "allowed".
            /// </summary>
            /// <summary>
            /// Reads the patterns from a setting: its value, its "Exceptions" property, and whether it is a
            /// deny list ("IsDenyList", formerly "BlackList"), in which case sites are allowed by default.
            /// </summary>
            public SiteMultiPatternMatcher(com.daltedor.configurations.BaseConfigurationElement setting, bool matchPrefix)
                : this(matchPrefix, setting.getValue(), setting.getProperty(ExceptionsProperty), java.lang.Boolean.parseBoolean(setting.getProperty(IsDenyListProperty)) || java.lang.Boolean.parseBoolean(setting.getProperty(BlackListProperty)))
            {
            }

            public virtual SiteHelper.ISitePatternMatcher test()
            {
                return !JColl.hasElements(this._siteRegistrationPatterns) ? null : this;
            }

            /// <summary>
            /// Returns the verdict of the first matching pattern, or the default when none match;
            /// never returns null.
            /// </summary>
            public virtual java.lang.Boolean isSiteAllowed(string url)
            {
                SiteHelper.ISitePatternMatcher[] matcherArray;
                if (JColl.isNullOrEmpty(this._siteRegistrationPatterns))
                {
                    return java.lang.Boolean.valueOf(true);
                }
                // The URL is normalised and given a trailing slash so it lines up with patterns,
                // which also end in a slash.
                url = JFileUtil.appendTrailingSlash(JFileUtil.normalizeUrl(url, false));
                int count = (matcherArray = this._siteRegistrationPatterns).Length;
                for (int i = 0; i < count; i++)
                {
                    ISitePatternMatcher matcher = matcherArray[i];
                    java.lang.Boolean allowed = matcher.isSiteAllowed(url);
                    if (allowed != null)
                    {
                        return allowed;
                    }
                }
                return java.lang.Boolean.valueOf(this._isAllowedByDefault);
            }
        }

        public class SitePatternMatcher : java.lang.Object, SiteHelper.ISitePatternMatcher
        {
            private bool _isSiteAllowed;
            private java.util.regex.Pattern urlPattern;

            /// <summary>
            /// Wildcards: "*" matches within a single path segment (never a "/"), and "?" matches
            /// any one character. For example, "-*.site.org" with isPositive true compiles to
            /// "^(http|https)://[^/]*.site.org/" and marks the matching site as not allowed.
            /// </summary>
            public SitePatternMatcher(string pattern, bool isPositive, bool matchPrefix)
            {
                // A leading "-" inverts the verdict given by the caller.
                this._isSiteAllowed = pattern.StartsWith("-", StringComparison.Ordinal) ? !isPositive : isPositive;
                pattern = JTextUtil.trimLeft(pattern, "-");
                if (!pattern.StartsWith("http://", StringComparison.Ordinal) && !pattern.StartsWith("https://", StringComparison.Ordinal))
                {
                    // A pattern without a scheme matches both http and https.
                    pattern = "(http|https)://" + pattern;
                }
                // Only "*" and "?" are translated, so any other regex characters in the pattern,
                // such as ".", keep their regex meaning.
                pattern = "^" + pattern.Replace("*", "[^/]*").Replace("?", ".");
                if (matchPrefix)
                {
                    // With matchPrefix, the pattern also matches any URL that continues below the
                    // given path.
                    pattern = pattern + ".*";
                }
                // Flag 2 is Pattern.CASE_INSENSITIVE. The appended trailing slash stops "site"
                // from matching "site2".
                this.urlPattern = java.util.regex.Pattern.compile(JFileUtil.appendTrailingSlash(pattern), java.util.regex.Pattern.CASE_INSENSITIVE);
            }

            /// <summary>
            /// Returns null when the pattern does not match, so the caller moves on to the next
            /// matcher.
            /// </summary>
            public virtual java.lang.Boolean isSiteAllowed(string url)
            {
                java.lang.CharSequence input = url;
                return !this.urlPattern.matcher(input).find() ? null : java.lang.Boolean.valueOf(this._isSiteAllowed);
            }
        }

        public interface ISitePatternMatcher
        {
            java.lang.Boolean isSiteAllowed(string str);
        }
    }

    public class StandAloneTest : java.lang.Object
    {
        internal Display display;
        internal Shell shell;
        internal ImageRegistry imageRegistry;
        internal Table table;

        /// <summary>
        /// The constructor runs the SWT event loop and returns only after the window is closed; it
        /// then disposes the display.
        /// </summary>
        public StandAloneTest()
        {
            this.display = new Display();
            this.shell = new Shell(this.display);
            this.shell.setText("File Browser");
            // 0x100 is SWT.VERTICAL.
            this.shell.setLayout(new FillLayout(0x100));
            this.shell.setSize(250, 400);
            SideBarViewPart part = new SideBarViewPart();
            part.createPartControl(this.shell);
            this.shell.open();
            while (!this.shell.isDisposed())
            {
                if (!this.display.readAndDispatch())
                {
                    this.display.sleep();
                }
            }
            this.display.dispose();
        }

        public static void main(string[] args)
        {
            new StandAloneTest();
        }
    }

}
