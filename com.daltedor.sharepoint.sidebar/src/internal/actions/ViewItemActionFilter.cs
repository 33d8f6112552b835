/*
 * Answers Eclipse action-filter attribute tests for sidebar view items, so that menu contributions
 * can show or enable actions based on the current selection. One shared instance is used.
 * testAttribute turns the target into a list of view items and handles two selection-shape
 * attributes itself. For any other attribute, every item must pass isPropertySet through a
 * ViewItemPredicate. isPropertySet maps an attribute name to a check on the item, its library,
 * site, configuration or sidebar state, and compares the result with the expected value string.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using ikvm.runtime;
using java.lang;
using java.util;
using org.eclipse.ui;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	public class ViewItemActionFilter : java.lang.Object, IActionFilter
	{
		/// <summary>
		/// Set to "library:" by the constructor and read back through LibraryPrefixOverride.
		/// </summary>
		internal string _libraryPrefix;

		internal string _sitePrefix;

		/// <summary>
		/// The shared instance, created once by the static constructor and returned by getInstance.
		/// </summary>
		private static ViewItemActionFilter _instance;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void initializeClass()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(72)]
		internal static bool isPropertySetAccessor(ViewItemActionFilter filter, com.daltedor.sharepoint.view.ViewItem viewItem, string name, string value)
		{
			// Gives the nested ViewItemPredicate a way to reach the private isPropertySet, and
			// adds no logic of its own.
			return filter.isPropertySet(viewItem, name, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 162, 233, 59, 108, 236, 70
		})]
		private ViewItemActionFilter()
		{
			_libraryPrefix = "library:";
			_sitePrefix = "site:";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 97, 67
		})]
		private bool boolEquals(string str, bool b)
		{
			// Boolean.valueOf yields true only for "true" in any letter case, and false for null
			// or any other text. So "TRUE" matches only when b is true, and "yes" or null matches
			// only when b is false.
			return java.lang.Boolean.valueOf(str).booleanValue() == b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 124, 162, 110, 127, 7, 110, 159,
			7, 110, 149, 107, 110, 122, 110, 127,
			5, 110, 113, 110, 127, 0, 110, 154,
			110, 112, 110, 127, 0, 110, 127, 13,
			110, 186, 110, 120, 110, 152, 110, 149,
			110, 118, 110, 144, 113, 99, 104, 114,
			100, 136, 100, 103, 223, 0, 110, 119,
			110, 151
		})]
		private bool isPropertySet(com.daltedor.sharepoint.view.ViewItem viewItem, string name, string value)
		{
			// A "library:" name has its prefix stripped before the lookup on the item's library,
			// so "library:foo" reads key "foo". In contrast, the "library." case further down
			// passes the whole name.
			if (name.StartsWith("library:", StringComparison.Ordinal))
			{
				return boolEquals(value, com.daltedor.common.JTextUtil.isTrue((com.daltedor.utils.IPropertiesBase)viewItem.getLibrary(), name.Substring("library:".Length)));
			}
			if (name.StartsWith("site:", StringComparison.Ordinal))
			{
				return boolEquals(value, com.daltedor.common.JTextUtil.isTrue((com.daltedor.utils.IPropertiesBase)viewItem.getSite(), name.Substring("site:".Length)));
			}
			// Server type, and approval status below, compare the value as text instead of going
			// through boolEquals.
			if ("com.daltedor.documents.sidebar.serverType".Equals((object)name))
			{
				return viewItem.getConfiguration().getServerType().Equals((object)value);
			}
			// Computed once and used to short-circuit the document-only checks below. The casts to
			// Document and DocumentItem therefore run only when the item is a DocumentItem, and
			// non-documents answer as false.
			bool isDocument = (object)viewItem is com.daltedor.sharepoint.view.DocumentItem;
			if ("com.daltedor.document.sidebar.isCheckedOut".Equals((object)name))
			{
				return boolEquals(value, isDocument && viewItem.isCheckedOut());
			}
			if ("com.daltedor.document.sidebar.allowsCheckIn".Equals((object)name))
			{
				return boolEquals(value, isDocument && ((com.daltedor.contentlibrary.Document)(object)viewItem.getContentNode()).allowsCheckIn());
			}
			if ("com.daltedor.sidebar.view.canCheckInOut".Equals((object)name))
			{
				return boolEquals(value, viewItem.canCheckInOut());
			}
			if ("com.daltedor.document.sidebar.isLockedRecord".Equals((object)name))
			{
				return boolEquals(value, isDocument && ((com.daltedor.sharepoint.view.DocumentItem)(object)viewItem).isLockedForEditRecord());
			}
			if ("com.daltedor.sharepoint.view.canVersionHistory".Equals((object)name))
			{
				return boolEquals(value, isDocument && viewItem.canVersionHistory());
			}
			if ("com.daltedor.document.sidebar.approvalStatus".Equals((object)name))
			{
				return value.Equals((object)viewItem.getApprovalStatusAsString());
			}
			if ("com.daltedor.library.isContentApprovalEnabled".Equals((object)name))
			{
				// NoSelectionItem is excluded before the item is asked, so it always reads as
				// false here.
				return boolEquals(value, !((object)viewItem is com.daltedor.sharepoint.view.NoSelectionItem) && viewItem.isContentApprovalEnabled());
			}
			if ("com.daltedor.sidebar.view.canApproveReject".Equals((object)name))
			{
				// Passes only for a document the user can edit, in a library whose
				// "library.SupportsMetadataEditing" property is true.
				return boolEquals(value, isDocument && viewItem.canEdit() && ((com.daltedor.utils.IPropertiesBase)viewItem.getLibrary()).isTrue("library.SupportsMetadataEditing"));
			}
			if ("com.daltedor.sidebar.view.canPublish".Equals((object)name))
			{
				return boolEquals(value, isDocument && viewItem.canPublish());
			}
			if ("com.daltedor.sharepoint.view.Document".Equals((object)name))
			{
				return boolEquals(value, (object)viewItem.getType() == (object)com.daltedor.sharepoint.view.ViewItemType.Document);
			}
			if ("com.daltedor.sharepoint.view.Folder".Equals((object)name))
			{
				return boolEquals(value, (object)viewItem.getType() == (object)com.daltedor.sharepoint.view.ViewItemType.Folder);
			}
			if ("com.daltedor.document.sidebar.addFiles".Equals((object)name))
			{
				// Depends only on the resource providers, not on viewItem.
				return boolEquals(value, com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.fcs.istrueForAnyProvider());
			}
			if ("com.daltedor.documents.sidebar.integratedSecurity".Equals((object)name))
			{
				return boolEquals(value, viewItem.getConfiguration().isIntegratedSecurity());
			}
			if ("com.daltedor.sidebar.isEnterprise".Equals((object)name))
			{
				return boolEquals(value, com.daltedor.common.JUIUtil.showEnterpriseContent());
			}
			if ("com.daltedor.documents.sidebar.showMenus".Equals((object)name))
			{
				SideBarViewPart sideBarViewPart = null;
				// In an embedded window, the item's own operation context may name its view part.
				// Otherwise, or when it has none, the main sidebar view is used.
				if (com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
				{
					UIOperationContext uioperationContext = (UIOperationContext)viewItem.getAdapter(ClassLiteral<UIOperationContext>.Value);
					if (uioperationContext != null)
					{
						sideBarViewPart = uioperationContext.getViewPart();
					}
				}
				if (sideBarViewPart == null)
				{
					sideBarViewPart = SideBarViewPart.getMainSidebarView();
				}
				// Menus count as shown only when a view part was found and its model is not in the
				// middle of a selection change.
				return boolEquals(value, sideBarViewPart != null && !sideBarViewPart.getModel().isProcessingSelectionChanged());
			}
			// These generic prefix fallbacks come after every named attribute, so a name reaches
			// them only when no earlier branch matched. The full name, prefix included, is used as
			// the key.
			if (name.StartsWith("library.", StringComparison.Ordinal))
			{
				return boolEquals(value, com.daltedor.common.JTextUtil.isTrue((com.daltedor.utils.IPropertiesBase)viewItem.getLibrary(), name));
			}
			if (name.StartsWith("site.", StringComparison.Ordinal))
			{
				return boolEquals(value, com.daltedor.common.JTextUtil.isTrue((com.daltedor.utils.IPropertiesBase)viewItem.getSite(), name));
			}
			// Any other name is treated as a boolean property of the item itself.
			return boolEquals(value, viewItem.isTrue(name));
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 98, 235, 57
		})]
		static ViewItemActionFilter()
		{
			ViewItemActionFilter._instance = new ViewItemActionFilter();
		}

		[LineNumberTable(40)]
		public static ViewItemActionFilter getInstance()
		{
			return ViewItemActionFilter._instance;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 98, 103, 105, 117, 105, 174,
			142, 111, 179, 142, 107, 147
		})]
		public virtual bool testAttribute(object target, string name, string value)
		{
			// Targets that are neither a ContainerViewItem nor a ViewItem leave this list empty.
			ArrayList arrayList = new ArrayList();
			if (target is com.daltedor.sharepoint.view.ContainerViewItem)
			{
				((List)arrayList).addAll((Collection)((com.daltedor.sharepoint.view.ContainerViewItem)target).getViewItems());
			}
			else if (target is com.daltedor.sharepoint.view.ViewItem)
			{
				((List)arrayList).@add((object)(com.daltedor.sharepoint.view.ViewItem)target);
			}
			if ("com.daltedor.sharepoint.view.selection.single".Equals((object)name))
			{
				// Compares against whether exactly one item was collected; an empty list counts as
				// not single.
				return java.lang.Boolean.valueOf(value).booleanValue() == (((List)arrayList).size() == 1);
			}
			if ("com.daltedor.sharepoint.view.selection.container".Equals((object)name))
			{
				// Tests the target's kind, not how many items it holds.
				return java.lang.Boolean.valueOf(value).booleanValue() == (target is com.daltedor.sharepoint.view.ContainerViewItem);
			}
			// An empty list fails every other attribute, even one tested against "false".
			// Otherwise each item must pass. For example, a container of three items tested with
			// "com.daltedor.sharepoint.view.Document" = "true" passes only if all three are
			// documents.
			return ((List)arrayList).size() > 0 && com.daltedor.common.collections.JColl.areAll((java.lang.Iterable)arrayList, (com.daltedor.common.collections.Predicate)new ViewItemActionFilter.ViewItemPredicate(this, name, value));
		}

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public string LibraryPrefixOverride
		{
			[HideFromJava]
			get
			{
				return _libraryPrefix;
			}
			[HideFromJava]
			private set
			{
				_libraryPrefix = value;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Final)]
		public string SitePrefixOverride
		{
			[HideFromJava]
			get
			{
				return _sitePrefix;
			}
			[HideFromJava]
			private set
			{
				_sitePrefix = value;
			}
		}

		[SpecialName]
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
		[EnclosingMethod(null, "testAttribute", "(Ljava.lang.Object;Ljava.lang.String;Ljava.lang.String;)Z")]
		internal class ViewItemPredicate : java.lang.Object, com.daltedor.common.collections.Predicate
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ViewItemActionFilter _filter;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private string _name;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private string _value;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(64)]
			public virtual bool evaluate(com.daltedor.sharepoint.view.ViewItem item)
			{
				return ViewItemActionFilter.isPropertySetAccessor(_filter, item, _name, _value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 142, 98, 246, 126
			})]
			internal ViewItemPredicate(ViewItemActionFilter filter, string name, string value)
			{
				_filter = filter;
				_name = name;
				_value = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			public virtual bool evaluate(object obj)
			{
				// The list built in testAttribute holds only ViewItems, so this cast matches the
				// elements it is given.
				return evaluate((com.daltedor.sharepoint.view.ViewItem)obj);
			}
		}
	}
}
