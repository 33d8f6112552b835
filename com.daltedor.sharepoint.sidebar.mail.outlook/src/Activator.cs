namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
	using System;
	using IKVM.Attributes;
	using org.eclipse.core.runtime;
	using org.osgi.framework;
	
	public class Activator : Plugin
	{
		
		// The plug-in ID
		public const System.String PLUGIN_ID = "com.daltedor.sharepoint.sidebar.mail.outlook";
		
		// The shared instance
		private static Activator plugin;
		
		/// <summary> The constructor</summary>
		[LineNumberTable(new byte[]{ 159, 137, 66, 105 })]
		public Activator():base()
		{
		}
		
		/// <summary> This method is called upon plug-in activation</summary>
		[LineNumberTable(new byte[]{ 159, 135, 66, 104, 103 }), Throws(new System.String[]{ "java.lang.Exception" })]
		public override void  start(BundleContext context)
		{
			// The base start runs before the shared instance is published, so getDefault never
			// returns a plug-in whose base start has not run.
			base.start(context);
			plugin = this;
		}
		
		/// <summary> This method is called when the plug-in is stopped</summary>
		[LineNumberTable(new byte[]{ 159, 133, 98, 103, 106 }), Throws(new System.String[]{ "java.lang.Exception" })]
		public override void  stop(BundleContext context)
		{
			// The shared instance is cleared before the base stop, so after stop begins getDefault
			// returns null rather than a stopping plug-in.
			plugin = null;
			base.stop(context);
		}
		
		/// <summary> Returns the shared instance</summary>
		/// <returns> the shared instance
		/// </returns>
		[LineNumberTable(47)]
		public static Activator getDefault()
		{
			// Returns null before start and after stop.
			return plugin;
		}
	}
}
