/*
 * Lists the site collections reachable from one root site configuration in a multi-selection
 * dialog, hides those already configured, and turns the chosen entries into new site
 * configurations. fillItems fetches the collections through the root site, and SiteExistsFilter
 * drops each candidate whose converted configuration matches one in a set captured when the filter
 * is built. The display methods show site names with matches of the dialog's filter text
 * highlighted, and tooltips show URLs. onSelectedItems converts and adds each selection while
 * configuration change events are switched off.
 */
using System;


using System.Collections.Generic;

using System.Text;


using com.daltedor.common;

using com.daltedor.sharepoint.sidebar.dialogs;

using com.daltedor.sharepoint.sidebar.extensions;

using com.daltedor.sharepoint.sidebar.social;

using com.daltedor.contentlibrary;

using java.lang;

using java.util;

using java.util.logging;

using org.eclipse.jface.resource;

using org.eclipse.jface.viewers;

using org.eclipse.swt.graphics;

using org.eclipse.ui;
using java.util.regex;

using StringBuilder = System.Text.StringBuilder;
using Pattern = java.util.regex.Pattern;
using Matcher = java.util.regex.Matcher;

namespace com.daltedor.sharepoint.sidebar.providers
{
  public class SiteCollectionFavoritePickerProvider : FavoritePickerProvider
  {
    private static Logger Log = Logger.getLogger(typeof(SiteCollectionFavoritePickerProvider).FullName);

  

    private LocalResourceManager _resourceManager;

  

    private ISiteConfiguration _config;

  

    /// <summary>
    /// Read once when the provider is created, so every tooltip shares this color.
    /// </summary>
    private Color toolTipBackground = JUIUtil.getAppBackground();

    public SiteCollectionFavoritePickerProvider(FilteredItemsMultiSelectionDialog parent, ISiteConfiguration root) : base(parent)
    {
      _resourceManager = new LocalResourceManager(JFaceResources.getResources(PlatformUI.getWorkbench().getDisplay()));





      this._config = root;
    }

    /// <summary>
    /// A null site or a null collection array both become an empty array, so fillItems can loop
    /// without a null check; exceptions are logged and then passed on.
    /// </summary>
    private ContentSite[] getSiteCollections(ISiteConfiguration config)
    {
      ContentSite[] sites = null;


      try
      {
          ContentSite site = UserProfileHelper.getSiteForConfig(config);
          if (site == null)
          {
              Log.severe("AddSiteCollectionsAction cannot get site for: " + config.getSiteUrl());
          }
          else
          {
              sites = site.getSiteCollections(null);
          }
      }
      catch (System.Exception exception)
      {

        Log.log(Level.SEVERE, "AddSiteCollectionsAction failed to get site collections for: " + config.getSiteUrl(), exception);

        // Rethrowing keeps the original stack, so fillItems, and through it the dialog, sees the
        // failure rather than an empty list.
        throw;
      }

      

      if (sites == null)
      {
          sites = new ContentSite[0];
      }

      

      return sites;
    }

    /// <summary>
    /// Starts from a clone of the root configuration, so any setting not overwritten below is
    /// inherited from the root. It returns whatever setProperty returns after marking the source as
    /// Discover.
    /// </summary>
    private ISiteConfiguration convertContentSiteToSiteConfig(ContentSite element)
    {
      ContentSite site = element;
      var newSite = (ISiteConfiguration) _config.clone(false);



      newSite.setServerType(site.getConnectionInfo().getServerType());


      newSite.initPropertiesFromSite(element, false);

      // If normalizing the URL throws, the raw URL is stored so the conversion still completes.
      try
      {
        newSite.setUrl(SiteHelper.normalizeEncodedSiteUrl(site.getUrl()));
      }
      catch (System.Exception)
      {

        newSite.setUrl(site.getUrl());
      }
      newSite.setFriendlyName(site.getName());
      newSite.setReadOnly(false);
      // Parent identifier, "newSite" and a random UUID, e.g. "abc" gives "abcnewSite" followed
      // by the UUID text.
      newSite.setUniqueIdentifier((_config.getUniqueIdentifier() + "newSite" + UUID.randomUUID().toString()));

      return newSite.setProperty(ISiteConfiguration.Properties.SiteSource, ISiteConfiguration.Source.Discover.ToString());
    }

