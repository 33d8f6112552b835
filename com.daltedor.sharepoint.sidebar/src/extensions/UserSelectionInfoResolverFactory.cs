/*
 * Turns a user reference into a UserSelectionInfo: a UserInfo, the modified-by, created-by or
 * checked-out user of an item, or an email and user name pair. The static factory methods choose a
 * concrete resolver, and every resolver shares one base class. The base's resolve calls the
 * subclass's resolveInternal, then stores the resolved display name in a static, lock-guarded
 * cache under the resolver's title key. getTemporaryTitle reads that cache and falls back to the
 * unresolved title, and a social server change clears it. Server profiles are merged with a
 * contact from the global MailProvider when an email is known.
 */
using System;
using System.Collections.Generic;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.adapters;
using com.daltedor.sharepoint.sidebar.providers.mail;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.view;
using com.daltedor.utils;
using org.eclipse.core.runtime;
using SocialServerTracker = com.daltedor.sharepoint.sidebar.social.SocialServerTracker;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class UserSelectionInfoResolverFactory
	{
		public static UserSelectionInfoResolver createUserInfoResolver(UserInfo userInfo)
		{
			return new UserInfoResolver(userInfo);
		}

		public static UserSelectionInfoResolver createModifiedByResolver(ViewItem item)
		{
			return new ModifiedByResolver(item);
		}

		public static UserSelectionInfoResolver createCreatedByResolver(ViewItem item)
		{
			return new CreatedByResolver(item);
		}

		public static UserSelectionInfoResolver createCheckedOutToResolver(DocumentItem item)
		{
			return new CheckedOutToResolver(item);
		}

		public static UserSelectionInfoResolver createProfileResolver(string email, string orgName, string userName, bool resolveByEmail)
		{
			return new ProfileResolver(email, orgName, userName, resolveByEmail);
		}

		public abstract class BaseSelectionInfoResolver : UserSelectionInfoResolver
		{
			/// <summary>
			/// Shared by every resolver instance. Keys are a title key alone and the title key
			/// followed by the email. Every read, write and clear locks on the dictionary itself.
			/// </summary>
			private static readonly IDictionary<string, string> TitleToDisplayName = new Dictionary<string, string>();

			static BaseSelectionInfoResolver()
			{
				// A static constructor runs once per type, so the clearing listener is registered
				// a single time however many resolvers are created.
				SocialServerTracker.addListener(new SocialServerListenerAnonymousInnerClassHelper());
			}


			private class SocialServerListenerAnonymousInnerClassHelper : SocialServerListener.Adapter
			{
				public SocialServerListenerAnonymousInnerClassHelper()
				{
				}

				public override void onSocialServerChange(IProperties prms)
				{
					lock (TitleToDisplayName)
					{
						TitleToDisplayName.Clear();
					}
				}
			}

			protected internal abstract UserSelectionInfo resolveInternal(IProgressMonitor ipm);

			protected internal abstract string getUnresolvedTitle();

			private readonly MailProvider _mailProvider;
			private UserSelectionInfo _resolvedUser;

			protected internal BaseSelectionInfoResolver()
			{
				// Looked up once per instance and may be null. mergeWithMailProfile and
				// resolveMail both check it before use.
				_mailProvider = (MailProvider) IServiceRegistry.instance.getGlobalService(typeof(MailProvider));
			}

			/// <summary>
			/// The cache is written only when the resolved user has a non-empty display name and
			/// the title key is not null. A null email becomes empty, so with no email both cache
			/// entries share one key. For example, title key "ann" and email "a@x" store entries
			/// under "ann" and "anna@x".
			/// </summary>
			public virtual UserSelectionInfo resolve(IProgressMonitor monitor)
			{
				_resolvedUser = resolveInternal(monitor);

				if (_resolvedUser != null && JTextUtil.notEmpty(_resolvedUser.getDisplayName()))
				{
					string titleKey = getTitleKey();
					string email = JTextUtil.nullToEmpty(_resolvedUser.getEmail());
					string displayName = _resolvedUser.getDisplayName();
					lock (TitleToDisplayName)
					{
						if (titleKey != null)
						{
							TitleToDisplayName[titleKey] = displayName;
							TitleToDisplayName[titleKey + email] = displayName;
						}
					}
				}
				return _resolvedUser;
			}

			protected internal virtual string getTitleKey()
			{
				return getUnresolvedTitle();
			}

			/// <summary>
			/// Only the bare title key is looked up. Until some resolver with the same key has
			/// resolved, or after a social server change has cleared the cache, the unresolved
			/// title is returned, which may itself be null.
			/// </summary>
			public virtual string getTemporaryTitle()
			{
				string key = getTitleKey();
				string result = null;
				lock (TitleToDisplayName)
				{
					if (key != null)
					{
						TitleToDisplayName.TryGetValue(key, out result);
					}
				}
				return result == null ? getUnresolvedTitle() : result;
			}

			/// <summary>
			/// With no email or no mail provider, the SharePoint profile comes back unchanged.
			/// Otherwise the contact found by email is merged into it.
			/// </summary>
			protected internal virtual UserProfile2 mergeWithMailProfile(UserProfile2 spProfile)
			{
				string email = spProfile.getEMail();
				if (JTextUtil.IsNullOrEmpty(email) || _mailProvider == null)
				{
					return spProfile;
				}
				UserProfile2 contact = _mailProvider.getContact(email);

				return UserProfile2.merge(spProfile, contact);
			}

			protected internal virtual UserProfile2 resolveMail(string email)
			{
				if (JTextUtil.IsNullOrEmpty(email) || _mailProvider == null)
				{
					return null;
				}
				return _mailProvider.getContact(email);
			}

			/// <summary>
			/// Two resolvers are equal when their temporary titles match, so resolvers of different
			/// kinds for the same user compare equal.
			/// </summary>
			public override bool Equals(object other)
			{
				if (other == null || !(other is BaseSelectionInfoResolver))
				{
					return false;
				}

				//compare the names
				return getTemporaryTitle().Equals(((BaseSelectionInfoResolver) other).getTemporaryTitle());
			}

			public override int GetHashCode()
			{
				return getTemporaryTitle().GetHashCode();
			}

		}

		/// <summary>
		/// Reads its user from a ViewItem through getUserInfo, with getUserDisplayName as a
		/// plain-text fallback when no UserInfo is present.
		/// </summary>
		private abstract class ItemResolver : BaseSelectionInfoResolver
		{
			protected internal readonly ViewItem _item;

			public ItemResolver(ViewItem item)
			{
				_item = item;
			}

			/// <summary>
			/// With no UserInfo, this returns null if there is no title at all. Otherwise it builds
			/// a placeholder that uses the unresolved title for two fields and the item's site.
			/// </summary>
			protected internal override UserSelectionInfo resolveInternal(IProgressMonitor monitor)
			{
				var userInfo = getUserInfo();
				if (userInfo == null)
				{
					if (JTextUtil.IsNullOrEmpty(getUnresolvedTitle()))
					{
						return null;
					}
					else
					{
						return new UserSelectionInfo(null, null, getUnresolvedTitle(), getUnresolvedTitle(), _item.getSite());
					}
				}
				return new UserSelectionInfo(mergeWithMailProfile(UserProfileHelper.resolveFullProfile(userInfo)));
			}

			protected internal abstract UserInfo getUserInfo();

			protected internal abstract string getUserDisplayName();

			/// <summary>
			/// Prefers the UserInfo display name and uses the plain display-name string only when
			/// the item has no UserInfo.
			/// </summary>
			protected internal override string getUnresolvedTitle()
			{
				var userInfoResult = getUserInfo();
				return userInfoResult == null? getUserDisplayName(): userInfoResult.getDisplayName();
			}
		}

		private class ModifiedByResolver : ItemResolver
		{
			public ModifiedByResolver(ViewItem item) : base(item)
			{
			}

			protected internal override UserInfo getUserInfo()
			{
				// Any item that is not a DocumentItem is cast to FolderItem. Any other ViewItem
				// type throws InvalidCastException here and in the other accessors.
				return _item is DocumentItem? ((DocumentItem) _item).getModifiedByInfo(): ((FolderItem) _item).getModifiedByInfo();
			}

			protected internal override string getUserDisplayName()
			{
				return _item is DocumentItem? ((DocumentItem) _item).getModifiedBy(): ((FolderItem) _item).getModifiedBy();
			}
		}

		private class CreatedByResolver : ItemResolver
		{
			public CreatedByResolver(ViewItem item) : base(item)
			{
			}

			protected internal override UserInfo getUserInfo()
			{
				return _item is DocumentItem? ((DocumentItem) _item).getCreatedByInfo(): ((FolderItem) _item).getCreatedByInfo();
			}

			protected internal override string getUserDisplayName()
			{
				return _item is DocumentItem? ((DocumentItem) _item).getCreatedBy(): ((FolderItem) _item).getCreatedBy();
			}

		}

		private class CheckedOutToResolver : ItemResolver
		{
			/// <summary>
			/// The constructor accepts only a DocumentItem, which is what makes the casts in both
			/// accessors hold.
			/// </summary>
			public CheckedOutToResolver(DocumentItem item) : base(item)
			{
			}

			protected internal override UserInfo getUserInfo()
			{
				return ((DocumentItem) _item).getCheckedOutUserInfo();
			}

			protected internal override string getUserDisplayName()
			{
				return ((DocumentItem) _item).getCheckedOutUser();
			}

		}

		private class UserInfoResolver : BaseSelectionInfoResolver
		{
			private readonly UserInfo _userInfo;

			public UserInfoResolver(UserInfo userInfo)
			{
				_userInfo = userInfo;
			}

			protected internal override string getUnresolvedTitle()
			{
				return _userInfo.getDisplayName();
			}

			/// <summary>
			/// Always returns a resolved profile and never a placeholder, unlike the item-based
			/// resolvers.
			/// </summary>
			protected internal override UserSelectionInfo resolveInternal(IProgressMonitor monitor)
			{
				return new UserSelectionInfo(mergeWithMailProfile(UserProfileHelper.resolveFullProfile(_userInfo)));
			}
		}

		private class ProfileResolver : BaseSelectionInfoResolver
		{
			private readonly string _email;
			private readonly string _userName;
			private readonly string _orgName;
			private readonly bool _resolveByEmail;

			public ProfileResolver(string email, string orgName, string userName, bool resolveByEmail)
			{
				_email = email;
				_userName = userName;
				_orgName = orgName;
				_resolveByEmail = resolveByEmail;
			}

			/// <summary>
			/// Null-tolerant comparison: two nulls are equal, and a null never equals a non-null
			/// value.
			/// </summary>
			private bool equals(object o1, object o2)
			{
				return o1 == null ? (o2 == null) : o1.Equals(o2);
			}

			protected internal override string getUnresolvedTitle()
			{
				// The user name is used when it is not empty; otherwise the email is used.
				return (!JTextUtil.IsNullOrEmpty(_userName))? _userName: _email;
			}

			protected internal override string getTitleKey()
			{
				// Concatenating never yields null, because a null email adds nothing. This means
				// resolve always caches for this resolver, e.g. user "ann" with email "a@x" gives
				// key "anna@x".
				return JTextUtil.nullToEmpty(_userName) + _email;
			}

			/// <summary>
			/// resolveByEmail chooses whether the server profile is looked up by email or by user
			/// name. When neither lookup finds a profile, a mail contact is tried, and when that
			/// also fails a placeholder is built from the constructor arguments.
			/// </summary>
			protected internal override UserSelectionInfo resolveInternal(IProgressMonitor monitor)
			{
				UserProfile2 profile = null;

				if (_resolveByEmail)
				{
					profile = UserProfileHelper.getProfileByEmail(_email);
				}
				else
				{
					profile = UserProfileHelper.getProfileByUserName(_userName, false);
				}

				if (profile != null)
				{
					profile = mergeWithMailProfile(profile);
					return new UserSelectionInfo(profile);
				}
				else
				{
					profile = resolveMail(_email);
					if (profile != null)
					{
						return new UserSelectionInfo(profile);
					}
				}
				return new UserSelectionInfo(_email, null, _orgName, _userName, null);
			}

			/// <summary>
			/// Only the email and user name are compared; the organisation name and the lookup mode
			/// are ignored.
			/// </summary>
			public override bool Equals(object other)
			{
				if (other == null || !(other is ProfileResolver))
				{
					return false;
				}
				return equals(_email, ((ProfileResolver) other)._email) && equals(_userName, ((ProfileResolver) other)._userName);
			}

			public override int GetHashCode()
			{
				return getTemporaryTitle().GetHashCode();
			}

		}
	}

}
