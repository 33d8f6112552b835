/*
 * Describes a URL property whose value is text of the form "url, title" and supplies three views
 * of that value. createPropertyEditorImpl builds a URLCellEditor for in-place editing.
 * UrlLabelProvider shows the title part, or the URL when the title is missing or repeats it.
 * createValueControlImpl builds a form link whose OpenBrowserRunnable opens the URL part in the
 * workbench's internal browser. The runnable reaches getUrl through accessGetUrl and logs failures
 * to open through the static Log.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	using System.Runtime.CompilerServices;
	using com.daltedor.common;
	
	
	[global::IKVM.Attributes.SourceFile("URLPropertyDescriptor.java")]
	public class URLPropertyDescriptor : global::com.daltedor.sharepoint.sidebar.properties.FieldPropertyDescriptor
	{
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static readonly global::java.util.logging.Logger Log;
		
		/// <summary>
		/// Separator between URL and title used by UrlLabelProvider; getUrl splits on the same text
		/// written out.
		/// </summary>
		private const string Delimeters = ", ";
		
		/// <summary>
		/// URL field definition handed to each URLCellEditor this descriptor creates.
		/// </summary>
		private global::com.daltedor.contentlibrary.metadata.URLFieldDefinition _description;
		
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ensureInitialized()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 132, 66, 106, 104, 239, 81 })]
		public URLPropertyDescriptor(global::com.daltedor.sharepoint.sidebar.properties.BasePropertyUIItem owner, global::com.daltedor.contentlibrary.metadata.URLFieldDefinition desc)
			: base(owner)
		{
			this._description = desc;
			this.setLabelProvider(new global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.UrlLabelProvider(this));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 122, 66, 114, 114, 103
		})]
		private string getUrl(object element)
		{
			string[] text = global::java.lang.String.instancehelper_split(global::java.lang.Object.instancehelper_toString(element), ", ");
			if (text != null && text.Length != 0 && !global::com.daltedor.common.JTextUtil.IsNullOrEmpty(text[0]))
			{
				return text[0];
			}
			return "";
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 125, 162, 127, 0, 105, 109
		})]
		protected internal override global::org.eclipse.jface.viewers.CellEditor createPropertyEditorImpl(global::org.eclipse.swt.widgets.Composite parent)
		{
			// Forces URLCellEditor's static setup to run before the constructor below.
			global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor.ensureInitialized();
			global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor uRLCellEditor = new global::com.daltedor.sharepoint.sidebar.properties.URLCellEditor(this._owner, parent, this.getDisplayName(), this._description);
			if (this.getValidator() != null)
			{
				uRLCellEditor.setValidator(this.getValidator());
			}
			return uRLCellEditor;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 120, 66, 110, 40 })]
		protected internal override global::org.eclipse.swt.widgets.Control createValueControlImpl(global::org.eclipse.swt.widgets.Composite parent, object propVal, global::com.daltedor.sharepoint.sidebar.properties.form.PropertiesFormModel.View view)
		{
			// The link shows getSingleValueAsString of the value, while the runnable keeps propVal
			// itself. A click therefore opens the URL of the value the control was built with, not
			// one read later.
			return global::com.daltedor.common.JUIUtil.createStyledLink(parent, this.getSingleValueAsString(propVal), "", new global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.OpenBrowserRunnable(this, propVal));
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(78)]
		internal static string accessGetUrl(global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor urlpd, object obj)
		{
			return urlpd.getUrl(obj);
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(27)]
		internal static global::java.util.logging.Logger accessLog()
		{
			return global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.Log;
		}
		
		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Creates the caller ID on first use and returns the cached one afterwards.
			return global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.callerId ?? (global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.callerId = new global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.CallerIdImpl());
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 162, 26 })]
		static URLPropertyDescriptor()
		{
			// Log is set here, when the class is first used, so it exists before any runnable can
			// log through it.
			global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor>.Value.getName(), getCallerId());
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod(null, "<init>", "(Lcom.daltedor.sharepoint.sidebar.properties.BasePropertyUIItem;Lcom.daltedor.contentlibrary.metadata.URLFieldDefinition;)V")]
		[global::IKVM.Attributes.Implements(new string[] { "org.eclipse.jface.viewers.ILabelProvider" })]
		internal class UrlLabelProvider : global::java.lang.Object, global::org.eclipse.jface.viewers.ILabelProvider
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor _descriptor;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] {
				159, 142, 98, 232, 105
			})]
			internal UrlLabelProvider(global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor urlpd)
			{
				this._descriptor = urlpd;
			}
			
			[global::IKVM.Attributes.LineNumberTable(44)]
			public virtual global::org.eclipse.swt.graphics.Image getImage(object element)
			{
				// Null means no icon is shown next to the text.
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(45)]
			public virtual void addListener(global::org.eclipse.jface.viewers.ILabelProviderListener listener)
			{
			}
			
			[global::IKVM.Attributes.LineNumberTable(46)]
			public virtual void dispose()
			{
			}
			
			[global::IKVM.Attributes.LineNumberTable(47)]
			public virtual bool isLabelProperty(object element, string property)
			{
				// False tells JFace viewers that no property change affects this label, so they
				// need not refresh it on such changes.
				return false;
			}
			
			[global::IKVM.Attributes.LineNumberTable(48)]
			public virtual void removeListener(global::org.eclipse.jface.viewers.ILabelProviderListener listener)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 162, 114, 101, 103, 127, 3, 101 })]
			public virtual string getText(object element)
			{
				string[] array = global::java.lang.String.instancehelper_split(global::java.lang.Object.instancehelper_toString(element), global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.Delimeters, 2);
				if (array.Length == 0)
				{
					return "";
				}
				if (array.Length < 2 || array[1].Equals("") || global::java.lang.String.instancehelper_equalsIgnoreCase(array[1], array[0]))
				{
					return array[0];
				}
				return array[1];
			}
		}
		
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod(null, "createValueControlImpl", "(Lorg.eclipse.swt.widgets.Composite;Ljava.lang.Object;Lcom.daltedor.sharepoint.sidebar.properties.form.PropertiesFormModel$View;)Lorg.eclipse.swt.widgets.Control;")]
		internal class OpenBrowserRunnable : global::java.lang.Object, global::java.lang.Runnable
		{
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor _descriptor;
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			private object _value;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 88 })]
			internal OpenBrowserRunnable(global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor urlpd, object obj)
			{
				this._descriptor = urlpd;
				this._value = obj;
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159, 120, 162, 115, 140, 118, 104, 156, 99, 191, 
				7
			})]
			public virtual void run()
			{
				string text = URLPropertyDescriptor.accessGetUrl(this._descriptor, this._value);
				if (JTextUtil.notEmpty(text))
				{
					try
					{
						global::org.eclipse.ui.browser.IWebBrowser webBrowser = global::org.eclipse.ui.PlatformUI.getWorkbench().getBrowserSupport().createBrowser("InternalBrowser");
						global::java.net.URL url = new global::java.net.URL(text);
						webBrowser.openURL(url);
					}
					catch (global::System.Exception e_)
					{
						global::System.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(e_, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						global::com.daltedor.sharepoint.sidebar.properties.URLPropertyDescriptor.accessLog().log(global::java.util.logging.Level.SEVERE, JTextUtil.format("Failed opening browser at: {0}. {1}", new object[] { text, e.Message }), e);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Empty subclass whose instance serves as this class's caller ID for Logger.getLogger.
		/// </summary>
		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
