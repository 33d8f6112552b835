/*
 * Decides whether an Adobe Acrobat with WebDav support is present. It gathers the child key names
 * under each registry root in RegistryPreferences.acrobatRoot, adds a version string from the
 * caller, and accepts if any entry parses to 10 or more or equals "DC". getMaxVersion reduces the
 * gathered names to their largest numeric value. A negative result is logged at INFO.
 */
namespace com.daltedor.common
{
	public class AcrobatVersionChecker : global::System.Object
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::java.util.logging.Logger Log;
  private const string ADOBE_ACROBAT_DOCUMENT_CLOUD_VERSION = "DC";
  [global::System.Runtime.CompilerServices.SpecialName]
  private static global::ikvm.@internal.CallerID callerId;

  /// <summary>
  /// Starts from 0.0, so an empty list or one with no numeric entries yields 0.0. For example,
  /// ["9.0", "DC", "11.0"] gives 11.0.
  /// </summary>
  [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  [global::IKVM.Attributes.Signature("(Ljava/util/ArrayList<Ljava/lang/String;>;)D")]
  [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 162, 103, 150, 
  105, 151, 226, 59, 233, 74 })]
  private static double getMaxVersion(global::java.util.ArrayList versions) {
    double max = 0.0;
    global::java.util.Iterator iterator = versions.iterator();
    while (iterator.hasNext()) {
      string version = (string) iterator.next();
      // Names that are not numbers, such as "DC", throw here and are skipped, leaving max
      // unchanged.
      try {
        double parsed = global::java.lang.Double.parseDouble(version);
        max = global::java.lang.Math.max(max, parsed);
      }
      catch (global::java.lang.NumberFormatException) {
      }
    }
    return max;
  }

  [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 130, 26 })]
  static AcrobatVersionChecker() {
    AcrobatVersionChecker.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.AcrobatVersionChecker>.Value.getName(), AcrobatVersionChecker.GetCallerId());
  }

  [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  [global::IKVM.Attributes.LineNumberTable(12)]
  public AcrobatVersionChecker() {
  }

		/// <summary>
		/// The customer version joins the registry names in one list, so it alone can make the
		/// result true. For example, passing "10" or "DC" returns true even when no registry key
		/// exists.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 134, 162, 103, 147, 20, 201, 105, 127, 6,
			101, 117
		})]
		public static bool supportsWebDav(string customerVersion)
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::com.daltedor.common.win32.prefs.IPreferences[] roots = global::com.daltedor.common.win32.prefs.RegistryPreferences.acrobatRoot;
			int count = roots.Length;
			for (int i = 0; i < count; i++)
			{
				global::com.daltedor.common.win32.prefs.IPreferences preferences = roots[i];
				arrayList.addAll(global::java.util.Arrays.asList(preferences.childrenNames()));
			}
			arrayList.add(customerVersion);
			bool supported;
			// contains uses exact, case-sensitive string equality, so only the literal "DC"
			// matches this branch.
			if (com.daltedor.common.AcrobatVersionChecker.getMaxVersion(arrayList) >= 10.0 || arrayList.contains("DC"))
			{
				supported = true;
			}
			else
			{
				supported = false;
			}
			if (!supported)
			{
				com.daltedor.common.AcrobatVersionChecker.Log.log(global::java.util.logging.Level.INFO, "AcrobatVersionChecker failed to find installed Adobe Acrobat Reader with WebDav support");
			}
			return supported;
		}

/// <summary>
/// Creates one CallerIdImpl on first use and returns it afterwards. The static constructor passes
/// it to Logger.getLogger.
/// </summary>
internal static global::ikvm.@internal.CallerID GetCallerId() {
  if (AcrobatVersionChecker.callerId == null) {
    AcrobatVersionChecker.callerId = new global::com.daltedor.common.AcrobatVersionChecker.CallerIdImpl();
  }
  return AcrobatVersionChecker.callerId;
}

private sealed class CallerIdImpl : global::ikvm.@internal.CallerID {
  internal CallerIdImpl() {
  }
}
	}
}
