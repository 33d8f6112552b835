/*
 * Holds the four strings that describe one feed source a view can show, plus a mutable dirty flag.
 * The four strings are a display name, a key, a feed name and a message for an empty feed. They
 * are set once in the constructor and only read back through the getters. After construction,
 * setDirty is the only way to change the object's state. ViewHistoryItem uses a choice's getName
 * as its breadcrumb title when a choice is given.
 */
using System;
namespace com.daltedor.sharepoint.sidebar.externaltabs.views
{
	/// <summary>
	/// Describes a particular Feed view source.
	/// </summary>
	public class FeedChoice : global::java.lang.Object
	{
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 162, 137, 104, 104, 104, 105 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FeedChoice(string name, string key, string feedName, string emptyMessage)
		{
            // Each argument is stored exactly as passed and nothing is checked, so any of the four
            // may be null and its getter then returns null.
            _name = name;
            _key = key;
            _feedName =  feedName ;
            _emptyMessage = emptyMessage;
		}
		
		[global::IKVM.Attributes.LineNumberTable(21)]
		public virtual string getName()
		{
			return _name;
		}
		
		[global::IKVM.Attributes.LineNumberTable(26)]
		public virtual string getKey()
		{
			return _key;
		}
		
		[global::IKVM.Attributes.LineNumberTable(31)]
		public virtual string getFeedName()
		{
			return _feedName;
		}
		
		[global::IKVM.Attributes.LineNumberTable(36)]
		public virtual string getEmptyMessage()
		{
			return _emptyMessage;
		}
		
		[global::IKVM.Attributes.LineNumberTable(41)]
		public virtual bool isDirty()
		{
			return _isDirty;
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 131, 129, 67, 104 })]
		public virtual void setDirty(bool isDirty)
		{
            _isDirty = isDirty;
		}
		
		private string _name;
		
		private string _key;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string _feedName;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private string _emptyMessage;
		
		/// <summary>
		/// Starts false because the constructor never sets it; only setDirty changes it afterwards,
		/// and nothing in this class resets it.
		/// </summary>
		private bool _isDirty;
	}
}
