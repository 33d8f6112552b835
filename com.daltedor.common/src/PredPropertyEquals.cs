/*
 * Predicate that selects list entries whose named string property equals a fixed value, compared
 * through JTextUtil.nullEquals.
 */
using System;
using java.lang;
using com.daltedor.common.collections;
using com.daltedor.social;

namespace com.daltedor.common
{
	
	public class PredPropertyEquals:java.lang.Object, Predicate
	{
		public virtual bool evaluate(IListEntry item)
		{
			return JTextUtil.nullEquals(_propValue, item.getStringProperty(_propName));
		}
		public PredPropertyEquals(System.String propName, System.String propValue):base()
		{
			_propName = propName;
			_propValue = propValue;
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		virtual public bool evaluate(System.Object obj)
		{
			return evaluate((IListEntry) obj);
		}
		
		private System.String _propName;
		private System.String _propValue;
	}
}
