/*
 * Common base for posts aimed at a specific entity. It keeps the entity's id in _entityId for
 * subclasses' run methods, and it opens the dialog empty because getOldStatus returns null.
 */
using com.daltedor.sharepoint.sidebar.social;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.sidebar.controls;


namespace com.daltedor.sharepoint.sidebar.operations.microblogger
{
	public abstract class PostEntryOperation : PersonalControlOperation
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static new void initializeClass()
		{
		}

		/// <summary>
		/// Id of the target entity: a community id or a user id, depending on the subclass
		/// constructor.
		/// </summary>
		protected internal string _entityId;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PostEntryOperation(IMicroBloggerInfo microBloggerInfo, PersonalControl personalControl, string entityId)
			: base("PostEntryOperation", microBloggerInfo, personalControl)
		{
			_entityId = entityId;
		}

		protected internal override string getOldStatus()
		{
			// Null makes PersonalControlOperation open the dialog without prefilled text.
			return null;
		}

		public override string getAttemptedMessage()
		{
			return "PostEntryOperation Attempted Message";
		}

		public override string getSucceededMessage()
		{
			return "PostEntryOperation Succeeded Message";
		}

		[HideFromJava]
		static PostEntryOperation()
		{
			PersonalControlOperation.initializeClass();
		}
	}
}
