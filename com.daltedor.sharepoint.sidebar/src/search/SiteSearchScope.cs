/*
 * Base for search scopes tied to one site. The target is named after the wrapped site, or after
 * the configuration's friendly name when no site is given, and activation always succeeds.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.search
{
    public abstract class SiteSearchScope : SearchScope.ConfigurationAdapter
    {
        protected internal SiteItem _site;

        #region Constructor
        /// <summary>
        /// The type passes through valOrDefault with SiteSearch as the default.
        /// </summary>
        public SiteSearchScope(ISiteConfiguration curConfig, ContentSite site, SearchScope.Type type)
            : base(curConfig, (SearchScope.Type)JTextUtil.valOrDefault(type, SearchScope.Type.SiteSearch))
        {
            _site = site == null ? null : new SiteItem(site, curConfig);
        }
        #endregion Constructor

        /// <summary>
        /// Site scopes report false here; subclasses may override it.
        /// </summary>
        public virtual bool isEnterprise()
        {
            return false;
        }

        public override string getTargetLocationName()
        {
            return _site != null ? _site.getName() : getConfiguration().getFriendlyName();
        }

        public override bool onActivated()
        {
            return true;
        }
    }
}
