/*
 * An abstract base for people-tab views. Each is built with the shared ImageManagerAdapter
 * instance and a thumbnail repeater, and offers the People entry in the filter search scope menu.
 * Every load error is reported as the social server being unavailable, whatever exception is
 * passed in.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using System;


namespace com.daltedor.sharepoint.sidebar.peopletab.views
{



    using ImageManager = com.daltedor.common.ImageManager;
    using BaseView = com.daltedor.sharepoint.sidebar.externaltabs.views.BaseView;
    using Composite = org.eclipse.swt.widgets.Composite;
    using Repeater = com.daltedor.sharepoint.sidebar.controls.repeater.Repeater;

    public abstract class PeopleView : BaseView
	{

		[LineNumberTable(new byte[] {159, 139, 162, 117})]
		public PeopleView(PeopleToolBar toolBar, Composite parent):base(ImageManager.ImageManagerAdapter.instance(), toolBar, parent, Repeater.RepeaterControlType.Thumbnail)
		{
		}

		[LineNumberTable(20)]
		protected internal override string getFilterSearchScopeMenuEntry()
		{
			return PeopleTabMessages.People;
		}

		[LineNumberTable(25)]
		protected internal override string getErrorMessage(Exception cause)
		{
			return SideBarMessages.SocialServerUnavailable;
		}
	}
}
