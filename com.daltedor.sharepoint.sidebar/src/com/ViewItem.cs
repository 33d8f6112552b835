/*
 * Wraps a content library node and its site configuration as one item in the sidebar views, and
 * answers what the UI asks of it: whether it can be published, shared, previewed, checked in or
 * out, deleted or dragged, what each table column shows and sorts by, its tooltip, and its
 * children. Most instance queries go to the wrapped node's property bag (isTrue, isFalse,
 * getString) or to its metadata. The static helpers apply the same checks to a selection of items,
 * and most of them answer false for an empty selection. New items come from createViewItem, which
 * asks the sidebar plugin chain first and falls back to the built-in handler. Children come
 * through a shared navigation cache keyed by configuration, node and view; fetchChildren fills an
 * entry and clearChildrenCache empties the same key. The nested predicate and transformer classes
 * adapt the per-item checks to the collection helpers.
 */
using System;

namespace com
{
	namespace daltedor
	{
		namespace sharepoint
		{
			namespace view
			{
				/// <summary>
				/// Apart from _serverValidationFailed, an item's state is fixed at construction.
				/// Equals and protectedHashCode both use getType() and the full URL with case
				/// ignored, so two items of the same getType() that point at the same URL compare
				/// equal. Subclasses supply the raw tooltip text and override the default
				/// capability answers.
				/// </summary>
				public abstract class ViewItem : com.daltedor.sharepoint.view.BaseViewItem, org.eclipse.ui.model.IWorkbenchAdapter, com.daltedor.sharepoint.view.SharepointViewItemContext
				{
					private static readonly java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(com.daltedor.sharepoint.view.ViewItem).FullName);
					/// <summary>
					/// Bit tested by isRetentionLabelRecord when the _IsRecord field holds a number
					/// rather than Yes or No.
					/// </summary>
					private const int ItemIsRecordFlag = 4;
					/// <summary>
					/// Node behind this item, stored as given with no null check. getSite and
					/// getMetadata return null when it is null; most other accessors call it
					/// directly.
					/// </summary>
					private readonly com.daltedor.contentlibrary.ContentNode _contentNode;
					/// <summary>
					/// Handed to every item this one creates, such as its parent, children and
					/// library, and used in the children cache key.
					/// </summary>
					protected internal readonly com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration _configuration;
					/// <summary>
					/// Set through serverValidationFailed. While it is true, invalidForCheckin
					/// answers true whatever the metadata says.
					/// </summary>
					internal bool _serverValidationFailed;

					/// <summary>
					/// Subclasses return the plain tooltip here. getToolTipText passes it through
					/// decorateTooltip, which adds a path line for search hits.
					/// </summary>
					protected internal abstract System.String protectedGetTooltipText(bool refresh);

					public virtual bool canPublish()
					{
						// Allowed unless the node's document.NoPublish property fails the
						// JTextUtil.isFalse test.
						return this.isFalse("document.NoPublish");
					}
					
					public virtual bool canShare()
					{
						return this.isFalse("node.NoShare");
					}
					
					public override System.String getAccessUrl()
					{
						return _contentNode.getAccessUrl();
					}
					
					public virtual bool canPreview()
					{
						// Without a bin folder no preview is possible, so this returns before any
						// logging or bridge lookup.
						if (!com.daltedor.common.JPlatformUtil.hasBinFolder()) return false;
						// Diagnostic only: logs the site, its Office 365 flag and the configured
						// preview support at fine level.
						Log.fine(new java.lang.StringBuilder().append((object) getSite()).append(" PropIsOffice365: ").append(((com.daltedor.utils.IPropertiesBase) getSite()).isTrue("PropIsOffice365")).append(" supportsPreview()").append((object) getConfiguration().supportsPreview()).toString());
						com.daltedor.obvaro.bridge.IAuthenticationDialogBridge bridge = com.daltedor.common.OAuthHelper.getAuthenticationDialogBridge();
						// The site must support document preview. Non-document items need nothing
						// more. A DocumentItem also needs at least one of these: no authentication
						// dialog bridge, the fbo property false for the configuration, or a bridge
						// that reports Supports365Preview.
						bool ret = (isTrue((com.daltedor.contentlibrary.ContentNode) getSite(), "site.SupportsDocumentPreview") && (!(this is com.daltedor.sharepoint.view.DocumentItem) || bridge == null || com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.Properties.fbo.isFalse(getConfiguration()) || ((com.daltedor.utils.IPropertiesBase) bridge).isTrue("IAuthenticationDialogBridge.Supports365Preview")))?true:false;
						// The configuration's preview status and the global setting refine the
						// result only for items whose subclass reports OWA preview support, and
						// only when the base check above passed.
						if (ret && supportsOWAPreview())
						{
							// By default the configured preview status must itself be true.
							ret = getConfiguration().supportsPreview().isTrue()?true:false;
							// A global ShowDocumentsPreview of True accepts every status except
							// NotSupported, including ones for which isTrue is false. False turns
							// preview off. Any other tri-state value keeps the configuration's
							// answer.
							if (com.daltedor.configurations.GlobalSitesConfiguration.ShowDocumentsPreview.getBooleanValue() == com.daltedor.utils.BooleanTriState.True)
								ret = !getConfiguration().supportsPreview().Equals(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration.ePreviewStatus.NotSupported)?true:false;
							else if (com.daltedor.configurations.GlobalSitesConfiguration.ShowDocumentsPreview.getBooleanValue() == com.daltedor.utils.BooleanTriState.False)
								ret = false;
						}
						return ret;
					}
					
					public virtual bool supportsOWAPreview()
					{
						// Default is no. Subclasses that return true switch on the OWA branch in
						// canPreview.
						return false;
					}
					
					/// <summary>
					/// The loop passes trivially on an empty array, so the final hasElements check
					/// is what makes an empty selection give false.
					/// </summary>
					/// <summary>
					/// Makes sure the class is initialized.
					/// </summary>
					internal static void ClassInit()
					{
					}

					/// <summary>
					/// Each item must allow check in or out. One item that refuses makes the whole
					/// answer false.
					/// </summary>
					public static bool canCheckInOut(com.daltedor.sharepoint.view.ViewItem[] items)
					{
						foreach (com.daltedor.sharepoint.view.ViewItem element in items)
						{
							if (!element.canCheckInOut())
								return false;
						}
						return com.daltedor.common.collections.JColl.hasElements((object[]) items);
					}
					
					public virtual bool isCheckedOut()
					{
						// Default for items that cannot be checked out. PredIsCheckedOut and
						// PredIsNotCheckedOut read this.
						return false;
					}
					
					public virtual com.daltedor.contentlibrary.ApprovalStatus getApprovalStatus()
					{
						// No approval status by default; getApprovalStatusAsString turns null into
						// an empty string.
						return null;
					}
					
					public com.daltedor.contentlibrary.ContentNode getContentNode()
					{
						return _contentNode;
					}
					
					public virtual com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration getConfiguration()
					{
						return _configuration;
					}
					
					/// <summary>
					/// True only for a non-empty selection in which every item has a non-empty
					/// access URL, asked for with getAccessUrl(true).
					/// </summary>
					public static bool itemsHaveAccessUrl(com.daltedor.sharepoint.view.IAccessibleItem[] items)
					{
						if (com.daltedor.common.collections.JColl.hasElements((object[]) items) && com.daltedor.common.collections.JColl.areAll((object[]) items, new com.daltedor.sharepoint.view.ViewItem.PredHasAccessUrl()))
							return true;
						return false;
					}
					
					/// <summary>
					/// A null or empty array gives false, and so does any item that is neither a
					/// DocumentItem nor a FolderItem. The Collection overload further down applies
					/// the same rule.
					/// </summary>
					public static bool itemsAreDocsAndFolders(com.daltedor.sharepoint.view.ViewItem[] items)
					{
						if (com.daltedor.common.collections.JColl.isNullOrEmpty((object[]) items))
						{
						    return false;
						}
						foreach (com.daltedor.sharepoint.view.ViewItem item in items)
						{
							if (!(item is com.daltedor.sharepoint.view.DocumentItem) && !(item is com.daltedor.sharepoint.view.FolderItem))
							{
							    return false;
							}
						}
						return true;
					}
					
					public static com.daltedor.sharepoint.view.DocumentItem singleDocItem(com.daltedor.sharepoint.view.BaseViewItem[] items)
					{
						// Returns the item only when the array holds exactly one element and that
						// element is a DocumentItem. In every other case, two documents included,
						// it returns null.
						return (!com.daltedor.common.collections.JColl.hasSingleElement((object[]) items) || !(items[0] is com.daltedor.sharepoint.view.DocumentItem))?null:(com.daltedor.sharepoint.view.DocumentItem) items[0];
					}
					
					public virtual com.daltedor.contentlibrary.ContentNode getParentNode()
					{
						// A node with no parent gives null here, and getParentItem then gives null
						// as well, because createViewItem returns null for a null node.
						return getContentNode().getParent();
					}
					
					public virtual bool isFalse(System.String property)
					{
						return isFalse(_contentNode, property);
					}
					
					public static bool canDragDropItems(com.daltedor.sharepoint.view.IAccessibleItem[] items)
					{
						// A null or empty selection cannot be dragged.
						if (items == null || items.Length == 0)
							return false;
						foreach (com.daltedor.sharepoint.view.IAccessibleItem it in items)
						{
							// One bad item blocks the whole drag. Favorites, browse-up entries,
							// items with an empty access URL (asked for with false) and virtual
							// libraries are all rejected.
							if (it is com.daltedor.sharepoint.view.FavoriteViewItem || it is com.daltedor.sharepoint.view.BrowseUpItem || com.daltedor.common.JTextUtil.IsNullOrEmpty(it.getAccessUrl(false)) || it is com.daltedor.utils.IPropertiesBase && ((com.daltedor.utils.IPropertiesBase) it).isTrue("library.IsVirtualLibrary"))
							    return false;
						}
						return true;
					}
					
