using com.daltedor.common;
using com.daltedor.contentlibrary;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.social
{
	/// <summary>
	/// A set of user profiles built by queries. Two profiles for the same person (same user id, account
	/// name or e-mail, ignoring case) are one entry: adding a second one merges it into the first. The
	/// operators added to the set run in order on runQuery, each narrowing or extending the set,
	/// and listeners hear of every addition, change and removal.
	/// </summary>
	public class UserProfileSet : java.lang.Object, org.eclipse.ui.services.IDisposable
	{
		private static readonly Logger Log = Logger.getLogger(typeof(UserProfileSet).FullName);

		private readonly ArrayList _profiles = new ArrayList();

		private readonly ArrayList _operators = new ArrayList();

		private readonly ArrayList _listeners = new ArrayList();

		public virtual void addListener(Events listener)
		{
			_listeners.add(listener);
		}

		public virtual void addOperator(QueryOperator op)
		{
			_operators.add(op);
		}

		/// <summary>
		/// Adds the profiles the query finds.
		/// </summary>
		public virtual void addQuery(UserProfileQuery query)
		{
			addOperator(new OrQueryOperator(query));
		}

		/// <summary>
		/// Runs the operators in the order they were added, then reports the end. An operator that
		/// fails is reported and the next one still runs.
		/// </summary>
		public virtual void runQuery()
		{
			foreach (QueryOperator op in _operators.toArray())
			{
				try
				{
					op.runOperator(this);
				}
				catch (System.Exception e)
				{
					Log.log(Level.WARNING, "Profile query failed.", e);
					foreach (Events listener in _listeners.toArray())
					{
						listener.onError(op, e);
					}
				}
			}
			foreach (Events listener in _listeners.toArray())
			{
				listener.onEnd();
			}
		}

		public virtual UserProfile2[] getUserProfiles()
		{
			lock (_profiles)
			{
				return (UserProfile2[])_profiles.toArray(new UserProfile2[0]);
			}
		}

		public virtual void add(UserProfile2 profile)
		{
			UserProfile2 previous;
			UserProfile2 merged = null;
			lock (_profiles)
			{
				int index = indexOfMatch(profile);
				previous = index < 0 ? null : (UserProfile2)_profiles.get(index);
				if (previous == null)
				{
					_profiles.add(profile);
				}
				else if (previous != profile)
				{
					merged = UserProfile2.merge(previous, profile);
					_profiles.set(index, merged);
				}
			}
			foreach (Events listener in _listeners.toArray())
			{
				if (previous == null)
				{
					listener.onAdd(profile);
				}
				else if (merged != null)
				{
					listener.onModify(previous, merged);
				}
			}
		}

		public virtual void remove(UserProfile2 profile)
		{
			UserProfile2 removed;
			lock (_profiles)
			{
				int index = indexOfMatch(profile);
				removed = index < 0 ? null : (UserProfile2)_profiles.remove(index);
			}
			if (removed != null)
			{
				foreach (Events listener in _listeners.toArray())
				{
					listener.onRemove(removed);
				}
			}
		}

		/// <summary>
		/// Keeps only the profiles that match one in the given collection.
		/// </summary>
		public virtual void retainAll(Collection profiles)
		{
			foreach (UserProfile2 profile in getUserProfiles())
			{
				bool keep = false;
				for (Iterator it = profiles.iterator(); it.hasNext() && !keep; )
				{
					keep = matches(profile, (UserProfile2)it.next());
				}
				if (!keep)
				{
					remove(profile);
				}
			}
		}

		public virtual bool containsMatch(UserProfile2 profile)
		{
			lock (_profiles)
			{
				return indexOfMatch(profile) >= 0;
			}
		}

		public virtual void dispose()
		{
			_listeners.clear();
			_operators.clear();
			lock (_profiles)
			{
				_profiles.clear();
			}
		}

		private int indexOfMatch(UserProfile2 profile)
		{
			for (int i = 0; i < _profiles.size(); i++)
			{
				if (matches((UserProfile2)_profiles.get(i), profile))
				{
					return i;
				}
			}
			return -1;
		}

		internal static bool matches(UserProfile2 p1, UserProfile2 p2)
		{
			return p1 == p2 || UserProfileHelper.areProfilesMatch(p1, p2);
		}
	}
}
