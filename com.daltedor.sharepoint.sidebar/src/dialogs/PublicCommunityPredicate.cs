/*
 * Wraps ShareDialogBaseModel.isPublicCommunity as a collections Predicate. okPressed uses it with
 * JColl.isAny to find whether any share-with entry is a public community.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	internal class PublicCommunityPredicate : java.lang.Object, com.daltedor.common.collections.Predicate
	{
		internal ShareDialogBase owner;

		internal PublicCommunityPredicate(ShareDialogBase owner)
		{
			this.owner = owner;
		}

		public virtual bool evaluate(com.daltedor.social.ISharingAssignment entry)
		{
			return ShareDialogBaseModel.isPublicCommunity(entry);
		}

		public virtual bool evaluate(object obj)
		{
			return evaluate((com.daltedor.social.ISharingAssignment)obj);
		}
	}
}
