/*
 * Abstract base over BaseTableDialogViewModel, hidden from Java and from editor browsing. Its
 * constructor passes the ViewItem straight to the base. getFeedData throws AbstractMethodError, so
 * any subclass that fails to override it fails at call time.
 */
using System.ComponentModel;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;

namespace __WorkaroundBaseClass__.com.daltedor.sharepoint.sidebar.dialogs
{
	[HideFromJava]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class SharingDetailsDialogViewModel : global::com.daltedor.sharepoint.sidebar.dialogs.BaseTableDialogViewModel
	{
		[HideFromJava]
		internal SharingDetailsDialogViewModel(global::com.daltedor.sharepoint.view.ViewItem item)
			: base(item)
		{
		}

		[HideFromJava]
		protected internal override object getFeedData()
		{
			throw new global::java.lang.AbstractMethodError();
		}
	}
}
