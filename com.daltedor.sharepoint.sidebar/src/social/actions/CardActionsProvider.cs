/*
 * Collects profile-card actions from a list of registered providers, each of which is itself an
 * actions source, and merges their output into one list. Each added provider goes into a toolbar
 * list and a menu list, and each list is kept sorted by the provider's sequence for that action
 * type. Toolbar requests read the toolbar list, and every other type, drill-down included, reads
 * the menu list. getActions, getDrillDownAction and hasMenuActions all read providers through
 * getProviders. Because the class implements the same provider interface, one instance can be
 * registered inside another.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Obvaro.SDK.Social.Internal;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;
using List = java.util.List;
using java.util.function;
using java.util.logging;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.social.actions
{
	public abstract class CardActionsProvider : Object, IProfileActionsProvider.IProfileActions
	{
		private static Logger Log;

		/// <summary>
		/// Holds the same providers as _menuProviders, ordered by their toolbar sequence instead of
		/// their menu sequence.
		/// </summary>
		private List _toolbarProviders;

		private List _menuProviders;

		private static CallerID callerId;

		/// <summary>
		/// Providers write into the shared list in sorted order. For menus, a separator follows
		/// each provider that added at least one action, and a trailing separator is then dropped.
		/// For example, if A adds two actions, B adds none and C adds one, the list becomes a1, a2,
		/// separator, c1.
		/// </summary>
		public virtual void provideActions(IActionsControl actionsControl, List actions, IProfileActionsProvider.ActionType actionType, UserSelectionInfo userInfo, Shell shell, BaseProfileCard profileCard)
		{
			Iterator iterator = getProviders(actionType).iterator();
			while (iterator.hasNext())
			{
				IProfileActionsProvider.IProfileActions iProfileActions = (IProfileActionsProvider.IProfileActions)iterator.next();
				int countBefore = actions.size();
				iProfileActions.provideActions(actionsControl, actions, actionType, userInfo, shell, profileCard);
				int countAfter = actions.size();
				if ((object)actionType == IProfileActionsProvider.ActionType.Menu && countBefore < countAfter)
				{
					actions.add(new IProfileAction.Separator());
				}
			}
			// This also drops a separator that the last provider added itself as its final entry,
			// for any action type.
			if (actions.size() > 0 && actions.get(actions.size() - 1) is IProfileAction.Separator)
			{
				actions.remove(actions.size() - 1);
			}
		}

		public virtual IProfileAction[] getActions(IActionsControl actionsControl, IProfileActionsProvider.ActionType actionType, UserSelectionInfo userInfo, Shell shell, BaseProfileCard profileCard)
		{
			ArrayList arrayList = new ArrayList();
			provideActions(actionsControl, arrayList, actionType, userInfo, shell, profileCard);
			// Passing a zero-length array lets toArray allocate an array of the right size and
			// element type.
			return (IProfileAction[])arrayList.toArray(new IProfileAction[0]);
		}

		public virtual bool hasMenuActions()
		{
			// Returns false when no providers are registered. Otherwise it stops at the first
			// provider that reports menu actions.
			Iterator iterator = getProviders(IProfileActionsProvider.ActionType.Menu).iterator();
			while (iterator.hasNext())
			{
				IProfileActionsProvider.IProfileActions iProfileActions = (IProfileActionsProvider.IProfileActions)iterator.next();
				if (iProfileActions.hasMenuActions())
				{
					return true;
				}
			}
			return false;
		}

		internal virtual List getProviders(IProfileActionsProvider.ActionType actionType)
		{
			// Any type other than Toolbar, including DrillDown, uses the menu list and its
			// ordering.
			return ((object)IProfileActionsProvider.ActionType.Toolbar != (object)actionType) ? _menuProviders : _toolbarProviders;
		}

		private void sortBySequence(IProfileActionsProvider.ActionType actionType)
		{
			// Collections.sort is stable, so providers with equal sequence numbers keep the order
			// in which they were added.
			Collections.sort(getProviders(actionType), new SequenceComparator(this, actionType));
		}

		/// <summary>
		/// A null provider is ignored. The same provider can be added twice. Both lists are
		/// re-sorted after every addition.
		/// </summary>
		public virtual void addProvider(IProfileActionsProvider.IProfileActions provider)
		{
			if (provider == null)
			{
				return;
			}
			_toolbarProviders.add(provider);
			_menuProviders.add(provider);
			sortBySequence(IProfileActionsProvider.ActionType.Toolbar);
			sortBySequence(IProfileActionsProvider.ActionType.Menu);
		}

		public virtual IProfileAction getDrillDownAction(UserSelectionInfo userInfo, BaseProfileCard profileCard)
		{
			// The action control and shell are passed as null, so providers must handle null here.
			// The first action from the menu-ordered providers wins, and null is returned when
			// there are none.
			IProfileAction[] actions = getActions(null, IProfileActionsProvider.ActionType.DrillDown, userInfo, null, profileCard);
			if (actions != null && actions.Length > 0)
			{
				return actions[0];
			}
			return null;
		}

		/// <summary>
		/// Gives this provider a fixed position of 10 for every action type when it is nested
		/// inside another instance.
		/// </summary>
		public virtual int getSequence(IProfileActionsProvider.ActionType actionType)
		{
			return 10;
		}

		static CardActionsProvider()
		{
			Log = Logger.getLogger(global::ikvm.@internal.ClassLiteral<CardActionsProvider>.Value.getName(), GetCallerId());
		}

		public CardActionsProvider()
		{
			_toolbarProviders = new ArrayList();
			_menuProviders = new ArrayList();
		}

		internal static CallerID GetCallerId()
		{
			// Creates the caller ID on first use and reuses it after that.
			if (callerId == null) callerId = new CallerIdImpl();
			return callerId;
		}

		/// <summary>
		/// Orders providers by ascending sequence for the action type fixed at construction. A null
		/// first argument sorts before the other argument.
		/// </summary>
		internal class SequenceComparator : Object, Comparator
		{
			internal CardActionsProvider owner;

			private IProfileActionsProvider.ActionType actionType;

			internal SequenceComparator(CardActionsProvider cap, IProfileActionsProvider.ActionType ipapat)
			{
				owner = cap;
				actionType = ipapat;
			}

			public virtual int compare(object o1, object o2)
			{
				if (o1 == null)
				{
					return -1;
				}
				if (o2 == null)
				{
					return 1;
				}
				IProfileActionsProvider.IProfileActions iProfileActions = (IProfileActionsProvider.IProfileActions)o1;
				IProfileActionsProvider.IProfileActions iProfileActions2 = (IProfileActionsProvider.IProfileActions)o2;
				return iProfileActions.getSequence(actionType) - iProfileActions2.getSequence(actionType);
			}

			/// <summary>
			/// These default comparator operations pass this comparator to helper methods on
			/// java.util.Comparator.
			/// </summary>
			[HideFromJava]
			public virtual Comparator thenComparing(Comparator a)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92((Comparator)(object)this, a);
			}

			[HideFromJava]
			public virtual Comparator reversed()
			{
				return java.util.Comparator.__n0fc25931f46fc65a052dbe47((Comparator)(object)this);
			}

			[HideFromJava]
			public virtual Comparator thenComparing(Function a, Comparator b)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92((Comparator)(object)this, a, b);
			}

			[HideFromJava]
			public virtual Comparator thenComparing(Function a)
			{
				return java.util.Comparator.__n992a14a2cb15bee3f22bad92((Comparator)(object)this, a);
			}

			[HideFromJava]
			public virtual Comparator thenComparingInt(ToIntFunction a)
			{
				return java.util.Comparator.__nb04b953c84fde04b7646fdaf((Comparator)(object)this, a);
			}

			[HideFromJava]
			public virtual Comparator thenComparingLong(ToLongFunction a)
			{
				return java.util.Comparator.__na9863834c1fecd6e3862a9ac((Comparator)(object)this, a);
			}

			[HideFromJava]
			public virtual Comparator thenComparingDouble(ToDoubleFunction a)
			{
				return java.util.Comparator.__nf585929e0bbd59de4c59f838((Comparator)(object)this, a);
			}

			bool Comparator.equals(object a)
			{
				return Object.instancehelper_equals((object)this, a);
			}
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