					public com.daltedor.sharepoint.view.ViewItem[] asArray()
					{
						// Wraps this item as a one-element selection for the static helpers that
						// take arrays.
						return new com.daltedor.sharepoint.view.ViewItem[]{ this };
					}
					
					public override System.String getId()
					{
						return _contentNode.getId();
					}
					
					public override System.String getName()
					{
						return getContentNode().getName();
					}
					
					public virtual com.daltedor.contentlibrary.ContentLibrary getLibrary()
					{
						return _contentNode.getLibrary();
					}
					
					public virtual com.daltedor.sharepoint.view.ViewItem getParentItem()
					{
						// The parent is built with this item's configuration, through the same
						// plugin-first factory as every other item.
						return createViewItem(getParentNode());
					}
					
					public virtual bool isOfflineItem()
					{
						return isTrue((com.daltedor.contentlibrary.ContentNode) getSite(), "site.IsOffline");
					}
					
					public static com.daltedor.sharepoint.view.ViewItem createViewItem(com.daltedor.contentlibrary.ContentNode nd, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
					{
						// A null node gives null before the plugin chain is asked.
						if (nd == null)
						    return null;
						// The plugin chain's view item handler has first say. A null result means
						// no plugin claimed the node.
						com.daltedor.sharepoint.view.ViewItem viewItem = com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getSidebarPluginsChain().getViewItemHandler().createViewItem(nd, config);
						if (viewItem == null)
						{
						    // Fallback so that every non-null node gets an item.
						    viewItem = com.daltedor.sharepoint.sidebar.plugins.builtin.BuiltinViewItemHandler.createDefaultViewItem(nd, config);
						}
						return viewItem;
					}
					
					public override System.String getFullUrl()
					{
						return _contentNode.getUrl();
					}
					
					public static com.daltedor.contentlibrary.Document[] toDocuments(com.daltedor.sharepoint.view.BaseViewItem[] items)
					{
						// Sized for the whole input, but items that are not DocumentItem are
						// skipped. The result can be shorter than the input, or empty.
						java.util.ArrayList al = new java.util.ArrayList(items.Length);
						foreach (com.daltedor.sharepoint.view.BaseViewItem item in items)
						{
							if (item is com.daltedor.sharepoint.view.DocumentItem)
								al.add(((com.daltedor.sharepoint.view.DocumentItem) item).getDocument());
						}
						return (com.daltedor.contentlibrary.Document[]) al.toArray(new com.daltedor.contentlibrary.Document[al.size()]);
					}
					
					public static com.daltedor.contentlibrary.ContentNode[] toContentNodes(com.daltedor.sharepoint.view.ViewItem[] items)
					{
						// One node per item, in input order, through ToContentNodes.
						return (com.daltedor.contentlibrary.ContentNode[]) com.daltedor.common.collections.JColl.collect((object[]) items, new com.daltedor.sharepoint.view.ViewItem.ToContentNodes()).toArray(new com.daltedor.contentlibrary.ContentNode[0]);
					}
					
					public virtual com.daltedor.sharepoint.view.ViewItem[] createViewItems(com.daltedor.contentlibrary.ContentNode[] nds)
					{
						// Instance form that reuses this item's configuration for every new item.
						return createViewItems(nds, getConfiguration());
					}
					
					public virtual com.daltedor.contentlibrary.ContentSite getSite()
					{
						return (_contentNode == null) ? null : _contentNode.getSite();
					}
					
					public override bool Equals(System.Object obj)
					{
						// Anything that is not a ViewItem is unequal, null included.
						if (obj == null || !(obj is com.daltedor.sharepoint.view.ViewItem))
							return false;
						com.daltedor.sharepoint.view.ViewItem vi = (com.daltedor.sharepoint.view.ViewItem) obj;
						// Both the getType() values and the full URLs must match, with case
						// ignored on the URLs. protectedHashCode lowercases the URL so that the
						// hash agrees with this.
						return (vi.getType().Equals(getType()) && com.daltedor.common.JTextUtil.nullEqualsIgnoreCase(vi.getFullUrl(), getFullUrl()));
					}
					
					/// <summary>
					/// Returns the values used to sort or group by a column. Each step below
					/// returns at the first match, in this order: Path, search-node values (with
					/// date columns handled there), file size, type group, name, title or path
					/// text, metadata values, then the display string or the base class's answer.
					/// </summary>
					public override object[] getComparableValuesForColumn(com.daltedor.sharepoint.view.TableVisibleColumn column)
					{
						// The Path column returns at once, so search metadata never overrides it.
						if ("Path".Equals(column.getName()))
						{
						    return new object[]{ getPathColumnValue() };
						}
						
						// Null unless the column has a field name and the node is a
						// SearchNodeWithMetadata.
						object[] searchNodeComparable = getSearchNodeComparable(column.getFieldName());
						if (column.isDateTimeColumn())
						{
							//handle DateTime
							object dt = com.daltedor.common.collections.JColl.getSingleElement(searchNodeComparable);
							// When search metadata holds no date, the field's display string is
							// parsed instead. A parse failure is logged and treated as no date.
							if (dt == null)
							{
								System.String strDate = getValueForField(column.getFieldName());
								try
								{
									dt = !com.daltedor.common.JTextUtil.notEmpty(strDate) ? null : (object) com.daltedor.utils.Utils.parseDateTime(strDate);
								}
								catch (System.Exception ex)
								{
									Log.log(java.util.logging.Level.SEVERE, "Cannot parse date-time value:" + com.daltedor.common.JTextUtil.nullToEmpty(strDate), ex);
								}
							}
							// A missing date gives an empty array rather than null. A date is
							// wrapped in a DateTimeRange so that it groups by range.
							return dt == null ? new object[0] : new object[]{ com.daltedor.utils.DateTimeRange.fromDate(dt) };
						}
						// For columns that are not dates, search-node values come before every
						// source below.
						if (searchNodeComparable != null)
						{
							return searchNodeComparable;
						}
						if ("FileSize".Equals(column.getName()))
						{
							// Anything that is not a Document gets size -1 before it is mapped to
							// a size range.
							long size = !(_contentNode is com.daltedor.contentlibrary.Document) ? -1L : ((com.daltedor.contentlibrary.Document) _contentNode).getFileSize();
							return new object[]{ com.daltedor.utils.FileSizeRange.fromSize(size) };
						}
						
						if ("Type".Equals(column.getName()))
						{
							// The lowercased extension picks a known document group. An extension
							// with no group becomes a group named by the raw extension: "xyz"
							// gives DocumentGroup("xyz"), so unknown types stay apart from each
							// other.
							System.String ext = getValueForColumn(column);
							com.daltedor.utils.DocumentGroup group = com.daltedor.utils.DocumentType.fromExtension(com.daltedor.common.JTextUtil.toLower(ext)).Group;
							return group != com.daltedor.utils.DocumentGroup.NoGroup?new object[]{ group }:new object[]{ new com.daltedor.utils.DocumentGroup(ext) };
						}
						
						System.String val = null;
						if (isNameField(column.getName(), true))
						{
							val = getName();
						}
						else if (isTitleField(column.getName(), true))
						{
							val = getTitle();
						}
						else if ("Path".Equals(column.getName()))
						{
							val = getPathColumnValue();
						}
						// An empty name or title falls through to the metadata lookup below
						// instead of returning an empty value.
						if (com.daltedor.common.JTextUtil.notEmpty(val))
						{
						    return new System.String[]{ val };
						}
						
						com.daltedor.contentlibrary.metadata.MetadataItem metadata = getMetadata();
						if (metadata != null)
						{
							// The field is looked up with true as the second argument, and it is
							// used only if it actually holds a value.
							com.daltedor.contentlibrary.metadata.FieldValue fldVal = metadata.getFieldValue(column.getFieldName(), true);
							if (fldVal != null && fldVal.hasValue())
								return fldVal.getComparableValues();
						}
						
						System.String valueForColumn = getValueForColumn(column);
						// The last resort is the column's display string, if it is comparable and
						// not empty. Otherwise the base class decides.
						return com.daltedor.utils.CompareUtils.isComparable(valueForColumn) && !"".Equals(valueForColumn)?new object[]{ valueForColumn }:base.getComparableValuesForColumn(column);
					}
					
					public System.String getToolTipText(bool refresh)
					{
						// Search hits get the crumb path prefixed by decorateTooltip; other items
						// keep the subclass text as it is.
						return decorateTooltip(protectedGetTooltipText(refresh));
					}
					
					public virtual bool isEnterpriseSearchResult()
					{
						// Items count as enterprise search results when their library carries the
						// search-results flag. An item with no library never does.
						if (getLibrary() != null && ((com.daltedor.utils.IPropertiesBase) getLibrary()).isTrue("library.IsSearchResultsLibrary"))
						    return true;
						return false;
					}
					
					/// <summary>
					/// The items' access URLs, for logging. A null input gives null, and null
					/// entries stay null in the result.
					/// </summary>
					public static object[] getItems4CopyPresentation(com.daltedor.sharepoint.view.IAccessibleItem[] items)
					{
						object[] its = null;
						if (items != null)
						{
							its = new object[items.Length];
							for (int i = 0; i < items.Length; ++i)
							{
								if (items[i] != null)
								{
									its[i] = items[i].getAccessUrl(true);
								}
							}
						}
						return its;
					}

					public virtual System.String getParentUrl()
					{
						// A node.ParentUrl property wins. Without one, the parent node's access
						// URL is used, and with no parent the answer is an empty string.
						System.String @override = getString("node.ParentUrl");
						if (com.daltedor.common.JTextUtil.notEmpty(@override))
						    return @override;
						if (getParentNode() != null)
						    return getParentNode().getAccessUrl();
						return "";
					}
					
					public virtual com.daltedor.contentlibrary.metadata.MetadataItem getMetadata()
					{
						// Null-tolerant, unlike accessors such as getId, which call the node
						// directly.
						return (_contentNode == null) ? null : _contentNode.getMetadata();
					}
					
					public override bool isTrue(System.String property)
					{
						return isTrue(_contentNode, property);
					}
					
					public virtual System.String getPreviewType()
					{
						// Looks up the Preview executer registered for the extension of the item's
						// name, and falls back to "previewtype_notsupported" when the lookup
						// yields no value.
						return com.daltedor.common.JTextUtil.valOrDefault(com.daltedor.sharepoint.sidebar.SideBarViewPart.getExecuterForExtension(com.daltedor.common.JFileUtil.getFileExtension(getName()), com.daltedor.utils.ShellExecuter.Preview, true), "previewtype_notsupported");
					}
					
					public virtual System.String getSiteUrl()
					{
						// Null when the item has no site.
						return (getSite() == null) ? null : ((com.daltedor.contentlibrary.ContentNode) getSite()).getUrl();
					}
					
					public static System.String getSiteUrlFromSP(com.daltedor.contentlibrary.ContentNode node)
					{
						// The one-element array lets SiteUrlJob pass its result back from inside
						// execJob.
						System.String[] arr = new System.String[1];
						com.daltedor.common.JUIUtil.execJob(new com.daltedor.sharepoint.view.ViewItem.SiteUrlJob(arr, node));
						// An empty or missing node.SiteUrl falls back to the URL of the node's
						// site.
						if (com.daltedor.common.JTextUtil.IsNullOrEmpty(arr[0]))
						{
							arr[0] = ((com.daltedor.contentlibrary.ContentNode) node.getSite()).getUrl();
						}
						return arr[0];
					}
					
					public static java.lang.Iterable getDndClipboardItems(com.daltedor.sharepoint.view.IAccessibleItem[] roots, bool move)
					{
						// roots is read as a list for the selection, so it must not be null.
						java.util.List list = java.util.Arrays.asList((object[]) roots);
						java.util.ArrayList result = new java.util.ArrayList();
						// A copy (move false) keeps only IDownloadableItem entries. A move keeps
						// every item, through an always-true predicate.
						com.daltedor.common.collections.Predicate pred = !move ? (com.daltedor.common.collections.Predicate) new com.daltedor.sharepoint.view.ViewItem.PredIsDownloadableItem() : com.daltedor.common.collections.JPred.alwaysTrue(new com.daltedor.sharepoint.view.IAccessibleItem[]{ null });
						// Matching items are appended to a new list, and that list is returned.
						return com.daltedor.common.collections.JColl.select((java.lang.Iterable) list, pred, (java.util.Collection) result);
					}
					
					/// <summary>
					/// Builds item's path relative to root, and can also record every intermediate
					/// folder path in setPaths for the caller to create or check.
					/// </summary>
					public static System.String getRelPathForNodes(com.daltedor.contentlibrary.ContentNode root, com.daltedor.contentlibrary.ContentNode item, java.util.Set setPaths)
					{
						java.util.ArrayList pathInReverse = new java.util.ArrayList();
						com.daltedor.contentlibrary.ContentNode node = item;
						// Walks upward and prepends names until it meets a node whose path sorts
						// before root's path. Root's own path compares equal, so root's name is
						// kept as the first segment.
						while (node != null)
						{
							if (com.daltedor.utils.Utils.compareStrings(node.getPath(), root.getPath(), true) < 0)
							    break;
							pathInReverse.add(0, node.getName());
							node = node.getParent();
						}
						System.String ret = "";
						java.util.Iterator it = pathInReverse.iterator();
						// Joins the segments with the platform file separator. For the names [lib,
						// a, b.docx] this yields "lib", then "lib/a", then "lib/a/b.docx", and
						// each one is added to setPaths when it is given.
						while (it.hasNext())
						{
							System.String s = (System.String) it.next();
							ret = !com.daltedor.common.JTextUtil.notEmpty(ret) ? s : new java.io.File(ret, s).getPath();
							if (setPaths != null)
							    setPaths.add(ret);
						}
						return ret;
					}
					
					public static bool ItemsAreOffline(params com.daltedor.sharepoint.view.IAccessibleItem[] items)
					{
						// A null or empty selection is not offline.
						if (items == null || items.Length == 0)
							return false;
						foreach (com.daltedor.sharepoint.view.IAccessibleItem item in items)
						{
							if (item != null && !com.daltedor.common.JTextUtil.startsWithIgnoreCase(item.getFullUrl(), "file:///"))
							    return false;
						}
						return true;
					}
					
					public static System.String getOfflineItemPath(com.daltedor.sharepoint.view.IAccessibleItem item, bool useOnlineUrl)
					{
						// When the online URL is wanted, it comes straight from
						// node.OnlineAccessUrl, with no check that a file exists.
						if (useOnlineUrl && item is com.daltedor.sharepoint.view.ViewItem)
							return ((com.daltedor.sharepoint.view.ViewItem) item).getString("node.OnlineAccessUrl");
						System.String url = item.getFullUrl();
						if (url.StartsWith("file:///", System.StringComparison.Ordinal)) {
							url = url.Replace("file:///", "");
						}
						java.io.File f = new java.io.File(url);
						// Returns a path only if the file exists on disk, otherwise null.
						if (f.exists())
						{
						    return f.getPath();
						}
						return null;
					}
					
					public virtual System.String getValueForField(System.String fieldName, bool allContentTypes)
					{
						// Default form: no check that the field has a value, and no library rating
						// value.
						return getValueForField(fieldName, allContentTypes, false, false);
					}
					
					public static bool isFalseForItems(com.daltedor.sharepoint.view.ViewItem[] items, System.String propName)
					{
						// True only for a non-empty selection in which every item reports the
						// property as false.
						if (com.daltedor.common.collections.JColl.hasElements((object[]) items) && com.daltedor.common.collections.JColl.areAll((object[]) items, com.daltedor.common.collections.IPropertiesPred.isFalsePred(propName)))
							return true;
						return false;
					}
					
					public virtual void uploadUnsubmittedValuesFrom(com.daltedor.contentlibrary.ContentNode node)
					{
						// A null node, or one with no metadata, leaves this item unchanged.
						// Otherwise this item's metadata takes the other node's unsubmitted
						// values.
						if (node != null && node.getMetadata() != null)
						    this.getMetadata().uploadUnsubmittedValuesFrom(node.getMetadata());
					}
					
					public virtual bool invalidForCheckin()
					{
						// A failed server validation blocks check-in before the metadata is
						// consulted.
						if (_serverValidationFailed)
						{
						    return true;
						}
						
						com.daltedor.contentlibrary.metadata.MetadataItem metadata = getMetadata();
						// Items without metadata count as valid for check-in.
						// hasEmptyRequiredFields treats the same case the other way.
						if (metadata == null)
							return false;
						return metadata.invalidForCheckin();
					}
					
					public virtual com.daltedor.sharepoint.view.ViewItem createViewItem(com.daltedor.contentlibrary.ContentNode nd)
					{
						// Instance form that builds the item with this item's configuration.
						return createViewItem(nd, getConfiguration());
					}
					
					public override org.eclipse.swt.graphics.Image getImage(com.daltedor.common.ImgType type)
					{
						// The icon comes from the resource provider chosen for this item, for the
						// requested image type.
						return com.daltedor.sharepoint.sidebar.extensions.ResourceProvider.instance(this).getViewItemIcon(this, type);
					}
					
					public virtual com.daltedor.contentlibrary.ContentSite getRoot()
					{
						// Unlike getSite, this does not check for a null node.
						return _contentNode.getSite().getRootSite();
					}
					
					public System.String getLibraryId()
					{
						com.daltedor.contentlibrary.ContentLibrary @lib = getLibrary();
						// An item with no library gives a null id.
						return @lib == null ? null : ((com.daltedor.contentlibrary.ContentNode) @lib).getId();
					}
					
					public virtual com.daltedor.social.IFileShareManager getFileShareManager()
					{
						return com.daltedor.sharepoint.sidebar.SiteHelper.getFileShareManager(getSite());
					}
					
					/// <summary>
					/// Sealed so that the plain tooltip request always goes through
					/// getToolTipText(false) and the search-hit decoration.
					/// </summary>
					public sealed override System.String getToolTipText()
					{
						return getToolTipText(false);
					}
					
					public override System.String getValueForColumn(System.String columnName, System.String fieldName)
					{
						// The base class's value is tried first. Only an empty one falls back to
						// the field value across all content types.
						System.String valForColumn = base.getValueForColumn(columnName, fieldName);
						if (!com.daltedor.common.JTextUtil.notEmpty(valForColumn))
						    return getValueForField(fieldName, true);
						return valForColumn;
					}
					
					public virtual bool hasEmptyRequiredFields()
					{
						com.daltedor.contentlibrary.metadata.MetadataItem metadata = getMetadata();
						// No metadata counts as having empty required fields, so
						// PredRequiredFieldsFilled rejects such items.
						if (metadata == null)
							return true;
						return metadata.hasEmptyRequiredFields();
					}
					
					public static bool isSearchViewItemContainer(com.daltedor.sharepoint.view.ViewItem item)
					{
						// Only search nodes flagged searchnode.IsContainer qualify. A null item
						// gives false.
						if (item != null && item.getContentNode() is com.daltedor.contentlibrary.search.SearchNode && item.isTrue("searchnode.IsContainer"))
						    return true;
						return false;
					}
					
					public static bool itemsAreDocs(params com.daltedor.sharepoint.view.ViewItem[] items)
					{
						// A null or empty array gives false, and so does any item that is not a
						// DocumentItem, folders included.
						if (com.daltedor.common.collections.JColl.isNullOrEmpty((object[]) items))
						{
						    return false;
						}
						foreach (com.daltedor.sharepoint.view.ViewItem item in items)
						{
							if (!(item is com.daltedor.sharepoint.view.DocumentItem))
							{
							    return false;
							}
						}
						return true;
					}
					
					public static System.String getUrlCrumbs(com.daltedor.sharepoint.view.BaseViewItem item, System.String curUrl, bool isDocument)
					{
						java.util.ArrayList crumbs = new java.util.ArrayList();
						// The configuration is looked up once, from the starting URL.
						com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config = com.daltedor.sharepoint.sidebar.SiteHelper.findSiteConfigurationForUrl(item, curUrl);
						// Without a stop match, the loop ends when the trimmed prefix no longer
						// counts as an HTTP URL.
						while (com.daltedor.common.JFileUtil.isHttpUrl(curUrl))
						{
							int idx = curUrl.LastIndexOf('/');
							if (config != null && curUrl.Equals(config.getSiteUrl(), System.StringComparison.OrdinalIgnoreCase))
							{
							    crumbs.add(config.getFriendlyName());
							    break;
							}
							if (com.daltedor.utils.AzureApplicationInfo.isOffice365MySiteUrl(curUrl, true))
							{
							    crumbs.add("OneDrive");
								break;
							}
							if (!isDocument)
							{
							    // Each segment is URL-decoded before it is added.
							    crumbs.add(com.daltedor.common.JFileUtil.decodeUrl(curUrl.Substring(idx + 1)));
							}
							curUrl = curUrl.Substring(0, idx);
							// Only the first, deepest segment can be the document's own name, so
							// later rounds always add their segment.
							isDocument = false;
						}
						return com.daltedor.common.JTextUtil.join(com.daltedor.sharepoint.sidebar.favorites.Favorite.splitter(), (java.util.Collection) com.daltedor.common.collections.JColl.reverse((java.util.List) crumbs));
					}
					
					public virtual System.String getCheckedOutUser()
					{
						return null;
					}
					
					public virtual System.String getFolderPath()
					{
						return null;
					}
					
					public virtual System.String getSiteUrlFromSP()
					{
						// Instance form of the job-based site URL lookup for this item's node.
						return getSiteUrlFromSP(getContentNode());
					}
					
					public static bool itemsHaveOnlineAccessUrl(com.daltedor.sharepoint.view.IAccessibleItem[] items)
					{
						// Like itemsHaveAccessUrl, but offline items must carry
						// node.OnlineAccessUrl instead of an access URL.
						if (com.daltedor.common.collections.JColl.hasElements((object[]) items) && com.daltedor.common.collections.JColl.areAll((object[]) items, new com.daltedor.sharepoint.view.ViewItem.PredHasOnlineAccessUrl()))
						    return true;
						return false;
					}
					
					public virtual bool hasDocumentID()
					{
						return false;
					}
					
					public virtual bool canEdit()
					{
						// Editing is allowed unless the node's document.NoEdit property fails the
						// isFalse test.
						return this.isFalse("document.NoEdit");
					}
					
					public virtual System.String getPath()
					{
						return getContentNode().getPath();
					}
					
					public override System.String getString(System.String property)
					{
						// Reads the node's string property; a null node gives null.
						return getString(_contentNode, property);
					}
					
					public virtual bool canVersionHistory()
					{
						// Needs both the node's version-history flag and a library that is not the
						// recycle bin.
						return this.isFalse("node.NoVersionHistory") && !((com.daltedor.utils.IPropertiesBase) getLibrary()).isTrue("library.IsRecycleBin");
					}
					
					public virtual bool canCheckInOut()
					{
						// Default no. The static canCheckInOut helpers require a true answer from
						// every item.
						return false;
					}
					
					public virtual System.String getApprovalStatusAsString()
					{
						// An empty string when there is no approval status.
						return getApprovalStatus() == null ? "" : getApprovalStatus().getDisplayString();
					}
					
					public virtual bool isContentApprovalEnabled()
					{
						// Only documents and folders can report content approval, and only when
						// their library schema enables moderation.
						if (this is com.daltedor.sharepoint.view.DocumentItem || this is com.daltedor.sharepoint.view.FolderItem)
						{
						    if (((com.daltedor.utils.IPropertiesBase) getLibrary()).isTrue("library.schema.EnableModeration"))
						        return true;
						}
						return false;
					}
					
					public override System.Object getAdapter(java.lang.Class adapter)
					{
						// Requests for the read-only field view get a new adapter over this item;
						// other adapter types go to the base class.
						if (adapter == ikvm.runtime.Util.getClassFromTypeHandle(typeof(com.daltedor.sharepoint.sidebar.properties.IViewItemReadonlyFields).TypeHandle))
						    return com.daltedor.sharepoint.sidebar.properties.ViewItemReadonlyFields.createInstance(this);
						return base.getAdapter(adapter);
					}
					
					/// <summary>
					/// Children come from the shared navigation cache unless refresh is set or the
					/// cache has no entry. In either of those cases they are fetched, wrapped and
					/// stored under the same key. The monitor gets 100 units, of which 90 go to the
					/// fetch, and done() runs even when the fetch throws.
					/// </summary>
					public virtual java.util.List fetchChildren(bool refresh, com.daltedor.social.QueryArguments extraArgs, com.daltedor.contentlibrary.LibraryView view, org.eclipse.core.runtime.IProgressMonitor monitor)
					{
						try
						{
							monitor.beginTask(null, 100);
							com.daltedor.contentlibrary.ContentNode nd = _contentNode;
							
							// A search hit is mapped to a node built from its prepared navigation
							// URL, so its children are those of the real location.
							// clearChildrenCache builds the same key.
							if (_contentNode is com.daltedor.contentlibrary.search.SearchNode)
							{
								string url = com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToUrl.prepareSearchUrlForNavigation(_contentNode.getAccessUrl());
								nd = com.daltedor.sharepoint.sidebar.SiteHelper.createContentNodeFromUrl(_configuration, url);
							}
							com.daltedor.sharepoint.sidebar.model.content.ContentDataKey key = new com.daltedor.sharepoint.sidebar.model.content.ContentDataKey(_configuration, nd, view);
							
							com.daltedor.sharepoint.sidebar.model.content.IContentCache.CacheItem cachedItems = com.daltedor.sharepoint.sidebar.model.NavigationContent.getContentCache().getCachedItemList(key);
							// A refresh ignores the cached list, but the fresh list still replaces
							// the entry below.
							com.daltedor.sharepoint.sidebar.model.content.ViewItemsList children = (!refresh && cachedItems != null) ? cachedItems.itemsList : null;
							
							if (children == null)
							{
								// Fetched from offset 0 at item refresh level, with the caller's
								// extra query arguments.
								com.daltedor.contentlibrary.ContentChanges changes = com.daltedor.sharepoint.sidebar.model.NavigationContent.getChildren(_configuration, nd, 0, view, null, null, com.daltedor.sharepoint.sidebar.RefreshLevel.ItemsRefresh, extraArgs, new org.eclipse.core.runtime.SubProgressMonitor(monitor, 90));
								children = new com.daltedor.sharepoint.sidebar.model.content.ViewItemsList(_configuration, changes, key);
								com.daltedor.sharepoint.sidebar.model.NavigationContent.getContentCache().setCachedItemList(key, children);
							}
							// Returns the current items as a new list.
							return com.daltedor.common.collections.JColl.collect((object[]) children.getItems());
						}
						finally
						{
							monitor.done();
						}
					}
					
					/// <summary>
					/// Builds one sort key. Base columns come first, then the metadata field, then
					/// the search-node string with case ignored, then the base class.
					/// </summary>
					public override System.IComparable getComparableValueForColumn(System.String columnName, System.String fieldName)
					{
						System.IComparable cmp = getComparableValueForBaseColumns(columnName);
						if (cmp != null)
							return cmp;
						com.daltedor.contentlibrary.metadata.MetadataItem meta = getMetadata();
						if (fieldName != null && meta != null)
						{
							com.daltedor.contentlibrary.metadata.FieldValue fv = meta.getFieldValue(fieldName, true);
							// A field that exists sorts by its value even when the value is empty.
							if (fv != null)
							{
								return new com.daltedor.sharepoint.view.BaseViewItem.FieldValueComparable(fv);
							}
							else if (com.daltedor.common.JTextUtil.IsNullOrEmpty(columnName))
							{
							    return new com.daltedor.sharepoint.view.BaseViewItem.FieldValueComparable(null);
							}
						}
						if (getContentNode() is com.daltedor.contentlibrary.search.SearchNodeWithMetadata)
						{
							System.String val = ((com.daltedor.contentlibrary.search.SearchNodeWithMetadata) getContentNode()).getFieldValue(fieldName, true);
							if (com.daltedor.common.JTextUtil.notEmpty(val))
							{
							    return new com.daltedor.sharepoint.view.BaseViewItem.IgnoreCaseSringComparable(val);
							}
						}
						return base.getComparableValueForColumn(columnName, fieldName);
					}
					
					/// <summary>
					/// Returns a field's display text. An empty field name gives an empty string. A
					/// field that exists in the metadata is rendered through a property UI item and
					/// the column formatter. Otherwise a SearchNodeWithMetadata supplies the raw
					/// value, and every other item gets an empty string.
					/// </summary>
					public override System.String getValueForField(System.String fieldName, bool allContentTypes, bool checkHasValue, bool getLibRatingVal)
					{
						if (com.daltedor.common.JTextUtil.IsNullOrEmpty(fieldName))
						    return "";
						// Uses the static accessor, which tolerates a null node.
						com.daltedor.contentlibrary.metadata.MetadataItem mItem = getMetadata(this);
						com.daltedor.contentlibrary.metadata.Field fld = mItem == null ? null : mItem.getField(fieldName, allContentTypes);
						if (fld != null)
						{
							bool isOk = true;
							//do not display rating meta-data field that is unfilled
							if (com.daltedor.contentlibrary.metadata.FieldTypeEnum.Rating.Equals(fld.getDefinition().getFieldType()))
							{
							    // An unfilled rating field is shown only when the library rating
							    // value is asked for or the item has social rating data.
							    isOk = isOk && (getLibRatingVal || getRatedSocialData() != null);
							}
							// With checkHasValue, a field that exists but has no value is not
							// rendered and falls through to the search-node value.
							if (checkHasValue)
							    isOk = isOk && fld.getValue().hasValue();
							if (isOk)
							{
								com.daltedor.sharepoint.sidebar.properties.BasePropertyUIItem prop = com.daltedor.sharepoint.sidebar.properties.PropertyUIItemFactory.Create(fld, new com.daltedor.sharepoint.sidebar.properties.ViewItemProperties.Minimal(this));
								if (prop != null)
								{
									System.String retVal = prop.getDisplayName(com.daltedor.sharepoint.view.ColumnValueFormatter.GetFormatter());
									if (retVal != null)
									    return System.Convert.ToString(retVal);
								}
							}
						}
						// The fallback asks the search node with false, unlike the metadata
						// lookup, which used the caller's allContentTypes.
						return (getContentNode() is com.daltedor.contentlibrary.search.SearchNodeWithMetadata) ? ((com.daltedor.contentlibrary.search.SearchNodeWithMetadata) getContentNode()).getFieldValue(fieldName, false) : "";
					}
					
					/// <summary>
					/// For search hits, returns the folder part of the item's URL relative to the
					/// search's query URL. Other items get their path inside the library from
					/// PathVisitor.
					/// </summary>
					protected internal virtual System.String getPathColumnValue()
					{
						if (_contentNode is com.daltedor.contentlibrary.search.SearchNode)
						{
							com.daltedor.contentlibrary.search.SearchNode searchNode = (com.daltedor.contentlibrary.search.SearchNode) _contentNode;
							string itemUrl = com.daltedor.common.JFileUtil.removeTrailingSlash(com.daltedor.common.JFileUtil.normalizeUrl(getAccessUrl(false), false));
							string queryUrl = com.daltedor.common.JFileUtil.removeTrailingSlash(com.daltedor.common.JFileUtil.normalizeUrl(searchNode.getQueryUrl(), false));
							// An item outside the query URL keeps its full URL as its relative
							// path.
							string relPath = !com.daltedor.common.JFileUtil.urlStartsWith(itemUrl, queryUrl) ? itemUrl : itemUrl.Substring(queryUrl.Length);
							int idx = relPath.LastIndexOf('/');
							return (idx < 0 || com.daltedor.common.JFileUtil.isHttpUrl(relPath)) && idx <= 7?relPath:relPath.Substring(0, System.Math.Max(idx, 1));
						}
						// The library URL is null when the item has no library, and PathVisitor is
						// handed that null.
						System.String libraryUrl = getLibrary() == null ? null : ((com.daltedor.contentlibrary.ContentNode) getLibrary()).getUrl();
						com.daltedor.contentlibrary.visitors.PathVisitor pv = new com.daltedor.contentlibrary.visitors.PathVisitor(libraryUrl);
						return pv.BuildPath(_contentNode);
					}
					
					private object[] getSearchNodeComparable(System.String fieldName)
					{
						// Null unless the field name is set and the node is a
						// SearchNodeWithMetadata.
						return (com.daltedor.common.JTextUtil.notEmpty(fieldName) && getContentNode() is com.daltedor.contentlibrary.search.SearchNodeWithMetadata) ? ((object[]) ((com.daltedor.contentlibrary.search.SearchNodeWithMetadata) getContentNode()).getFieldComparableValues(fieldName)) : null;
					}
					
					public virtual System.String getValueForField(System.String fieldName)
					{
						// Shortest form: looks only at the item's own content type.
						return getValueForField(fieldName, false);
					}
					
					public static com.daltedor.contentlibrary.metadata.MetadataItem getMetadata(com.daltedor.sharepoint.view.ViewItem item)
					{
						// Null-tolerant for both the item and its node.
						return (item != null && item.getContentNode() != null) ? item.getContentNode().getMetadata() : null;
					}
					
					public virtual com.daltedor.contentlibrary.RatedSocialData getRatedSocialData()
					{
						// Default none. getValueForField uses this to decide whether an unfilled
						// rating field is shown.
						return null;
					}
					
					public static System.String getString(com.daltedor.contentlibrary.ContentNode node, System.String property)
					{
						// A null node gives null instead of a property lookup.
						return (node == null) ? null : ((com.daltedor.utils.IPropertiesBase) node).getString(property);
					}
					
					protected internal static bool isTrue(com.daltedor.contentlibrary.ContentNode node, System.String property)
					{
						// Casts the node to its property interface and leaves the test itself to
						// JTextUtil.
						return com.daltedor.common.JTextUtil.isTrue((com.daltedor.utils.IPropertiesBase) node, property);
					}
					
					protected internal static bool isFalse(com.daltedor.contentlibrary.ContentNode node, System.String property)
					{
						return com.daltedor.common.JTextUtil.isFalse((com.daltedor.utils.IPropertiesBase) node, property);
					}
					
					public static com.daltedor.common.collections.MultiMap splitByLibrary(com.daltedor.sharepoint.view.ViewItem[] items, bool mustHaveLibrary)
					{
						// Array form of the library split, through a list view of the array.
						return splitByLibrary((java.lang.Iterable) java.util.Arrays.asList((object[]) items), mustHaveLibrary);
					}
					
					public static com.daltedor.common.collections.MultiMap splitByLibrary(java.lang.Iterable items, bool mustHaveLibrary)
					{
						// Groups items under a LibraryItem built from each item's library.
						// mustHaveLibrary is passed straight to JColl.split.
						return com.daltedor.common.collections.JColl.split(items, mustHaveLibrary, new com.daltedor.sharepoint.view.ViewItem.LibraryItemTransformer());
					}
					
					public virtual System.String decorateTooltip(System.String tooltip)
					{
						// Search hits get a formatted path line built from their URL crumbs, then
						// a newline, ahead of the subclass text.
						if (getContentNode() is com.daltedor.contentlibrary.search.SearchNode)
						    return new java.lang.StringBuilder(java.lang.String.valueOf((object) com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.ViewItemTooltipPath, new object[]{ getSearchNodeCrumbs() }))).append("\n").append(tooltip).toString();
						return tooltip;
					}
					
