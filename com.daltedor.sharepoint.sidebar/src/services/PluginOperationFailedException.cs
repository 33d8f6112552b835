/*
 * Signals a failed plugin operation, carrying the plugin's name alongside the message and cause
 * that the constructor passes to ServiceOperationFailedException; getPluginName returns that name.
 */
using System;

namespace com.daltedor.sharepoint.sidebar.services
{
	using System.Runtime.Serialization;
	
	using IKVM.Attributes;
	
	[Serializable]
	public class PluginOperationFailedException : ServiceOperationFailedException
	{
		/// <summary>
		/// Set only by the three-argument constructor and never checked, so it holds whatever the
		/// caller passed, null included.
		/// </summary>
		private string _pluginName;
		
		[LineNumberTable(15)]
		public virtual string getPluginName()
		{
			return this._pluginName;
		}
		
		[LineNumberTable(new byte[] { 159, 140, 98, 107, 104 })]
		public PluginOperationFailedException(string message, string pluginName, Exception t)
			: base(message, t)
		{
			this._pluginName = pluginName;
		}
		
		[HideFromJava]
		protected PluginOperationFailedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
