/*
 * Wraps LookupDictionaryBase with this class's own KeyValue and ValueLookup types. Entries are
 * copied out of the base on toArray. A caller's ValueLookup is adapted through ValueLookupImpl so
 * that the base dictionary can call back into it. When getValueUsingJob runs on an SWT UI thread,
 * it moves the lookup into a SecondJob.
 */
using System;
using System.Runtime;

namespace com.daltedor.common
{
	using LookupDictionaryBase = com.daltedor.utils.LookupDictionaryBase;
	using ValueLookupBase = com.daltedor.utils.ValueLookupBase;
	using Display = org.eclipse.swt.widgets.Display;

	/// <summary>
	/// This class is thread-safe.
	/// </summary>
	public class LookupDictionary : java.lang.Object
	{
		private LookupDictionaryBase _lookupDictionary;

		public LookupDictionary()
		{
			this._lookupDictionary = new LookupDictionaryBase();
		}

		public virtual KeyValue[] toArray()
		{
			// Entries are copied into this class's own KeyValue type so callers never handle the
			// base type. An empty dictionary gives an empty array.
			LookupDictionaryBase.KeyValue[] arr = _lookupDictionary.toArray();

			KeyValue[] retval = new KeyValue[arr.Length];
			for (int i = 0; i < retval.Length; i++)
			{
				retval[i] = new KeyValue(arr[i].key, arr[i].value);
			}

			return retval;
		}

		public virtual void clear()
		{
			_lookupDictionary.clear();
		}

		public virtual object getValue(object key, ValueLookup wrapper)
		{
			// The ValueLookupImpl adapter lets the base dictionary call the caller's ValueLookup.
			return _lookupDictionary.getValue(key, new ValueLookupImpl(this, wrapper));
		}

		public virtual object getValueUsingJob(object key, ValueLookup wrapper)
		{
			// Display.getCurrent returns null on a thread that is not an SWT UI thread, so in that
			// case the lookup runs inline with no job.
			if (Display.getCurrent() == null)
			{
				return _lookupDictionary.getValue(key, new ValueLookupImpl(this, wrapper));
			}

			// The one-element array lets the job hand back its result. Slot 0 stays null unless
			// the job's run has stored a value before it is read.
			object[] value = new object[1];
			new LookupJob(this, value, key, wrapper).execute(false);

			return value[0];
		}

		public virtual object getValue(object key)
		{
			return _lookupDictionary.getValue(key);
		}

		public virtual void setValue(object key, object value)
		{
			_lookupDictionary.setValue(key, value);
		}

		public virtual bool compareRemoveValue(object key, object comparand)
		{
			return _lookupDictionary.compareRemoveValue(key, comparand);
		}

		public virtual object compareExchangeValue(object key, object exhcnage, object comparand)
		{
			return _lookupDictionary.compareExchangeValue(key, exhcnage, comparand);
		}

		private class LookupJob : SecondJob
		{
			private LookupDictionary outerInstance;

			/// <summary>
			/// This is the same array the caller created in getValueUsingJob. The lookup result is
			/// written to slot 0.
			/// </summary>
			private object[] _result;

			private object _key;

			private ValueLookup _wrapper;

			internal LookupJob(LookupDictionary outerInstance, object[] result, object key, ValueLookup wrapper)
			{
				this.outerInstance = outerInstance;
				this._result = result;
				this._key = key;
				this._wrapper = wrapper;
			}

			protected internal override void run()
			{
				// Performs the same lookup as the inline path, but inside the job.
				_result[0] = outerInstance._lookupDictionary.getValue(_key, new ValueLookupImpl(outerInstance, _wrapper));
			}
		}

		public class KeyValue : java.lang.Object
		{
			public readonly object key;

			public readonly object value;

			public KeyValue(object key, object value)
			{
				this.key = key;
				this.value = value;
			}
		}

		private class ValueLookupImpl : java.lang.Object, ValueLookupBase
		{
			private LookupDictionary outerInstance;

			private ValueLookup _wrapper;

			internal ValueLookupImpl(LookupDictionary outerInstance, ValueLookup wrapper)
			{
				this.outerInstance = outerInstance;
				this._wrapper = wrapper;
			}

			/// <summary>
			/// Forwards each key unchanged to the caller's ValueLookup.
			/// </summary>
			public virtual object getValue(object key)
			{
				return _wrapper.getValue(key);
			}
		}
	}
}
