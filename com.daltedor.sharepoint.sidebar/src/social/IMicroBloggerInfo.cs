/*
 * Describes what a micro-blogging action needs from its host: an entity id, a post URI, an updated
 * location, dialog, balloon and tooltip texts, and two flags. The nested Adapter implements every
 * member with a neutral default, so a subclass overrides only the values it actually supplies.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.social
{
	
	public interface IMicroBloggerInfo
	{
		bool shouldDisableAction();
		
		System.String getActionProgressToolTip();
		
		System.String getActionToolTip();
		
		System.String getEntityId();
		
		System.String getUpdatedLocation();
		
		bool showOldComment();
		
		System.String getDialogTitle();
		
		System.String getBalloonTitle();
		
		System.String getPostUri();
		
		/// <summary>
		/// Every string getter here returns null and both flags return false, so callers must cope
		/// with null text when a subclass leaves a member alone.
		/// </summary>
		public class Adapter : java.lang.Object, IMicroBloggerInfo
		{
			[LineNumberTable(16)]
			public Adapter()
			{
				
			}
			
			[LineNumberTable(18)]
			public virtual System.String getActionProgressToolTip()
			{
				return null;
			}
			
			[LineNumberTable(19)]
			public virtual System.String getActionToolTip()
			{
				return null;
			}
			
			[LineNumberTable(20)]
			public virtual System.String getBalloonTitle()
			{
				return null;
			}
			
			[LineNumberTable(21)]
			public virtual System.String getDialogTitle()
			{
				return null;
			}
			
			[LineNumberTable(22)]
			public virtual System.String getEntityId()
			{
				return null;
			}
			
			[LineNumberTable(23)]
			public virtual System.String getPostUri()
			{
				return null;
			}
			
			[LineNumberTable(24)]
			public virtual System.String getUpdatedLocation()
			{
				return null;
			}
			
			[LineNumberTable(25)]
			public virtual bool showOldComment()
			{
				return false;
			}
			
			[LineNumberTable(26)]
			public virtual bool shouldDisableAction()
			{
				return false;
			}
		}
	}
}
