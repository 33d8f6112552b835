/*
 * Keeps a string-keyed map of objects that is created lazily on the first non-null store. getData
 * returns null until something has been stored under the key. setData silently skips null values,
 * so storing null never removes or replaces an earlier entry.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.common;
namespace com.daltedor.common
{
	public class RunnableData : java.lang.Object
	{
		/// <summary>
		/// Stays null until the first setData call with a non-null value.
		/// </summary>
		private java.util.Hashtable m_data;
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(5)]
		public RunnableData()
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 140, 162, 105, 
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getData(string key)
		{
            object result;
			if (m_data == null)
			{
				result = null;
			}
			else
			{
                result = m_data.get(key);
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			138,
			130,
			100,
			98,
			105,
			108,
			111
		})]
		public virtual void setData(string key, object obj)
		{
			if (obj == null)
			{
				return;
			}
			if (m_data == null)
			{
				m_data = new java.util.Hashtable();
			}
			m_data.put(key, obj);
		}
	}
}
