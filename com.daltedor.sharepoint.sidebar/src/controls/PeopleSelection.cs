/*
 * Collects, for one item, a user record from each visible column of the navigation content that
 * has a user provider, and exposes the records as a people selection event and a viewer selection.
 * The constructor gathers the records once. Whether any were found then decides if the key and
 * resolvers come back or null.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.sharepoint.view;
using java.lang;
using java.util;
using java.util.logging;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.controls
{
    [Implements(new string[] { "com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent", "org.eclipse.jface.viewers.ISelection" })]
    public class PeopleSelection : Object, IPeopleSelectionEvent, ISelection
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        // Holds the collected user records in column order. It is null when the item was null or
        // offline, so an emptiness check must cover both null and an empty list.
        [Signature("Ljava/util/List<Lcom/daltedor/contentlibrary/UserInfo;>;")]
        private List _infos;
        private string key;
        [Signature("Ljava/util/ArrayList<Lcom/daltedor/sharepoint/view/TableVisibleColumn;>;")]
        private ArrayList _columns;

        [LineNumberTable(49)]
        public virtual bool isEmpty()
        {
            return JColl.isNullOrEmpty(this._infos);
        }

        [LineNumberTable(new byte[] 
        {
            159, 137, 130, 26
        })]
        static PeopleSelection()
        {
            PeopleSelection.Log = Logger.getLogger(ikvm.@internal.ClassLiteral<PeopleSelection>.Value.getName());
        }

        [LineNumberTable(new byte[] 
        {
            159, 135, 66, 137, 108, 104, 104, 130, 109, 108, 
            116, 117, 101, 107, 101, 239, 59, 233, 72
        })]
        public PeopleSelection(ViewItem item, NavigationContent navContent)
        {
            // A null or offline item leaves both the key and the records null, and navContent is
            // not read at all.
            if (item == null || item.isOfflineItem())
            {
                this.key = null;
                this._infos = null;
                return;
            }
            this.key = item.getId();
            this._infos = new ArrayList();
            // Columns without a user provider, and providers that return no record for this item,
            // add nothing. For example, three visible columns where only two yield a record give
            // two entries.
            foreach (TableVisibleColumn tableVisibleColumn in navContent.getVisibleColumns())
            {
                IResourceProvider.UserInfoProvider userProvider = ResourceProvider.instance(navContent.getSiteConfiguration()).getUserProvider(tableVisibleColumn);
                if (userProvider != null)
                {
                    UserInfo userInfo = userProvider.getUserInfo(item);
                    if (userInfo != null)
                    {
                        this._infos.add(userInfo);
                    }
                }
            }
        }

        [LineNumberTable(54)]
        public virtual string getSelectionKey()
        {
            // The key is withheld while empty, so an online item whose columns produced no users
            // still reports a null key.
            return (this.isEmpty()) ? null : this.key;
        }

        [LineNumberTable(new byte[] 
        {
            159, 128, 162, 105, 131, 112, 114, 101, 58, 179
        })]
        public virtual UserSelectionInfoResolver[] getUserResolvers()
        {
            if (this.isEmpty())
            {
                return null;
            }
            PeopleSelection.Log.fine("PeopleSelection:resolveUsers");
            // Builds one resolver per stored record, in the same order. An empty selection returns
            // null rather than an empty array.
            UserSelectionInfoResolver[] array = new UserSelectionInfoResolver[this._infos.size()];
            for (int i = 0; i < this._infos.size(); i++)
            {
                array[i] = UserSelectionInfoResolverFactory.createUserInfoResolver((UserInfo)this._infos.get(i));
            }
            return array;
        }

        [LineNumberTable(72)]
        public virtual IPeopleSelectionEvent.SelectionSource getSource()
        {
            // The source is fixed as People, whatever records were collected.
            return IPeopleSelectionEvent.SelectionSource.People;
        }
    }
}
