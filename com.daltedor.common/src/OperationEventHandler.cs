/*
 * Defines callbacks fired around an operation's lifecycle: picking the next operation, start,
 * error, cancel and end. Adapter forwards each callback to an optional next handler set with
 * setNext, so handlers can be linked into a chain. A subclass overrides only the callbacks it
 * needs and can call the base version to pass the event along.
 */
using System;
using java.lang;
using com.daltedor.contentlibrary;
using com.daltedor.utils;

namespace com.daltedor.common
{
	
	public interface OperationEventHandler
	{
		
		OperationBase onGetNextOperation(OperationBase ob);
		
		void  onStart(OperationBase ob);
		
		bool onError(OperationBase ob, System.Exception t);
		
		bool onCancel(OperationBase ob, org.eclipse.core.runtime.OperationCanceledException oce);
		
		void  onEnd(OperationBase ob);
		
		void  setNext(OperationEventHandler oeh);
		
		OperationEventHandler getNext();
		
		public class Adapter:java.lang.Object, OperationEventHandler
		{
			public Adapter():base()
			{
				_next = null;
			}
			
			public virtual bool onCancel(OperationBase op, org.eclipse.core.runtime.OperationCanceledException e)
			{
				// An error or cancel counts as handled when the next handler returns true; with no
				// next handler the result is false, and onGetNextOperation returns null.
				if (_next != null && _next.onCancel(op, e))
					return true;
				return false;
			}
			public virtual OperationBase onGetNextOperation(OperationBase op)
			{
				return _next == null?null:_next.onGetNextOperation(op);
			}
			public virtual void  setNext(OperationEventHandler next)
			{
				_next = next;
			}
			public virtual OperationEventHandler getNext()
			{
				return _next;
			}
			public virtual void  onEnd(OperationBase op)
			{
				if (_next != null)
					_next.onEnd(op);
			}
			public virtual bool onError(OperationBase op, System.Exception e)
			{
				if (_next != null && _next.onError(op, e))
					return true;
				return false;
			}
			public virtual void  onStart(OperationBase op)
			{
				if (_next != null)
					_next.onStart(op);
			}
			private OperationEventHandler _next;
		}
	}
}
