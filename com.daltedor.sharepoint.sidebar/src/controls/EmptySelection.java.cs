/*
 * A selection that always reports nothing, usable wherever a JFace tree or structured selection or
 * a people-selection event is expected; its only state is the source passed to the constructor.
 * Size is zero, the path arrays, list and iterator are empty, and the key, resolvers, first
 * element and array come back as null.
 */
namespace com.daltedor.sharepoint.sidebar.controls;

using System.Runtime.CompilerServices;

using IKVM.Attributes;

using org.eclipse.jface.viewers;

using java.util;

using com.daltedor.sharepoint.sidebar.extensions;

[Implements(new string[] { "org.eclipse.jface.viewers.ITreeSelection", "com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent" })]
public class EmptySelection : java.lang.Object, org.eclipse.jface.viewers.ITreeSelection, org.eclipse.jface.viewers.IStructuredSelection, ISelection, com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent
{
	// Set once by the constructor and returned unchanged by getSource; a null source is kept as
	// given.
	[Modifiers(Modifiers.Private | Modifiers.Final)]
	private readonly com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource _source;

	[LineNumberTable(new byte[]
	{
		159, 138, 66, 137, 104
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public EmptySelection(com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent.SelectionSource source)
	{
		_source = source;
	}

	[LineNumberTable(23)]
	public virtual bool isEmpty()
	{
		return true;
	}

	[LineNumberTable(28)]
	public virtual string getSelectionKey()
	{
		return null;
	}

	[LineNumberTable(33)]
	public virtual UserSelectionInfoResolver[] getUserResolvers()
	{
		return null;
	}

	[LineNumberTable(38)]
	public virtual IPeopleSelectionEvent.SelectionSource getSource()
	{
		return _source;
	}

	[LineNumberTable(43)]
	public virtual TreePath[] getPaths()
	{
		return new TreePath[0];
	}

	[LineNumberTable(48)]
	public virtual TreePath[] getPathsFor(object element)
	{
		return new TreePath[0];
	}

	[LineNumberTable(53)]
	public virtual object getFirstElement()
	{
		return null;
	}

	[LineNumberTable(58)]
	public virtual Iterator iterator()
	{
		return Collections.emptyList().iterator();
	}

	[LineNumberTable(63)]
	public virtual int size()
	{
		return 0;
	}

	// Gives null rather than an empty array, unlike toList and iterator, so callers must check
	// before indexing.
	[LineNumberTable(68)]
	public virtual object[] toArray()
	{
		return null;
	}

	[LineNumberTable(73)]
	public virtual List toList()
	{
		return Collections.emptyList();
	}
}