					private System.String getSearchNodeCrumbs()
					{
						// Documents skip their own file name, so the crumbs end at the containing
						// folder.
						return getUrlCrumbs(this, getCleanSearchResultUrl(), this is com.daltedor.sharepoint.view.DocumentItem);
					}
					
					public static ViewItem[] createViewItems(com.daltedor.contentlibrary.ContentNode[] nds, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
					{
						// One item per node, each built with the given configuration through
						// createViewItem.
						return (ViewItem[]) com.daltedor.common.collections.JColl.collect((object[]) nds, new com.daltedor.sharepoint.view.ViewItem.CreateFromContentNode(config)).toArray(new ViewItem[0]);
					}
					
					public override bool canRefresh()
					{
						return true;
					}
					
					public override bool isContainer()
					{
						return true;
					}
					
					public override bool canOpen()
					{
						// An item can be opened only when it has a non-empty access URL.
						return com.daltedor.common.JTextUtil.notEmpty(getAccessUrl());
					}
					
					public virtual System.String getVersion()
					{
						return "";
					}
					
					public virtual bool hasNoVersion()
					{
						return false;
					}
					
					public ViewItem(com.daltedor.contentlibrary.ContentNode contentNode, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration configuration)
					{
						// Every item starts with no server validation failure. The node and
						// configuration are stored as given.
						_serverValidationFailed = false;
						_contentNode = contentNode;
						_configuration = configuration;
					}
					
					public virtual bool isCheckedoutToLocal()
					{
						return false;
					}
					
					public virtual System.String getAltAccessUrl()
					{
						return null;
					}
					
					public virtual System.String getApproverComments()
					{
						return "";
					}
					
					public static bool itemsAreDocsAndFolders(java.util.Collection items)
					{
						// A null or empty collection gives false.
						if (com.daltedor.common.collections.JColl.isNullOrEmpty(items))
							return false;
						for (java.util.Iterator it = items.iterator(); it.hasNext(); )
						{
							// Each element is cast to ViewItem, so an element of another type
							// throws an InvalidCastException.
							com.daltedor.sharepoint.view.ViewItem item = (com.daltedor.sharepoint.view.ViewItem) it.next();
							if (!(item is com.daltedor.sharepoint.view.DocumentItem) && !(item is com.daltedor.sharepoint.view.FolderItem))
							    return false;
						}
						return true;
					}
					
					public override org.eclipse.swt.graphics.Image getImageForColumn(System.String columnName)
					{
						// For the app-icon column, the field value plus "Logo" names a Fabric
						// image; "Word" looks up "WordLogo". A value with no matching image shows
						// FabricImages.none.
						if ("hrmAppIcon".Equals(columnName))
						{
							System.String val = getValueForField(columnName, true, false, false);
							return ((com.daltedor.common.FabricImages) com.daltedor.common.JTextUtil.valOrDefault((object) com.daltedor.common.FabricImages.valueFrom(val + "Logo"), (object) com.daltedor.common.FabricImages.none)).getImage();
						}
						return base.getImageForColumn(columnName);
					}
					
					protected internal override System.String getValueForColumn(System.String columnName)
					{
						// Path is computed here rather than read from metadata, and uses the same
						// logic as the comparable values.
						if ("Path".Equals(columnName))
						{
						    return getPathColumnValue();
						}
						return base.getValueForColumn(columnName);
					}
					
					protected internal static System.String getDateTimePresentation(System.Object dt)
					{
						// Null gives an empty string rather than a formatted date.
						return dt == null ? "" : com.daltedor.sharepoint.sidebar.DateTimeConverter.formatDate(dt, false);
					}
					
					public virtual void serverValidationFailed(bool state)
					{
						// Clears or sets the flag that makes invalidForCheckin answer true.
						_serverValidationFailed = state;
					}
					
					public virtual void clearChildrenCache(com.daltedor.contentlibrary.LibraryView view)
					{
						com.daltedor.contentlibrary.ContentNode node = _contentNode;
						// Search hits are keyed by a node built from their prepared navigation URL,
						// as in fetchChildren, so the entry for the real location is the one removed.
						if (_contentNode is com.daltedor.contentlibrary.search.SearchNode)
						{
						    node = com.daltedor.sharepoint.sidebar.SiteHelper.createContentNodeFromUrl(_configuration, com.daltedor.sharepoint.sidebar.operations.navigation.NavigateToUrl.prepareSearchUrlForNavigation(_contentNode.getAccessUrl()));
						}
						// Must match the key fetchChildren uses: same configuration, the node as
						// mapped above, and the same view.
						com.daltedor.sharepoint.sidebar.model.content.ContentDataKey key = new com.daltedor.sharepoint.sidebar.model.content.ContentDataKey(_configuration, node, view);
						// Stores null under the key, so the next fetchChildren call for this view
						// fetches again.
						com.daltedor.sharepoint.sidebar.model.NavigationContent.getContentCache().setCachedItemList(key, null);
					}
					
					public object[] getChildren(System.Object o)
					{
						// Workbench adapter: always null here; children are loaded through
						// fetchChildren instead.
						return null;
					}
					
					public org.eclipse.jface.resource.ImageDescriptor getImageDescriptor(System.Object @object)
					{
						// Other objects get no descriptor. A ViewItem's General image is turned
						// into a descriptor.
						if (@object is com.daltedor.sharepoint.view.ViewItem)
						{
						    return org.eclipse.jface.resource.ImageDescriptor.createFromImage(((com.daltedor.sharepoint.view.ViewItem) @object).getImage(com.daltedor.common.ImgType.General));
						}
						return null;
					}

					public System.String getLabel(System.Object o)
					{
						// A ViewItem is labelled with its name; any other object gets null.
						if (o is com.daltedor.sharepoint.view.ViewItem)
						{
						    return ((com.daltedor.sharepoint.view.ViewItem) o).getName();
						}
						return null;
					}
					
					public object getParent(System.Object o)
					{
						// The workbench adapter reports no parent.
						return null;
					}
					
					protected internal override int protectedHashCode()
					{
						// Hashes getType() and the lowercased full URL, so items that Equals
						// treats as equal hash the same.
						return com.daltedor.common.JTextUtil.getHashCode(new object[]{ getType(), com.daltedor.common.JTextUtil.toLower(getFullUrl()) });
					}
					
					public virtual System.String getSharepointUserName()
					{
						// An empty string, not null, when no configuration is attached.
						if (_configuration == null)
						    return "";
						return _configuration.getUsername();
					}
					
					public virtual com.daltedor.sharepoint.sidebar.properties.ViewItemProperties getProperties(com.daltedor.common.collections.Predicate filter, com.daltedor.sharepoint.sidebar.properties.IMultiProps multiProps)
					{
					    // Builds a new properties object on each call, using the caller's filter
					    // and multi-item context.
					    return new com.daltedor.sharepoint.sidebar.properties.ViewItemProperties(this, filter, multiProps);
					}
					
					public virtual void uploadUnsubmittedValuesFrom(com.daltedor.sharepoint.view.ViewItem item)
					{
						// Takes the unsubmitted values from the other item's node.
						uploadUnsubmittedValuesFrom(item.getContentNode());
					}
					
					public virtual com.daltedor.sharepoint.view.ViewItem getUnderlyingItem(org.eclipse.core.runtime.IProgressMonitor monitor)
					{
						// Only search hits need resolving; any other item is its own underlying
						// item.
						if (_contentNode is com.daltedor.contentlibrary.search.SearchNode)
						{
							com.daltedor.sharepoint.view.ViewItem[] ret = new com.daltedor.sharepoint.view.ViewItem[1];
							//execChildJob - we want to allow the actual get to be cancelled
							com.daltedor.common.JUIUtil.execChildJob(monitor, new com.daltedor.sharepoint.view.ViewItem.UnderlyingItemJob(this, ret));
							// No underlying item is reported as a ContentLibraryException with the
							// DocNotFound message and this item's name, passed to Utils.rethrow.
							if (ret[0] == null)
							{
							    com.daltedor.utils.Utils.rethrow(new com.daltedor.contentlibrary.ContentLibraryException(com.daltedor.common.JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.DocNotFound, new object[]{ getName() })));
							}
							return ret[0];
						}
						return this;
					}

