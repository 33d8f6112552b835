/*
 * Holds a navigation pane's view state and builds the library view shown for a target node.
 * matchViewWith and useDefaultView settle the base view, and setCombinedView starts from that base
 * and adds, in order: visible columns, the user's sort, the tag filter, newly uploaded items, the
 * selected document, a recent-items wrapper and the library's default ordering. Each addition goes
 * through combine, which merges the new piece into _combinedView with AND or OR. The user's sort
 * survives clearState, which resets only the view and filter fields. The nested predicates decide
 * which configured columns become visible fields.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.search;
using com.daltedor.settings;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.model
{
	public partial class NavigationContent
	{
		internal partial class NavigationView : java.lang.Object
		{
			[LineNumberTable(new byte[]
			{
				157,
				38,
				66,
				104,
				113
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual void useDefaultView()
			{
                // The base view is cleared first, and the default-view flag then comes from
                // configuration. The next matchViewWith or getDefaultView call can then supply the
                // folder's own default view.
                this.setBaseView(null);
                this._isDefaultView = JTextUtil.isTrue(ViewConfiguration.UseDefaultView);
			}

			[LineNumberTable(2449)]
			public virtual LibraryView getBaseView()
			{
				return this._baseView;
			}

			[LineNumberTable(2454)]
			public virtual LibraryView getView()
			{
				// This is the fully combined view built by setCombinedView, not the base view. It
				// is null until that method has run or after clearState.
				return this._combinedView;
			}

			[LineNumberTable(2506)]
			public virtual ContentNode getNewTopLevelFolder()
			{
				return this._newTopLevelFolder;
			}

			[LineNumberTable(new byte[]
			{
				157,
				29,
				98,
				104
			})]
			public virtual void setNewTopLevelFolder(ContentNode f)
			{
				// A non-null folder here makes hasModifiedViewQuery report true. When the branding
				// flag is on, setCombinedView also builds a recursive view from this folder.
				this._newTopLevelFolder = f;
			}

			[LineNumberTable(2541)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual bool hasModifiedViewQuery()
			{
                // The query counts as modified when a new top-level folder is set. It also counts
                // when upload content and a base view both exist and the base view does not report
                // the same query as an empty one. Any other case returns false.
                if (this._newTopLevelFolder == null && (this._uploadNavigationContent == null || this._baseView == null || this._baseView.hasSameQuery(null, true)))
				{
					return false;
				}
				return true;
			}

			[LineNumberTable(2496)]
			public virtual ITerm[] getTags()
			{
				return this._tagsFilter;
			}

			[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
			[LineNumberTable(2632)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void accessSetCombinedView(NavigationContent.NavigationView ncnv, ContentNode cn, NavigationContent.NavigationContentData ncncd)
			{
				// Static accessor that lets the enclosing NavigationContent call the private
				// setCombinedView.
				ncnv.setCombinedView(cn, ncncd);
			}

			[LineNumberTable(new byte[]
			{
				157,
				21,
				65,
				67,
				110,
				104
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual SortingField setOrderBy(string orderBy, bool ascending)
			{
				// A new explicit sort also leaves search mode. setCombinedView applies the sort
				// only if the field resolves in the target library, or if it is Path on query
				// results.
				this._userOrderBy = new SortingField(orderBy, ascending);
				this._inSearchMode = false;
				return this._userOrderBy;
			}
			
			[LineNumberTable(new byte[] {
				157, 48, 66, 118, 54
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual LibraryView getBaseUploadView()
			{
				// Prefers the upload content's own base upload view, which setCombinedView saves
				// before OR-ing in the added items. Without one, it falls back to the whole
				// combined view.
				return ((this._uploadNavigationContent != null) && (this._uploadNavigationContent.getBaseUploadView() != null)) ? this._uploadNavigationContent.getBaseUploadView() : this._combinedView;
			}

			[LineNumberTable(new byte[]
			{
				157,
				36,
				162,
				104,
				104
			})]
			public virtual void resetSort()
			{
				// Only the user's grouping and ordering are cleared. matchViewWith calls this when
				// the default base view changes, so the old folder's sort does not carry over.
				this._userGroupBy = null;
				this._userOrderBy = null;
			}

			[LineNumberTable(new byte[]
			{
				157,
				18,
				130,
				115,
				115,
				104,
				104
			})]
			private void clearState()
			{
                // Resets the view and filter parts only. The user's sort, the default-view flag
                // and the new top-level folder are kept.
                this._combinedView = null;
                this._baseView = null;
                this._inSearchMode = false;
                this._isQueryResult = false;
                this._tagsFilter = null;
                this._uploadNavigationContent = null;
			}
			
			[LineNumberTable(new byte[] {
				156, 233, 66, 108, 103, 105, 114, 105, 110, 108, 181, 162, 127, 2, 136, 120,
				106, 105, 22, 166, 105, 104, 110, 111, 137
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void matchViewWith(ContentNode target)
			{
			    // Query nodes always get the configured default-view setting and lose any upload
			    // content. A ContentSite that names a default search library uses that library's
			    // default view as its base. The later folder-matching logic is skipped.
			    if (target is ContentQueryNode)
                {
                    useDefaultView();
                    this._uploadNavigationContent = null;
                    if (target is ContentSite)
                    {
                        string defaultSearchLibraryId = ((ContentSite)target).getString("site.DefaultSearchLibraryId");
                        if (JTextUtil.notEmpty(defaultSearchLibraryId))
                        {
                            ContentLibrary library = ((ContentSite)target).getLibrary(defaultSearchLibraryId);
                            if (library != null && library.getViewFactory() != null)
                            {
                                setBaseView(library.getViewFactory().getDefaultView(library));
                            }
                        }
                    }
                    return;
			    }
				// Upload content belongs to one node, so it is dropped when navigation moves to a
				// different node.
				if (this._uploadNavigationContent != null && !this._uploadNavigationContent._targetItem.getContentNode().Equals(target))
				{
					this._uploadNavigationContent = null;
				}
                // Prefers the base view and falls back to the combined view, so compatibility is
                // checked against whatever view is currently in effect.
                LibraryView libraryView = (LibraryView)JTextUtil.valOrDefault(this._baseView, this._combinedView);
                // The flag stays false only when it was already false, the target is a Folder, and
                // the current view is missing or compatible with that folder. Example: a custom
                // view that is incompatible with the new folder sets the flag to true, and the
                // view is replaced below.
                this._isDefaultView = !(!this._isDefaultView && target is Folder && (libraryView == null || libraryView.isCompatibleWith((Folder)target)));
				if (this._isDefaultView)
				{
					LibraryView view = this._baseView;
					// The previous base view is kept so the sort is reset only when the default
					// view actually changes. getDefaultView returns null for non-folders or when
					// default views are off.
					this._baseView = getDefaultView(target);
					if (JTextUtil.notEquals(view, this._baseView))
					{
                        resetSort();
					}
				}
			}
			
			[LineNumberTable(new byte[]
			{
				156,
				252,
				130,
				109,
				120,
				126,
				108,
				104,
				108,
				130,
				104,
				123,
				148,
				105,
				105,
				143,
				109,
				115,
				150,
				108,
				147,
				127,
				7,
				104,
				116,
				117,
				246,
				69,
				113,
				191,
				15,
				118,
				112,
				114,
				191,
				7,
				168,
				105,
				191,
				4,
				121,
				157,
				118,
				159,
				8,
				110,
				110,
				110,
				106,
				159,
				0
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void setCombinedView(ContentNode target, NavigationContent.NavigationContentData navData)
			{
                // Every rebuild starts again from the base view, so pieces combined in earlier
                // runs do not pile up.
                this._combinedView = this._baseView;
			    // For a document, target2 is its parent. That parent is later used as the folder
			    // into which the document is OR-ed so that it stays visible.
			    ContentNode target2 = (target is com.daltedor.contentlibrary.Document) ? (ContentNode)((com.daltedor.contentlibrary.Document)target).getParent() : target;
                var contentLibrary = (target as ContentLibrary) ?? target?.getLibrary();
				// Search results may have no library of their own, so the navigation data's search
				// results library stands in.
				if (contentLibrary == null && this._isQueryResult)
				{
					contentLibrary = NavigationContent.NavigationContentData.accessSearchResultsLibrary(navData);
				}
				if (contentLibrary == null || contentLibrary.getViewFactory() == null)
				{
					// With no library or view factory, _combinedView stays equal to the base view
					// and nothing else is applied.
					return;
				}
				LibraryViewFactory viewFactory = contentLibrary.getViewFactory();
				if (extensions.BrandingProvider.ewt.isTrue())
				{
					if (this._newTopLevelFolder != null)
					{
                        // When the branding flag is on and a new top-level folder is set, a
                        // recursive view of that folder replaces the base view.
                        this._combinedView = viewFactory.createRecursiveView(this._newTopLevelFolder, true);
					}
				}
				if (this._combinedView == null)
				{
					// A null view at this point is replaced, so every later step has a non-null
					// view to combine with.
					if (this._isQueryResult)
					{
                        this._combinedView = viewFactory.getSearchView();
					}
					else
					{
                        this._combinedView = viewFactory.getNoView();
					}
				}
				// Column choices from the configuration are added only when the view defines no
				// visible fields of its own.
				if (JColl.isNullOrEmpty(this._combinedView.getVisibleFields()))
				{
                    this.combine(viewFactory, this.getVisibleColumnsView(target, contentLibrary, viewFactory), CamlLogicalOperator.And);
				}
				if (this._userOrderBy != null)
				{
					FieldDefinition userOrderByField = this.getUserOrderByField(contentLibrary, ExtensionsHelper.getConfigurationProvider().getListVisibleColumns());
					// Path is a search-result column, not a library field, so it is allowed
					// without a field definition but only for query results.
					var isPathSort = this._isQueryResult && "Path".Equals(this._userOrderBy.fieldName);
					if (userOrderByField != null || isPathSort)
					{
						string predefinedFieldName = (!isPathSort) ? userOrderByField.getName() : "Path";
						// The resolved field's real name is used instead of the user's text, with
						// the user's direction kept.
						SortingField orderByField = new SortingField(predefinedFieldName, this._userOrderBy.ascending);
                        this.combine(viewFactory, viewFactory.createOrderByView(orderByField, true), CamlLogicalOperator.And);
					}
				}
				if (this._tagsFilter != null && viewFactory.getTagsProvider() != null)
				{
                    this.combine(viewFactory, NavigationContent.createTagsFilterView(contentLibrary, viewFactory, this._tagsFilter, TagsConfiguration.getTagsConfiguration().getTagsFilterUseViewScope(), TagsConfiguration.getTagsConfiguration().getTagsPredicate()), CamlLogicalOperator.And);
				}
				// Only the base view here excludes the added items. getBaseUploadView later
				// returns this snapshot, taken before the OR step adds the items.
				if (this._uploadNavigationContent != null && this._uploadNavigationContent._itemsAddedToView != null && !this._combinedView.hasSameQuery(null, true))
				{
					this._uploadNavigationContent._baseUploadView = this._combinedView;
                    // OR makes newly added items appear even when they fail the view's filters.
                    // The target is cast to Folder because uploads go into a folder.
                    this.combine(viewFactory, viewFactory.createAdditionalItemsView((Folder)target, this._uploadNavigationContent._itemsAddedToView), CamlLogicalOperator.Or);
				}
				else
				{
					this._uploadNavigationContent = null;
				}
				if (target is com.daltedor.contentlibrary.Document)
				{
                    // The selected document is OR-ed in within its parent folder, so it shows even
                    // if the view's filters would hide it.
                    this.combine(viewFactory, viewFactory.createAdditionalItemsView((Folder)target2, new[]
                    {
                        target
                    }), CamlLogicalOperator.Or);
				}
				if (ExtensionsHelper.getConfigurationProvider().getUIConfiguration().getUseRecentView(getRecentViewId(contentLibrary)))
				{
                    // Both the combined view and the saved upload base view are wrapped with the
                    // same page size, so the two stay comparable.
                    this._combinedView = viewFactory.createRecentItemsView(this._combinedView, ViewConfiguration.ViewPageSize.getInt());
					if (this._uploadNavigationContent != null && this._uploadNavigationContent._baseUploadView != null)
					{
                        this._uploadNavigationContent._baseUploadView = viewFactory.createRecentItemsView(this._uploadNavigationContent._baseUploadView, ViewConfiguration.ViewPageSize.getInt());
					}
				}
				// The library's default ordering applies only when nothing earlier set an order.
				// An empty field name adds no order.
				if (this._combinedView.getOrderByFields() == null)
				{
					string @string = contentLibrary.getString("library.DefaultOrderByField");
					bool @bool = contentLibrary.isTrue("library.DefaultOrderByFieldAscending");
					if (JTextUtil.notEmpty(@string))
					{
                        this.combine(viewFactory, viewFactory.createOrderByView(new SortingField(@string, @bool), true), CamlLogicalOperator.And);
					}
				}
			}
			
			[LineNumberTable(new byte[]
			{
				157,
				0,
				130,
				110,
				110,
				111,
				98,
				105,
				101,
				98,
				105,
				101,
				139,
				106
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Signature("(Lcom/daltedor/contentlibrary/ContentLibrary;Ljava/util/List<Lcom/daltedor/contentlibrary/metadata/FieldDefinition;>;)V")]
			private void replaceHiddenName(ContentLibrary lib, List visFields)
			{
				// A hidden Name field is swapped for its alternate. Example: [Name, Modified]
				// becomes [Alt, Modified], and [Name, Alt] becomes [Alt], so the alternate never
				// appears twice.
				FieldDefinition fieldDefinition = lib.getFieldDefinition(ListVisibleColumns.NameFieldName, true);
				FieldDefinition fieldDefinition2 = lib.getFieldDefinition(ListVisibleColumns.SPAlternateNameFieldName, true);
				if (fieldDefinition2 == null || fieldDefinition == null || !fieldDefinition.isHidden())
				{
					// Nothing changes unless both fields exist and the Name field is hidden.
					return;
				}
				int hiddenFieldIndex = visFields.indexOf(fieldDefinition);
				if (hiddenFieldIndex == -1)
				{
					return;
				}
				int alternateFieldIndex = visFields.indexOf(fieldDefinition2);
				if (alternateFieldIndex != -1)
				{
					// The argument is an int, so this is List.remove by index, which drops the
					// hidden Name entry.
					visFields.remove(hiddenFieldIndex);
				}
				else
				{
					visFields.set(hiddenFieldIndex, fieldDefinition2);
				}
			}
			
			[LineNumberTable(new byte[]
			{
				157,
				6,
				98,
				118,
				40,
				236,
				70,
				105,
				110,
				238,
				69,
				110,
				238,
				69
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private LibraryView getVisibleColumnsView(ContentNode target, ContentLibrary library, LibraryViewFactory viewFact)
			{
                // Configured columns are mapped to this library's fields and checked with
                // VisibleColumnPredicate. Columns that do not map become nulls and are removed.
                var list = JColl.removeNulls(JColl.collect(ExtensionsHelper.getConfigurationProvider().getListVisibleColumns().getColumns(), new ListColumnMapper(library), new VisibleColumnPredicate(this, library)));
                this.replaceHiddenName(library, list);
				// Folder-only and document-only targets narrow the fields further with the folder
				// and document field predicates.
				if (JTextUtil.isTrue(target, "folder.IsFoldersOnly"))
				{
					JColl.filter(list, new FolderFieldPredicate(this, library));
				}
				if (JTextUtil.isTrue(target, "folder.IsDocumentsOnly"))
				{
					JColl.filter(list, new DocumentFieldPredicate(this, library));
				}
                return viewFact.createVisibleFieldsView((FieldDefinition[])list.toArray(new FieldDefinition[0]));
			}
			
			[LineNumberTable(new byte[]
			{
				157,
				7,
				66,
				117
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private void combine(LibraryViewFactory fact, LibraryView over, CamlLogicalOperator op)
			{
                // The new piece is passed first and the current combined view second. The result
                // replaces _combinedView, so the order of calls in setCombinedView sets the order
                // in which pieces are merged.
                this._combinedView = fact.combineViews(over, this._combinedView, op);
			}
			
			[LineNumberTable(new byte[]
			{
				156,
				236,
				162,
				116,
				103,
				99,
				126
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private FieldDefinition getUserOrderByField(ContentLibrary lib, ListVisibleColumns userColumns)
			{
				// The library's own field definition is tried first. The configured columns are
				// only a fallback for names the library does not define.
				FieldDefinition fieldDefinition = lib.getFieldDefinition(this._userOrderBy.fieldName, false);
				if (fieldDefinition != null || userColumns == null)
				{
					return fieldDefinition;
				}
				// Configured columns are matched by name and by the library's fields server type.
				// An unmatched name yields null, which makes setCombinedView skip the sort.
				ListColumn column = userColumns.getColumn(this._userOrderBy.fieldName, lib.getString("library.FieldsServerType"));
				return (column == null) ? null : new TableVisibleColumn(column, lib).getFieldDefinition();
			}

			[LineNumberTable(new byte[]
			{
				156,
				226,
				130,
				104,
				127,
				1,
				99
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private LibraryView getDefaultView(ContentNode node)
			{
				ContentLibrary library = node.getLibrary();
				// Returns null when default views are turned off, the node is not a Folder, or no
				// library or view factory exists.
				if (JTextUtil.isFalse(ViewConfiguration.UseDefaultView) || !(node is Folder) || library == null || library.getViewFactory() == null)
				{
					return null;
				}
				return library.getViewFactory().getDefaultView((Folder)node);
			}
			
			[LineNumberTable(new byte[]
			{
				157,
				46,
				98,
				137,
				109,
				109,
				109,
				109,
				109,
				109,
				109,
				109,
				109,
				109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public NavigationView(NavigationContent.NavigationView that)
			{
				// The copy constructor assigns references, so the tags array, the upload content
				// and the views are shared with the source object.
				this._baseView = that._baseView;
				this._tagsFilter = that._tagsFilter;
				this._uploadNavigationContent = that._uploadNavigationContent;
				this._userOrderBy = that._userOrderBy;
				this._userGroupBy = that._userGroupBy;
				this._isDefaultView = that._isDefaultView;
				this._combinedView = that._combinedView;
				this._newTopLevelFolder = that._newTopLevelFolder;
				this._inSearchMode = that._inSearchMode;
				this._isQueryResult = that._isQueryResult;
			}

			[LineNumberTable(new byte[] { 157, 53, 98, 16 })]
			static NavigationView()
			{
				// Shared default sort, by Name ascending, as the single-argument SortingField is
				// used here.
				_defaultSortingField = new SortingField("Name");
			}

			[LineNumberTable((ushort)2459)]
			public virtual bool isSameBaseView(LibraryView view)
			{
				// Reference comparison: an equivalent but different view object gives false.
				return this._baseView == view;
			}

			[LineNumberTable(new byte[]
			{
				156,
				220,
				162,
				105,
				135
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string toString()
			{
				if (this._combinedView == null)
				{
					// Empty text when no combined view is built yet; otherwise the view's display
					// name.
					return "";
				}
				return this._combinedView.getDisplayName();
			}

			[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoint/view/ListColumn;>;")]
			[EnclosingMethod(null, "getVisibleColumnsView", "(Lcom.daltedor.contentlibrary.ContentNode;Lcom.daltedor.contentlibrary.ContentLibrary;Lcom.daltedor.contentlibrary.LibraryViewFactory;)Lcom.daltedor.contentlibrary.LibraryView;")]
			internal class VisibleColumnPredicate : java.lang.Object, Predicate
			{
				/// <summary>
				/// Read during evaluation to check whether the current combined view is recursive.
				/// </summary>
				internal NavigationContent.NavigationView _navigationView;

				private ContentLibrary _library;

				[LineNumberTable(new byte[] { 157, 5, 66, 121, 63, 17 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool evaluate(ListColumn col)
				{
					// A column must fit the library's server type. It must also be marked visible,
					// unless the current view is recursive and the column is Path
					// (case-insensitive), which recursive views always show.
					return ResourceProvider.instance((ContentNode)this._library).isCompatibleWith(col.getServerType()) && (col.getVisible() || (NavigationContent.isRecursiveView(this._navigationView.getView()) && string.Equals("Path", col.getName(), StringComparison.OrdinalIgnoreCase)));
				}

				[LineNumberTable(new byte[] { 159, 142, 98, 239, 170, 33 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal VisibleColumnPredicate(NavigationContent.NavigationView ncnv, ContentLibrary cl)
				{
					this._navigationView = ncnv;
					this._library = cl;
				}

				[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
				[LineNumberTable(1)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool evaluate(object obj)
				{
					// Untyped entry point used through the Predicate interface; it casts to
					// ListColumn and delegates.
					return this.evaluate((ListColumn)obj);
				}
			}

			[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/contentlibrary/metadata/FieldDefinition;>;")]
			[EnclosingMethod(null, "getVisibleColumnsView", "(Lcom.daltedor.contentlibrary.ContentNode;Lcom.daltedor.contentlibrary.ContentLibrary;Lcom.daltedor.contentlibrary.LibraryViewFactory;)Lcom.daltedor.contentlibrary.LibraryView;")]
			internal class FolderFieldPredicate : java.lang.Object, Predicate
			{
				internal NavigationContent.NavigationView _navigationView;

				private ContentLibrary _library;

				[LineNumberTable(new byte[] { 159, 142, 98, 239, 170, 40 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal FolderFieldPredicate(NavigationContent.NavigationView ncnv, ContentLibrary cl)
				{
					this._navigationView = ncnv;
					this._library = cl;
				}

				[LineNumberTable(2603)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool evaluate(FieldDefinition def)
				{
					// A field is kept when any content type in the library is a folder type that
					// defines a field with that name.
					return JColl.isAny(this._library.getContentTypes((ContentTaskProgress)null), new FolderContentTypePredicate(this, def));
				}

				[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
				[LineNumberTable(1)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual bool evaluate(object obj)
				{
					// Untyped entry point; it casts to FieldDefinition and delegates to the typed
					// evaluate.
					return this.evaluate((FieldDefinition)obj);
				}

				[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/contentlibrary/ContentType;>;")]
				[EnclosingMethod(null, "evaluate", "(Lcom.daltedor.contentlibrary.metadata.FieldDefinition;)Z")]
				internal class FolderContentTypePredicate : java.lang.Object, Predicate
				{
					internal NavigationContent.NavigationView.FolderFieldPredicate _outer;

					private FieldDefinition _field;

					[LineNumberTable(2604)]
					[MethodImpl(MethodImplOptions.NoInlining)]
					public virtual bool evaluate(ContentType ct)
					{
						// The match is by field name, so a folder content type with a same-named
						// field counts.
						return ct.isFolder() && ct.getFieldDefinition(this._field.getName()) != null;
					}

					[LineNumberTable(new byte[] { 159, 142, 98, 239, 170, 42 })]
					[MethodImpl(MethodImplOptions.NoInlining)]
					internal FolderContentTypePredicate(NavigationContent.NavigationView.FolderFieldPredicate ncnv, FieldDefinition fd)
					{
						this._outer = ncnv;
						this._field = fd;
					}

					[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
					[LineNumberTable(1)]
					[MethodImpl(MethodImplOptions.NoInlining)]
					public virtual bool evaluate(object obj)
					{
						// Untyped entry point; it casts to ContentType and delegates.
						return this.evaluate((ContentType)obj);
					}
				}
			}

			[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/contentlibrary/metadata/FieldDefinition;>;")]
			[EnclosingMethod(null, "getVisibleColumnsView", "(Lcom.daltedor.contentlibrary.ContentNode;Lcom.daltedor.contentlibrary.ContentLibrary;Lcom.daltedor.contentlibrary.LibraryViewFactory;)Lcom.daltedor.contentlibrary.LibraryView;")]
			internal partial class DocumentFieldPredicate : java.lang.Object, Predicate
			{
				internal NavigationContent.NavigationView _navigationView;

				private ContentLibrary _library;

				[LineNumberTable(new byte[] { 159, 142, 98, 239, 170, 46 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal DocumentFieldPredicate(NavigationContent.NavigationView ncnv, ContentLibrary cl)
				{
					// Keeps the library used when evaluating fields for document-only targets.
					this._navigationView = ncnv;
					this._library = cl;
				}
			}
		}
	}
}