    public override Image getImage(object element)
    {
      if (element is ContentSite)
      {
        return FabricImages.DocLibraryLink.getImage();
      }

      return FabricImages.LocationDot.getImage();
    }

    protected internal override ViewerFilter getListFilter(ISiteConfiguration root)
    {
      return new SiteExistsFilter(this, root);
    }

    /// <summary>
    /// Adds each collection to the dialog's content provider with the current items filter; a
    /// lookup failure passes out of this method unchanged.
    /// </summary>
    protected internal override void fillItems(FilteredItemsMultiSelectionDialog.AbstractContentProvider contentProvider, ItemsFilter itemsFilter)
    {
        ContentSite[] sites = getSiteCollections(this._config);
        foreach (ContentSite site in sites)
        {
            contentProvider.add(site, itemsFilter);
        }
    }

    /// <summary>
    /// ContentSite elements show their URL, strings show themselves, and anything else gets an
    /// empty tooltip.
    /// </summary>
    public override string getToolTipText(object element)
    {
      if (element is ContentSite && element != null)
      {
        return ((ContentSite) element).getUrl();
      }
      else if (element is string)
      {
        return element.ToString();
      }
      return "";

    }

    public override Color getToolTipBackgroundColor(object @object)
    {
      return toolTipBackground;
    }

    /// <summary>
    /// Non-site elements are returned as plain, unhighlighted text. For a site, the name is
    /// searched for the filter text at word starts, case-insensitively, and each match gets the
    /// highlight style.
    /// </summary>
    public override StyledString getStyledText(object element)
    {
      string text = "";
      StyledString ss = new StyledString();
      if (element is ContentSite && element != null)
      {
        text = ((ContentSite) element).getName();
      }
      else if (element != null)
      {
        ss.append(element.ToString());
        
        return ss;
      }
      ss.append(text);
      HighlightStyler highlightStyler = new HighlightStyler(this);
      string filtered = _wordMatcher.getPattern();
      // Pattern.quote makes the filter text literal, so characters such as "." or "(" match
      // themselves. With filter "doc" and name "Team Docs", the match starts at index 5 with
      // length 3, so "Doc" is highlighted.
      Pattern pattern = Pattern.compile(@"\b(" + Pattern.quote(filtered) + ")", Pattern.CASE_INSENSITIVE);
      Matcher m = pattern.matcher(text);
      while (m.find())
      {
        ss.setStyle(m.start(), m.end() - m.start(), (StyledString.Styler) highlightStyler);
      }

      return ss;
      
    }

    /// <summary>
    /// Styler that only swaps the background of styled ranges to the application highlight color.
    /// </summary>
    class HighlightStyler : StyledString.Styler
    {
        internal SiteCollectionFavoritePickerProvider scfp;

        internal HighlightStyler(SiteCollectionFavoritePickerProvider scfpp)
        {
            scfp = scfpp;
        }

        public override void applyStyles(TextStyle textStyle)
        {
            textStyle.background = JUIUtil.getHighlightColor();
        }
    }

    /// <summary>
    /// Sites are named by their site name; other items by their string form.
    /// </summary>
    protected internal override string getElementName(object item)
    {
      if (item is ContentSite)
      {
        return ((ContentSite) item).getName();
      }

      return item.ToString();
    }

