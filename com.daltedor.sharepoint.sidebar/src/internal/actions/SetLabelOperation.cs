/*
 * Applies a retention label to selected sidebar documents and folders and offers itself as a
 * context-menu entry. The static isEnabled gate and the site matcher built once in the static
 * constructor decide whether the entry is available. The entry shows the label name with its
 * retention period, plus a check when every item already carries the label. When started,
 * onUIStart stops with false if no item needs the label. Otherwise run hands each item to
 * SetLabelErrorHandler, which writes the label through the item's library, and failures show a
 * balloon tip.
 */
using System;
using ikvm.lang;
using ikvm.@internal;
using java.lang;
using java.lang.reflect;
using System.Runtime.CompilerServices;
using java.text;
using IKVM.Attributes;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.@internal.actions
{
	[ActionInformationAttribute(new object[]
	{
		(byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "type", new object[]
		{
			(byte)101, 
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
			"Update"
		}, 
		"name", 
		new object[]
		{
			(byte)101, 
			"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", 
			"SetLabel"
		}
	})]
	[ImplementsAttribute(new string[] {
		"com.daltedor.sharepoint.sidebar.operations.OperationMenuAction$ContextMenuOperation"
	})]
	public class SetLabelOperation : SidebarItemsOperation, OperationMenuAction.ContextMenuOperation
	{
        #pragma warning disable 1591

		// Shared EmptyLabel instance. Its empty display text makes getRetentionLabelActionText
		// return SideBarMessages.ClearLabel.
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static ILabel EmptyRetentionLabel
		{
			get
			{
				return _emptyRetentionLabel;
			}
		}

		// The site flag and the URL match are read from items[0] alone, so the first item's site
		// stands for the whole selection. The predicate check, by contrast, covers every item.
		[LineNumberTable(new byte[]
		{
			159, 121, 66, 125, 
			127, 2, 17
		})]
		public static bool isEnabled(ViewItem[] items)
		{
			bool result;
			if (ViewItem.itemsAreDocsAndFolders(items) && items[0].getSite().isTrue("site.SupportsOffice365Groups"))
			{
				// A null matcher lets every site through; otherwise the matcher's Boolean answer
				// for the first item's site URL decides.
				if (SetLabelOperation._lableSiteMatcher == null || SetLabelOperation._lableSiteMatcher.isSiteAllowed(items[0].getSiteUrl()).booleanValue())
				{
					if (JColl.areAll(items, new SetLabelOperation.LabelableItemPredicate()))
					{
						result = true;
						return result;
					}
				}
			}
			result = false;
			return result;
		}

		// Stores the label and the item array reference for the menu text, selection state and
		// run.
		[LineNumberTable(new byte[]
		{
			159, 126, 130, 116, 
			104, 104
		})]
		public SetLabelOperation(SideBarViewPart sidebar, ILabel label, ViewItem[] items) : base(SideBarMessages.ApplyingRetentionLabel, sidebar, 16384)
		{
			this._label = label;
			this._items = items;
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 130, 127, 
			13, 46
		})]
		public virtual ContextMenuAction createAction()
		{
			// Builds a submenu entry under ApplyRetentionLabelMenu, with the check image only when
			// isSelected is true, and tracks the same items.
			return new OperationMenuAction.Sub(this, "properties", this.getText(), SideBarMessages.ApplyRetentionLabelMenu, (!this.isSelected()) ? null : FabricImages.check).trackItem(this._items);
		}

		[LineNumberTable(78)]
		public virtual bool isEnabled()
		{
			return SetLabelOperation.isEnabled(this._items);
		}

		[LineNumberTable(new byte[]
		{
			159, 119, 66, 110
		})]
		private bool isLabelAlreadySelectedForDocument(ViewItem item)
		{
			// The item counts as already labelled when its _ComplianceTag field matches the
			// label's display text, ignoring case.
			return JTextUtil.emptyEqualsIgnoreCase(item.getValueForField("_ComplianceTag", true), this._label.getDisplayText());
		}

		[LineNumberTable(new byte[]
		{
			159, 115, 130, 101, 
			167, 105, 146, 102, 
			175, 104, 127, 20, 
			104, 127, 20
		})]
		private static string daysConvertToPeriod(int numberOfDays)
		{
			checked
			{
				// Zero or negative periods mean Forever; EmptyLabel reports -1, so it lands here.
				if (numberOfDays <= 0)
				{
					return SideBarMessages.Forever;
				}
				int years = numberOfDays / 365;
				int yearRemainder = numberOfDays % 365;
				int months = numberOfDays / 30;
				int monthRemainder = numberOfDays % 30;
				// Whole years are tried before whole months. For example, 10950 days gives "30"
				// plus the Years message, even though it is also 365 months.
				if (years > 0 && yearRemainder == 0)
				{
					return new StringBuilder(Integer.toString(years)).append(" ").append((years != 1) ? SideBarMessages.Years : SideBarMessages.Year).toString();
				}
				// 360 days is not a whole number of 365-day years, but 360 / 30 = 12 with no
				// remainder, so it gives "12" plus the Months message.
				if (months > 0 && monthRemainder == 0)
				{
					return new StringBuilder(Integer.toString(months)).append(" ").append((months != 1) ? SideBarMessages.Months : SideBarMessages.Month).toString();
				}
				// Any other count stays in days, for example 45 gives "45" plus the Days message,
				// and 1 uses the singular Day message.
				return new StringBuilder(Integer.toString(numberOfDays)).append(" ").append((numberOfDays != 1) ? SideBarMessages.Days : SideBarMessages.Day).toString();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 110, 130, 110, 
			127, 22
		})]
		public static string getRetentionLabelActionText(ILabel label)
		{
			// A named label becomes "name (period)", for example a 730-day label reads as its name
			// followed by "(2 " plus the Years message and ")".
			if (JTextUtil.notEmpty(label.getDisplayText()))
			{
				return JTextUtil.format("{0} ({1})", new object[]
				{
					JTextUtil.valOrDefault(label.getDisplayText(), JTextUtil.EMPTY),
					SetLabelOperation.daysConvertToPeriod(label.retentionPeriodInDays())
				});
			}
			return SideBarMessages.ClearLabel;
		}

		[LineNumberTable(137)]
		public virtual string getText()
		{
			return SetLabelOperation.getRetentionLabelActionText(this._label);
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 130, 105, 
			131, 115, 106, 3, 
			201
		})]
		public virtual bool isSelected()
		{
			checked
			{
				bool result;
				// A disabled operation is never shown as selected; otherwise it is selected only
				// when every item already carries this label.
				if (!this.isEnabled())
				{
					result = false;
				}
				else
				{
					ViewItem[] array = this._items;
					for (int i = 0; i < array.Length; i++)
					{
						ViewItem item = array[i];
						if (!this.isLabelAlreadySelectedForDocument(item))
						{
							result = false;
							return result;
						}
					}
					result = true;
				}
				return result;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 131, 103, 235, 
			77, 246, 49
		})]
		static SetLabelOperation()
		{
			_emptyRetentionLabel = new SetLabelOperation.EmptyLabel();
			// The matcher comes from UploadConfiguration.RetentionLabelPolicy; isEnabled accepts a
			// null result here as allowing every site.
			_lableSiteMatcher = new SiteHelper.SiteMultiPatternMatcher(UploadConfiguration.RetentionLabelPolicy, true).test();
		}

		[LineNumberTable(73)]
		public virtual string getToolTipText()
		{
			// The tooltip is the label's description, which is null for EmptyLabel.
			return this._label.getDescription();
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 66, 115, 
			106, 10, 201
		})]
		protected internal override bool onUIStart()
		{
			checked
			{
				ViewItem[] array = this._items;
				for (int i = 0; i < array.Length; i++)
				{
					ViewItem item = array[i];
					// The base start logic runs as soon as one item lacks the label; if all items
					// already have it, false is returned without calling the base.
					if (!this.isLabelAlreadySelectedForDocument(item))
					{
						return base.onUIStart();
					}
				}
				return false;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 98, 103, 
			191, 10
		})]
		protected internal override void run()
		{
			base.run();
			// The base run comes first. Then every item goes through the handler, which carries
			// the menu title with mnemonics stripped and the messages for the continue prompt and
			// per-item failure.
			base.applyForAll(this._items, new SetLabelOperation.SetLabelErrorHandler(this, this, JTextUtil.stripMnemonics(SideBarMessages.ApplyRetentionLabelMenu), SideBarMessages.DoYouWantToContinue, SideBarMessages.ApplyRetentionLabelFailedFor));
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 98, 122
		})]
		protected internal override void onUIError(System.Exception e)
		{
			// Shows the exception's message in a balloon tip under the ApplyRetentionLabelError
			// title.
			_sidebar.showBalloonTip(SideBarMessages.ApplyRetentionLabelError, Throwable.instancehelper_getMessage(e), 1);
		}

		// The interface members forward to this class's own getName and start.
		string OperationMenuAction.ContextMenuOperation.getName()
		{
			return this.getName();
		}

		bool OperationMenuAction.ContextMenuOperation.start()
		{
			return this.start();
		}

		// Lets the nested handler read the private _label of its owning operation.
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(61)]
		internal static ILabel access0(SetLabelOperation param0)
		{
			return param0._label;
		}

        #pragma warning restore 1591

		// Backs EmptyRetentionLabel and is set once in the static constructor.
		internal static ILabel _emptyRetentionLabel;

		// Fixed approximations used by daysConvertToPeriod; calendar month lengths and leap years
		// are not considered.
		private const int DAYS_IN_MONTH = 30;
		private const int DAYS_IN_YEAR = 365;
		// May be null, which isEnabled treats as allowing any site.
		private static SiteHelper.ISitePatternMatcher _lableSiteMatcher;
		private string _text;
		private ILabel _label;
		private ViewItem[] _items;

		// Label with no id or description, empty display text, a -1 retention period (shown as
		// Forever) and no blocking flags. Its menu text is ClearLabel.
		[EnclosingMethod(null, null, null)]
		[SpecialName]
		[InnerClass(null, 0)]
		internal class EmptyLabel : java.lang.Object, ILabel
		{
            #pragma warning disable 1591

			[LineNumberTable(new byte[]
			{
				159, 131, 98, 233, 
				20
			})]
			internal EmptyLabel()
			{
			}

			[LineNumberTable(47)]
			public virtual int retentionPeriodInDays()
			{
				return -1;
			}

			[LineNumberTable(48)]
			public virtual bool isRecordLabel()
			{
				return false;
			}

			[LineNumberTable(49)]
			public virtual string getId()
			{
				return null;
			}

			[LineNumberTable(50)]
			public virtual string getDisplayText()
			{
				return "";
			}

			[LineNumberTable(51)]
			public virtual string getDescription()
			{
				return null;
			}

			[LineNumberTable(52)]
			public virtual bool blockDelete()
			{
				return false;
			}

			[LineNumberTable(53)]
			public virtual bool blockEdit()
			{
				return false;
			}

			[LineNumberTable(54)]
			public virtual bool isTagSuperLock()
			{
				return false;
			}

            #pragma warning restore 1591
		}

		// Accepts an item only when it has metadata and JTextUtil.isFalse holds for its library's
		// library.IsVirtualLibrary property.
		[EnclosingMethod(null, "isEnabled", "([Lcom.daltedor.sharepoint.view.ViewItem;)Z")]
		[Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/sharepoin" +
            "t/view/ViewItem;>;")]
		[SpecialName]
		[InnerClass(null, 0)]
		internal class LabelableItemPredicate : java.lang.Object, Predicate
		{
            #pragma warning disable 1591

			[LineNumberTable(new byte[]
			{
				159, 121, 130, 233, 
				159, 171
			})]
			internal LabelableItemPredicate()
			{
			}

			[LineNumberTable(87)]
			public virtual bool evaluate(ViewItem item)
			{
				return item.getMetadata() != null && JTextUtil.isFalse(item.getLibrary(), "library.IsVirtualLibrary");
			}

			[LineNumberTable(1)]
			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			public virtual bool evaluate(object obj)
			{
				// The untyped overload casts to ViewItem, so any other object throws
				// InvalidCastException.
				ViewItem item = (ViewItem)obj;
				return this.evaluate(item);
			}

            #pragma warning restore 1591
		}

		// Per-item worker for applyForAll. run writes the owning operation's label to the item's
		// content node through the item's library, while error prompts come from the base adapter
		// using the messages passed in run.
		[EnclosingMethod(null, "run", "()V")]
		[SpecialName]
		internal class SetLabelErrorHandler : SidebarItemsOperation.OnErrorMoreDetailsAdapter
		{
            #pragma warning disable 1591

			[LineNumberTable(new byte[]
			{
				159, 103, 162, 127, 
				0
			})]
			protected internal virtual void run(ViewItem item)
			{
				item.getLibrary().setLabel(item.getContentNode(), SetLabelOperation.access0(this._operation));
			}

			[LineNumberTable(new byte[]
			{
				159, 142, 98, 232, 
				160, 157
			})]
			internal SetLabelErrorHandler(SetLabelOperation arg1, com.daltedor.sharepoint.sidebar.operations.SidebarItemsOperation arg2, string arg3, string arg4, string arg5) : base(arg2, arg3, arg4, arg5)
			{
				// Kept so run can reach the owning operation's label through access0.
				this._operation = arg1;
			}

			[LineNumberTable(1)]
			[Modifiers(Modifiers.Protected | Modifiers.Bridge | Modifiers.Synthetic)]
			protected internal override void run(object item)
			{
				ViewItem item2 = (ViewItem)item;
				this.run(item2);
			}

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SetLabelOperation _operation;

            #pragma warning restore 1591
		}
	}
}
