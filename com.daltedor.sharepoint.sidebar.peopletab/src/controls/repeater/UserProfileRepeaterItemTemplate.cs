/*
 * Builds the SWT control for one person row in a repeater, choosing between two layouts on each
 * call. When the alternative layout is off, a search-result control factory receives the item's
 * profile and profile type. Otherwise the profile is wrapped in a UserSelectionInfo and shown as a
 * business card that also carries the item's rating and the social site. The untyped overload lets
 * the generic repeater reach the typed method.
 */
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.search;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.social.peoplesearch.sidebar;
using com.daltedor.sharepoint.social.profile.sidebar;
using IKVM.Attributes;
using org.eclipse.swt.widgets;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace com.daltedor.sharepoint.sidebar.peopletab.controls.repeater
{
	[Implements("com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItemTemplate<Lcom/daltedor/sharepoint/sidebar/peopletab/controls/repeater/UserProfileRepeaterItem;>;")]
	[SourceFile("UserProfileRepeaterItemTemplate.java")]
	[Signature("Ljava/lang/Object;Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterItemTemplate<Lcom/daltedor/sharepoint/sidebar/peopletab/controls/repeater/UserProfileRepeaterItem;>;")]
	public class UserProfileRepeaterItemTemplate : java.lang.Object, com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItemTemplate
	{
		/// <summary>
		/// Created once in the constructor and reused for every row this template builds.
		/// </summary>
		private IPeopleSearchResultControlFactory _controlsFactory;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 98, 137, 108 })]
		public UserProfileRepeaterItemTemplate()
		{
			_controlsFactory = new PeopleSearchResultControlFactory();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 66, 103, 135, 100, 191, 8 })]
		public virtual Composite createControl(Composite parent, UserProfileRepeaterItem item)
		{
			// Read before the layout check; only the business-card branch passes it on.
			com.daltedor.contentlibrary.ContentSite socialSite = UserProfileHelper.getSocialSite();
			// The layout flag is checked on every call, so a change to it affects only rows
			// created afterwards.
			if (!PeopleSelectionProfileComposite.useAlternativeLayout())
			{
				return (Composite)_controlsFactory.createControl(parent, item.getProfile2(), item.getUserProfileType());
			}
			Composite parent2 = parent;
			UserSelectionInfo selectionInfo = new UserSelectionInfo(item.getProfile2());
			return PeopleSelectionProfileComposite.createAlternativeLayoutBizCard(parent2, selectionInfo, item.getUserProfileType(), item.getRating(), socialSite);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(1)]
		public virtual Composite createControl(Composite c, com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem ri)
		{
			// Entry point used by the generic repeater; any item that is not a
			// UserProfileRepeaterItem makes this cast throw.
			return createControl(c, (UserProfileRepeaterItem)ri);
		}
	}
}
