/*
 * Runs a version command supplied by a subclass, resolves the authors of the returned versions
 * into user profiles, and then signals completion. run stores the versions in _updatedVersions and
 * builds a UserProfileSet whose first query is VersionAuthorsQuery. That query reads those stored
 * versions through its back-reference to the operation, so runVersionCommand must finish before
 * the set runs. Callers read the results through getUpdatedVersions and getUserProfileSet once the
 * COMPLETED event fires; before run, both return null. Authors known only by an account name are
 * wrapped in UserNameProperties so they can still be added as profiles.
 */
#pragma warning disable 1699

namespace com.daltedor.sharepoint.sidebar.properties.tabs.versionhistory
{
	using System;
	using System.Runtime.CompilerServices;
	using ContentUserProperties = com.daltedor.contentlibrary.ContentUserProperties;
	using ContentSite = com.daltedor.contentlibrary.ContentSite;
	using Document = com.daltedor.contentlibrary.Document;
	using UserProfile2 = com.daltedor.contentlibrary.UserProfile2;
	using UserProperties = com.daltedor.contentlibrary.UserProperties;
	using UserProperty = com.daltedor.contentlibrary.UserProperty;
	using UserPropertyType = com.daltedor.contentlibrary.UserPropertyType;
	using VersionInfo = com.daltedor.contentlibrary.VersionInfo;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using NotifyingOperation = com.daltedor.sharepoint.sidebar.operations.NotifyingOperation;
	using ResourceProvider = com.daltedor.sharepoint.sidebar.extensions.ResourceProvider;
	using OperationEventType = com.daltedor.sharepoint.sidebar.social.actions.events.OperationEventType;
	using QueryException = com.daltedor.sharepoint.sidebar.social.QueryException;
	using QueryOperator = com.daltedor.sharepoint.sidebar.social.QueryOperator;
	using SocialSiteUserQueryProvider = com.daltedor.sharepoint.sidebar.social.SocialSiteUserQueryProvider;
	using UserProfileQuery = com.daltedor.sharepoint.sidebar.social.UserProfileQuery;
	using UserProfileSet = com.daltedor.sharepoint.sidebar.social.UserProfileSet;
	using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;
	using Utils = com.daltedor.utils.Utils;
	using Shell = org.eclipse.swt.widgets.Shell;
	using IKVM.Attributes;
	using global::java.util;

	public abstract class VersionHistoryOperation : NotifyingOperation
	{
		protected internal SideBarViewPart _sidebar;
		protected internal DocumentItem _document;
		private VersionInfo[] _updatedVersions;
		private UserProfileSet _set;

		/// <summary>
		/// Subclasses supply this, and VersionAuthorsQuery iterates its result, so it must not
		/// return null or the foreach in runQuery throws.
		/// </summary>
		protected internal abstract VersionInfo[] runVersionCommand();

		[LineNumberTable(new byte[] {159, 133, 162, 106, 104, 104})]
		public VersionHistoryOperation(string name, DocumentItem document, SideBarViewPart sidebar) : base(name)
		{
			this._sidebar = sidebar;
			this._document = document;
		}

		[LineNumberTable(46)]
		protected internal Document getDocument()
		{
			return this._document.getDocument();
		}

		[Throws(new string[] {"java.lang.Throwable"})]
		[LineNumberTable(new byte[] {159, 130, 162, 109, 108, 242, 96, 159, 4, 130, 108, 108})]
		protected internal sealed override void run()
		{
			// This must come first, because VersionAuthorsQuery reads _updatedVersions only when
			// the set runs below.
			this._updatedVersions = this.runVersionCommand();
			this._set = new UserProfileSet();
			this._set.addQuery(new VersionAuthorsQuery(this));
			try
			{
				// If the resolver cannot be created, the QueryException is swallowed and the set
				// runs with only the authors query.
				this._set.addQuery(SocialSiteUserQueryProvider.getInstance().createProfileSearchResolver());
			}
			catch (QueryException)
			{
			}

			this._set.runQuery();
			// The event fires only after runQuery returns, so listeners can read both results; an
			// exception from the command or the queries skips it.
			this.fireEvent(OperationEventType.COMPLETED);
		}

		[LineNumberTable(95)]
		public virtual VersionInfo[] getUpdatedVersions()
		{
			return this._updatedVersions;
		}

