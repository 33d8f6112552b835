/*
 * Nested dialog manager whose createDialog builds an OAuthHelper.BrowserDialogEx from six
 * positional parameters.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.daltedor.common
{
  public partial class OAuthHelper : java.lang.Object
  {
    internal class BrowserDialogManager : SingletonDialogManager
    {
      [LineNumberTable(new byte[]
			{
				159, 122, 66, 233, 159, 
				177
			})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal BrowserDialogManager()
      {
      }

      [LineNumberTable(83)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected internal override SingletonDialogManager.DialogEx createDialog(params object[] dlgParams)
      {
        // Indexes 0 to 4 must be strings or null, and index 5 a non-null java.lang.Boolean. Fewer
        // entries, or any other types, throw on indexing, casting or unboxing.
        return new OAuthHelper.BrowserDialogEx(null, (string)dlgParams[0], (string)dlgParams[1], (string)dlgParams[2], (string)dlgParams[3], (string)dlgParams[4], ((java.lang.Boolean)dlgParams[5]).booleanValue());
      }
    }
  }
}
