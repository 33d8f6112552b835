/*
 * Defines an operation that asks the navigation data's content library to resolve its data,
 * handing the base operation a fixed description. run looks up the library only when it executes
 * and does nothing if none is available, while onError ignores any exception it receives. A caller
 * identifier, created lazily and shared by the class, is passed to the logger when the type is
 * first initialised.
 */
using IKVM;
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using java.util.logging;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.model
{
	[SourceFile("ResolvingOperation.java")]
	public class ResolvingOperation : OperationBase
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Logger Log;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private INavigationData _navigationData;

		private static CallerID _callerId;

		[LineNumberTable(new byte[]
		{
			159,
			139,
			162,
			110,
			104
		})]
		public ResolvingOperation(INavigationData data) : base("Resolving data from server")
		{
			// Only the navigation data is stored; its library is fetched later in run, not here.
			this._navigationData = data;
		}

		[LineNumberTable(new byte[]
		{
			159,
			140,
			135,
			26
		})]
		static ResolvingOperation()
		{
			OperationBase.__n3f1040d18b54b1c2cd1e4b5e();
			ResolvingOperation.Log = Logger.getLogger(ClassLiteral<ResolvingOperation>.Value.getName(), ResolvingOperation.GetCallerId());
		}

		[LineNumberTable(21), Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void onError(Exception e)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			98,
			109,
			100,
			98,
			105
		}), Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		protected internal override void run()
		{
			ContentLibrary library = this._navigationData.getLibrary();
			if (library == null)
			{
				// A missing library is not an error; the operation just finishes without resolving
				// anything.
				return;
			}
			library.resolveData();
		}

		internal static CallerID GetCallerId()
		{
			// The identifier is built on first request and reused afterwards; the static
			// constructor's logger setup is the first to ask for it.
			if (ResolvingOperation._callerId == null)
			{
				ResolvingOperation._callerId = new ResolvingOperation.OperationCallerId();
			}
			return ResolvingOperation._callerId;
		}

		private sealed class OperationCallerId : CallerID
		{
			internal OperationCallerId()
			{
			}
		}
	}
}
