/*
 * Fans calls on one interface out to many registered listeners: the constructor builds a
 * java.lang.reflect.Proxy for the interface with this container as its handler, and getPublisher
 * hands that proxy out. A call on the proxy arrives in invoke(proxy, method, args) and is either
 * buffered while events are disabled or passed through internalInvoke to the top invoker, which
 * receives the container as next. When that top invoker is the container itself, or calls on to
 * it, the five-argument invoke walks a snapshot of the listener map in registration order. After
 * each listener call or exception, the eListenerPattern chosen by the interface's CallPattern
 * annotation (All when absent) decides whether to stop. Registration, the snapshot cache and the
 * event buffer share the container's monitor, while dispatch to listeners runs outside it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang.annotation;
using java.lang.reflect;
using Object = java.lang.Object;
namespace com.daltedor.common.patterns
{
    
    
    /// <summary>
    /// Generic over the listener interface T in its Java signature, where T appears here as object.
    /// Implementing InvocationHandler, ListenerHolder and ListenerInvoker lets one instance be the
    /// proxy's handler, the listener registry and, by default, its own top invoker.
    /// </summary>
    [Signature("<T:Ljava/lang/Object;>Lcom/daltedor/common/DisposableBase;Ljava/lang/reflect/InvocationHandler;Lc" +
        "om/daltedor/common/patterns/ListenerHolder<TT;>;Lcom/daltedor/common/patterns/ListenerInvoker;")]
    [Implements(new string[] {
            "java.lang.reflect.InvocationHandler", 
            "com.daltedor.common.patterns.ListenerHolder", 
            "com.daltedor.common.patterns.ListenerInvoker"})]
    public class ListenerContainer : com.daltedor.common.DisposableBase, InvocationHandler, ListenerHolder, ListenerInvoker
    {
        
        // Stop rule consulted after each listener call. done gets the call's result and whether
        // the method returns void, and onError gets a thrown exception. Returning true from either
        // ends the walk over the remaining listeners.
        public interface ListenerPattern
        {
            
            bool done(object obj, bool b);
            
            bool onError(Exception t);
        }
        
        // Put on the listener interface itself and read by the constructor through getAnnotation.
        // Its pattern() value fixes the stop rule for every container made for that interface, and
        // an interface without it gets All.
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Interface | Modifiers.Abstract | Modifiers.Annotation)]
        [Modifiers(Modifiers.Public | Modifiers.Interface | Modifiers.Abstract | Modifiers.Annotation)]
        [AnnotationAttribute("com.daltedor.common.patterns.ListenerContainer+CallPatternAttribute")]
        [java.lang.annotation.InheritedAttribute(new object[] {
                (byte)64, "Ljava/lang/annotation/Inherited;"})]
        [java.lang.annotation.RetentionAttribute(new object[] {
                (byte)64, "Ljava/lang/annotation/Retention;", "value", new object[] {
                        (byte)101, "Ljava/lang/annotation/RetentionPolicy, IKVM/OpenJDK/Core, Version=8/1/5717/0, Culture=neutral, PublicKeyToken=13235d27fcbfff58;", "RUNTIME"}})]
        [java.lang.annotation.TargetAttribute(new object[] {
                (byte)64, "Ljava/lang/annotation/Target;", "value", new object[] {
                        (byte)91, new object[] {
                                (byte)101, "Ljava/lang/annotation/ElementType, IKVM/OpenJDK/Core, Version=8/1/5717/0, Culture=neutral, PublicKeyToken=13235d27fcbfff58;", "TYPE"}}})]
        [Implements(new string[] {
                "java.lang.annotation.Annotation"})]
        public interface CallPattern : Annotation
        {
            
            ListenerContainer.eListenerPattern pattern();
        }
        
        // .NET attribute form of CallPattern, so the annotation can be written on an interface
        // declared in C#. Its values are kept in the base class's key/value store under the key
        // "pattern".
        [Modifiers(Modifiers.Final)]
        [InnerClass("com.daltedor.common.patterns.$ProxyListenerContainer$CallPattern", Modifiers.Final)]
        [Implements(new string[] {
                "com.daltedor.common.patterns.ListenerContainer$CallPattern"})]
        [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Delegate)]
        public sealed class CallPatternAttribute : global::ikvm.@internal.AnnotationAttributeBase, CallPattern
        {
            
            // Hidden from IntelliSense; fills the attribute's values from a packed definition
            // array through setDefinition.
            [EditorBrowsable(EditorBrowsableState.Never)]
            public CallPatternAttribute(object[] definition) : 
                    this() {
                this.setDefinition(definition);
            }
            
            // Every constructor chains here so that the base records CallPattern as the annotation
            // type.
            private CallPatternAttribute() : 
                    base(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.patterns.ListenerContainer.CallPattern>.Value) {
            }

            // Form used when writing the attribute in C#: stores the .NET __Enum value under
            // "pattern".
            [HideFromJava()]
            public CallPatternAttribute(global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.__Enum pattern) : 
                        this() {
                this.setValue("pattern", (object)pattern);
            }
            
            // Reads the value stored under "pattern" and returns it as an eListenerPattern.
            global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern com.daltedor.common.patterns.ListenerContainer.CallPattern.pattern() {
                return ((global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern)(global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern)this.getValue("pattern"));
            }
        }
        // The listener interface the proxy implements; in this class it is only read for the name
        // in the FINE dispatch log.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/lang/Class<TT;>;")]
        private global::java.lang.Class _theClass;
        
        // Enum with three constants, each an instance of its own nested subclass that overrides
        // done. onError defaults to false, meaning keep going, and only And overrides it.
        [Serializable()]
        [InnerClass(null, Modifiers.Public | Modifiers.Abstract | Modifiers.Static | Modifiers.Enum)]
        [Modifiers(Modifiers.Public | Modifiers.Abstract | Modifiers.Super | Modifiers.Enum)]
        [Signature("Ljava/lang/Enum<Lcom/daltedor/common/patterns/ListenerContainer$eListenerPattern;>;Lc" +
            "om/daltedor/common/patterns/ListenerContainer$ListenerPattern;")]
        [Implements(new string[] {
                "com.daltedor.common.patterns.ListenerContainer$ListenerPattern"})]
        public abstract class eListenerPattern : java.lang.Enum, ListenerPattern
        {
            
            // Backing fields for the All, Or and And properties, each set once in the static
            // constructor.
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static ListenerContainer.eListenerPattern All_Renamed;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static ListenerContainer.eListenerPattern Or_Renamed;
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            internal static ListenerContainer.eListenerPattern And_Renamed;
            
            // Holds All, Or and And in declaration order; values() hands out copies, so callers
            // cannot reorder or replace the shared constants.
            [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            private static ListenerContainer.eListenerPattern[] _values;
            
            // res is the listener's return value and isVoid is true when the interface method's
            // return type is void.
            public abstract bool done(object obj, bool b);
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(235)]
            private eListenerPattern(string name, int ordinal) : 
                    base(name, ordinal) {
                System.GC.KeepAlive(this);
            }
            
            // Creates the constants with ordinals 0, 1 and 2, matching __Enum, then builds _values
            // in the same order.
            [LineNumberTable(new byte[] {
                    159, 83, 98, 113, 113, 241, 60})]
            static eListenerPattern()
            {
                global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.All_Renamed = new global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.AllPattern("All", 0);
                global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.Or_Renamed = new global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.OrPattern("Or", 1);
                global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.And_Renamed = new global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.AndPattern("And", 2);
                global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern._values = new global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern[] {
                        global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.All_Renamed, 
                        global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.Or_Renamed, 
                        global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.And_Renamed};
            }
            
            // Default for All and Or: the container has already logged the exception, and
            // returning false lets the remaining listeners still run.
            [LineNumberTable(246)]
            public virtual bool onError(Exception e) {
                return false;
            }
            
            // Copies _values into a fresh array on each call.
            [LineNumberTable(1)]
            public static ListenerContainer.eListenerPattern[] values() {
                ListenerContainer.eListenerPattern[] result = new ListenerContainer.eListenerPattern[_values.Length];
                System.Array.Copy(_values, 0, result, 0, _values.Length);
                return result;
            }
            
            // Finds a constant by its exact name "All", "Or" or "And" through
            // java.lang.Enum.valueOf, which throws IllegalArgumentException for any other name.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(1)]
            public static ListenerContainer.eListenerPattern valueOf(string name) {
                return (ListenerContainer.eListenerPattern)(object)java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<ListenerContainer.eListenerPattern>.Value, name);
            }
            
            // Constructor the three nested subclasses chain to; the third argument is not used.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [Modifiers(Modifiers.Synthetic)]
            [LineNumberTable(235)]
            internal eListenerPattern(string name, int ordinal, ListenerContainer.eListenerPattern unused) : 
                    this(name, ordinal) {
                System.GC.KeepAlive(this);
            }
            
            // C# accessors that return the same constants as the All, Or and And fields.
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static ListenerContainer.eListenerPattern All
            {
                [HideFromJava()]
                get { return global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.All_Renamed; }
            }
            
            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static ListenerContainer.eListenerPattern Or
            {
                [HideFromJava()]
                get { return global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.Or_Renamed; }
            }

            [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
            public static ListenerContainer.eListenerPattern And
            {
                [HideFromJava()]
                get { return global::com.daltedor.common.patterns.ListenerContainer.eListenerPattern.And_Renamed; }
            }


            // Never stops, so every listener runs even after exceptions. Because res is
            // overwritten on each successful call, the container ends up returning the result of
            // the last listener that did not throw.
            [Serializable()]
            [SpecialName()]
            [InnerClass(null, Modifiers.Enum)]
            [EnclosingMethod(null, null, null)]
            [Modifiers(Modifiers.Enum | Modifiers.Super)]
            internal class AllPattern : ListenerContainer.eListenerPattern
            {
                
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[] {
                        159, 83, 98, 234, 159, 20})]
                internal AllPattern(string name, int ordinal) : 
                        base(name, ordinal, null) {
                    System.GC.KeepAlive(this);
                }
                
                [LineNumberTable(237)]
                public override bool done(object res, bool isVoid) {
                    return false;
                }
            }

            // Stops at the first listener whose answer counts as true.
            [Serializable()]
            [SpecialName()]
            [InnerClass(null, Modifiers.Enum)]
            [EnclosingMethod(null, null, null)]
            [Modifiers(Modifiers.Enum | Modifiers.Super)]
            internal class OrPattern : ListenerContainer.eListenerPattern
            {
                
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[] {
                        159, 83, 130, 234, 159, 19})]
                internal OrPattern(string name, int ordinal) : 
                        base(name, ordinal, null) {
                    System.GC.KeepAlive(this);
                }
                
                /// <summary>
                /// A Boolean counts by its value, any other non-null result counts as true, and
                /// null counts as false. Example: results FALSE, null, TRUE from three listeners
                /// give continue, continue, then stop, so the container returns TRUE. If no result
                /// qualifies, the walk runs to the end.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [LineNumberTable(238)]
                public override bool done(object res, bool isVoid) {
                    bool r;
                    if (res is java.lang.Boolean) {
                        r = ((java.lang.Boolean)res).booleanValue();
                    }
                    else {
                        if (res != null) {
                            r = true;
                        }
                        else {
                            r = false;
                        }
                    }
                    return r;
                }
            }

            // Stops at the first listener whose answer counts as false, and also at the first
            // exception.
            [Serializable()]
            [SpecialName()]
            [InnerClass(null, Modifiers.Enum)]
            [EnclosingMethod(null, null, null)]
            [Modifiers(Modifiers.Enum | Modifiers.Super)]
            internal class AndPattern : ListenerContainer.eListenerPattern
            {
                
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[] {
                        159, 82, 66, 234, 159, 17})]
                internal AndPattern(string name, int ordinal) : 
                        base(name, ordinal, null) {
                    System.GC.KeepAlive(this);
                }
                
                /// <summary>
                /// Boolean FALSE stops and TRUE continues. For other results, a null from a
                /// non-void method stops, while a null from a void method or any non-null object
                /// continues. Example: results TRUE, FALSE, TRUE stop after the second listener, so
                /// the third is never called and the container returns FALSE.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[] {
                        159, 82, 97, 67})]
                public override bool done(object res, bool isVoid) {
                    bool r;
                    if (res is java.lang.Boolean) {
                        if (((java.lang.Boolean)res).booleanValue()) {
                            r = false;
                        }
                        else {
                            r = true;
                        }
                    }
                    else {
                        if (!isVoid && res == null) {
                            r = true;
                        }
                        else {
                            r = false;
                        }
                    }
                    return r;
                }
                
                /// <summary>
                /// Returning true ends the walk at the first listener that throws. Listeners after
                /// it are skipped, and the result held from earlier listeners is kept.
                /// </summary>
                [LineNumberTable(242)]
                public override bool onError(Exception e) {
                    return true;
                }
            }
            
            // Plain .NET mirror of the constants for use in attribute arguments; its integer
            // values equal the ordinals given in the static constructor.
            [Serializable()]
            [HideFromJava()]
            public enum __Enum : int
            {
                All = 0,
                Or = 1,
                And = 2,
            }
        }
        
        // Maps each listener to its invoker. A LinkedHashMap is used so dispatch follows
        // registration order. Keys compare by the listener's equals and hashCode, so registering
        // the same listener again replaces its invoker and keeps its original position rather than
        // adding a second entry.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("Ljava/util/Map<TT;Lcom/daltedor/common/patterns/ListenerInvoker;>;")]
        private global::java.util.Map _listeners;
        
        // Snapshot of the map's entries, built lazily by getListenerEntries and set to null by
        // changes that add or remove a key. Dispatch iterates this array, so registration changes
        // made during a dispatch take effect from the next call.
        [NonSerialized()]
        [Signature("[Ljava/util/Map$Entry<TT;Lcom/daltedor/common/patterns/ListenerInvoker;>;")]
        private global::java.util.Map.Entry[] _cachedListeners;
        
        // The proxy created in the constructor; every call on it enters invoke(proxy, method,
        // args).
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [Signature("TT;")]
        private object _publisher;
        
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private global::java.util.logging.Logger _log;
        
        // First invoker that every dispatched call goes through; it is handed the container as its
        // next argument.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private global::com.daltedor.common.patterns.ListenerInvoker _topInvoker;
        
        // Stop rule taken from the interface's CallPattern annotation.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private global::com.daltedor.common.patterns.ListenerContainer.ListenerPattern _pattern;
        
        // Non-null only while events are disabled; it holds calls made on the publisher, in
        // arrival order, for replay by setEventsEnabled(true).
        [Signature("Ljava/util/List<Lcom/daltedor/common/patterns/ListenerContainer$InvokeEntry;>;")]
        private global::java.util.List _accumulatedEvents;

        // Created lazily by getCallerID and passed to the logger, class-loader and proxy calls in
        // the constructor.
        [SpecialName()]
        private static CallerID callerID;

        // True when Java assertions are disabled for this class, which turns off the interface
        // check in the constructor.
        [Modifiers(Modifiers.Synthetic | Modifiers.Final | Modifiers.Static)]
        internal static bool __assertionsOff;

        // Uses no custom top invoker and no explicit logger.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<TT;>;)V")]
        [LineNumberTable(new byte[] {
                159, 128, 130, 107})]
        public ListenerContainer(java.lang.Class type) : 
                this(type, null) {
        }

        // Takes a top invoker but no explicit logger.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<TT;>;Lcom/daltedor/common/patterns/ListenerInvoker;)V")]
        [LineNumberTable(new byte[] {
                159, 127, 162, 108})]
        public ListenerContainer(java.lang.Class type, global::com.daltedor.common.patterns.ListenerInvoker topInvoker) : 
                this(type, topInvoker, null) {
        }

        [LineNumberTable(43)]
        static ListenerContainer() {
            global::com.daltedor.common.patterns.ListenerContainer.__assertionsOff = !global::ikvm.@internal.ClassLiteral<com.daltedor.common.patterns.ListenerContainer>.Value.desiredAssertionStatus();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<TT;>;Lcom/daltedor/common/patterns/ListenerInvoker;Ljava/util" +
            "/logging/Logger;)V")]
        [LineNumberTable(new byte[] {
                159, 126, 130, 137, 123, 114, 119, 104, 127, 7, 
                115, 108, 127, 8})]
        public ListenerContainer(java.lang.Class type, global::com.daltedor.common.patterns.ListenerInvoker topInvoker, global::java.util.logging.Logger log) : 
                base() {
            // The interface check only runs when assertions are enabled. Otherwise a class that is
            // not an interface reaches Proxy.newProxyInstance, which rejects it with
            // IllegalArgumentException.
            if (!global::com.daltedor.common.patterns.ListenerContainer.__assertionsOff && !type.isInterface()) {
                throw new java.lang.AssertionError();
            }
            ListenerContainer.CallPattern callPattern = (ListenerContainer.CallPattern)type.getAnnotation(global::ikvm.@internal.ClassLiteral<com.daltedor.common.patterns.ListenerContainer.CallPattern>.Value);
            // A missing annotation selects All, so by default every listener is called.
            this._pattern = (callPattern == null) ? ListenerContainer.eListenerPattern.All : callPattern.pattern();
            this._theClass = type;
            // JTextUtil.valOrDefault receives the given logger and a logger named after this
            // class.
            this._log = (java.util.logging.Logger)com.daltedor.common.JTextUtil.valOrDefault((object)log, (object)java.util.logging.Logger.getLogger((global::ikvm.@internal.ClassLiteral<com.daltedor.common.patterns.ListenerContainer>.Value).getName(), getCallerID()));
            // JTextUtil.valOrDefault is given the container itself alongside the passed invoker,
            // so that with a null topInvoker the container can act as its own top invoker.
            this._topInvoker = (com.daltedor.common.patterns.ListenerInvoker)com.daltedor.common.JTextUtil.valOrDefault((object)topInvoker, (object)this);
            this._listeners = new java.util.LinkedHashMap();
            // The proxy implements only the given interface, is loaded through that interface's
            // class loader and routes every call to this object's invoke. This field is set last,
            // after the pattern, logger, invoker and map are in place.
            this._publisher = (object)java.lang.reflect.Proxy.newProxyInstance(type.getClassLoader(getCallerID()), new java.lang.Class[] {
                        type}, this, getCallerID());
        }

        // Registers the listener with ListenerInvoker.DirectInvoke as its invoker and returns a
        // handle whose disposal removes it again.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Signature("(TT;)Lcom/daltedor/common/patterns/ListenerContainer$ListenerHandle<TT;>;")]
        [LineNumberTable(112)]
        public virtual ListenerContainer.ListenerHandle addListener(object listener) {
            return this.addListener(global::com.daltedor.common.patterns.ListenerInvoker.DirectInvoke, listener);
        }

        // Returns the object that event sources call; it is the same proxy for the container's
        // whole life.
        [Signature("()TT;")]
        [LineNumberTable(80)]
        public virtual object getPublisher() {
            return this._publisher;
        }
        
        // One buffered call: the interface method and the argument array passed to the proxy. The
        // array reference itself is stored, not a copy, and setEventsEnabled replays it later.
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
        internal class InvokeEntry : Object
        {
            
            [Modifiers(Modifiers.Final)]
            internal global::java.lang.reflect.Method method;
            
            [Modifiers(Modifiers.Final)]
            internal object[] args;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] {
                    159, 90, 130, 105})]
            public InvokeEntry(global::java.lang.reflect.Method method, object[] args) : 
                    base() {
                this.method = method;
                this.args = args;
            }
        }

        // Once the container is disposed, every call returns what JReflectUtil.getDefault gives
        // for the method's return type, and no listener is touched. Otherwise the call goes to the
        // _topInvoker field, with the container as next.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 102, 66, 105, 111})]
        public virtual object internalInvoke(global::com.daltedor.common.patterns.ListenerInvoker topInvoker, object proxy, global::java.lang.reflect.Method method, object[] args) {
            if (this.isDisposed()) {
                return global::com.daltedor.common.JReflectUtil.getDefault(method.getReturnType());
            }
            return (object)this._topInvoker.invoke(this._log, this, proxy, method, args);
        }
        
        [Signature("(Lcom/daltedor/common/patterns/ListenerInvoker;TT;)Lcom/daltedor/common/patte" +
            "rns/ListenerContainer$ListenerHandle<TT;>;")]
        [LineNumberTable(new byte[] {
                159, 113, 98, 115, 127, 20, 145, 112, 104})]
        protected internal virtual ListenerContainer.ListenerHandle addListener(global::com.daltedor.common.patterns.ListenerInvoker invoker, object listener) {
            // Holding the monitor keeps the put and the cache reset together, so
            // getListenerEntries never builds a snapshot from a half-updated map.
            lock (this) {
                // The FINE branch also writes a stack trace, so the log shows where the listener
                // was registered.
                if (this._log.isLoggable(global::java.util.logging.Level.FINE)) {
                    this._log.log(global::java.util.logging.Level.FINE, com.daltedor.common.JTextUtil.format("Adding listener \'{0}\' with invoker \'{1}.", new object[] {
                                    ((object)java.lang.Object.instancehelper_getClass(listener)), 
                                    ((object)java.lang.Object.instancehelper_getClass((object)invoker))}));
                    com.daltedor.common.JTextUtil.printStackTraceToLog(this._log, "Adding listener");
                }
                // put returns null when the key was new, so the cached snapshot is dropped only
                // then.
                if (this._listeners.put(listener, (global::com.daltedor.common.patterns.ListenerInvoker)invoker) == null) {
                    this._cachedListeners = null;
                }
                // The handle keeps the container and the listener; its third constructor argument
                // is unused.
                return new ListenerContainer.ListenerHandle(this, listener, (global::com.daltedor.common.patterns.ListenerContainer.ListenerHandle)null);
            }
        }
        
        [Signature("()[Ljava/util/Map$Entry<TT;Lcom/daltedor/common/patterns/ListenerInvoker;>;")]
        [LineNumberTable(new byte[] {
                159, 116, 98, 105, 127, 3})]
        private global::java.util.Map.Entry[] getListenerEntries() {
            // Builds the array once after each change and returns that same array to every caller
            // until the next change, so callers must not modify it.
            lock (this) {
                if (this._cachedListeners == null) {
                    this._cachedListeners = (global::java.util.Map.Entry[])(object)this._listeners.entrySet().toArray(new java.util.Map.Entry[0]);
                }
                return this._cachedListeners;
            }
        }
        
        // Toggles buffering of publisher calls. Disabling starts a queue, enabling replays it, and
        // listeners run without the monitor held during replay.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 121, 129, 67, 105, 100, 105, 108, 169, 105, 
                137, 104, 232, 53, 248, 77, 119, 61, 137})]
        public virtual void setEventsEnabled(bool enable) {
            global::java.util.List events;
            lock (this) {
                // Disabling twice keeps the calls already queued instead of starting a new list.
                if (!enable) {
                    if (this._accumulatedEvents == null) {
                        this._accumulatedEvents = new java.util.ArrayList();
                    }
                    return;
                }

                // Enabling while nothing is buffered does nothing.
                if (this._accumulatedEvents == null) {
                    return;
                }

                // The list is detached under the monitor, so calls arriving from now on find no
                // buffer and dispatch straight through, even during the replay below.
                events = this._accumulatedEvents;
                this._accumulatedEvents = null;
            }

            // Replays the calls in the order they were buffered.
            java.util.Iterator iterator = events.iterator();
            while (iterator.hasNext()) {
                com.daltedor.common.patterns.ListenerContainer.InvokeEntry entry =
                    (com.daltedor.common.patterns.ListenerContainer.InvokeEntry)iterator.next();
                // Replays through internalInvoke with the container as the proxy argument. Return
                // values are discarded, and if the container was disposed meanwhile, each replayed
                // call just yields a default.
                this.internalInvoke(this._topInvoker, this, entry.method, entry.args);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [Signature("(TT;)V")]
        [LineNumberTable(new byte[] {
                159, 110, 66, 115, 127, 11, 145, 111, 104})]
        public virtual void removeListener(object listener) {
            lock (this) {
                if (this._log.isLoggable(global::java.util.logging.Level.FINE)) {
                    this._log.log(global::java.util.logging.Level.FINE, global::com.daltedor.common.JTextUtil.format("Removing listener \'{0}\'", new object[] {
                                    ((object)global::java.lang.Object.instancehelper_getClass(listener))}));
                    global::com.daltedor.common.JTextUtil.printStackTraceToLog(this._log, "Removing listener");
                }
                // remove returns the old invoker, which is non-null when the listener was
                // registered, so removing an unknown listener leaves the cache intact.
                if (this._listeners.@remove(listener) != default(object)) {
                    this._cachedListeners = null;
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 108, 130, 108, 104})]
        public virtual void clearListeners() {
            // Empties the map and the snapshot but leaves the event buffer and the disabled state
            // as they are.
            lock (this) {
                this._listeners.clear();
                this._cachedListeners = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 106, 66, 115, 127, 16, 145, 105, 105, 118, 
                116, 245, 60, 248, 71})]
        public virtual object invoke(object proxy, global::java.lang.reflect.Method method, object[] args) {
            // FINE logging names the interface and writes a stack trace before the monitor is
            // taken.
            if (this._log.isLoggable(global::java.util.logging.Level.FINE)) {
                this._log.log(global::java.util.logging.Level.FINE, global::com.daltedor.common.JTextUtil.format("Invoking listener \'{0}\'", new object[] {
                                this._theClass.getName()}));
                global::com.daltedor.common.JTextUtil.printStackTraceToLog(this._log, "Invoking listener");
            }
            // The buffer check runs under the monitor, so a call cannot be queued after
            // setEventsEnabled(true) has detached the list.
            lock (this) {
                if (this._accumulatedEvents != null) {
                    this._log.log(global::java.util.logging.Level.FINE, "Delayed invoking listener");
                    this._accumulatedEvents.add(new com.daltedor.common.patterns.ListenerContainer.InvokeEntry(method, args));
                    // A buffered call returns the return type's default at once; the caller never
                    // sees the listeners' later results.
                    return global::com.daltedor.common.JReflectUtil.getDefault(method.getReturnType());
                }
            }
            // Dispatch runs outside the monitor, so other threads can register listeners or toggle
            // events while listeners run.
            return this.internalInvoke(this._topInvoker, proxy, method, args);
        }
        
        // ListenerInvoker side of the container: it calls each listener in the snapshot through
        // that listener's own invoker and lets _pattern decide when to stop. The logger argument
        // is forwarded to those invokers, and next is not read.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
                159, 101, 162, 99, 119, 159, 12, 127, 5, 127, 
                22, 131, 99, 120, 112, 227, 54, 236, 77})]
        public virtual object invoke(java.util.logging.Logger logger, global::com.daltedor.common.patterns.ListenerInvoker next, object proxy, global::java.lang.reflect.Method method, params object[] args) {
            // res holds the last successful result; a listener that throws leaves the previous
            // value in place.
            object res = null;
            global::java.util.Map.Entry[] array;
            // The snapshot is fetched once, so the loop is unaffected by registration changes made
            // while it runs.
            int length = (array = this.getListenerEntries()).Length;
            for (int i = 0; i < length; i++) {
                global::java.util.Map.Entry e = array[i];
                this._log.log(global::java.util.logging.Level.FINER, global::com.daltedor.common.JTextUtil.format("Invoking listener {0}", new object[] {
                                global::java.lang.Object.instancehelper_getClass(e)}));
                try {
                    // Each listener is the target object for its own invoker, which receives
                    // DirectInvoke as next.
                    res = ((global::com.daltedor.common.patterns.ListenerInvoker)e.getValue()).invoke(logger, global::com.daltedor.common.patterns.ListenerInvoker.DirectInvoke, e.getKey(), method, args);
                    // isVoid compares the return type with Void.TYPE, the class object for the
                    // primitive void.
                    if (this._pattern.done(res, method.getReturnType() == java.lang.Void.TYPE)) {
                        break;
                    }
                }
                catch (Exception ex) {
                    // The exception is logged at SEVERE and not rethrown, and the pattern's
                    // onError then decides whether later listeners run.
                    this._log.log(global::java.util.logging.Level.SEVERE, "", ex);
                    if (this._pattern.onError(ex)) {
                        break;
                    }
                }
            }
            // The final value goes through JTextUtil.valOrDefault together with the return type's
            // default from JReflectUtil.getDefault. With no listeners the loop never runs and res
            // is still null here.
            return global::com.daltedor.common.JTextUtil.valOrDefault(res, global::com.daltedor.common.JReflectUtil.getDefault(method.getReturnType()));
        }
        
        [LineNumberTable(new byte[] {
                159, 88, 66, 108, 104, 104})]
        protected internal override void disposeInternal() {
            // Buffered calls are discarded, not replayed. Afterwards the buffer is null, so calls
            // on the publisher reach internalInvoke and get defaults.
            lock (this) {
                this._listeners.clear();
                this._cachedListeners = null;
                this._accumulatedEvents = null;
            }
        }
        
        // Creates a CallerIDImpl on first use and returns that same instance afterwards.
        internal static CallerID getCallerID() {
            if (callerID == null) {
                callerID = new CallerIDImpl();
            }
            return callerID;
        }

        // Subclass that passes no top invoker. It overrides the protected addListener(invoker,
        // listener) to take the monitor before delegating to the base version, which takes the
        // same monitor again.
        [Signature("<T:Ljava/lang/Object;>Lcom/daltedor/common/patterns/ListenerContainer<TT;>;")]
        public class WithInvoker : ListenerContainer
        {
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [Signature("(Ljava/lang/Class<TT;>;Ljava/util/logging/Logger;)V")]
            [LineNumberTable(224)]
            public WithInvoker(java.lang.Class type, java.util.logging.Logger log) : 
                    base(type, null, log) {
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [Signature("(Ljava/lang/Class<TT;>;)V")]
            [LineNumberTable(223)]
            public WithInvoker(java.lang.Class type) : 
                    this(type, null) {
            }
            
            [Signature("(Lcom/daltedor/common/patterns/ListenerInvoker;TT;)Lcom/daltedor/common/patte" +
                "rns/ListenerContainer$ListenerHandle<TT;>;")]
            [LineNumberTable(226)]
            protected internal override ListenerContainer.ListenerHandle addListener(global::com.daltedor.common.patterns.ListenerInvoker invoker, object listener) {
                lock (this) {
                    return base.addListener(invoker, listener);
                }
            }
        }

        // Disposable registration token that holds the container and the listener; disposing it
        // removes that listener. The map keeps one entry per listener, so disposing any handle for
        // a listener that was added twice removes it for both.
        [Signature("<T:Ljava/lang/Object;>Lcom/daltedor/common/DisposableBase;")]
        public class ListenerHandle : com.daltedor.common.DisposableBase
        {
            
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            [Signature("Lcom/daltedor/common/patterns/ListenerContainer<TT;>;")]
            private com.daltedor.common.patterns.ListenerContainer _container;
            
            [Modifiers(Modifiers.Private | Modifiers.Final)]
            [Signature("TT;")]
            private object _listener;
            
            /// <summary>
            /// The third argument is not used.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [Modifiers(Modifiers.Synthetic)]
            [LineNumberTable(189)]
            internal ListenerHandle(com.daltedor.common.patterns.ListenerContainer lc, object obj, com.daltedor.common.patterns.ListenerContainer.ListenerHandle lclh) : 
                        this(lc, obj) {
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [Signature("(Lcom/daltedor/common/patterns/ListenerContainer<TT;>;TT;)V")]
            [LineNumberTable(new byte[] {
                    159, 95, 98, 137, 104, 104})]
            private ListenerHandle(com.daltedor.common.patterns.ListenerContainer container, object listener) : 
                    base() {
                this._container = container;
                this._listener = listener;
            }
            
            /// <summary>
            /// Returns the listener that this handle removes on disposal.
            /// </summary>
            [Signature("()TT;")]
            [LineNumberTable(202)]
            public virtual object getListener() {
                return this._listener;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] {
                    159, 93, 98, 116})]
            protected internal override void disposeInternal() {
                // Goes through removeListener, so its logging and cache reset apply; a listener
                // already removed or cleared leaves the map unchanged.
                this._container.removeListener(this._listener);
            }
        }
        
        // Empty CallerID subclass; getCallerID creates and reuses its instance.
        private sealed class CallerIDImpl : CallerID
        {
            
            internal CallerIDImpl() {
            }
        }
    }
}
