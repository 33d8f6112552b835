/*
 * Keeps a synchronized set of COM objects and releases them together. addItem and RemoveItem add
 * to or drop from the set without touching reference counts, and dispose calls Release on each
 * tracked object and then empties the set.
 */
using System;
using System.Runtime.CompilerServices;

using RetargetedJavaException = java.lang.RuntimeException;

namespace com.daltedor.common.win32.mapi
{
	internal class ReferenceManager : global::System.Object
	{
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Set<Lorg/eclipse/swt/internal/ole/win32/IUnknown;>;")]
        internal global::java.util.Set _trackingObjects;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 136, 130, 137, 113
        })]
		public ReferenceManager()
		{
            this._trackingObjects = global::java.util.Collections.synchronizedSet(new global::java.util.HashSet());
		}

		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 
            159, 134, 98, 123, 40, 201, 110
        })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void dispose()
		{
			global::java.util.Iterator iterator = this._trackingObjects.iterator();
			while (iterator.hasNext())
			{
				global::org.eclipse.swt.@internal.ole.win32.IUnknown iUnknown = (global::org.eclipse.swt.@internal.ole.win32.IUnknown)iterator.next();
				iUnknown.Release();
			}
			// Clearing after the releases means a second dispose call releases nothing.
			this._trackingObjects.clear();
		}

        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 138, 130, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addItem(global::org.eclipse.swt.@internal.ole.win32.IUnknown track)
		{
			this._trackingObjects.add(track);
		}

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 162, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void RemoveItem(global::org.eclipse.swt.@internal.ole.win32.IUnknown track)
		{
			// Stops tracking the object without calling Release on it.
			this._trackingObjects.remove(track);
		}
	}
}
