/*
 * Runs a handler over every item of a sequence and lets the handler decide, error by error,
 * whether the loop goes on, stops or rethrows. exec pulls items from an iterator and calls
 * ItemHandler.run with a flag marking the last item. On failure it asks ItemHandler.onError for an
 * OnErrorBehaviour, though a handler can also throw ChangeApplyState to pick the behaviour
 * directly. The array and Iterable overloads only adapt their input to an iterator. The result is
 * false only when a Break stopped the loop.
 */
using System;
using System.Runtime.Serialization;

using java.util;
using java.util.logging;
using IKVM.Runtime;
using ikvm.@internal;


namespace com.daltedor.common.patterns
{
	public sealed class ApplyForAll : java.lang.Object
	{
		/// <summary>
		/// Thrown by a handler to choose the loop's reaction itself: exec takes its behaviour
		/// without logging and without calling onError.
		/// </summary>
		[Serializable]
		public class ChangeApplyState : java.lang.Exception
		{
            internal OnErrorBehaviour _behaviour;

            public ChangeApplyState(OnErrorBehaviour behaviour)
            {
                _behaviour = behaviour;
            }

            protected ChangeApplyState(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }

			public OnErrorBehaviour behaviour
            {
                get { return _behaviour; }
                private set { _behaviour = value; }
            }
        }

		public interface ItemHandler
		{
			void run(object obj, bool b);

			ApplyForAll.OnErrorBehaviour onError(object obj, Exception t, bool b);
		}

		static ApplyForAll()
		{
			Log = Logger.getLogger(ClassLiteral<ApplyForAll>.Value.getName(), getCallerID());
		}

		/// <summary>
		/// Worked case: items A, B, C where B and C fail and onError returns AlwaysContinue for B;
		/// C's failure is still logged, but onError is not asked again and exec returns true.
		/// </summary>
		public static bool exec(java.util.Iterator items, ApplyForAll.ItemHandler handler)
		{
			OnErrorBehaviour onErrorBehaviour = null;
			while (items.hasNext())
			{
				object item = null;
				try
				{
					item = items.next();
					// The second argument is true when the item just taken is the last; for a
					// one-item sequence it is true on the first call.
					handler.run(item, !items.hasNext());
				}
				catch (org.eclipse.core.runtime.OperationCanceledException)
				{
					// Cancellation bypasses all error handling and propagates out of exec
					// unchanged.
					throw;
				}
				catch (Exception caught)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(caught, ByteCodeHelper.MapFlags.None);
					OnErrorBehaviour behaviour = onErrorBehaviour;
					if (!(ex is ChangeApplyState))
					{
						Log.log(Level.SEVERE, "", ex);
						// Once AlwaysContinue was chosen, onError is skipped for later ordinary
						// errors, while a ChangeApplyState still sets the behaviour. If next()
						// itself threw, item is null here. An exception thrown by onError is not
						// caught and leaves exec.
						if (behaviour != OnErrorBehaviour.AlwaysContinue)
						{
							behaviour = handler.onError(item, ex, !items.hasNext());
						}
					}
					else
					{
						behaviour = ((ChangeApplyState)ex).behaviour;
					}
					if (behaviour == OnErrorBehaviour.Break)
					{
						return false;
					}
					if (behaviour == OnErrorBehaviour.Rethrow)
					{
						throw ex;
					}
					// Continue, Skip and a null behaviour all fall through to the next item; only
					// AlwaysContinue is remembered across items.
					if (behaviour == OnErrorBehaviour.AlwaysContinue)
					{
						onErrorBehaviour = OnErrorBehaviour.AlwaysContinue;
					}
				}
			}
			return true;
		}

		public static bool execForAll(object[] items, ApplyForAll.ItemHandler handler)
		{
			return exec((java.lang.Iterable)Arrays.asList(items), handler);
		}

		private ApplyForAll()
		{
			return;
		}

		internal static CallerID getCallerID()
		{
			if (callerID == null)
			{
				callerID = new CallerIDImpl();
			}
			return callerID;
		}

		public static bool exec(java.lang.Iterable items, ApplyForAll.ItemHandler handler)
		{
			return exec(items.iterator(), handler);
		}

		/// <summary>
		/// Java-style enum with exactly one instance per constant, built in the static constructor,
		/// so exec can compare by reference; the ordinals match the __Enum values.
		/// </summary>
		[Serializable]
        public sealed class OnErrorBehaviour : java.lang.Enum
        {
			internal static OnErrorBehaviour _alwaysContinue;
			internal static OnErrorBehaviour _continue;
			internal static OnErrorBehaviour _break;
			internal static OnErrorBehaviour _skip;
			internal static OnErrorBehaviour _rethrow;
			private static OnErrorBehaviour[] _values;

			private OnErrorBehaviour(string str, int i) : base(str, i)
			{
				GC.KeepAlive(this);
			}

			static OnErrorBehaviour()
			{
				_alwaysContinue = new OnErrorBehaviour("AlwaysContinue", 0);
				_continue = new OnErrorBehaviour("Continue", 1);
				_break = new OnErrorBehaviour("Break", 2);
				_skip = new OnErrorBehaviour("Skip", 3);
				_rethrow = new OnErrorBehaviour("Rethrow", 4);
				_values = new OnErrorBehaviour[]{ _alwaysContinue, _continue, _break, _skip, _rethrow };
			}

			public static OnErrorBehaviour[] values()
			{
				// Returns a fresh copy so callers cannot alter the shared _values array.
				OnErrorBehaviour[] copy = new OnErrorBehaviour[_values.Length];
				ByteCodeHelper.arraycopy_fast(_values, 0, copy, 0, _values.Length);
				return copy;
			}

			public static OnErrorBehaviour valueOf(string str)
			{
				return (OnErrorBehaviour)java.lang.Enum.valueOf(ClassLiteral<OnErrorBehaviour>.Value, str);
			}

			public static OnErrorBehaviour AlwaysContinue
			{
				get
				{
					return OnErrorBehaviour._alwaysContinue;
				}
			}

			public static OnErrorBehaviour Continue
			{
				get
				{
					return OnErrorBehaviour._continue;
				}
			}

			public static OnErrorBehaviour Break
			{
				get
				{
					return OnErrorBehaviour._break;
				}
			}

			public static OnErrorBehaviour Skip
			{
				get
				{
					return OnErrorBehaviour._skip;
				}
			}

			public static OnErrorBehaviour Rethrow
			{
				get
				{
					return OnErrorBehaviour._rethrow;
				}
			}

			[Serializable]
            public enum __Enum
			{
				AlwaysContinue = 0,
				Continue = 1,
				Break = 2,
				Skip = 3,
				Rethrow = 4,
			}
		}

		private sealed class CallerIDImpl : CallerID
		{
			internal CallerIDImpl()
			{
			}
		}

        private static Logger Log;

        private static CallerID callerID;
    }
}
