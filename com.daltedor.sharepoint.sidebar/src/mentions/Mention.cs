/*
 * Represents one mentioned person as a node in a singly linked chain, where the head node is the
 * handle for appending, trimming and counting the whole chain. Each node holds the person, a start
 * index that only its setter changes, and a link to the next node. Two mentions are equal, and
 * hash alike, when their persons have the same Id and Title, regardless of position or link.
 */
using System;
using com.daltedor.social;

namespace com.daltedor.sharepoint.sidebar.mentions
{
	using ISharingAssignment = com.daltedor.social.ISharingAssignment;
	
	public class Mention : java.lang.Object
	{
		/// <summary>
		/// Stays 0 until setStartIndex is called.
		/// </summary>
		private int _startIndex;
		private ISharingAssignment _person;
		/// <summary>
		/// Null marks the tail of the chain.
		/// </summary>
		private Mention _next;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 126, 162, 105, 131})]
		protected internal virtual int countCopies()
		{
			// Counts this node plus every node after it by recursion, so a chain A->B->C gives 1 +
			// 1 + 1 = 3 and a lone node gives 1.
			if (_next == null)
			{
				return 1;
			}
			return 1 + _next.countCopies();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 139, 98, 137, 104})]
		public Mention(ISharingAssignment person)
		{
			this._person = person;
		}

		[IKVM.Attributes.LineNumberTable(20)]
		public virtual ISharingAssignment getMentioned()
		{
			return _person;
		}

		[IKVM.Attributes.LineNumberTable(25)]
		protected internal virtual int getStartIndex()
		{
			return _startIndex;
		}

		[IKVM.Attributes.LineNumberTable(new byte[] {159, 135, 130, 104})]
		protected internal virtual void setStartIndex(int startIndex)
		{
			_startIndex = startIndex;
		}

		[IKVM.Attributes.LineNumberTable(35)]
		protected internal virtual Mention getNext()
		{
			return _next;
		}

		[IKVM.Attributes.LineNumberTable(new byte[] {159, 132, 66, 99, 131, 8, 233, 69, 104})]
		protected internal virtual void add(Mention mention)
		{
			// Walks to the current tail and links the argument there; the argument keeps its own
			// _next, so passing a chain appends all of it.
			Mention last = this;
			while (last._next != null)
			{
				last = last._next;
			}
			last._next = mention;
		}

		[IKVM.Attributes.LineNumberTable(new byte[] {159, 130, 162, 137, 99, 104, 131, 99, 232, 61, 
			233, 70, 136})]
		protected internal virtual void remove()
		{
			// Detaches the tail node; a node with no successor is left as it is, so the head
			// itself is never removed.
			if (_next != null)
			{
				Mention previous = this;
				// For A->B->C this stops with mention at C and previous at B, so B becomes the new
				// tail.
				for (Mention mention = previous._next; mention._next != null; mention = mention._next)
				{
					previous = mention;
				}
				previous._next = null;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(75)]
		protected internal virtual string getTitle()
		{
			return _person.Title;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(80)]
		protected internal virtual string getId()
		{
			return _person.Id;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 121, 162, 99, 125})]
		public override int hashCode()
		{
			// Hashes the person's Id and Title, the same fields that equals compares.
			int prime = 1;
			// A null person or a null field adds 0, so two mentions with null persons hash
			// equally, matching equals.
			prime = 31 * prime + ((_person != null && _person.Id != null) ? java.lang.String.instancehelper_hashCode(_person.Id) : 0);
			prime = 31 * prime + ((_person != null && _person.Title != null) ? java.lang.String.instancehelper_hashCode(_person.Title) : 0);
			return prime;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] {159, 119, 162, 101, 99, 100, 99, 111, 99, 104, 
			105, 105, 131, 127, 28, 99})]
		public override bool equals(object obj)
		{
			if (this == obj)
			    return true;

			if (obj == null)
			    return false;

			// Compares exact runtime types, so an instance of a subclass never equals a plain
			// Mention.
			if (GetType() != obj.GetType())
			    return false;

			Mention other = (Mention)obj;

			// Only the person's Id and Title decide equality; _startIndex and _next are ignored.
			if (_person == null) 
			{
				if (other._person != null)
				    return false;
			} 
			else if (other._person == null || !java.lang.String.instancehelper_equals(_person.Id, other._person.Id) || !java.lang.String.instancehelper_equals(_person.Title, other._person.Title)) 
			{
				return false;
			}

		    return true;
		}
	}
}
