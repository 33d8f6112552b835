/*
 * Keeps the sidebar's site list and its stored content links in step with the links fetched from
 * My Links. doRun fetches the links and has filterValidLinksFromGroups fill an insertion-ordered
 * map with them, checking against _groups. removeSites then drops each visible site configuration
 * whose provisioning origin shouldRemove reports against that map. The map's links are sorted by
 * title with TitleComparator, stripped of an explicit :80 or :443 port by modifyLinks, and handed
 * to ContentLinksConfiguration. Every instance shares the static logger and the compiled port
 * pattern.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.function;
using java.util.logging;
using java.util.regex;

namespace com.daltedor.sharepoint.sidebar.operations
{
    [Signature("Lcom/daltedor/sharepoint/sidebar/operations/SyncMyLinksOperation<Lcom/daltedor/sharepoint/sidebar/extensions/ISiteConfiguration;>;")]
    [SourceFile("SyncSitesWithMyLinksOperation.java")]
    public class SyncSitesWithMyLinksOperation : SyncMyLinksOperation
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Pattern portPattern;
        /// <summary>
        /// Walks the visible site configurations and removes each one whose provisioning origin
        /// shouldRemove reports against linksMap, the filtered links keyed by string; each removal
        /// is logged at FINE with the site's friendly name.
        /// </summary>
        [Signature("(Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/contentlibrary/ContentLink;>;)V")]
        [LineNumberTable(new byte[] {
            159, 118, 130, 110, 121, 104, 100, 131,
            107, 127, 10, 237, 57, 236, 74
        })]
        protected internal virtual void removeSites(Map linksMap)
        {
            List siteConfigurations = getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.VisibleSites);
            Iterator enumerator = siteConfigurations.iterator();
            while (enumerator.hasNext())
            {
                ISiteConfiguration siteConfig = (ISiteConfiguration)enumerator.next();
                SyncOrigin provisioningOrigin = siteConfig.getProvisioningOrigin();
                // A site with no recorded provisioning origin is never removed here, whatever
                // linksMap holds.
                if (provisioningOrigin == null)
                {
                    continue;
                }
                if (shouldRemove(linksMap, provisioningOrigin))
                {
                    Log.log(Level.FINE, JTextUtil.format("SyncSitesWithMyLinksOperation: About to remove Site {0} because its originating link was deleted", new object[]
                    {
                        siteConfig.getFriendlyName()
                    }));
                    getConfigurationProvider().removeSiteConfiguration(siteConfig);
                }
            }
        }

        /// <summary>
        /// Copies the map's values into a new list and sorts that list by title, ignoring case,
        /// leaving the map unchanged; Collections.sort is stable, so links whose titles compare
        /// equal keep the map's insertion order.
        /// </summary>
        [Signature("(Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/contentlibrary/ContentLink;>;)Ljava/util/List<Lcom/daltedor/contentlibrary/ContentLink;>;")]
        [LineNumberTable(new byte[] {
            159, 122, 66, 114, 237, 71
        })]
        private List sortLinks(Map linksMap)
        {
            ArrayList list = new ArrayList(linksMap.values());
            Collections.sort(list, new SyncSitesWithMyLinksOperation.TitleComparator(this));
            return list;
        }

        [LineNumberTable(new byte[] { 159, 135, 135, 154, 241, 60 })]
        static SyncSitesWithMyLinksOperation()
        {
            Log = Logger.getLogger(ikvm.@internal.ClassLiteral<SyncSitesWithMyLinksOperation>.Value.getName());
            portPattern = Pattern.compile(":(80|443)(?=[/?\\?]|/?$)", Pattern.CASE_INSENSITIVE);
        }

        /// <summary>
        /// Besides the message text and the operation passed in, the base also gets a value read
        /// from the global provisioning configuration each time an instance is built.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 133, 66, 121 })]
        [Modifiers(Modifiers.Protected)]
        protected internal SyncSitesWithMyLinksOperation(SyncMyLinksOperation syncOperation)
            : base(Messages.SyncSitesWithMyLinksOperation, syncOperation, ProvisioningConfiguration.getProvisioningConfiguration().getSyncSitesWithMyLinks())
        {
        }

        /// <summary>
        /// Sites are pruned against the filtered map before the links are reformatted, so
        /// removeSites sees URLs with their ports as fetched, while the list stored in
        /// ContentLinksConfiguration is sorted and port-stripped.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 132, 98, 168, 169, 207, 156, 98, 214, 176, 112, 104 })]
        protected internal override void doRun()
        {
            ContentLink[] contentLinks = getContentLinks();
            // Sized to the number of fetched links; its insertion order is what sortLinks keeps
            // for links with equal titles.
            LinkedHashMap linkedHashMap = new LinkedHashMap(contentLinks.Length);
            filterValidLinksFromGroups(contentLinks, _groups, linkedHashMap);

            // A failure while removing sites is logged at FINE and swallowed so the links are
            // still sorted and stored; failures elsewhere in doRun are not caught here.
            try
            {
                removeSites(linkedHashMap);
            }
            catch (System.Exception ex)
            {
                Log.log(Level.FINE, "SyncSitesWithMyLinksOperation: exception caught while removing sites", ex);
            }
            List list = modifyLinks(sortLinks(linkedHashMap));
            Log.fine("SyncSitesWithMyLinksOperation : before fillSitesCombobox");
            ContentLinksConfiguration.setContentLinks(list);
        }

        /// <summary>
        /// Only logs the failure at SEVERE with its stack trace; nothing is retried or undone here.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 119, 98, 120 })]
        [Modifiers(Modifiers.Protected)]
        protected internal override void onError(System.Exception e)
        {
            Log.log(Level.SEVERE, "SyncSitesWithMyLinksOperation: Sync sites with My Links failed.", e);
        }

        /// <summary>
        /// Returns a new list in the same order; a link whose URL matches portPattern is replaced
        /// by a new ContentLink with every match removed and the same title, id and group, and any
        /// other link is added as the same object.
        /// </summary>
        [Signature("(Ljava/util/List<Lcom/daltedor/contentlibrary/ContentLink;>;)Ljava/util/List<Lcom/daltedor/contentlibrary/ContentLink;>;")]
        [LineNumberTable(new byte[] {
            159, 126, 162, 103, 121, 127, 4, 106, 159, 14,
            233, 59, 236, 71
        })]
        private List modifyLinks(List links)
        {
            ArrayList arrayList = new ArrayList();
            Iterator enumerator = links.iterator();
            while (enumerator.hasNext())
            {
                ContentLink link = (ContentLink)enumerator.next();
                Matcher matcher = portPattern.matcher((CharSequence)link.getUrl());
                if (matcher.find())
                {
                    ((List)arrayList).add(new ContentLink(matcher.replaceAll(""), link.getTitle(), link.getId(), link.getGroup()));
                    continue;
                }
                ((List)arrayList).add(link);
            }
            return arrayList;
        }

        /// <summary>
        /// Accepts a link only if the base check passes and its group matches none of the
        /// Favorites, Lists or Sites group names, compared ignoring case.
        /// </summary>
        [Signature("(Lcom/daltedor/contentlibrary/ContentLink;)Z")]
        [LineNumberTable(new byte[] { 159, 114, 98, 106, 115, 115, 246, 61 })]
        [Modifiers(Modifiers.Protected)]
        protected internal override bool isValid(ContentLink link)
        {
            return base.isValid(link) && !java.lang.String.instancehelper_equalsIgnoreCase(link.getGroup(), SideBarMessages_DoNotTranslate.FavoritesGroupName) && !java.lang.String.instancehelper_equalsIgnoreCase(link.getGroup(), SideBarMessages_DoNotTranslate.ListsGroupName) && !java.lang.String.instancehelper_equalsIgnoreCase(link.getGroup(), SideBarMessages_DoNotTranslate.SitesGroupName);
        }

        /// <summary>
        /// Orders links by title ignoring case; the operation passed to the constructor is not
        /// kept.
        /// </summary>
        [Signature("Ljava/lang/Object;Ljava/util/Comparator<Lcom/daltedor/contentlibrary/ContentLink;>;")]
        internal sealed class TitleComparator : Object, Comparator
        {
            [LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 80 })]
            internal TitleComparator(SyncSitesWithMyLinksOperation sswmlo)
            {
            }

            [LineNumberTable(new byte[] { 159, 122, 162, 99, 103, 115 })]
            public int compare(ContentLink l1, ContentLink l2)
            {
                int num = 0;
                // If either link is null the pair compares as equal (0); otherwise titles "alpha"
                // and "Beta" give a negative result, so alpha sorts first even though it is
                // lowercase.
                if (l1 != null && l2 != null)
                {
                    num = java.lang.String.instancehelper_compareToIgnoreCase(l1.getTitle(), l2.getTitle());
                }
                return num;
            }

            /// <summary>
            /// Casts both arguments, so any non-null object that is not a ContentLink throws
            /// ClassCastException.
            /// </summary>
            public int compare(object obj1, object obj2)
            {
                return compare((ContentLink)obj1, (ContentLink)obj2);
            }

            /// <summary>
            /// This and the members below forward to the standard Comparator default
            /// implementations, with this comparator as the first key.
            /// </summary>
            public Comparator thenComparing(Comparator other)
            {
                return Comparator.__DefaultMethods.thenComparing(this, other);
            }

            public Comparator reversed()
            {
                return Comparator.__DefaultMethods.reversed(this);
            }

            public Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
            {
                return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
            }

            public Comparator thenComparing(Function keyExtractor)
            {
                return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
            }

            public Comparator thenComparingInt(ToIntFunction keyExtractor)
            {
                return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
            }

            public Comparator thenComparingLong(ToLongFunction keyExtractor)
            {
                return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
            }

            public Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
            {
                return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
            }

            bool Comparator.equals(object obj)
            {
                return Object.instancehelper_equals(this, obj);
            }
        }
    }
}
