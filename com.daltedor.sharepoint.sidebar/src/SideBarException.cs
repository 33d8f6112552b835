/*
 * Defines an unchecked exception for sidebar errors. Besides a message and an optional cause, it
 * carries a flag that marks a failure as an unreachable location. The three-argument constructor
 * stores the flag. The two shorter constructors delegate to it with the flag false, so only
 * callers that use the full form can set it. isLocationUnreachable reads the flag back.
 */
using System;
using IKVM.Attributes;
using org.eclipse.jface.viewers;
using org.eclipse.ui;
using org.eclipse.ui.forms.widgets;
using org.eclipse.swt;
using org.eclipse.core.runtime;
using org.eclipse.ui.forms;
using org.eclipse.nebula.widgets.grid;
using System.Runtime.CompilerServices;

namespace com.daltedor.sharepoint.sidebar {
	
	[Serializable]
	public class SideBarException : java.lang.RuntimeException
	{
		
		private const long serialVersionUID = 1L;
		
		/// <summary>
		/// This is assigned only in the constructor, and only the three-argument form can make it
		/// true.
		/// </summary>
		private bool _isUnreachableLocation;
		
		[LineNumberTable(new byte[] { 159, 137, 65, 67, 139, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SideBarException(string message, bool isUnreachableLocation, System.Exception cause) : base((System.String) message, (System.Exception) cause)
		{
			SideBarException _this = this;
			this._isUnreachableLocation = isUnreachableLocation;
		}
		
		[LineNumberTable(new byte[] { 159, 140, 130, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SideBarException(string message) : this(message, false, (System.Exception) null)
		{
		}
		
		[LineNumberTable(new byte[] { 159, 139, 162, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SideBarException(string message, System.Exception cause) : this(message, false, cause)
		{
		}
		
		[LineNumberTable(27)]
		public virtual bool isLocationUnreachable()
		{
			return this._isUnreachableLocation;
		}
		
		/// <summary>
		/// Rebuilds the exception from serialized data by passing both arguments straight to the
		/// base constructor.
		/// </summary>
		[IKVM.Attributes.HideFromJava]
		protected SideBarException(System.Runtime.Serialization.SerializationInfo arg0, System.Runtime.Serialization.StreamingContext arg1) : base((System.Runtime.Serialization.SerializationInfo) arg0, (System.Runtime.Serialization.StreamingContext) arg1)
		{
		}
	}
}
