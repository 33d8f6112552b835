/*
 * Chooses and configures the properties-form view model for documents. The static create factory
 * inspects the selected view items and returns one of three models. It returns a check-out variant
 * when check-out is needed, a no-metadata variant for a single item without metadata, or the plain
 * document model otherwise. Each model builds string layout entries for the header, body and
 * footer by combining base-class entries with document-specific ones, and supplies the edit
 * action. The check-out variant's action checks the documents out, reloads them from their library
 * and reopens the view in the check-out properties mode.
 */
using ikvm.runtime;
using java.lang;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.properties.form
{
	/// <summary>
	/// Default model for documents with metadata; the nested subclasses override only the edit
	/// action or the header, body and footer entries.
	/// </summary>
	public class PropertiesFormsDocViewModel : CustomItemFormsViewModel
	{
		[LineNumberTable(new byte[] { 159, 130, 162, 104, 105, 106, 115, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PropertiesFormsDocViewModel create(MultiViewItemsProperties itemProps)
		{
			ViewItem[] viewItems = itemProps.getViewItems();
			// Check-out takes precedence: when it is needed, the check-out model is returned
			// whatever the metadata state of the items.
			if (CheckOutOperation.needCheckOut(viewItems))
			{
				return new DocCheckOutModel(itemProps);
			}
			// NoMetadata is chosen only when hasSingleElement holds and that item's metadata is
			// null; a multi-item selection always gets the plain model, even when its items lack
			// metadata.
			if (!JColl.hasSingleElement(viewItems) || viewItems[0].getMetadata() != null)
			{
				return new PropertiesFormsDocViewModel(itemProps);
			}
			return new NoMetadata(itemProps);
		}

		[LineNumberTable(new byte[] { 159, 127, 98, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal PropertiesFormsDocViewModel(MultiViewItemsProperties itemProps)
			: base(itemProps)
		{
		}

		[LineNumberTable(new byte[] { 159, 126, 130, 119, 108, 111, 113, 137, 127, 80, 231, 59, 241, 71 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string[] getHeaderEntries()
		{
			// The size panel needs one concrete item; with zero or several items viewItem is null,
			// fails the DocumentItem test, and the base header is used instead.
			ViewItem viewItem = ((getViewItems().Length == 1) ? getViewItems()[0] : null);
			if (viewItem is DocumentItem)
			{
				// Compliance-label entries come first, followed by a right-aligned panel holding
				// the version field, a spacer label, and a size label paired with the document's
				// formatted size.
				return (string[])JColl.addAll(getHeaderComplianceLabelEntry(), JTextUtil.toStringArray(new object[7]
				{
					PropertiesFormModel.LayoutOptions.AlignRight,
					PropertiesFormModel.LayoutOptions.PanelStart,
					ListVisibleColumns.VersionFieldName,
					PropertiesFormModel.LayoutOptions.StringKey + "  ",
					PropertiesFormModel.LayoutOptions.StringKey + PropertyMessages.SizeFieldKeyName,
					PropertiesFormModel.LayoutOptions.StringValue + JTextUtil.formatSize(((DocumentItem)viewItem).getSize()),
					PropertiesFormModel.LayoutOptions.PanelEnd
				}));
			}
			return base.getHeaderEntries();
		}

		[LineNumberTable(new byte[] { 159, 122, 66, 111, 55 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string[] getBodyExcludedFields()
		{
			// Size is already shown in the header panel, so it is dropped from the body together
			// with the two check-out fields, on top of whatever the base class excludes.
			return (string[])JColl.addAll(base.getBodyExcludedFields(), new string[3]
			{
				ListVisibleColumns.SizeFieldName,
				ListVisibleColumns.CheckedOutToFieldName,
				ListVisibleColumns.ChekinCommentFieldName
			});
		}

		[LineNumberTable(86)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getDialogTitle()
		{
			return PropertyMessages.PropertiesFormDocumentDialogTitle;
		}

		[LineNumberTable(91)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override PropertiesFormModel.BaseAction createEditAction()
		{
			// Opens the same view in PropertiesDocEdit mode; DocCheckOutModel replaces this when
			// editing requires checking out first.
			return new OpenPropsEditAction(_view);
		}

		[LineNumberTable(96)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override PropertiesTabContainer.PropertiesMode getMode()
		{
			return PropertiesTabContainer.PropertiesMode.PropertiesDocView;
		}

		/// <summary>
		/// Edit action used when the documents must be checked out before editing; running it
		/// starts a check-out operation whose success reopens the form.
		/// </summary>
		[ActionInformation(complextName = ActionInformation.ComplexName.__Enum.ComplexDocumentAction, type = ActionInformation.ActionType.__Enum.Update)]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class CheckOutAction : PropertiesFormModel.BaseAction
		{
			[LineNumberTable(new byte[] { 159, 104, 162, 116, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public CheckOutAction(PropertiesFormModel.View view)
				: base(view, PropertyMessages.FullPropertiesEditTitle, 131072)
			{
				setToolTipText(PropertyMessages.PropertiesFormsCehckOutEditTootip);
			}

			[LineNumberTable(new byte[] { 159, 102, 66, 250, 69, 103 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override void trackedRun()
			{
				// No target location is passed and refresh is true; the operation keeps a
				// reference to this action so it can reach the items and view after success.
				new CheckOutAndReopenOperation(this, _sidebar, null, _items, true).start();
			}

			internal partial class CheckOutAndReopenOperation : CheckOutOperation
			{
				internal CheckOutAction outerAction;

				internal CheckOutAndReopenOperation(CheckOutAction outer, SideBarViewPart sidebar, ViewItem targetLocation, ViewItem[] documents, bool refresh)
					: base(sidebar, targetLocation, documents, refresh)
				{
					outerAction = outer;
				}

				[LineNumberTable(new byte[] { 159, 102, 130, 103, 127, 14, 127, 0 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				protected internal override void onUISuccess()
				{
					base.onUISuccess();
					// Items are reloaded by id through the first item's library so that the
					// reopened form sees the state after check-out; every selected item is looked
					// up in that one library.
					ViewItem[] viewItems = outerAction._items[0].createViewItems(outerAction._items[0].getLibrary().getContentNodesByIds(ViewItem.toItemIds(outerAction._items)));
					// The switch to PropertiesDocCheckOut happens only after base.onUISuccess has
					// run, using the freshly loaded items rather than the originals.
					outerAction._view.reopenMode(PropertiesTabContainer.PropertiesMode.PropertiesDocCheckOut, viewItems, new object[0]);
				}
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class DocCheckOutModel : PropertiesFormsDocViewModel
		{
			[LineNumberTable(102)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public DocCheckOutModel(MultiViewItemsProperties props)
				: base(props)
			{
			}

			[LineNumberTable(104)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override PropertiesFormModel.BaseAction createEditAction()
			{
				return new CheckOutAction(_view);
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class NoMetadata : PropertiesFormsDocViewModel
		{
			[LineNumberTable(108)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public NoMetadata(MultiViewItemsProperties props)
				: base(props)
			{
			}

			[LineNumberTable(new byte[] { 159, 115, 162, 104, 106, 63, 25 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string[] getHeaderEntries()
			{
				// The base document header is kept, including compliance labels and, for a
				// DocumentItem, the size panel. A bottom-margined panel holding the no-properties
				// warning is appended after it.
				string[] headerEntries = base.getHeaderEntries();
				return (string[])JColl.addAll(headerEntries, JTextUtil.toStringArray(new object[4]
				{
					PropertiesFormModel.LayoutOptions.PanelBottomMargin,
					PropertiesFormModel.LayoutOptions.PanelStart,
					PropertiesFormModel.LayoutOptions.StringValue + PropertyMessages.NoPropertiesWarning0,
					PropertiesFormModel.LayoutOptions.PanelEnd
				}));
			}

			[LineNumberTable(new byte[] { 159, 113, 98, 106, 105 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override string[] getBodyEntries()
			{
				_ = getViewItems()[0];
				// Without metadata there are no fields to show, so the body lists only the Name
				// column.
				return JTextUtil.toStringArray(new object[1] { PropertiesFormModel.LayoutOptions.ListVisibleColumn + "Name" });
			}

			[LineNumberTable(new byte[]
			{
				159, 111, 66, 118, 105, 127, 11, 127, 44, 175,
				106, 127, 11, 127, 44, 127, 44
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal override string[] getSingleItemFooterEntries(ViewItem single)
			{
				// Offline items outside IKVM show only the Modified column in the footer; in every
				// other case both Created and Modified appear, each limited to one unwrapped value
				// line.
				if (!JUIUtil.IKVM && single.isOfflineItem())
				{
					return JTextUtil.toStringArray(new object[6]
					{
						PropertiesFormModel.LayoutOptions.AlignLeft,
						PropertiesFormModel.LayoutOptions.PanelStart + "2",
						PropertiesFormModel.LayoutOptions.MaxValueLines + "1",
						PropertiesFormModel.LayoutOptions.NoWrap,
						PropertiesFormModel.LayoutOptions.ListVisibleColumn + "Modified",
						PropertiesFormModel.LayoutOptions.PanelEnd
					});
				}
				return JTextUtil.toStringArray(new object[9]
				{
					PropertiesFormModel.LayoutOptions.AlignLeft,
					PropertiesFormModel.LayoutOptions.PanelStart + "2",
					PropertiesFormModel.LayoutOptions.MaxValueLines + "1",
					PropertiesFormModel.LayoutOptions.NoWrap,
					PropertiesFormModel.LayoutOptions.ListVisibleColumn + "Created",
					PropertiesFormModel.LayoutOptions.MaxValueLines + "1",
					PropertiesFormModel.LayoutOptions.NoWrap,
					PropertiesFormModel.LayoutOptions.ListVisibleColumn + "Modified",
					PropertiesFormModel.LayoutOptions.PanelEnd
				});
			}
		}

		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class OpenPropsEditAction : CustomItemFormsViewModel.OpenEditAction
		{
			[LineNumberTable(new byte[] { 159, 106, 66, 111, 116, 110 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public OpenPropsEditAction(PropertiesFormModel.View view)
				: base(view, PropertiesTabContainer.PropertiesMode.PropertiesDocEdit)
			{
				// Enablement is decided once at construction from the current items via
				// canFormEditProperties, and the tooltip is set alongside it.
				setEnabled(EditPropertiesAction.canFormEditProperties(_items, false, true));
				setToolTipText(PropertyMessages.PropertiesFormEditProperties);
			}
		}
	}
}
