/*
 * Lets a listener method be called through reflection in one of four ways, each offered as a
 * shared instance: on the calling thread, through JUIUtil.syncExec, through JUIUtil.asyncExec, or
 * as a scheduled SecondJob. Every invoke receives a next invoker. The three deferred invokers pack
 * their arguments into a call object whose run later calls next.invoke with null as next, so that
 * inner invoker makes the call itself. DirectInvoker is the one that calls Method.invoke, logging
 * failures and returning the return type's default. Of the deferred paths, only the syncExec one
 * hands the listener's result back; the two asynchronous ones return the default at once.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com.daltedor.common
{
	namespace patterns
	{
		public partial interface ListenerInvoker
		{
			/// <summary>
			/// Calls the method on the current thread, or forwards to next when next is another
			/// invoker.
			/// </summary>
			public static readonly global::com.daltedor.common.patterns.ListenerInvoker DirectInvoke = new DirectInvoker();

			/// <summary>
			/// Routes the call through JUIUtil.syncExec and returns the result it yields; it needs
			/// a non-null next to make the actual call.
			/// </summary>
			public static readonly global::com.daltedor.common.patterns.ListenerInvoker UISyncInvoke = new UISyncInvoker();

			/// <summary>
			/// Queues the call with JUIUtil.asyncExec and returns at once with the return type's
			/// default.
			/// </summary>
			public static readonly global::com.daltedor.common.patterns.ListenerInvoker UIASyncInvoke = new UIAsyncInvoker();

			/// <summary>
			/// Schedules the call as a SecondJob and returns at once with the return type's
			/// default.
			/// </summary>
			public static readonly global::com.daltedor.common.patterns.ListenerInvoker ASyncInvoke = new AsyncInvoker();

			/// <summary>
			/// Calls method on listener with args, either directly or by delegating to next.
			/// Implementations return the method's result or JReflectUtil.getDefault for its return
			/// type. Deferred implementations pass null as next, which stops further forwarding.
			/// </summary>
			object invoke(global::java.util.logging.Logger logger, global::com.daltedor.common.patterns.ListenerInvoker next, object listener, global::java.lang.reflect.Method method, params object[] args);

			[SpecialName]
			[EnclosingMethod(null, null, null)]
			[InnerClass(null, 0)]
			internal class DirectInvoker : global::java.lang.Object, global::com.daltedor.common.patterns.ListenerInvoker
			{
				[SpecialName]
				private static global::ikvm.@internal.CallerID callerID;

				[LineNumberTable(new byte[] { 159, 138, 98, 233, 48 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal DirectInvoker()
					: base()
				{
				}

				/// <summary>
				/// Forwards to next, with a null next, when next is set and differs from this;
				/// otherwise it calls the method itself. Example: with next null or DirectInvoke
				/// itself, m runs on l immediately; with another invoker X, the result is
				/// X.invoke(log, null, l, m, a).
				/// </summary>
				[LineNumberTable(new byte[] { 159, 137, 130, 127, 12, 104, 113, 159, 9, 98, 114 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual object invoke(global::java.util.logging.Logger logger, global::com.daltedor.common.patterns.ListenerInvoker next, object listener, global::java.lang.reflect.Method method, params object[] args)
				{
					// The try covers both the forwarded call and the reflective call, so an
					// exception from either is logged at SEVERE and turned into a default return
					// value instead of reaching the caller.
					try
					{
						// The logged flag is next != this, so it also reads true when next is
						// null, even though that case does not forward.
						logger.finer(JTextUtil.format("Next vs this={0}, method {1}", global::java.lang.Boolean.valueOf(next != this), method));
						// Passing null as next keeps the receiving invoker from forwarding again,
						// and the next != this check stops an invoker from calling itself without
						// end.
						if (next != null && next != this)
						{
							return next.invoke(logger, null, listener, method, args);
						}
						// Method.invoke takes the shared caller ID from getCallerID along with the
						// target and arguments.
						return method.invoke(listener, args, getCallerID());
					}
					catch (Exception current)
					{
						Exception ex = ByteCodeHelper.MapException<Exception>(current, ByteCodeHelper.MapFlags.None);
						logger.log(global::java.util.logging.Level.SEVERE, "Failed to invoke listener", ex);
						return JReflectUtil.getDefault(method.getReturnType());
					}
				}

				/// <summary>
				/// Creates the InvokerCallerID on first use and returns that cached instance
				/// afterwards.
				/// </summary>
				internal static global::ikvm.@internal.CallerID getCallerID()
				{
					if (callerID == null)
					{
						callerID = new InvokerCallerID();
					}
					return callerID;
				}

				/// <summary>
				/// Empty CallerID subclass; its instance is the one getCallerID supplies to
				/// Method.invoke.
				/// </summary>
				internal sealed class InvokerCallerID : global::ikvm.@internal.CallerID
				{
					internal InvokerCallerID()
						: base()
					{
					}
				}
			}

			/// <summary>
			/// Defers to JUIUtil.syncExec and, unlike the other deferred invokers, passes the
			/// listener's return value back to the caller.
			/// </summary>
			[SpecialName]
			[EnclosingMethod(null, null, null)]
			[InnerClass(null, 0)]
			internal class UISyncInvoker : global::java.lang.Object, global::com.daltedor.common.patterns.ListenerInvoker
			{
				[LineNumberTable(new byte[] { 159, 134, 130, 233, 31 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal UISyncInvoker()
					: base()
				{
				}

				/// <summary>
				/// Does not call the method itself. The UISyncCall handed to JUIUtil.syncExec calls
				/// next, and syncExec's return value becomes this method's result. Example:
				/// invoke(log, DirectInvoke, l, m, a) leads to DirectInvoke.invoke(log, null, l, m,
				/// a), which runs m on l.
				/// </summary>
				[LineNumberTable(38)]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual object invoke(global::java.util.logging.Logger logger, global::com.daltedor.common.patterns.ListenerInvoker next, object listener, global::java.lang.reflect.Method method, params object[] args)
				{
					return JUIUtil.syncExec(new UISyncCall(this, next, logger, listener, method, args));
				}

				/// <summary>
				/// Captures every argument of one invoke call as a RunnableWithResult, so the call
				/// can be made later and its value returned through run.
				/// </summary>
				[SpecialName]
				[Signature("Ljava/lang/Object;Lcom/daltedor/common/RunnableWithResult<Ljava/lang/Object;>;")]
				[EnclosingMethod(null, "invoke", "(Ljava.util.logging.Logger;Lcom.daltedor.common.patterns.ListenerInvoker;Ljava.lang.Object;Ljava.lang.reflect.Method;[Ljava.lang.Object;)Ljava.lang.Object;")]
				[InnerClass(null, 0)]
				internal class UISyncCall : global::java.lang.Object, global::com.daltedor.common.RunnableWithResult
				{
					[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
					internal global::com.daltedor.common.patterns.ListenerInvoker.UISyncInvoker owner;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::com.daltedor.common.patterns.ListenerInvoker next;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::java.util.logging.Logger logger;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private object listener;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::java.lang.reflect.Method method;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private object[] args;

					[LineNumberTable(new byte[] { 159, 142, 98, 255, 15, 101 })]
					[MethodImpl(MethodImplOptions.NoInlining)]
					internal UISyncCall(global::com.daltedor.common.patterns.ListenerInvoker.UISyncInvoker owner, global::com.daltedor.common.patterns.ListenerInvoker next, global::java.util.logging.Logger logger, object listener, global::java.lang.reflect.Method method, object[] args)
						: base()
					{
						this.owner = owner;
						this.next = next;
						this.logger = logger;
						this.listener = listener;
						this.method = method;
						this.args = args;
					}

					/// <summary>
					/// Calls next with a null next so that invoker runs the method instead of
					/// forwarding; next must be non-null here.
					/// </summary>
					[LineNumberTable(39)]
					[MethodImpl(MethodImplOptions.NoInlining)]
					public virtual object run()
					{
						return this.next.invoke(this.logger, null, this.listener, this.method, this.args);
					}
				}
			}

			/// <summary>
			/// Defers to JUIUtil.asyncExec; the caller gets the return type's default instead of
			/// the listener's result.
			/// </summary>
			[SpecialName]
			[EnclosingMethod(null, null, null)]
			[InnerClass(null, 0)]
			internal class UIAsyncInvoker : global::java.lang.Object, global::com.daltedor.common.patterns.ListenerInvoker
			{
				[LineNumberTable(new byte[] { 159, 132, 162, 233, 22 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal UIAsyncInvoker()
					: base()
				{
				}

				/// <summary>
				/// The default is returned as soon as the call is queued, without waiting for it,
				/// and whatever the listener later returns is lost.
				/// </summary>
				[LineNumberTable(new byte[] { 159, 131, 162, 147 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual object invoke(global::java.util.logging.Logger logger, global::com.daltedor.common.patterns.ListenerInvoker next, object listener, global::java.lang.reflect.Method method, params object[] args)
				{
					JUIUtil.asyncExec(new UIAsyncCall(this, next, logger, listener, method, args));
					return JReflectUtil.getDefault(method.getReturnType());
				}

				/// <summary>
				/// Plain Runnable holding one invoke call's arguments; it has no result to hand
				/// back.
				/// </summary>
				[SpecialName]
				[EnclosingMethod(null, "invoke", "(Ljava.util.logging.Logger;Lcom.daltedor.common.patterns.ListenerInvoker;Ljava.lang.Object;Ljava.lang.reflect.Method;[Ljava.lang.Object;)Ljava.lang.Object;")]
				[InnerClass(null, 0)]
				internal class UIAsyncCall : global::java.lang.Object, global::java.lang.Runnable
				{
					[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
					internal global::com.daltedor.common.patterns.ListenerInvoker.UIAsyncInvoker owner;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::com.daltedor.common.patterns.ListenerInvoker next;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::java.util.logging.Logger logger;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private object listener;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::java.lang.reflect.Method method;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private object[] args;

					[LineNumberTable(new byte[] { 159, 142, 98, 255, 15, 110 })]
					[MethodImpl(MethodImplOptions.NoInlining)]
					internal UIAsyncCall(global::com.daltedor.common.patterns.ListenerInvoker.UIAsyncInvoker owner, global::com.daltedor.common.patterns.ListenerInvoker next, global::java.util.logging.Logger logger, object listener, global::java.lang.reflect.Method method, object[] args)
						: base()
					{
						this.owner = owner;
						this.next = next;
						this.logger = logger;
						this.listener = listener;
						this.method = method;
						this.args = args;
					}

					/// <summary>
					/// The value from next.invoke is dropped, since run returns nothing.
					/// </summary>
					[LineNumberTable(48)]
					[MethodImpl(MethodImplOptions.NoInlining)]
					public virtual void run()
					{
						this.next.invoke(this.logger, null, this.listener, this.method, this.args);
					}
				}
			}

			[SpecialName]
			[EnclosingMethod(null, null, null)]
			[InnerClass(null, 0)]
			internal partial class AsyncInvoker : global::java.lang.Object, global::com.daltedor.common.patterns.ListenerInvoker
			{
				[LineNumberTable(new byte[] { 159, 129, 98, 233, 12 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				internal AsyncInvoker()
					: base()
				{
				}

				/// <summary>
				/// Builds an AsyncCallJob, passing true to SecondJob's noThrow parameter. It
				/// schedules the job and returns the return type's default without waiting for it.
				/// </summary>
				[LineNumberTable(new byte[] { 159, 128, 98, 111, 102 })]
				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual object invoke(global::java.util.logging.Logger logger, global::com.daltedor.common.patterns.ListenerInvoker next, object listener, global::java.lang.reflect.Method method, params object[] args)
				{
					new AsyncCallJob(this, true, next, logger, listener, method, args).schedule();
					return JReflectUtil.getDefault(method.getReturnType());
				}

				[SpecialName]
				[EnclosingMethod(null, "invoke", "(Ljava.util.logging.Logger;Lcom.daltedor.common.patterns.ListenerInvoker;Ljava.lang.Object;Ljava.lang.reflect.Method;[Ljava.lang.Object;)Ljava.lang.Object;")]
				[InnerClass(null, 0)]
				internal partial class AsyncCallJob : global::com.daltedor.common.SecondJob
				{
					[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
					internal global::com.daltedor.common.patterns.ListenerInvoker.AsyncInvoker owner;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::com.daltedor.common.patterns.ListenerInvoker next;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::java.util.logging.Logger logger;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private object listener;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private global::java.lang.reflect.Method method;

					[Modifiers(Modifiers.Synthetic | Modifiers.Private | Modifiers.Final)]
					private object[] args;

					/// <summary>
					/// Runs SecondJob.ClassInit from this class's static constructor, once, before
					/// AsyncCallJob is first used.
					/// </summary>
					[HideFromJava]
					static AsyncCallJob()
					{
						SecondJob.ClassInit();
					}

					internal AsyncCallJob(global::com.daltedor.common.patterns.ListenerInvoker.AsyncInvoker owner, bool noThrow, global::com.daltedor.common.patterns.ListenerInvoker next, global::java.util.logging.Logger logger, object listener, global::java.lang.reflect.Method method, object[] args)
						: base(noThrow)
					{
						this.owner = owner;
						this.next = next;
						this.logger = logger;
						this.listener = listener;
						this.method = method;
						this.args = args;
					}

					[MethodImpl(MethodImplOptions.NoInlining)]
					[SpecialName]
					public static void initializeClass()
					{
					}

					/// <summary>
					/// Job body: calls next with a null next and discards the result. It is
					/// declared to throw Throwable, and nothing here catches what next lets escape.
					/// </summary>
					[Throws(new string[] { "java.lang.Throwable" })]
					[LineNumberTable(58)]
					[MethodImpl(MethodImplOptions.NoInlining)]
					protected internal override void run()
					{
						this.next.invoke(this.logger, null, this.listener, this.method, this.args);
					}
				}
			}

			/// <summary>
			/// Holds the same four invokers as the interface fields, so they can also be reached as
			/// static fields of an ordinary class.
			/// </summary>
			[HideFromJava]
			public static class __Fields
			{
				public static readonly global::com.daltedor.common.patterns.ListenerInvoker DirectInvoke;

				public static readonly global::com.daltedor.common.patterns.ListenerInvoker UISyncInvoke;

				public static readonly global::com.daltedor.common.patterns.ListenerInvoker UIASyncInvoke;

				public static readonly global::com.daltedor.common.patterns.ListenerInvoker ASyncInvoke;

				/// <summary>
				/// Copies the interface fields once. Reading them first runs the interface's static
				/// initializer, so each copy refers to the same instance rather than a new one.
				/// </summary>
				static __Fields()
				{
					DirectInvoke = global::com.daltedor.common.patterns.ListenerInvoker.DirectInvoke;
					UISyncInvoke = global::com.daltedor.common.patterns.ListenerInvoker.UISyncInvoke;
					UIASyncInvoke = global::com.daltedor.common.patterns.ListenerInvoker.UIASyncInvoke;
					ASyncInvoke = global::com.daltedor.common.patterns.ListenerInvoker.ASyncInvoke;
				}
			}
		}
	}
}
