/*
 * Carries the location of a dragged or copied item (site URL, library id, folder path, item name,
 * document flag, move flag) and ties it to static state shared across the process. Static weak
 * maps give each SWT Clipboard a Long key, so an instance can later find and clear that clipboard
 * without keeping it reachable. A static list plus a counter form the current state: startNewState
 * empties the list and increments the counter. Each new instance records the counter value at
 * construction, so comparing getStateKey with getCurrentStateKey shows whether it belongs to the
 * live state.
 */
using System;


#pragma warning disable 1591

namespace com.daltedor.common
{
	/// <summary>
	/// <para>Java class com.daltedor.common.InternalDnDData</para>
	/// 
	/// <para>This object of this class is used to pass some information via Clipboard and add it to the state in the middle of
	/// Drag And Drop operation so the target "document provider" will generate correct staging area 
	/// after drop event.</para>
	/// </summary>
	[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
	[global::System.Serializable]
	public class InternalDnDData : global::java.lang.Object
		, java.io.Serializable.__Interface
		, global::System.Runtime.Serialization.ISerializable
	{
		
		private const long serialVersionUID = 1L;
		
		// Clipboard to Long key; weak keys let a discarded clipboard drop out of the map.
		private static global::java.util.WeakHashMap _clipboard2Long;
		
		// Key back to clipboard, with values wrapped in WeakReference so this map does not hold
		// the clipboard reachable either.
		private static global::java.util.WeakHashMap _long2Clipboard;
		
		// Next key to hand out; the post-increment in the constructor gives the first clipboard 0
		// and the next 1.
		private static long _lastValue;
		
		[global::IKVM.Attributes.Signature("Ljava/util/List<Ljava/lang/Object;>;")]
		private static global::java.util.List _currentState;
		
		// State generation; starts at 0 and changes only in startNewState.
		private static long _currentStateKey;
		
		private string _siteUrl;
		
		private string _libraryId;
		
		private string _folderPath;
		
		private string _itemName;
		
		private bool _isDocument;
		
		private bool _move;
		
		private object _clipboardKey;
		
		private long _stateKey;
		
		static InternalDnDData()
		{
			{
				_clipboard2Long = new global::java.util.WeakHashMap();
				_long2Clipboard = new global::java.util.WeakHashMap();
				_currentState = new global::java.util.ArrayList();
			}
		}
		
		public InternalDnDData(string siteUrl, string libraryId, string folderPath, string itemName, bool isDocument, bool move, global::org.eclipse.swt.dnd.Clipboard clipboard)
		{
			int isDocument_1 = isDocument ? 1 : 0, move_1 = move ? 1 : 0;
			global::com.daltedor.common.InternalDnDData _this = this;
			{
				_siteUrl = siteUrl;
				_libraryId = libraryId;
				_folderPath = folderPath;
				_itemName = itemName;
				_isDocument = isDocument_1 != 0;
				_move = move_1 != 0;
				// Records the generation now; after a later startNewState this value no longer
				// equals getCurrentStateKey.
				_stateKey = _currentStateKey;
				// Reuses an existing key so every instance built with the same clipboard shares
				// it, e.g. two objects on one clipboard both get key 0 and a second clipboard gets
				// key 1.
				_clipboardKey = _clipboard2Long.get((object)clipboard);
				if (_clipboardKey == null)
				{
					_this._clipboardKey = global::java.lang.Long.valueOf(_lastValue++);
					_clipboard2Long.put(clipboard, _clipboardKey);
					_long2Clipboard.put(_clipboardKey, new global::System.WeakReference((object)clipboard));
				}
			}
		}
		
		/// <summary>
		/// Key is used while inserting to the current state
		/// </summary>
		public virtual long getStateKey()
		{
			return _stateKey;
		}
		
		/// <summary>
		/// For determining is state is actual in runtime
		/// </summary>
		public static long getCurrentStateKey()
		{
			return _currentStateKey;
		}
		
		/// <summary>
		/// Call it for reseting the current state
		/// </summary>
		public static void startNewState()
		{
			// Dropping the items and then incrementing marks every earlier instance as stale, e.g.
			// key 3 becomes 4.
			_currentState.clear();
			_currentStateKey++;
		}
		
		public static void addToState(object item)
		{
			_currentState.add(item);
		}
		
		public static object[] getCurrentState()
		{
			// Returns a new array, so later addToState calls do not change a copy already
			// returned.
			return _currentState.toArray(new object[0]);
		}
		
		public virtual string getSiteUrl()
		{
			return _siteUrl;
		}
		
		public virtual string getLibraryId()
		{
			return _libraryId;
		}
		
		public virtual string getFolderPath()
		{
			return _folderPath;
		}
		
		public virtual string getItemName()
		{
			return _itemName;
		}
		
		public virtual bool isDocument()
		{
			return _isDocument;
		}
		
		public virtual bool isSameLocation(global::com.daltedor.contentlibrary.ContentNode folder)
		{
			// All three of site URL, library id and folder path must match ignoring case; any one
			// differing gives false.
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(((global::com.daltedor.contentlibrary.ContentNode)folder.getSite()).getUrl(), _siteUrl) 
					&& global::java.lang.String.instancehelper_equalsIgnoreCase(((global::com.daltedor.contentlibrary.ContentNode)folder.getLibrary()).getId(), _libraryId) 
					&& global::java.lang.String.instancehelper_equalsIgnoreCase(folder.getPath(), _folderPath))
				return true;
			return false;
		}
		
		/// <summary>
		/// Is this a move or copy operation?
		/// </summary>
		public virtual bool isCutOperation()
		{
			return _move;
		}
		
		public virtual void setCutOperation()
		{
			_move = true;
		}
		
		/// <summary>
		/// Clears the copy-cut information and current state which can cause problems if they aren't wiped.
		/// </summary>
		public virtual void clearClipboard()
		{
			// If the key was never registered or the clipboard was collected, clipRef or its
			// Target is null and only the state list is cleared.
			global::System.WeakReference clipRef = (global::System.WeakReference)_long2Clipboard.get(_clipboardKey);
			global::org.eclipse.swt.dnd.Clipboard swtClip = clipRef == null ? null : (global::org.eclipse.swt.dnd.Clipboard)clipRef.Target;
			if (swtClip != null)
				swtClip.clearContents();
			
			// This empties the shared list for all instances but leaves _currentStateKey
			// unchanged, so existing instances still count as current.
			_currentState.clear();
		}
		
		#region Explicit Interface Implementation
		
		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(global::com.daltedor.common.InternalDnDData _this)
		{
			global::java.io.Serializable __temp = default(global::java.io.Serializable);
			__temp.__n419d09ce27d40ccf8a2fb2a7 = _this;
			return __temp;
		}
		
		#endregion
		#region Dynamic Helpers
		
		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// Writes this instance's fields; the static maps, list and counter are not part of the
			// data.
			ikvm.@internal.Serialization.writeObject((object)this, info);
		}
		
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}
		
		#endregion
		#region Constructors
		
		[global::IKVM.Attributes.HideFromJava]
		protected InternalDnDData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// Restores the fields written by GetObjectData.
			ikvm.@internal.Serialization.readObject((object)this, info);
		}
		
		#endregion
	}
}
