/*
 * Base class for profile-card operations that work with colleagues. The constructor records the
 * given shell, which initShell returns, and reads once whether the site supports following people.
 * onUIStart gets the colleague manager from the social server cache, so _manager is set only after
 * onUIStart has returned true. When the operation fails, onError queues a background job that asks
 * that manager for the colleague list again, then hands the error to the base class.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations
{
	using System;
	using System.Runtime.CompilerServices;
	using ikvm.@internal;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using com.daltedor.common;
	using com.daltedor.sharepoint.sidebar;
	using com.daltedor.sharepoint.sidebar.controls;
	using com.daltedor.sharepoint.sidebar.operations;
	using com.daltedor.sharepoint.sidebar.social;
	using com.daltedor.sharepoint.sidebar.social.cache;
	using org.eclipse.core.runtime.jobs;
	using org.eclipse.swt.widgets;

	public abstract partial class ColleagueOperation : CardOperation {
        /// <summary>
        /// Logger named after this class, created in the static constructor with this class's
        /// caller id.
        /// </summary>
        private static java.util.logging.Logger Log;
		/// <summary>
		/// Stays null until onUIStart finds a social server cache, and the refresh job reads it
		/// later from a background thread.
		/// </summary>
		protected internal ColleaguesManager _manager;
		/// <summary>
		/// Set once in the constructor from whether the site supports following people; subclasses
		/// decide how to use it.
		/// </summary>
		protected internal bool _useFollowNotation;
		private Shell _shell;
        [SpecialName]
        private static CallerID _callerId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        protected internal static void triggerClassInit()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "java.lang.Throwable" })]
        [LineNumberTable(new byte[] { 159, 129, 162, 168, 102, 106 })]
        protected internal override void onError(Exception e)
        {
            // The refresh is scheduled with noThrow set to true and before the base handler runs,
            // so it is queued even if the base handler throws.
            new ColleagueOperation.RefreshColleaguesJob(this, true).schedule();
            base.onError(e);
        }

        [LineNumberTable(new byte[] { 159, 137, 71, 26 })]
        static ColleagueOperation()
        {
            CardOperation.__n3f1040d18b54b1c2cd1e4b5e();
            ColleagueOperation.Log = java.util.logging.Logger.getLogger(ClassLiteral<ColleagueOperation>.Value.getName(), getCallerID());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 66, 107, 108, 104 })]
        public ColleagueOperation(string name, BaseProfileCard profileCard, Shell shell)
            : base(name, profileCard)
        {
            this._useFollowNotation = SiteHelper.isSocialSiteSupportFollowingPeople();
            this._shell = shell;
        }

        [LineNumberTable((ushort)35)]
        protected internal override Shell initShell()
        {
            return this._shell;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 132, 66, 105, 131, 103, 100, 118, 163, 109 })]
        protected internal override bool onUIStart()
        {
            // When the base start fails, the method returns before the server cache is read.
            if (!base.onUIStart())
            {
                return false;
            }
            UserProfilesCache socialServerCache = UserProfileHelper.getSocialServerCache();
            // A null cache means no social server is available, so the user sees an error box on
            // this operation's shell and the operation does not start.
            if (socialServerCache == null)
            {
                JUIUtil.openErrorMessageBox(com.daltedor.sharepoint.social.profile.Messages.OperationFailed, com.daltedor.sharepoint.social.profile.Messages.FailedToConnectToSocialServer, base.getShell());
                return false;
            }
            // Reached only on success, so a true result always leaves _manager set.
            this._manager = socialServerCache.getColleaguesManager();
            return true;
        }

        internal static CallerID getCallerID()
        {
            if (_callerId == null)
            {
                _callerId = new ColleagueOperation.ColleagueOperationCallerID();
            }
            return _callerId;
        }

        [SpecialName]
        [EnclosingMethod(null, "onError", "(Ljava.lang.Throwable;)V")]
        internal partial class RefreshColleaguesJob : SecondJob
        {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal ColleagueOperation operation;

            internal RefreshColleaguesJob(ColleagueOperation operation, bool noThrow)
                : base(noThrow)
            {
                this.operation = operation;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public static void triggerClassInit()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 128, 98, 115 })]
            protected internal override void run()
            {
                // Passes true to getColleagues and does not keep the returned value.
                this.operation._manager.getColleagues(true);
            }

            [HideFromJava]
            static RefreshColleaguesJob()
            {
                SecondJob.__n3f1040d18b54b1c2cd1e4b5e();
            }
        }

        /// <summary>
        /// Empty subclass whose single instance identifies this class when the static constructor
        /// creates the logger.
        /// </summary>
        private sealed class ColleagueOperationCallerID : CallerID
        {
            internal ColleagueOperationCallerID()
            {
            }
        }
	}
}
