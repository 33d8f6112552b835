/*
 * Holds one fixed OSGi Version, built once when the class loads. It gives that version out as the
 * full string, as a major.minor release, or as its qualifier alone.
 */
namespace com.daltedor.sharepoint.sidebar
{
	using global::System;
	using global::org.osgi.framework;
	
	public class ProductVersion : java.lang.Object
	{
		internal static org.osgi.framework.Version _version;
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 141, 162, 16
		})]
		static ProductVersion()
		{
			// Parsed as OSGi major 1, minor 0, micro 0, qualifier "82".
			_version = new org.osgi.framework.Version("1.0.0.82");
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(5)]
		public ProductVersion()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(11)]
		public static string getVersion()
		{
			return _version.toString();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 138, 66, 127, 2, 53
		})]
		public static string getRelease()
		{
			// Joins major and minor with a dot and leaves out micro and qualifier, giving "1.0"
			// for the current value.
			return new java.lang.StringBuilder(java.lang.String.valueOf((object)java.lang.Integer.toString(_version.getMajor()))).append('.').append(java.lang.Integer.toString(_version.getMinor())).toString();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(22)]
		public static string getRevision()
		{
			// Returns only the qualifier, "82" here. This value is not included in getRelease.
			return _version.getQualifier();
		}
	}
}
