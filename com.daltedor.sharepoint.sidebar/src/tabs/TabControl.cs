/*
 * Keeps a row of tabs for a sidebar: every tab ever added stays in a registered list, and only
 * tabs that are not hidden are copied into a shown list, which reorganizeTabs rebuilds from the
 * registered one. Selection moves through selectTab, which lets the current tab veto leaving, runs
 * the new tab's callbacks if it is shown, and then tells the registered listeners. Disabled tabs
 * are kept in a separate set that selectTab checks, so disabling a tab leaves it in both lists but
 * makes it unselectable. removeTab and reorganizeTabs depend on each other: removal only edits the
 * registered list, and the rebuild that follows drops the tab from the shown list.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.controls;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.extensions;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.lang;
using java.util;
using List = java.util.List;
using java.util.logging;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui.services;

namespace com.daltedor.sharepoint.sidebar.tabs
{
	[Signature("<Tab::Lcom/daltedor/sharepoint/sidebar/tabs/ITab;>Lcom/daltedor/common/controls/TightContainer;")]
	public class TabControl : TightContainer
	{
		private static readonly Logger Log;

		private static readonly Color DESELECTED_CELL_COLOR;

		private static readonly RGB SELECTED_GRADIENT_TOP;

		private static readonly RGB SELECTED_GRADIENT_BOTTOM;

		private static readonly Color SELECTED_LABEL_COLOR;

		private static readonly Color DESELECTED_LABEL_COLOR;

		private static readonly Font MENU_STYLE_SELECTED_FONT;

		private static readonly Font MENU_STYLE_DESELECTED_FONT;

		[Signature("Lcom/daltedor/common/patterns/ListenerContainer<Lcom/daltedor/sharepoint/sidebar/tabs/TabControl$TabControlEvent<TTab;>;>;")]
		private readonly ListenerContainer _listeners;

		/// <summary>
		/// Stored from the constructor; nothing in the code shown reads it back.
		/// </summary>
		private int _style;

		private readonly bool _useMenuStyle;

		private readonly bool _useEqualWidth;

		/// <summary>
		/// Shown tabs only, in the order they were added; it is emptied and refilled on every
		/// reorganizeTabs.
		/// </summary>
		[Signature("Lcom/daltedor/sharepoint/sidebar/tabs/TabControl$TabList<TTab;>;")]
		private TabList _tabList;

		[Signature("Ljava/util/Set<TTab;>;")]
		private readonly Set _disabledTabs;

		/// <summary>
		/// Every added tab, including hidden ones, without duplicates; this is the source each
		/// rebuild and startup choice reads from.
		/// </summary>
		[Signature("Ljava/util/List<TTab;>;")]
		private readonly List _persistentTabs;

		[Signature("TTab;")]
		private ITab _selectedTab;

		private static CallerID _callerId;

		/// <summary>
		/// The first tab whose name or id equals tabName wins, so a name match on an earlier tab
		/// beats an id match on a later one. With persisted true, hidden tabs are searched as well.
		/// With persisted false, only shown tabs are searched. Returns null when nothing matches.
		/// </summary>
		[LineNumberTable(map: new byte[] { 159, 102, 129, 67, 100, 123, 125, 3, 235, 69, 124, 127, 0, 4, 233, 70 })]
		public virtual ITab getTab(string tabName, bool persisted)
		{
			if (persisted)
			{
				Iterator iterator = _persistentTabs.iterator();
				while (iterator.hasNext())
				{
					ITab tab = (ITab)iterator.next();
					if (!String.instancehelper_equals(tab.getTabName(), tabName) && !String.instancehelper_equals(tab.getTabId(), tabName))
					{
						continue;
					}
					return tab;
				}
			}
			else
			{
				Iterator iterator2 = _tabList.iterator();
				while (iterator2.hasNext())
				{
					ITab tab2 = (ITab)iterator2.next();
					if (!String.instancehelper_equals(tab2.getTabName(), tabName) && !String.instancehelper_equals(tab2.getTabId(), tabName))
					{
						continue;
					}
					return tab2;
				}
			}
			return null;
		}

		[Signature("()TTab;")]
		[LineNumberTable(225)]
		public virtual ITab getSelectedTab()
		{
			return _selectedTab;
		}

		[LineNumberTable(new byte[] { 159, 112, 162, 107 })]
		public virtual void addTab(ITab tab)
		{
			addTab(tab, isTabStop: true);
		}

		[LineNumberTable(new byte[] { 159, 114, 130, 110, 110, 106, 104, 105 })]
		public virtual void removeTab(ITab tab)
		{
			// The tab leaves only the disabled set and the registered list here; the rebuild below
			// drops it from the shown list. Clearing the selection first makes that rebuild pick a
			// startup tab.
			_disabledTabs.remove((object)tab);
			_persistentTabs.remove((object)tab);
			if (tab == _selectedTab)
			{
				_selectedTab = null;
			}
			reorganizeTabs();
		}

		[LineNumberTable(new byte[] { 159, 122, 97, 67, 107, 108, 118, 119, 104, 104, 109, 108, 108 })]
		public TabControl(Composite parent, bool useEqualWidth, int style)
			: base(parent, style)
		{
			JUIUtil.setCssClassName((Widget)this, "TabControl");
			// Listeners are typed to TabControlEvent, so the publisher below can be cast to it
			// when selectTab fires tabSelected.
			_listeners = new ListenerContainer(ClassLiteral<TabControlEvent>.Value);
			_useMenuStyle = BrandingProvider.UseMenuStyleTabs.isTrue();
			_useEqualWidth = useEqualWidth;
			_style = style;
			_tabList = new TabList();
			_disabledTabs = (Set)new HashSet();
			_persistentTabs = (List)new ArrayList();
		}

		[Signature("(Lcom/daltedor/sharepoint/sidebar/tabs/TabControl$TabControlEvent<TTab;>;)Lcom/daltedor/common/Disposable;")]
		[LineNumberTable(94)]
		public virtual Disposable addListener(TabControlEvent listener)
		{
			return _listeners.addListener((object)listener);
		}

		/// <summary>
		/// Picks the first registered tab that asks to be selected at startup, hidden or not.
		/// Otherwise it falls back to the first registered tab.
		/// </summary>
		[Signature("()TTab;")]
		[LineNumberTable(new byte[] { 159, 98, 162, 123, 105, 3, 169 })]
		public virtual ITab selectOnStartup()
		{
			Iterator iterator = _persistentTabs.iterator();
			while (iterator.hasNext())
			{
				ITab tab = (ITab)iterator.next();
				if (tab.selectOnStartup())
				{
					return tab;
				}
			}
            return (ITab)JColl.firstOrDefault((Collection)_persistentTabs);
		}

		[LineNumberTable(new byte[] { 159, 82, 66, 110 })]
		public virtual void enableTab(ITab tab)
		{
			_disabledTabs.remove((object)tab);
		}

		[LineNumberTable(new byte[] { 159, 117, 162, 111, 103, 123, 40, 169, 127, 9, 111 })]
		public virtual void reorganizeTabs()
		{
			// Clearing first keeps the re-adds below from doubling entries in the shown list.
			if (_tabList.size() > 0)
			{
				disposeTabData();
			}
			Iterator iterator = _persistentTabs.iterator();
			while (iterator.hasNext())
			{
				ITab tab = (ITab)iterator.next();
				addTab(tab);
			}
			// A new selection is made only when there is none, when it is now hidden, or when its
			// control is gone.
			if (_selectedTab == null || _selectedTab.shouldHide() || JUIUtil.isDisposedOrNull((Widget)_selectedTab.getControl()))
			{
				selectTab(selectOnStartup());
			}
		}

		[Signature("(TTab;)Z")]
		[LineNumberTable(230)]
		public virtual bool isSelected(ITab tab)
		{
			if (_selectedTab == tab)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Nothing happens when the tab is already selected or is disabled. A shown current tab can
		/// refuse to give up selection through onDeselect; a hidden one is replaced without being
		/// asked.
		/// </summary>
		[Signature("(TTab;Z)V")]
		[LineNumberTable(new byte[] { 159, 93, 129, 67, 115, 130, 118, 110, 162, 232, 69, 114, 118, 101, 100, 135, 231, 59, 233, 72, 121 })]
		public virtual void selectTab(ITab tab, bool callOnSelect)
		{
			if (_selectedTab == tab || !isEnabled(tab))
			{
				return;
			}
			if (_selectedTab != null && !_selectedTab.shouldHide() && !_selectedTab.onDeselect())
			{
				return;
			}
			_selectedTab = tab;
			// Iterating a copy lets onSelect or onActivate change the shown list without breaking
			// this loop. A hidden target is not in the list, so it becomes selected without either
			// callback running.
			Iterator iterator = new ArrayList((Collection)_tabList).iterator();
			while (iterator.hasNext())
			{
				ITab tab2 = (ITab)iterator.next();
				if (tab2 == tab)
				{
					if (callOnSelect)
					{
						tab2.onSelect();
					}
					tab2.onActivate();
				}
			}
			((TabControlEvent)_listeners.getPublisher()).tabSelected(tab);
		}

		[LineNumberTable(new byte[] { 159, 81, 98, 110 })]
		private void disposeTabData()
		{
			_tabList.dispose();
		}

		[Signature("(TTab;)V")]
		[LineNumberTable(new byte[] { 159, 96, 162, 107 })]
		public virtual void selectTab(ITab tab)
		{
			selectTab(tab, callOnSelect: true);
		}

		[Signature("(TTab;Z)V")]
		[LineNumberTable(new byte[] { 159, 110, 66, 111, 142, 105, 98 })]
		public virtual void addTab(ITab tab, bool isTabStop)
		{
			// Re-adding a registered tab leaves its position unchanged, while the shown list may
			// still gain a second entry if reorganizeTabs has not cleared it.
			if (!_persistentTabs.contains((object)tab))
			{
				_persistentTabs.add((object)tab);
			}
			// Only shown tabs are in the list that selection walks (onSelect, onActivate) and getTab looks in.
			if (!tab.shouldHide())
			{
				_tabList.add((object)tab);
			}
		}

		/// <summary>
		/// Every tab counts as enabled until disableTab puts it in the set; enableTab takes it out
		/// again.
		/// </summary>
		[Signature("(TTab;)Z")]
		[LineNumberTable(192)]
		private bool isEnabled(ITab tab)
		{
			byte b;
			if (!_disabledTabs.contains((object)tab))
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			return b != 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 167, 154, 127, 0, 122, 122, 118, 127,
			0, 114, 242, 54
		})]
		static TabControl()
		{
			// These colors are created once on the default display and shared by every TabControl
			// instance.
			Log = Logger.getLogger(ClassLiteral<TabControl>.Value.getName(), getCallerID());
			DESELECTED_CELL_COLOR = new Color((Device)Display.getDefault(), 255, 255, 255);
			SELECTED_GRADIENT_TOP = new RGB(238, 243, 249);
			SELECTED_GRADIENT_BOTTOM = new RGB(255, 255, 255);
			SELECTED_LABEL_COLOR = new Color((Device)Display.getDefault(), 66, 82, 123);
			DESELECTED_LABEL_COLOR = new Color((Device)Display.getDefault(), 152, 158, 174);
			MENU_STYLE_SELECTED_FONT = JUIUtil.getFontFromCache("Arial", 3, 1);
			MENU_STYLE_DESELECTED_FONT = JUIUtil.getFontFromCache("Arial", 3, 0);
		}

		/// <summary>
		/// The override does nothing, so calls to hide or show this control are ignored.
		/// </summary>
		[LineNumberTable((ushort)99)]
		public override void setVisible(bool visible)
		{
		}

		/// <summary>
		/// A width of zero or less returns s unchanged. Otherwise words are appended one at a time
		/// until the text first becomes wider than width, and that overflowing word stays in label.
		/// The full string is returned only if it fits with 2 pixels to spare. Failing that, label
		/// loses one character at a time with "..." appended until the result is narrower than
		/// width; if no such result fits, "..." alone is returned.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 108, 98, 101, 131, 109, 101, 101, 127, 5,
			112, 227, 61, 234, 70, 123, 131, 106, 127,
			7, 113, 228, 61, 233, 70
		})]
		private string fitStringToSize(int width, string s, GC gc)
		{
			if (width <= 0)
			{
				return s;
			}
			string[] words = String.instancehelper_split(s, " ");
			string label = words[0];
			for (int i = 1; i < words.Length; i++)
			{
				label = new StringBuilder(String.valueOf(label)).append(" ").append(words[i]).toString();
				if (gc.textExtent(label).x > width)
				{
					break;
				}
			}
			if (gc.textExtent(label).x + 2 <= width && String.instancehelper_equals(label, s))
			{
				return label;
			}
			// For label "Sales" the candidates run "Sale...", "Sal...", and so on down to "..."
			// with nothing before it.
			for (int length = String.instancehelper_length(label); length > 0; length--)
			{
				string shortened = new StringBuilder(String.valueOf(String.instancehelper_substring(label, 0, length - 1))).append("...").toString();
				if (gc.textExtent(shortened).x < width)
				{
					return shortened;
				}
			}
			return "...";
		}

		[Signature("(TTab;)V")]
		[LineNumberTable(new byte[] { 159, 84, 162, 110 })]
		public virtual void disableTab(ITab tab)
		{
			_disabledTabs.add((object)tab);
		}

		/// <summary>
		/// The shown list is emptied first, then each registered tab is disposed through
		/// IDisposable and the list is cleared, so the control keeps no tabs afterwards.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 80, 130, 135, 123, 39, 137, 110 })]
		protected internal override void onDispose()
		{
			disposeTabData();
			Iterator iterator = _persistentTabs.iterator();
			while (iterator.hasNext())
			{
				ITab tab = (ITab)iterator.next();
				((IDisposable)tab).dispose();
			}
			_persistentTabs.clear();
		}

		/// <summary>
		/// The caller id is created on first use and then reused; the static constructor asks for
		/// it when it builds the logger.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if (_callerId == null)
			{
				_callerId = new TabControlCallerID();
			}
			return _callerId;
		}

		[Signature("<Tab::Lcom/daltedor/sharepoint/sidebar/tabs/ITab;>Ljava/util/ArrayList<TTab;>;")]
		internal class TabList : ArrayList
		{
			[LineNumberTable((ushort)257)]
			internal TabList()
			{
			}

			[LineNumberTable(new byte[] { 159, 75, 98, 105 })]
			internal void dispose()
			{
				clear();
			}

			/// <summary>
			/// Moves dir steps from cur and wraps at both ends. With 4 tabs, index 0 and dir -1
			/// gives (0 - 1 + 4) % 4 = 3, the last tab. A cur that is not in the list is returned
			/// as is. The wrap only stays in range while dir is no smaller than -size().
			/// </summary>
			[Signature("(TTab;I)TTab;")]
			[LineNumberTable(new byte[] { 159, 77, 98, 105, 101, 99 })]
			public virtual ITab getNextTab(ITab cur, int dir)
			{
				int index = indexOf((object)cur);
				if (index == -1)
				{
					return cur;
				}
				return (ITab)get((index + dir + size()) % size());
			}
		}

		private sealed class TabControlCallerID : CallerID
		{
			internal TabControlCallerID()
			{
			}
		}

		[Signature("<T::Lcom/daltedor/sharepoint/sidebar/tabs/ITab;>Ljava/lang/Object;")]
		public interface TabControlEvent
		{
			[Signature("(TT;)V")]
			void tabSelected(ITab it);
		}
	}
}
