/*
 * Picks and builds a full-screen view for a toolbar from a registry shared by all instances, which
 * maps a toolbar's runtime class and a FullScreenType to a view class or a ViewFactory class.
 * addSupportingViewClass fills that registry, and createView reads it for the given toolbar.
 * createView stores the factory it used and the view it built, so that dispose can hand that view
 * back to the same factory. Property lookups go to the IProperties object given to the
 * constructor.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.daltedor.sharepoint.sidebar.externaltabs.fullscreen
{
	
	public class ViewFullScreenSource : global::java.lang.Object, IFullScreenSource
	{
		
		/// <summary>
		/// Outer key is the exact toolbar class; the inner map goes from FullScreenType to a view
		/// class or a ViewFactory subclass.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/Class;Ljava/util/Map<LObvaro/SDK/Social/Internal/FullScreenT" +
			"ype;Ljava/lang/Class;>;>;")]
		private static global::java.util.Map _supportingViewClasses;
		
		private global::Obvaro.SDK.Social.Internal.FullScreenType _type;
		
		private global::com.daltedor.utils.IProperties _props;
		
		private global::com.daltedor.sharepoint.sidebar.externaltabs.views.IView _view;
		
		private global::com.daltedor.sharepoint.sidebar.externaltabs.views.ViewFactory viewFactory;
		
		private bool _isTemporary;
		
		/// <summary>
		/// Created on first use by getCallerId and passed to Class.newInstance in createView.
		/// </summary>
		private static global::ikvm.@internal.CallerID callerId;
		
		[LineNumberTable(new byte[] {
			159, 136, 98, 235, 57})]
		static ViewFullScreenSource()
		{
			ViewFullScreenSource._supportingViewClasses = new global::java.util.HashMap();
		}
		
		[LineNumberTable(new byte[] {
			159, 134, 130, 137, 104, 104, 109})]
		public ViewFullScreenSource(global::com.daltedor.sharepoint.sidebar.externaltabs.views.ViewsTab tab, global::Obvaro.SDK.Social.Internal.FullScreenType type, global::com.daltedor.utils.IProperties props)
		{
			this._type = type;
			this._props = props;
			// The tab is read only here, and only its temporary flag is kept.
			this._isTemporary = tab.isTemporarySource();
		}
		
		[LineNumberTable(85)]
		public virtual global::com.daltedor.sharepoint.sidebar.externaltabs.views.IView getView()
		{
			return this._view;
		}
		
		[LineNumberTable(43)]
		public virtual bool isTemporary()
		{
			return this._isTemporary;
		}
		
		/// <summary>
		/// The inner map for a toolbar class is created on first registration; registering the same
		/// toolbar class and type again overwrites the earlier class.
		/// </summary>
		[LineNumberTable(new byte[] {
			159, 130, 66, 114, 137, 103, 179, 127, 2})]
		public static void addSupportingViewClass(global::java.lang.Class toolbarClazz, global::Obvaro.SDK.Social.Internal.FullScreenType type, global::java.lang.Class viewClazz)
		{
			object viewClasses = (global::java.util.Map)ViewFullScreenSource._supportingViewClasses.get(toolbarClazz);
			if (viewClasses == null)
			{
				viewClasses = new global::java.util.HashMap();
				ViewFullScreenSource._supportingViewClasses.put(toolbarClazz, (global::java.util.HashMap)viewClasses);
			}
			((global::java.util.Map)viewClasses).put(type, viewClazz);
		}
		
		[LineNumberTable(new byte[] {
			159, 127, 65, 67, 127, 8, 100, 110, 185, 173,
			118, 168})]
		[Throws(new string[] {
			"java.lang.Throwable"})]
		public virtual global::com.daltedor.sharepoint.sidebar.externaltabs.views.IView createView(global::com.daltedor.sharepoint.sidebar.externaltabs.views.BaseToolBar toolbar, global::org.eclipse.swt.widgets.Composite parent, bool refresh)
		{
			// The lookup uses getClass, so a toolbar of a subclass does not match entries
			// registered for its parent class.
			global::java.util.Map map = (global::java.util.Map)ViewFullScreenSource._supportingViewClasses.get(global::java.lang.Object.instancehelper_getClass(toolbar));
			global::java.lang.Class @class = (map == null) ? null : (global::java.lang.Class)map.get(this._type);
			// With no entry for this toolbar class and type, null is returned, and _view and
			// viewFactory keep whatever they held before.
			if (@class != null)
			{
				// A registered class that is itself a ViewFactory is created through its
				// no-argument constructor; any other class is wrapped in DefaultViewFactory.
				if (global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.externaltabs.views.ViewFactory>.Value.isAssignableFrom(@class))
				{
					this.viewFactory = (global::com.daltedor.sharepoint.sidebar.externaltabs.views.ViewFactory)@class.newInstance(ViewFullScreenSource.getCallerId());
				}
				else
				{
					this.viewFactory = new global::com.daltedor.sharepoint.sidebar.externaltabs.views.DefaultViewFactory(@class);
				}
				// This source is passed to the factory along with the toolbar, parent and refresh
				// flag.
				this._view = this.viewFactory.createView(toolbar, parent, this, refresh);
				return this._view;
			}
			return null;
		}
		
		[LineNumberTable(new byte[] {
			159, 123, 130, 105, 114, 104})]
		public virtual void dispose()
		{
			if (this._view != null)
			{
				// viewFactory is always set before _view gets a non-null value, so this is the
				// factory that built the view.
				this.viewFactory.disposeView(this._view);
			}
			this._view = null;
		}
		
		[LineNumberTable(90)]
		public virtual string getStringProperty(string propertyName)
		{
			return ((global::com.daltedor.utils.IPropertiesBase)this._props).getString(propertyName);
		}
		
		[LineNumberTable(95)]
		public virtual object getProperty(string propertyName)
		{
			return this._props.getProperty(propertyName);
		}
		
		[LineNumberTable(102)]
		public virtual global::com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenInfo getFullScreenInfo()
		{
			// Always null here.
			return null;
		}
		
		[LineNumberTable(107)]
		public virtual global::Obvaro.SDK.Social.Internal.FullScreenType getFullScreenType()
		{
			return this._type;
		}
		
		[LineNumberTable(new byte[] {
			159, 114, 66, 110, 141})]
		public virtual global::com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo getMicroBloggerInfo()
		{
			// A null view fails the type test, so null is returned before any view exists.
			if (this._view is global::com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo)
			{
				return (global::com.daltedor.sharepoint.sidebar.social.IMicroBloggerInfo)this._view;
			}
			return null;
		}
		
		[LineNumberTable(new byte[] {
			159, 112, 66, 104, 106})]
		public virtual void refresh()
		{
			global::com.daltedor.sharepoint.sidebar.externaltabs.views.IView view = this.getView();
			// Works on the view from the latest successful createView and passes true.
			view.refresh(true);
		}
		
		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			if (ViewFullScreenSource.callerId == null)
			{
				ViewFullScreenSource.callerId = new ViewFullScreenSource.CallerIdImpl();
			}
			return ViewFullScreenSource.callerId;
		}
		
		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