		[LineNumberTable(100)]
		public virtual UserProfileSet getUserProfileSet()
		{
			return this._set;
		}

		[LineNumberTable(107)]
		protected internal override Shell initShell()
		{
			return this._sidebar.getDialogsShell();
		}

		[LineNumberTable(112)]
		protected internal override string getErrorDetailsMessage(Exception e)
		{
			// The resource provider for this sidebar formats the error with no extra arguments.
			return ResourceProvider.instance(this._sidebar).getErrorMessage(e, null, new object[0]);
		}

		[EnclosingMethod(null, "run", "()V")]
		[SpecialName]
		internal class VersionAuthorsQuery : java.lang.Object, UserProfileQuery
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal VersionHistoryOperation operation;

			[LineNumberTable(new byte[] {159, 142, 98, 232, 116})]
			internal VersionAuthorsQuery(VersionHistoryOperation vho)
			{
				this.operation = vho;
			}

			[LineNumberTable(new byte[] {159, 129, 162, 103, 124, 106, 106, 106, 106, 99, 235, 80, 107, 124, 236, 40, 236, 91})]
			public virtual void runQuery(UserProfile2[] profiles, QueryOperator @operator)
			{
				HashMap hashMap = new HashMap();
				foreach (VersionInfo version in this.operation._updatedVersions)
				{
					// A version with no author object falls back to its account name, and a
					// version with neither is skipped.
					object createdBy = version.getCreatedBy();
					string createdByUserName = version.getCreatedByUserName();
					if (createdBy == null)
					{
						if (JTextUtil.IsNullOrEmpty(createdByUserName))
						{
							continue;
						}
						createdBy = new UserNameProperties(this, createdByUserName);
					}
					// Authors are deduplicated by account name, so several versions by one author
					// add a single profile. When the account name is null the author object itself
					// is the key.
					object authorKey = createdByUserName != null ? (object)createdByUserName : createdBy;
					if (!hashMap.containsKey(authorKey))
					{
						// The cast requires the object from getCreatedBy to implement
						// UserProperties, and UserNameProperties does. Example: three versions by
						// one account add one profile, namely the first version's author object.
						@operator.addProfile((UserProperties)createdBy);
						hashMap.put(authorKey, createdBy);
					}
				}
			}

			/// <summary>
			/// A minimal profile built from an account name alone, standing in when a version has
			/// no author object.
			/// </summary>
			[EnclosingMethod(null, "runQuery", "([Lcom.daltedor.contentlibrary.UserProfile2;Lcom.daltedor.sharepoint.sidebar.social.QueryOperator;)V")]
			[SpecialName]
			[Implements(new string[] {"com.daltedor.contentlibrary.ContentUserProperties"})]
			internal class UserNameProperties : java.lang.Object, ContentUserProperties, UserProperties
			{
				[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
				internal VersionAuthorsQuery query;

				[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
				private string userName;

				[LineNumberTable(new byte[] {159, 142, 98, 239, 125})]
				internal UserNameProperties(VersionAuthorsQuery vho, string str)
				{
					this.query = vho;
					this.userName = str;
				}

				[LineNumberTable(new byte[] {159, 126, 130, 110, 110, 117})]
				public virtual UserProperty getUserProperty(string propName)
				{
					string text = propName;
					// Both names match case-insensitively, so "accountname" also works, and both
					// return the stored name; every other property returns null.
					if (java.lang.String.instancehelper_equalsIgnoreCase("AccountName", text) || java.lang.String.instancehelper_equalsIgnoreCase("DisplayName", text))
					{
						return UserProperty.create(propName, this.userName, UserPropertyType.String);
					}
					return null;
				}

				[LineNumberTable(72)]
				public virtual int getPriority()
				{
					return 0;
				}

				[LineNumberTable(73)]
				public virtual string getMetaProperty(string propName)
				{
					return null;
				}

				[LineNumberTable(74)]
				public virtual object getCreationTime()
				{
					// Returns a fixed date rather than any time taken from the version.
					return Utils.getDateTime(1970, 1, 1, 0, 0, 0);
				}

				[LineNumberTable(75)]
				public virtual ContentSite getSite()
				{
					// The site is reached through the back-references to the operation's document,
					// so every name-only author reports that document's site.
					return this.query.operation._document.getSite();
				}
			}
		}
	}
}
