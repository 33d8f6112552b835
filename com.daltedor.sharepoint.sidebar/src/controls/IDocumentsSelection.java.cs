/*
 * Lets callers walk a selection the same way whether it is a documents selection backed by a set
 * of view items or a plain JFace structured selection; the nested helpers choose the source by a
 * type test and delegate to it.
 */
namespace com.daltedor.sharepoint.sidebar.controls;

using System.Runtime.CompilerServices;

using IKVM.Attributes;

using org.eclipse.jface.viewers;

using java.util;

public interface IDocumentsSelection
{
	[Signature("()Ljava/util/Set<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
	Set getViewItems();

	public class Utils : java.lang.Object
	{
		[LineNumberTable(15)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Utils()
		{
		}

		[LineNumberTable(19)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Iterator iterator(ISelection selection)
		{
			// A selection of any other type fails the cast and throws.
			return selection is IDocumentsSelection ? ((IDocumentsSelection)selection).getViewItems().iterator() : ((IStructuredSelection)selection).iterator();
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 66, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object getFirstElement(ISelection selection)
		{
			Iterator it = iterator(selection);
			// Null on an empty selection; for a documents selection the element is whichever one
			// the set's iterator yields first.
			return !it.hasNext() ? null : it.next();
		}

		[LineNumberTable(30)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int leafCount(ISelection selection)
		{
			return selection is IDocumentsSelection ? ((IDocumentsSelection)selection).getViewItems().size() : ((IStructuredSelection)selection).size();
		}
	}
}