					/// <summary> Determine whether this ViewItem can be deleted. 
					/// </summary>
					/// <returns> true if deletion is allowed, false if not. 
					/// </returns>
					public virtual bool canDelete()
					{
						// A document or folder is deletable unless its node.NoDelete property
						// fails the isFalse test; every other item type is not.
						return (this is com.daltedor.sharepoint.view.FolderItem || this is com.daltedor.sharepoint.view.DocumentItem) && this.isFalse("node.NoDelete");
					}
					
					public com.daltedor.contentlibrary.ContentNode[] asContentNodeArray()
					{
						// Single-node array for APIs that take a list of nodes.
						return new com.daltedor.contentlibrary.ContentNode[]{ _contentNode };
					}
					
					public static com.daltedor.contentlibrary.ContentNode[] toContentNodes(java.lang.Iterable items)
					{
						// Iterable form of toContentNodes, in iteration order.
						return (com.daltedor.contentlibrary.ContentNode[]) com.daltedor.common.collections.JColl.collect(items, new com.daltedor.sharepoint.view.ViewItem.ToContentNodes()).toArray(new com.daltedor.contentlibrary.ContentNode[0]);
					}
					
					public static System.String[] toItemIds(com.daltedor.sharepoint.view.ViewItem[] items)
					{
						// One id per item, in input order, through ToItemIds.
						return (System.String[]) com.daltedor.common.collections.JColl.collect((object[]) items, new com.daltedor.sharepoint.view.ViewItem.ToItemIds()).toArray(new System.String[0]);
					}
					
