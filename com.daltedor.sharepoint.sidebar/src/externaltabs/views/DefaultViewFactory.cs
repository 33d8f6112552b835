/*
 * Builds views through reflection from a class given at construction. createView finds that
 * class's constructor taking the toolbar's runtime class, a Composite, a ViewFullScreenSource and
 * a Boolean, then calls it with the arguments. disposeView leaves the view's cleanup to the view
 * itself.
 */
using IKVM.Attributes;
using java.lang;

namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	public class DefaultViewFactory : java.lang.Object, ViewFactory
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Class viewClazz;
		
		private static ikvm.@internal.CallerID callerID;
		
		[LineNumberTable(new byte[] { 159, 139, 162, 105, 104 })]
		public DefaultViewFactory(Class viewClazz)
		{
			this.viewClazz = viewClazz;
		}
		
		[LineNumberTable(new byte[] { 159, 137, 129, 68, 127, 1, 47, 172 })]
		[Throws(new string[] { "java.lang.Throwable" })]
		public virtual IView createView(BaseToolBar toolbar, org.eclipse.swt.widgets.Composite parent, com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.ViewFullScreenSource fsSource, bool refresh)
		{
			// The first parameter type is the toolbar's actual class rather than BaseToolBar, so
			// the view class needs a constructor declared for that exact class. refresh is boxed
			// to match the Boolean parameter.
			return (IView)this.viewClazz.getConstructor(new Class[]
			{
				java.lang.Object.instancehelper_getClass(toolbar),
				ikvm.@internal.ClassLiteral<org.eclipse.swt.widgets.Composite>.Value,
				ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.ViewFullScreenSource>.Value,
				ikvm.@internal.ClassLiteral<java.lang.Boolean>.Value
			}).newInstance(new object[]
			{
				toolbar,
				parent,
				fsSource,
				java.lang.Boolean.valueOf(refresh)
			}, DefaultViewFactory.getCallerID());
		}
		
		[LineNumberTable(new byte[]
		{
			159,
			135,
			130,
			105
		})]
		public virtual void disposeView(IView view)
		{
			view.dispose();
		}
		
		internal static ikvm.@internal.CallerID getCallerID()
		{
			// The caller identity is made on first request and reused afterwards.
			if (DefaultViewFactory.callerID == null)
			{
				DefaultViewFactory.callerID = new DefaultViewFactoryCallerID();
			}
			return DefaultViewFactory.callerID;
		}
		
		private sealed class DefaultViewFactoryCallerID : ikvm.@internal.CallerID
		{
			internal DefaultViewFactoryCallerID()
			{
			}
		}
	}
}
