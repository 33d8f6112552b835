/*
 * Builds the browser dialog for a singleton dialog manager. createDialog runs BrowserDialogEx's
 * static prepare step, then turns a positional parameter array into a new BrowserDialogEx.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.daltedor.common
{
    public partial class OAuthHelper : java.lang.Object
    {
        [InnerClass(null, 0)]
        [Signature("Lcom/daltedor/common/SingletonDialogManager<Lcom/daltedor/common/OAuthHelper$BrowserDialogEx;>;")]
        [EnclosingMethod(null, null, null)]
        internal class BrowserDialogManager : SingletonDialogManager
        {
            [LineNumberTable(83)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected internal override SingletonDialogManager.DialogEx createDialog(params object[] dlgParams)
            {
                OAuthHelper.BrowserDialogEx.prepare();
                // The array needs at least six entries. Entries 0 to 4 must be strings or null,
                // and entry 5 must be a java.lang.Boolean. A wrong type throws
                // InvalidCastException, fewer entries throw IndexOutOfRangeException, and a null
                // at entry 5 throws NullReferenceException.
                return new BrowserDialogEx(null, (string)dlgParams[0], (string)dlgParams[1], (string)dlgParams[2], (string)dlgParams[3], (string)dlgParams[4], ((java.lang.Boolean)dlgParams[5]).booleanValue());
            }

            [LineNumberTable(new byte[] { 159, 122, 66, 233, 159, 177 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal BrowserDialogManager()
            {
            }
        }
    }
}