					public static System.String[] toItemIds(com.daltedor.contentlibrary.ContentNode[] items)
					{
						// Node form: reads getId from each node directly.
						return (System.String[]) com.daltedor.common.collections.JColl.collect((object[]) items, new com.daltedor.sharepoint.view.ViewItem.ContentNodeToItemIds()).toArray(new System.String[0]);
					}
					
					public static System.String[] toItemIds(java.lang.Iterable items)
					{
						return (System.String[]) com.daltedor.common.collections.JColl.collect(items, new com.daltedor.sharepoint.view.ViewItem.ToItemIds()).toArray(new System.String[0]);
					}
					
					public static bool invalidForCheckin(com.daltedor.sharepoint.view.ViewItem[] viewItems)
					{
						// True when at least one item is invalid for check-in, so a single bad
						// item blocks the whole batch.
						return com.daltedor.common.collections.JColl.isAny((object[]) viewItems, new com.daltedor.sharepoint.view.ViewItem.PredInvalidForCheckin());
					}
					
					public static bool invalidForCheckin(java.lang.Iterable viewItems)
					{
						return com.daltedor.common.collections.JColl.isAny(viewItems, new com.daltedor.sharepoint.view.ViewItem.PredInvalidForCheckin());
					}
					
					public static com.daltedor.sharepoint.view.DocumentItem[] toDocumentItems(com.daltedor.sharepoint.view.BaseViewItem[] items, bool forAll)
					{
						// With forAll set, any item that is not a DocumentItem makes the whole
						// result empty. Without it, such items are skipped: [doc, folder] gives []
						// with forAll and [doc] without it.
						java.util.ArrayList res = new java.util.ArrayList(items.Length);
						foreach (com.daltedor.sharepoint.view.BaseViewItem item in items)
						{
							if (item is com.daltedor.sharepoint.view.DocumentItem)
								res.add((com.daltedor.sharepoint.view.DocumentItem) item);
							else if (forAll)
							    return new com.daltedor.sharepoint.view.DocumentItem[0];
						}
						return (com.daltedor.sharepoint.view.DocumentItem[]) res.toArray(new com.daltedor.sharepoint.view.DocumentItem[res.size()]);
					}
					