    /// <summary>
    /// Events are disabled for the whole batch so each add does not raise its own change event. The
    /// cast sits inside the per-item try, so a bad element or a failed add is logged and the
    /// remaining items are still added.
    /// </summary>
    protected internal override void onSelectedItems(List addedItems)
    {
      ExtensionsHelper.getConfigurationProvider().setChangeEventsEnabled(false);

      try
      {

        Iterator iter = addedItems.iterator();

        while (iter.hasNext())
        {
          object element = iter.next();

          try
          {

            ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(convertContentSiteToSiteConfig((ContentSite) element));


          }

          catch (System.Exception exception)
          {

            Log.log(Level.SEVERE, "AddSiteCollection failed for site" + element, exception);
          }
        }
      }

      finally
      {

        // In finally so events come back on even if iteration itself throws.
        ExtensionsHelper.getConfigurationProvider().setChangeEventsEnabled(true);
      }
    }

    protected internal override string getDescription()
    {
      return SideBarMessages.SelectSitesToAdd;
    }

    protected internal override string getTitle()
    {
      // Uses an empty name in the title when there is no root configuration.
      return JTextUtil.format(SideBarMessages.DiscoverSitesTitle, new object[] { (_config == null ? "" : _config.getFriendlyName()) });
    }

    /// <summary>
    /// Filters against a snapshot of the configured sites taken in the constructor; sites
    /// configured later are not hidden until a new filter is created.
    /// </summary>
    public class SiteExistsFilter : ViewerFilter
    {
      private Set _sites;

    

      private ISiteConfiguration _config;

      internal SiteCollectionFavoritePickerProvider scfp;

      public SiteExistsFilter(SiteCollectionFavoritePickerProvider scfpp, ISiteConfiguration root)
      {
        scfp = scfpp;
        _sites = getSitesWrappedSet();
        _config = root;
      }

      private Set getSitesWrappedSet()
      {
        HashSet wrappedSites = new HashSet();

        Iterator elements = SiteHelper.getSitesConfigurationList().iterator();
        while (elements.hasNext())
        {
          ISiteConfiguration site = (ISiteConfiguration) elements.next();
          wrappedSites.add(new SiteConfigEqualsWrapper(this, site));
        }
        return wrappedSites;
      }

      public override bool select(Viewer viewer, object parentElement, object element)
      {
        if (element is ContentSite)
        {
          ContentSite site = (ContentSite) element;
          // Each candidate is converted to a configuration first, so it is compared in the same
          // form as the existing entries in the set.
          return !_sites.contains(new SiteConfigEqualsWrapper(this, scfp.convertContentSiteToSiteConfig(site)));
        }
        return true;
      }

      /// <summary>
      /// Wraps a configuration so HashSet lookups hash by normalized site URL and compare with
      /// isSame.
      /// </summary>
      internal class SiteConfigEqualsWrapper : java.lang.Object
      {
          internal SiteCollectionFavoritePickerProvider.SiteExistsFilter sefp;
          private ISiteConfiguration comperee;

          public SiteConfigEqualsWrapper(SiteCollectionFavoritePickerProvider.SiteExistsFilter scfppsef, ISiteConfiguration config)
          {
              sefp = scfppsef;
              comperee = config;
          }

          public override bool equals(object obj)
          {
              SiteConfigEqualsWrapper scew = this;
              if ((object) this == obj)
              {
                  return true;
              }
              if (obj == null)
              {
                  return false;
              }
              if (scew.GetType() != obj.GetType())
              {
                  return false;
              }
              SiteConfigEqualsWrapper other = (SiteConfigEqualsWrapper) obj;
              // Requires isSame to hold in both directions, first from the other wrapper's
              // configuration and then from this one.
              if (!other.comperee.isSame(comperee))
              {
                  return false;
              }
              if (comperee == null)
              {
                  if (other.comperee != null)
                      return false;
              }
              else if (!comperee.isSame(other.comperee))
                  return false;
              
              return true;
          }

          public override string toString()
          {
              return comperee.ToString();
          }

          public override int hashCode()
          {
              // Wrappers only meet in the same hash bucket when their URLs normalize to the same
              // string, so an isSame match is found only when the normalized URLs are also equal.
              return com.daltedor.utils.WebHelpers.normalizeUrl(comperee.getSiteUrl(), false, true, true, false).GetHashCode();
          }
      }
    }
  }

}
