/*
 * Decides, for items synced into the local sidebar, whether each one belongs to a social server
 * other than the given one, whether it should be synced and whether it was changed. Foreign means
 * the item is unresolved and either came from a different social provisioning store or carries a
 * sync origin whose server differs. syncOut hands the list to JColl.select with a
 * ForeignItemPredicate, which calls the item overload of isForeign for each element.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.common.collections;
using com.daltedor.common;
namespace com.daltedor.sharepoint.sidebar.extensions
{
	
	public class SyncHelper : global::java.lang.Object
	{
		/// <summary>
		/// Compared in shouldBeSynced with the group of an item's sync origin through
		/// JTextUtil.notEquals.
		/// </summary>
		public const string NotSync = "notsync";

		[LineNumberTable(22)]
		public static global::java.util.List syncOut(global::java.util.List localItems, string socialServer)
		{
			return JColl.select(localItems, new ForeignItemPredicate(socialServer));
		}

		[LineNumberTable(17)]
		public static bool isForeign(global::com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem item, string socialServer)
		{
			// A null item gives false, and a resolved item is never foreign, whatever its origin.
			if (item != null && !item.isResolved() && fromAnotherServer(item, socialServer))
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(44)]
		public static bool fromAnotherServer(global::com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem item, string socialServer)
		{
			// Either test alone is enough; the item must be non-null here because getSyncOrigin is
			// called on it.
			if (!provisionedFromAnotherServer(item, socialServer) && !syncedFromAnotherServer(item.getSyncOrigin(), socialServer))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[] { 159, 129, 130, 105, 110, 115, 252, 61 })]
		public static bool provisionedFromAnotherServer(global::com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem item, string socialServer)
		{
			// Only ISiteConfiguration items whose provisioning source is a SocialProvisioningStore
			// can pass; that store's fromSameSocialServer makes the decision.
			if (item is ISiteConfiguration && ((ISiteConfiguration)item).getProvisioningSource() != null && ((ISiteConfiguration)item).getProvisioningSource() is global::com.daltedor.sharepoint.sidebar.provisioning.SocialProvisioningStore)
			{
				global::com.daltedor.sharepoint.sidebar.provisioning.SocialProvisioningStore socialProvisioningStore = (global::com.daltedor.sharepoint.sidebar.provisioning.SocialProvisioningStore)((ISiteConfiguration)item).getProvisioningSource();
				if (!socialProvisioningStore.fromSameSocialServer(socialServer))
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(49)]
		public static bool syncedFromAnotherServer(global::com.daltedor.sharepoint.sidebar.extensions.SyncOrigin origin, string socialServer)
		{
			// A null origin gives false, and a null socialServer makes any origin foreign. The
			// names are compared ignoring case, so "Alpha" and "ALPHA" count as the same server.
			if (origin != null && (socialServer == null || !global::java.lang.String.instancehelper_equalsIgnoreCase(origin.getSocialServer(), socialServer)))
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(11)]
		public SyncHelper()
			: base()
		{
		}

		[LineNumberTable(29)]
		public static bool shouldBeSynced(global::com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem item)
		{
			// An item with no origin is synced; only an origin in the NotSync group is excluded.
			if (item.getSyncOrigin() != null && !global::com.daltedor.common.JTextUtil.notEquals(NotSync, item.getSyncOrigin().getGroup()))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(34)]
		public static bool wasModified(global::com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem item)
		{
			// A missing origin counts as modified; otherwise the origin's dirty flag decides.
			if (item.getSyncOrigin() != null && !item.getSyncOrigin().isDirty())
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(39)]
		public static bool isForeign(global::com.daltedor.sharepoint.sidebar.extensions.SyncOrigin origin, string socialServer)
		{
			// Same rule as syncedFromAnotherServer, used when only the origin is at hand.
			if (origin != null && (socialServer == null || !global::java.lang.String.instancehelper_equalsIgnoreCase(origin.getSocialServer(), socialServer)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Holds the server name so that isForeign can run as a one-argument predicate.
		/// </summary>
		internal class ForeignItemPredicate : global::java.lang.Object, Predicate
		{
			private string socialServer;

			internal ForeignItemPredicate(string socialServer)
			{
				this.socialServer = socialServer;
			}

			public virtual bool evaluate(global::com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem item)
			{
				return isForeign(item, socialServer);
			}

			public virtual bool evaluate(object obj)
			{
				// Any element that is not an ILocalSyncedItem makes this cast throw
				// InvalidCastException.
				return evaluate((global::com.daltedor.sharepoint.sidebar.extensions.ILocalSyncedItem)obj);
			}
		}
	}
}
