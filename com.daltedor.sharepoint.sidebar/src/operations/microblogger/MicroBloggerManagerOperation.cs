/*
 * Base for operations that use the social server's microblogger manager from a shell given at
 * construction. onUIStart first runs the inherited start, then gets the manager from the user
 * profiles cache and stores it in _manager. Subclasses use _manager in run and when firing events,
 * so they call this start first and stop if it returns false.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.social;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using org.eclipse.swt.widgets;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using com.daltedor.utils;


namespace com.daltedor.sharepoint.sidebar.operations.microblogger
{
	public abstract class MicroBloggerManagerOperation : SocialOperation
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal static void initializeClass()
		{
		}

		protected internal IMicroBloggerInfo _microBloggerInfo;

		private Shell _shell;

		protected internal MicroBloggerManager _manager;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MicroBloggerManagerOperation(string name, IMicroBloggerInfo microBloggerInfo, Shell shell)
			: base(name)
		{
			_microBloggerInfo = microBloggerInfo;
			_shell = shell;
		}

		protected internal override Shell initShell()
		{
			// Returns the shell from the constructor.
			return _shell;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool onUIStart()
		{
			if (!base.onUIStart())
			{
				return false;
			}
			UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
			// Without a cache an error box is shown and the start is refused, which leaves
			// _manager unset.
			if (socialServerCache == null)
			{
				JUIUtil.openErrorMessageBox(Messages.NotifyingOperation_OperationFailed, Messages.MicroBloggerManagerOperation_FailedToConnectToSocialServer, getShell());
				return false;
			}
			_manager = socialServerCache.getMicroBloggerManager();
			return true;
		}

		[HideFromJava]
		static MicroBloggerManagerOperation()
		{
			SocialOperation.ClassInit();
		}
	}
}