					public static bool itemsHaveLibrary(com.daltedor.sharepoint.view.ViewItem[] items)
					{
						// True only for a non-empty selection in which every item has a library.
						if (com.daltedor.common.collections.JColl.hasElements((object[]) items) && com.daltedor.common.collections.JColl.areAll((object[]) items, new com.daltedor.sharepoint.view.ViewItem.PredHasLibrary()))
						    return true;
						return false;
					}
					
					public static bool itemsHaveLibrary(java.lang.Iterable items)
					{
						// Unlike the array overload, this makes no separate check for an empty
						// selection.
						return com.daltedor.common.collections.JColl.areAll(items, new com.daltedor.sharepoint.view.ViewItem.PredHasLibrary());
					}
					
					public static com.daltedor.common.collections.MultiMap splitByLibrary(com.daltedor.sharepoint.view.ViewItem[] items)
					{
						// The short forms always pass true for mustHaveLibrary.
						return ViewItem.splitByLibrary(items, true);
					}
					
					public static com.daltedor.common.collections.MultiMap splitByLibrary(java.lang.Iterable items)
					{
						return ViewItem.splitByLibrary(items, true);
					}
					
					public static System.String getOfflineItemLocalPath(com.daltedor.sharepoint.view.IAccessibleItem item)
					{
						// Always the local file path, never the online URL.
						return getOfflineItemPath(item, false);
					}
					
