/*
 * Supplies labels and word-start filtering for a multi-selection picker dialog. Subclasses provide
 * the element names, images, title, description, list filter, item loading and selection handling,
 * while this base class owns the filter. getFilter builds a fresh WordStartsWithPattern bound to
 * this provider and the parent dialog, and keeps it in _wordMatcher so subclasses can reach the
 * filter currently in use. That filter accepts an item when the search pattern is empty, when the
 * item is neither a ContentSite nor a BaseViewItem, or when a word in the item's name begins with
 * the pattern, ignoring case. The IBaseLabelProvider members pass straight through to the
 * inherited label-provider methods.
 */
using System;
using System.Runtime;
using java = global::java;
using global::IKVM.Attributes;
using global::System.Runtime.CompilerServices;
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	[Implements(new string[] { "org.eclipse.jface.viewers.DelegatingStyledCellLabelProvider$IStyledLabelProvider" })]
	public abstract class FavoritePickerProvider : global::org.eclipse.jface.viewers.ColumnLabelProvider, global::org.eclipse.jface.viewers.DelegatingStyledCellLabelProvider.IStyledLabelProvider, global::org.eclipse.jface.viewers.IBaseLabelProvider
	{
		// Filter most recently created for the dialog; the constructor and each getFilter call
		// replace it.
		protected internal FavoritePickerProvider.WordStartsWithPattern _wordMatcher;
		private FilteredItemsMultiSelectionDialog _parent;
		
		protected internal abstract string getElementName(object obj);
		
		public abstract override global::org.eclipse.swt.graphics.Image getImage(object obj);
		
		protected internal abstract string getTitle();
		
		protected internal abstract global::org.eclipse.jface.viewers.ViewerFilter getListFilter(global::com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration isc);
		
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.Throwable" })]
		protected internal abstract void fillItems(global::com.daltedor.sharepoint.sidebar.dialogs.FilteredItemsMultiSelectionDialog.AbstractContentProvider fimsdacp
												   , ItemsFilter @if);
		
		protected internal abstract string getDescription();
		
		[Signature("(Ljava/util/List<Ljava/lang/Object;>;)V")]
		protected internal abstract void onSelectedItems(global::java.util.List l);
		
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract global::org.eclipse.jface.viewers.StyledString getStyledText(object p0);
		
		[LineNumberTable(new byte[] { 159, 136, 130, 105, 104, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FavoritePickerProvider(FilteredItemsMultiSelectionDialog parent)
		{
			this._parent = parent;
			// Seeds a matcher here so _wordMatcher is not null before the dialog first asks for a
			// filter.
			this._wordMatcher = new FavoritePickerProvider.WordStartsWithPattern(this, parent);
		}
		
		void global::org.eclipse.jface.viewers.IBaseLabelProvider.addListener(global::org.eclipse.jface.viewers.ILabelProviderListener listener)
		{
			((global::org.eclipse.jface.viewers.BaseLabelProvider)this).addListener(listener);
		}
		
		void global::org.eclipse.jface.viewers.IBaseLabelProvider.dispose()
		{
			((global::org.eclipse.jface.viewers.BaseLabelProvider)this).dispose();
		}
		
		bool global::org.eclipse.jface.viewers.IBaseLabelProvider.isLabelProperty(object element, string property)
		{
			return ((global::org.eclipse.jface.viewers.BaseLabelProvider)this).isLabelProperty(element, property);
		}
		
		void global::org.eclipse.jface.viewers.IBaseLabelProvider.removeListener(global::org.eclipse.jface.viewers.ILabelProviderListener listener)
		{
			((global::org.eclipse.jface.viewers.BaseLabelProvider)this).removeListener(listener);
		}
		
		[LineNumberTable(33), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ItemsFilter getFilter()
		{
			FavoritePickerProvider.WordStartsWithPattern result;
			// Each call yields a new filter instance and also stores it in _wordMatcher.
			FavoritePickerProvider.WordStartsWithPattern wordStartsWithPattern = result = new FavoritePickerProvider.WordStartsWithPattern(this, this._parent);
			this._wordMatcher = result;
			return wordStartsWithPattern;
		}
		
		public class WordStartsWithPattern : ItemsFilter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal FavoritePickerProvider outerProvider;
			
			[LineNumberTable(new byte[] { 159, 124, 162, 104, 127, 13, 122 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private bool match(string toMatch)
			{
				string pattern = base.getPattern();
				// The quoted pattern is anchored at a word boundary and searched
				// case-insensitively: with pattern "doc", "My Documents" matches at "Doc", but
				// "Undocumented" does not, because "doc" there is preceded by a letter.
				return ((global::java.util.regex.Matcher)global::java.util.regex.Pattern.compile(new global::java.lang.StringBuilder("\\b(").append(global::java.util.regex.Pattern.quote(pattern)).append(")").toString()
																								 , global::java.util.regex.Pattern.CASE_INSENSITIVE).matcher((global::java.lang.CharSequence)toMatch)).find();
			}
			
			[LineNumberTable(new byte[] { 159, 129, 130, 104, 106 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public WordStartsWithPattern(FavoritePickerProvider fpp, FilteredItemsMultiSelectionDialog filteredItemsMultiSelectionDialog)
				: base(filteredItemsMultiSelectionDialog)
			{
				this.outerProvider = fpp;
			}
			
			[LineNumberTable(new byte[] { 159, 127, 66, 115, 99, 113, 150 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool matchItem(object item)
			{
				// With an empty or missing pattern, every item passes.
				if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(this.patternMatcher.getPattern()))
				{
					return true;
				}
				// Items of any type other than these two pass without being checked against the
				// pattern.
				if (!(item is global::com.daltedor.contentlibrary.ContentSite) && !(item is global::com.daltedor.sharepoint.view.BaseViewItem))
				{
					return true;
				}
				// The text tested is the subclass's getElementName for the item.
				return this.match(this.outerProvider.getElementName(item));
			}
			
			[LineNumberTable((ushort)70)]
			public override bool isConsistentItem(object item)
			{
				// Returns true for any item.
				return true;
			}
		}
	}
}
