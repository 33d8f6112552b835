/*
 * Predicate used by SPShareDialog.refreshPeopleOrCommunityToShareList to find share-with entries
 * whose properties mark IsNewUser as true. The object overload casts to ISharingAssignment, so any
 * other type throws an invalid cast exception.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.social;
using com.daltedor.utils;
using java.lang;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class NewUserPredicate : Object, Predicate
	{
		internal SPShareDialog dialog;
		internal NewUserPredicate(SPShareDialog spsd)
		{
			dialog = spsd;
		}
		public virtual bool evaluate(ISharingAssignment item)
		{
			return ((IPropertiesBase)item.Properties).isTrue("IsNewUser");
		}
		public virtual bool evaluate(object obj)
		{
			return evaluate((ISharingAssignment)obj);
		}
	}
}
