/*
 * Specializes Dialog for view models that carry a model, adding getModel, which reaches the model
 * through the dialog's viewModel field.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.daltedor.common.ui.widgets
{
	[Signature("<TViewModel::Lcom/daltedor/common/ui/widgets/ViewModel<TTModel;>;TModel:Ljava/lang/Object;>Lcom/daltedor/common/ui/widgets/Dialog<TTViewModel;>;")]
	public class DialogWithModel : com.daltedor.common.ui.widgets.Dialog
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public new static void ClassInit()
		{
		}

		[Signature("(Lorg/eclipse/swt/widgets/Shell;TTViewModel;)V")]
		[LineNumberTable(new byte[] { 159, 140, 98, 107 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DialogWithModel(global::org.eclipse.swt.widgets.Shell parentShell, global::com.daltedor.common.ui.widgets.ViewModel viewModel)
			: base(parentShell, viewModel)
		{
		}

		/// <summary>
		/// Casts the inherited viewModel field to ViewModel and returns its getModel result. The
		/// return type is object here, while the Signature attribute gives it the TModel type
		/// parameter.
		/// </summary>
		[LineNumberTable(14)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()TTModel;")]
		public virtual object getModel()
		{
			return ((global::com.daltedor.common.ui.widgets.ViewModel)this.viewModel).getModel();
		}

		/// <summary>
		/// Runs Dialog.ClassInit from this class's static constructor, which executes once before
		/// DialogWithModel is first used.
		/// </summary>
		[HideFromJava]
		static DialogWithModel()
		{
			Dialog.ClassInit();
		}
	}
}