					public virtual com.daltedor.contentlibrary.IMetricsManager getMetricsManager()
					{
						// The metrics manager belongs to the item's site.
						return com.daltedor.sharepoint.sidebar.SiteHelper.getMetricsManager(getSite());
					}
					
					public static bool canCheckInOut(java.lang.Iterable items)
					{
						// Same rule as the array overload: every element must allow check in or
						// out, and each element is cast to ViewItem.
						for (java.util.Iterator it = items.iterator(); it.hasNext(); )
						{
							com.daltedor.sharepoint.view.ViewItem element = (com.daltedor.sharepoint.view.ViewItem) it.next();
							if (!element.canCheckInOut())
							    return false;
						}
						return com.daltedor.common.collections.JColl.hasElements(items);
					}
					
					public static bool isTrueForItems(com.daltedor.sharepoint.view.ViewItem[] items, System.String propName)
					{
						// True only for a non-empty selection in which every item reports the
						// property as true.
						if (com.daltedor.common.collections.JColl.hasElements((object[]) items) && com.daltedor.common.collections.JColl.areAll((object[]) items, com.daltedor.common.collections.IPropertiesPred.isTruePred(propName)))
						    return true;
						return false;
					}
					
					public static bool isTrueForAnyItem(com.daltedor.sharepoint.view.ViewItem[] items, System.String propName)
					{
						// True when the selection is non-empty and at least one item reports the
						// property as true.
						if (com.daltedor.common.collections.JColl.hasElements((object[]) items) && com.daltedor.common.collections.JColl.isAny((object[]) items, com.daltedor.common.collections.IPropertiesPred.isTruePred(propName)))
						    return true;
						return false;
					}
					
					public static bool isTrueForItems(com.daltedor.sharepoint.view.ViewItem[] items, params System.String[] propNames)
					{
						// Every item must have at least one of the given properties true, though
						// the items may differ in which one.
						if (com.daltedor.common.collections.JColl.hasElements((object[]) items) && com.daltedor.common.collections.JColl.areAll((object[]) items, com.daltedor.common.collections.IPropertiesPred.isAnyTruePred(propNames)))
						    return true;
						return false;
					}
					
					public static bool isFalseForAnyItem(com.daltedor.sharepoint.view.ViewItem[] items, System.String propName)
					{
						// True when the selection is non-empty and at least one item reports the
						// property as false.
						if (com.daltedor.common.collections.JColl.hasElements((object[]) items) && com.daltedor.common.collections.JColl.isAny((object[]) items, com.daltedor.common.collections.IPropertiesPred.isFalsePred(propName)))
						    return true;
						return false;
					}
					
					public static java.lang.Iterable getIterableOnce(java.util.Iterator source)
					{
						// Wraps the iterator so that it can be handed to APIs that take an
						// Iterable, and walked only once.
						return new ViewItem.IterableOnce(source);
					}
					
					public virtual bool isRetentionLabelRecord()
					{
						// The field is read across all content types before it is interpreted.
						System.String fldVal = getValueForField("_IsRecord", true);
						try
						{
							// Empty means not a record. Yes or No, with case ignored, decide
							// directly.
							if (com.daltedor.common.JTextUtil.IsNullOrEmpty(fldVal))
								return false;
							if ("No".Equals(fldVal, System.StringComparison.OrdinalIgnoreCase))
								return false;
							if ("Yes".Equals(fldVal, System.StringComparison.OrdinalIgnoreCase))
								return true;
							// A number is read as flags: "12" gives 12 & 4 = 4, so true, and "3"
							// gives 0, so false. Text that is not a number fails to parse and is
							// caught as false.
							int flags = java.lang.Integer.parseInt(fldVal);
							return (flags & ItemIsRecordFlag) != 0;
						}
						catch (System.Exception)
						{
							return false;
						}
					}

					/// <summary>
					/// Job used by getSiteUrlFromSP. It writes the node's node.SiteUrl property
					/// into the caller's one-element array.
					/// </summary>
					internal class SiteUrlJob : com.daltedor.common.SecondJob
					{
						private readonly System.String[] _result;
						private readonly com.daltedor.contentlibrary.ContentNode _node;

						internal SiteUrlJob(System.String[] result, com.daltedor.contentlibrary.ContentNode node)
						{
							_result = result;
							_node = node;
						}

						protected internal override void run()
						{
							_result[0] = ViewItem.getString(_node, "node.SiteUrl");
						}
					}

					/// <summary>
					/// Job used by getUnderlyingItem. It builds the item for the search node's
					/// underlying node with the item's configuration and stores it in slot 0. The
					/// cast means it works only for search hits.
					/// </summary>
					internal class UnderlyingItemJob : com.daltedor.common.SecondJob
					{
						private readonly ViewItem _item;
						private readonly ViewItem[] _result;

						internal UnderlyingItemJob(ViewItem item, ViewItem[] result)
						{
							_item = item;
							_result = result;
						}

						protected internal override void run()
						{
							_result[0] = _item.createViewItem(((com.daltedor.contentlibrary.search.SearchNode) _item._contentNode).getUnderlyingNode());
						}
					}

					/// <summary>
					/// Maps an item to a LibraryItem for its library, built with the item's
					/// configuration. An item with no library maps to null. The factory's result is
					/// cast to LibraryItem.
					/// </summary>
					internal class LibraryItemTransformer : java.lang.Object, com.daltedor.common.collections.Transformer
					{
						internal LibraryItemTransformer()
						{
						}

						public virtual com.daltedor.sharepoint.view.LibraryItem transform(ViewItem val)
						{
							com.daltedor.contentlibrary.ContentLibrary lib = val.getLibrary();
							return lib == null ? null : (com.daltedor.sharepoint.view.LibraryItem) ViewItem.createViewItem((com.daltedor.contentlibrary.ContentNode) lib, val.getConfiguration());
						}

						public virtual object transform(object obj)
						{
							// Untyped entry point required by Transformer; it casts and forwards
							// to the typed overload.
							return transform((ViewItem) obj);
						}
					}

					/// <summary>
					/// An Iterable that hands out its source iterator once. The AtomicBoolean's
					/// getAndSet lets exactly one caller win even across threads, and every later
					/// iterator() call throws IllegalStateException.
					/// </summary>
					internal class IterableOnce : java.lang.Object, java.lang.Iterable
					{
						private readonly java.util.concurrent.atomic.AtomicBoolean exhausted;
						private readonly java.util.Iterator _source;

						internal IterableOnce(java.util.Iterator source)
						{
							_source = source;
							exhausted = new java.util.concurrent.atomic.AtomicBoolean();
						}

						public virtual java.util.Iterator iterator()
						{
							if (exhausted.getAndSet(true))
								throw new java.lang.IllegalStateException("Cannot use 'once' iterator a second time");
							return new ViewItem.IterableOnce.OnceIterator(_source);
						}

						public virtual void forEach(java.util.function.Consumer action)
						{
							// The default forEach and spliterator behaviours are forwarded to the
							// Iterable default methods.
							java.lang.Iterable.__DefaultMethods.forEach(this, action);
						}

						public virtual java.util.Spliterator spliterator()
						{
							return java.lang.Iterable.__DefaultMethods.spliterator(this);
						}

						/// <summary>
						/// Forwards to the source iterator. next casts each element to
						/// BaseViewItem, so an element of another type fails there with an
						/// InvalidCastException.
						/// </summary>
						internal class OnceIterator : java.lang.Object, java.util.Iterator
						{
							private readonly java.util.Iterator _source;

							internal OnceIterator(java.util.Iterator source)
							{
								_source = source;
							}

							public virtual bool hasNext()
							{
								return _source.hasNext();
							}

							public virtual object next()
							{
								return (com.daltedor.sharepoint.view.BaseViewItem) _source.next();
							}

							public virtual void remove()
							{
								// Removal goes straight to the underlying source.
								_source.remove();
							}

							public virtual void forEachRemaining(java.util.function.Consumer action)
							{
								java.util.Iterator.__DefaultMethods.forEachRemaining(this, action);
							}
						}
					}

					/// <summary>
					/// Maps a content node to its id, for toItemIds over nodes.
					/// </summary>
					public class ContentNodeToItemIds : java.lang.Object, com.daltedor.common.collections.Transformer
					{
						public ContentNodeToItemIds()
						{
						}

						public virtual System.String transform(com.daltedor.contentlibrary.ContentNode val)
						{
							return val.getId();
						}

						public virtual object transform(object obj)
						{
							return transform((com.daltedor.contentlibrary.ContentNode) obj);
						}
					}

					/// <summary>
					/// Holds one configuration and builds a ViewItem for each node through the
					/// plugin-first factory; createViewItems uses it.
					/// </summary>
					public class CreateFromContentNode : java.lang.Object, com.daltedor.common.collections.Transformer
					{
						private readonly com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration _config;

						public CreateFromContentNode(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration config)
						{
							_config = config;
						}

						public virtual ViewItem transform(com.daltedor.contentlibrary.ContentNode val)
						{
							return ViewItem.createViewItem(val, _config);
						}

						public virtual object transform(object obj)
						{
							return transform((com.daltedor.contentlibrary.ContentNode) obj);
						}
					}

