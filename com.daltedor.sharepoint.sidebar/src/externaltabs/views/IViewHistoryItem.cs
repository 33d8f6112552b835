using com.daltedor.sharepoint.sidebar.externaltabs;
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.common;
using com.daltedor.utils;
namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	/// <summary>
	/// A history item for an instantiated IView, behaving as if it were a tab.
	/// This history item does NOT restore the IView or do anything on its own 
	/// except tell its parent to show it in a very tab-like way.
	/// 
	/// Subclasses can override getIcon, getTitle,
	/// navigate/showView or navigate/showFullScreen,
	/// and equals and hashCode
	/// </summary>
	[global::IKVM.Attributes.Implements(new string[]
	{
		"com.daltedor.sharepoint.sidebar.IHistoryItem"
	})]
	public interface IViewHistoryItem : com.daltedor.sharepoint.sidebar.IHistoryItem, com.daltedor.utils.IPropertiesBase
	{
		// Identifies which view inside the tab this history entry reopens; the views tab looks the
		// view up by this id when navigating back.
		string getViewId();
		
		// May be null when the entry was made without a particular feed source.
		com.daltedor.sharepoint.sidebar.externaltabs.views.FeedChoice getFeedChoice();
		
		// Base for view history items: everything that describes the entry stays abstract, so a
		// subclass must supply the icon, title, social-server flag, view id and feed choice.
		[global::IKVM.Attributes.Implements(new string[]
		{
			"com.daltedor.sharepoint.sidebar.externaltabs.views.IViewHistoryItem"
		})]
		public new abstract class Adapter : com.daltedor.sharepoint.sidebar.IHistoryItem.Adapter, com.daltedor.sharepoint.sidebar.externaltabs.views.IViewHistoryItem, com.daltedor.sharepoint.sidebar.IHistoryItem, com.daltedor.utils.IPropertiesBase
		{
			[global::IKVM.Attributes.HideFromJava]
			public abstract override org.eclipse.swt.graphics.Image getIcon();
			
			[global::IKVM.Attributes.HideFromJava]
			public abstract override string getTitle();
			
			[global::IKVM.Attributes.HideFromJava]
			public abstract override bool isSocialServerRelated();
			
			[global::IKVM.Attributes.HideFromJava]
			public abstract string getViewId();
			
			[global::IKVM.Attributes.HideFromJava]
			public abstract com.daltedor.sharepoint.sidebar.externaltabs.views.FeedChoice getFeedChoice();
			
			// Has no state of its own; all construction work happens in the base adapter.
			[global::IKVM.Attributes.LineNumberTable(10)]
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public Adapter() : base()
			{
			}
		}
	}
}
