/*
 * Supplies term labels for a suggestion list by querying an ITermsProvider. Each lookup returns
 * what the provider gives at once when called with a final argument of false, and also starts a
 * background operation that asks the provider again with true. For prefix lookups the background
 * result is handed to the caller's callback once the operation succeeds on the UI side. For match
 * lookups the background result is dropped and its errors are ignored. The nested operations reach
 * the provider through termsProviderOf.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.toolkit;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.properties
{
  public class TermLabelsProvider : BaseTermLabelProvider
  {
    private readonly ITermsProvider _termsProvider;
    /// <summary>
    /// Read through booleanValue in getLabel, so it must be non-null by the time labels are
    /// rendered.
    /// </summary>
    private readonly java.lang.Boolean _isPathRendered;

    [LineNumberTable(new byte[] {159, 139, 162, 137, 104, 104})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public TermLabelsProvider(ITermsProvider provider, java.lang.Boolean isPathRendered)
    {
      _termsProvider = provider;
      _isPathRendered = isPathRendered;
    }

    /// <summary>
    /// Static accessor that lets the nested operation classes read the owner's private provider
    /// field.
    /// </summary>
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    [LineNumberTable(12)]
    internal static ITermsProvider termsProviderOf(TermLabelsProvider labelsProvider)
    {
      return labelsProvider._termsProvider;
    }

    [LineNumberTable(new byte[] {159, 134, 130, 176, 238, 77, 103})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("(Ljava/lang/String;Lcom/daltedor/sharepoint/sidebar/toolkit/ISuggestedLabelsProvider$Callback<Lcom/daltedor/contentlibrary/metadata/ITerm;>;)[Lcom/daltedor/contentlibrary/metadata/ITerm;")]
    public override object[] getStartWithLabels(String labelForSearch, ISuggestedLabelsProvider.Callback cb)
    {
      // Passes 1 where getMatchLabels passes 0. This array is returned right away, while the
      // operation started next fetches again with true and delivers its own array through cb.
      ITerm[] termArray = _termsProvider.getTerms(labelForSearch, 1, false);
      new StartWithTermsOperation(this, "Get terms start with the label.", labelForSearch, cb).start();
      return termArray;
    }

    [LineNumberTable(new byte[] {159, 128, 66, 176, 237, 69, 135})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override object[] getMatchLabels(String label)
    {
      ITerm[] termArray = _termsProvider.getTerms(label, 0, false);
      // The operation keeps no result and has no callback, so callers only ever see termArray from
      // this call.
      new MatchTermsOperation(this, "Get Labels", label).start();
      return termArray;
    }

    [LineNumberTable(23)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override String getLabel(ITerm term)
    {
      // Example: with _isPathRendered true, the term's getPath value is shown; with false, its
      // getLabel value is shown.
      return !_isPathRendered.booleanValue() ? term.getLabel() : term.getPath();
    }

    [LineNumberTable(new byte[] {159, 135, 66, 108})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool initialize()
    {
      // Always returns true; a failure inside init can only surface as an exception, never as
      // false.
      _termsProvider.init();
      return true;
    }

    [LineNumberTable(71)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isSingleLabel()
    {
      int num;
      // Single-label mode is the inverse of the provider's isMulti: num becomes 1 only when
      // isMulti is false.
      if (!_termsProvider.isMulti())
        num = 1;
      else
        num = 0;
      return num != 0;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(1)]
    [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
    public virtual Object[] __n54ac28599018a145d8fa7412(String str, ISuggestedLabelsProvider.Callback islpc)
    {
      // Exposes getStartWithLabels with an Object[] return type; it only casts and delegates.
      return (Object[]) getStartWithLabels(str, (ISuggestedLabelsProvider.Callback) islpc);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
    [LineNumberTable(1)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Object[] __nc2a653b9a8eec5308769be8e(String str)
    {
      // Exposes getMatchLabels with an Object[] return type; it only casts and delegates.
      return (Object[]) getMatchLabels(str);
    }

    [EnclosingMethod(null, "getStartWithLabels", "(Ljava.lang.String;Lcom.daltedor.sharepoint.sidebar.toolkit.ISuggestedLabelsProvider$Callback;)[Lcom.daltedor.contentlibrary.metadata.ITerm;")]
    [SpecialName]
    internal class StartWithTermsOperation : UIOperationBase
    {
      private readonly TermLabelsProvider _owner;
      private readonly String _label;
      private readonly ISuggestedLabelsProvider.Callback _callback;
      /// <summary>
      /// Written by run and read by onUISuccess; it stays null if run leaves it unset.
      /// </summary>
      private ITerm[] _termsFromServer;

      [LineNumberTable(new byte[] {159, 142, 98, 247, 100})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal StartWithTermsOperation(TermLabelsProvider owner, String name, String label, ISuggestedLabelsProvider.Callback callback) : base(name)
      {
        _owner = owner;
        _label = label;
        _callback = callback;
      }

      [LineNumberTable(new byte[] {159, 132, 162, 127, 0})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(new String[] {"java.lang.Throwable"})]
      protected internal override void run()
      {
        // The final argument true differs from the immediate lookup in getStartWithLabels.
        _termsFromServer = TermLabelsProvider.termsProviderOf(_owner).getTerms(_label, 1, true);
      }

      [LineNumberTable(new byte[] {159, 131, 162, 103, 127, 5})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected internal override void onUISuccess()
      {
        // The base handler runs before the callback is notified.
        base.onUISuccess();
        // _termsFromServer goes through JTextUtil.valOrDefault with an empty ITerm array as the
        // default, so a null result can be replaced before done is called.
        _callback.done((ITerm[]) JTextUtil.valOrDefault((Object) _termsFromServer, (Object) new ITerm[0]));
      }

      [HideFromJava]
      static StartWithTermsOperation()
      {
        UIOperationBase.__n3f1040d18b54b1c2cd1e4b5e();
      }
    }

    [SpecialName]
    [EnclosingMethod(null, "getMatchLabels", "(Ljava.lang.String;)[Lcom.daltedor.contentlibrary.metadata.ITerm;")]
    internal class MatchTermsOperation : OperationBase
    {
      private readonly TermLabelsProvider _owner;
      private readonly String _label;

      [LineNumberTable(new byte[] {159, 142, 98, 239, 122})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal MatchTermsOperation(TermLabelsProvider owner, String name, String label) : base(name)
      {
        _owner = owner;
        _label = label;
      }

      /// <summary>
      /// Left empty, so a failed background match lookup is not reported to anyone.
      /// </summary>
      [LineNumberTable(61)]
      protected internal override void onError(Exception e)
      {
      }

      [LineNumberTable(63)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(new String[] {"java.lang.Throwable"})]
      protected internal override void run()
      {
        // The array returned here is not stored or passed on.
        TermLabelsProvider.termsProviderOf(_owner).getTerms(_label, 0, true);
      }

      [HideFromJava]
      static MatchTermsOperation()
      {
        OperationBase.__n3f1040d18b54b1c2cd1e4b5e();
      }
    }
  }
}