					/// <summary>
					/// Comparable wrapper for date values.
					/// </summary>
					public class DateTimeComparable : java.lang.Object, System.IComparable
					{
						private readonly object _val;

						public DateTimeComparable(object val)
						{
							_val = val;
						}

						/// <summary>
						/// Nulls sort first: null against null gives 0, null against a date gives
						/// -1, and a date against null gives 1. Any other object type compares as
						/// -1. Two dates are ordered by Utils.compareDates.
						/// </summary>
						public virtual int compareTo(object obj)
						{
							if (!(obj is ViewItem.DateTimeComparable))
								return -1;
							ViewItem.DateTimeComparable other = (ViewItem.DateTimeComparable) obj;
							if (_val == null)
								return other._val != null ? -1 : 0;
							if (other._val == null)
								return 1;
							return com.daltedor.utils.Utils.compareDates(_val, other._val);
						}

						/// <summary>
						/// The .NET IComparable form forwards to compareTo, so both interfaces sort
						/// alike.
						/// </summary>
						int System.IComparable.CompareTo(object obj)
						{
							return compareTo(obj);
						}
					}

					/// <summary>
					/// Selects items for which canDelete is true.
					/// </summary>
					public class PredCanDelete : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredCanDelete()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							return viewItem.canDelete();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredEqualId : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						/// <summary>
						/// Built once from the ids, so duplicate ids collapse.
						/// </summary>
						internal java.util.Set setIds;

						public PredEqualId(System.String[] ids)
						{
							setIds = new java.util.HashSet((java.util.Collection) java.util.Arrays.asList((object[]) ids));
						}

						public virtual bool evaluate(ViewItem item)
						{
							// Null items and items with an empty id never match.
							return item != null && com.daltedor.common.JTextUtil.notEmpty(item.getId()) && setIds.contains(item.getId());
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredEqualName : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						/// <summary>
						/// Built once from the names; matching is exact, through the set.
						/// </summary>
						internal java.util.Set setNames;

						public PredEqualName(System.String[] names)
						{
							setNames = new java.util.HashSet((java.util.Collection) java.util.Arrays.asList((object[]) names));
						}

						public virtual bool evaluate(ViewItem item)
						{
							// Null items and items with an empty name never match.
							return item != null && com.daltedor.common.JTextUtil.notEmpty(item.getName()) && setNames.contains(item.getName());
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredFindByKey : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						internal java.util.Set setKeys;

						/// <summary>
						/// Single-key form: wraps the one key in an array.
						/// </summary>
						public PredFindByKey(object url) : this(new object[]{ url })
						{
						}

						public PredFindByKey(object[] urls)
						{
							setKeys = new java.util.HashSet((java.util.Collection) java.util.Arrays.asList(urls));
						}

						public virtual bool evaluate(ViewItem item)
						{
							// Exact set lookup on the full URL, unlike ViewItem.Equals, which
							// ignores case.
							return item != null && setKeys.contains(item.getFullUrl());
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredHasAccessUrl : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredHasAccessUrl()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.IAccessibleItem item)
						{
							// Access URL asked for with true; an empty one fails.
							return com.daltedor.common.JTextUtil.notEmpty(item.getAccessUrl(true));
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.IAccessibleItem) obj);
						}
					}

					public class PredHasLibrary : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredHasLibrary()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// An item passes when it has a library.
							return viewItem.getLibrary() != null;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredHasMetadata : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredHasMetadata()
						{
						}

						public virtual bool evaluate(ViewItem item)
						{
							// Null-safe: a null item fails rather than throwing.
							return item != null && item.getMetadata() != null;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredHasNoVersion : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredHasNoVersion()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// Passes items whose hasNoVersion is true.
							return viewItem.hasNoVersion();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredHasOnlineAccessUrl : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredHasOnlineAccessUrl()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.IAccessibleItem item)
						{
							// Offline items must carry node.OnlineAccessUrl; online items must
							// have an access URL, asked for with true.
							return (item is ViewItem && ((ViewItem) item).isOfflineItem()) ? com.daltedor.common.JTextUtil.notEmpty((com.daltedor.utils.IPropertiesBase) (ViewItem) item, "node.OnlineAccessUrl") : com.daltedor.common.JTextUtil.notEmpty(item.getAccessUrl(true));
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.IAccessibleItem) obj);
						}
					}

					public class PredHasValue : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						internal System.String _fldName;

						public PredHasValue(System.String fldName)
						{
							_fldName = fldName;
						}

						public virtual bool evaluate(ViewItem item)
						{
							// The field must exist and hold a value. An item without metadata
							// fails.
							com.daltedor.contentlibrary.metadata.MetadataItem metadata = item.getMetadata();
							if (metadata != null)
							{
								com.daltedor.contentlibrary.metadata.FieldValue value = metadata.getFieldValue(_fldName);
								return value != null && value.hasValue();
							}
							return false;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredInvalidForCheckin : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredInvalidForCheckin()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// Used by the static invalidForCheckin helpers; any match blocks the
							// batch.
							return viewItem.invalidForCheckin();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredIsCheckedOut : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsCheckedOut()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// Checked-out state comes from the item's own override, false by
							// default.
							return viewItem.isCheckedOut();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredIsContainerViewItem : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsContainerViewItem()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.BaseViewItem viewItem)
						{
							// Type tests: each of these predicates matches one subclass, here
							// ContainerViewItem.
							return viewItem is com.daltedor.sharepoint.view.ContainerViewItem;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.BaseViewItem) obj);
						}
					}

					public class PredIsCustomItem : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsCustomItem()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.BaseViewItem viewItem)
						{
							return viewItem is com.daltedor.sharepoint.view.CustomListItemViewItem;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.BaseViewItem) obj);
						}
					}

					public class PredIsDocumentItem : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsDocumentItem()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.BaseViewItem viewItem)
						{
							return viewItem is com.daltedor.sharepoint.view.DocumentItem;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.BaseViewItem) obj);
						}
					}

					public class PredIsDownloadableItem : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsDownloadableItem()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.IAccessibleItem item)
						{
							// Used by getDndClipboardItems to keep only downloadable items on
							// copy.
							return item is com.daltedor.sharepoint.view.IDownloadableItem;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.IAccessibleItem) obj);
						}
					}

					public class PredIsFolderItem : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsFolderItem()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.BaseViewItem viewItem)
						{
							return viewItem is com.daltedor.sharepoint.view.FolderItem;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.BaseViewItem) obj);
						}
					}

					public class PredIsMailDocumentItem : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsMailDocumentItem()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// Matches items whose node is a mail document; a null item fails.
							return viewItem != null && viewItem.getContentNode() is com.daltedor.social.MailDocument;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredIsNotCheckedOut : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsNotCheckedOut()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// Negation of isCheckedOut, so items whose class never overrides it
							// always pass.
							return !viewItem.isCheckedOut();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredIsOffice365TeamViewItem : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsOffice365TeamViewItem()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.BaseViewItem viewItem)
						{
							return viewItem is com.daltedor.sharepoint.view.Office365TeamViewItem;
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.BaseViewItem) obj);
						}
					}

					public class PredIsOffline : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredIsOffline()
						{
						}

						public virtual bool evaluate(com.daltedor.sharepoint.view.IAccessibleItem item)
						{
							// Uses the site's offline flag through isOfflineItem; anything that is
							// not a ViewItem fails.
							return item is ViewItem && ((ViewItem) item).isOfflineItem();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((com.daltedor.sharepoint.view.IAccessibleItem) obj);
						}
					}

					public class PredItemLocationEquals : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						/// <summary>
						/// Location against which each item's parent is compared.
						/// </summary>
						private readonly ViewItem _location;

						public PredItemLocationEquals(ViewItem loc)
						{
							_location = loc;
						}

						public virtual bool evaluate(ViewItem item)
						{
							// Builds the parent item on each call and compares it through
							// ViewItem.Equals, that is by getType() and URL, using
							// JTextUtil.nullEquals.
							return com.daltedor.common.JTextUtil.nullEquals((object) item.getParentItem(), (object) _location);
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredLockedForEditRecord : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredLockedForEditRecord()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// Only DocumentItem entries can be locked records; other items fail.
							return viewItem is com.daltedor.sharepoint.view.DocumentItem && ((com.daltedor.sharepoint.view.DocumentItem) viewItem).isLockedForEditRecord();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredRequiredFieldsFilled : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredRequiredFieldsFilled()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// Items with no metadata fail, because hasEmptyRequiredFields reports
							// true for them.
							return !viewItem.hasEmptyRequiredFields();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class PredValidForCheckin : java.lang.Object, com.daltedor.common.collections.Predicate
					{
						public PredValidForCheckin()
						{
						}

						public virtual bool evaluate(ViewItem viewItem)
						{
							// Negation of invalidForCheckin, so a failed server validation
							// excludes the item.
							return !viewItem.invalidForCheckin();
						}

						public virtual bool evaluate(object obj)
						{
							return evaluate((ViewItem) obj);
						}
					}

					public class ToContentNodes : java.lang.Object, com.daltedor.common.collections.Transformer
					{
						public ToContentNodes()
						{
						}

						public virtual com.daltedor.contentlibrary.ContentNode transform(ViewItem val)
						{
							// Unwraps each item to its node, for toContentNodes.
							return val.getContentNode();
						}

						public virtual object transform(object obj)
						{
							return transform((ViewItem) obj);
						}
					}

					public class ToItemIds : java.lang.Object, com.daltedor.common.collections.Transformer
					{
						public ToItemIds()
						{
						}

						public virtual System.String transform(ViewItem val)
						{
							// Maps each item to its node's id, for toItemIds.
							return val.getId();
						}

						public virtual object transform(object obj)
						{
							return transform((ViewItem) obj);
						}
					}
				}
			}
		}
	}
}
