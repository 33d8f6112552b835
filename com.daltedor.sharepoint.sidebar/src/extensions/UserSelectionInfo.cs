/*
 * Wraps one selected user for card display, built either from a profile object or from loose
 * email, SIP, user name, display name and site values. Each getter returns the profile's value
 * when a profile is set; otherwise it falls back to the stored fields or to an empty string.
 * toUserInfo turns the selection into a UserInfo: ProfileUserInfo when a profile exists, and
 * otherwise SiteUserInfo, which reads its identity back through the owner's getters. Equality and
 * hashing use only email and display name, so instances built by different constructors can be
 * equal.
 */
using System;
namespace com.daltedor.sharepoint.sidebar.extensions{
#region Imports

using JTextUtil = com.daltedor.common.JTextUtil;
using UserProfile2 = com.daltedor.contentlibrary.UserProfile2;
using UserProperties = com.daltedor.contentlibrary.UserProperties;
using UserProperty = com.daltedor.contentlibrary.UserProperty;
using UserProfileHelper = com.daltedor.sharepoint.sidebar.social.UserProfileHelper;
using Logger = java.util.logging.Logger;
using Image = org.eclipse.swt.graphics.Image;
#endregion

public class UserSelectionInfo
	: global::java.lang.Object
	, ICardInfo
{
    #region logger
	private static Logger Log;

	static UserSelectionInfo() {
		Log = Logger.getLogger(typeof(global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo).FullName);
    }
    #endregion

        

    #region members
	/// <summary>
	/// When non-null, this profile overrides the string and site fields, which the profile
	/// constructor leaves null.
	/// </summary>
	private global::com.daltedor.contentlibrary.UserProfile2 _profile2 = null;

	private global::System.String _email = null;

	private global::System.String _userName = null;

	private global::System.String _sip = null;

	private global::System.String _displayName = null;

	private global::com.daltedor.contentlibrary.ContentSite _site = null;

	private global::System.String _hookUrl = null;
    #endregion

    #region ctors
	public UserSelectionInfo(global::com.daltedor.contentlibrary.UserProfile2 profile2){
		global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo.Log.fine("UserSelectionInfo ctor with profile");
		_profile2 = profile2;
	}

	/// <summary>
	/// Only the user name is turned from null into an empty string; email, SIP and display name
	/// keep any null they are given. A null site is logged with a null URL.
	/// </summary>
	public UserSelectionInfo(global::System.String email, global::System.String sip, global::System.String userName, global::System.String displayName, global::com.daltedor.contentlibrary.ContentSite site){
		global::System.String siteUrl = site != null ? site.getUrl() : null;
		global::System.String message = JTextUtil.format("UserSelectionInfo ctor email={0} sip={1} title={2} userName={3} siteConfig={4}", new global::System.Object[]{email, sip, displayName, userName, siteUrl});
		global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo.Log.fine(message);
		_email = email;
		_userName = JTextUtil.nullToEmpty(userName);
		_sip = sip;
		_displayName = displayName;
		_site = site;
	}
    #endregion
    
    #region methods

	public virtual void setHookUrl(global::System.String hookUrl){
		_hookUrl = hookUrl;
	}

	/// <summary>
	/// Without a profile, SiteUserInfo receives _site, which is null when the string constructor
	/// was passed null.
	/// </summary>
	public virtual global::com.daltedor.contentlibrary.UserInfo toUserInfo() {
		if (getProfile2() != null) {
			return new UserSelectionInfo.ProfileUserInfo(this, getProfile2());
		}
		return new UserSelectionInfo.SiteUserInfo(this, _site);
	}

	public virtual global::System.String getDisplayName() {
		global::System.String s = _profile2 == null ? _displayName : _profile2.getDisplayName();
		// An empty or null display name falls back to the email: a profile with display name ""
		// and email "a@b" yields "a@b". The result is null when both are missing.
		return !JTextUtil.notEmpty(s) ? getEmail() : s;
	}
	
	public virtual global::System.String getEmail() {
		return _profile2 == null ? _email : _profile2.getEMail();
	}
	
	public virtual global::com.daltedor.contentlibrary.UserProfile2 getProfile2() {
		return _profile2;
	}

	/// <summary>
	/// Null-aware comparison: two nulls count as equal, null against non-null is false, and
	/// otherwise a's equals decides.
	/// </summary>
	private static bool equals(global::System.Object a, global::System.Object b){
		return a == null ? b == null && true : global::java.lang.Object.instancehelper_equals(a, b);
	}
    #endregion
    #region accessors
	/// <summary>
	/// The property set is first turned into a profile by UserProfileHelper, and then the profile
	/// constructor runs, so every getter takes the profile branch.
	/// </summary>
	public UserSelectionInfo(global::com.daltedor.contentlibrary.UserProperties profile) : this(UserProfileHelper.createUserProfile(profile)) {
	}

	public virtual global::org.eclipse.swt.graphics.Image getImage() {
		return null;
	}

	public virtual global::System.String getSipAddress() {
		return _profile2 == null ? _sip : _profile2.getSipAddress();
	}

	public virtual global::System.String getStatus() {
		// Without a profile, status, job title and job title with department return "" rather than
		// null.
		return _profile2 == null ? "" : _profile2.getStatus();
	}

	public virtual global::System.String getJobTitle() {
		return _profile2 == null ? "" : _profile2.getJobTitle();
	}

	public virtual global::System.String getJobTitleAndDepartment() {
		return _profile2 == null ? "" : _profile2.getJobTitleAndDepartment();
	}

	public virtual global::System.String getUserName() {
		return _profile2 == null ? _userName : _profile2.getAccountName();
	}

	public virtual global::System.String getHookUrl() {
		return _hookUrl;
	}

	public virtual global::System.Boolean isOnSocialServer() {
		// Returns false without a profile or when the helper reports the profile is not from a
		// social site. It then returns true as soon as any property source's IsSocial meta
		// property passes JTextUtil.isTrue. An empty source array gives false.
		if (_profile2 == null || !global::com.daltedor.sharepoint.sidebar.social.UserProfileHelper.fromSocialSite(_profile2))
			return false;
		global::com.daltedor.contentlibrary.UserProperties[] upA = _profile2.getPropertySources();
		global::com.daltedor.contentlibrary.UserProperties[] upA0 = upA;
		int len0 = upA0.Length;
		for (int i0 = 0; i0 < len0; i0++) {
			global::com.daltedor.contentlibrary.UserProperties up = upA0[i0];
			global::System.String val = up.getMetaProperty("IsSocial");
			if (global::com.daltedor.common.JTextUtil.isTrue(val))
				return true;
		}
		return false;
	}

	public override global::System.Boolean equals(global::System.Object other){
		if (!(other is global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo))
			return false;
		global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo other0 = (global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo)other;
		// Display name already falls back to email, so a nameless user with email x equals a user
		// whose display name and email are both x.
		if (UserSelectionInfo.equals(this.getEmail(), other0.getEmail()) && UserSelectionInfo.equals(this.getDisplayName(), other0.getDisplayName()))
			return true;
		return false;
	}

	public override global::System.Int32 hashCode(){
		// Hashes the same two values equals compares, which keeps equal instances at equal hash
		// codes.
		return global::com.daltedor.common.JTextUtil.getHashCode(new global::System.Object[]{this.getEmail(), this.getDisplayName()});
	}

	public override global::System.String toString(){
		return getDisplayName();
	}

	public virtual global::System.Boolean ifPersonalControlVisible() {
		return true;
	}
    #endregion

    /// <summary>
    /// Adapts the profile to UserInfo and overrides only the email lookup.
    /// </summary>
    internal class ProfileUserInfo : UserInfoAdapter
    {
	
	internal global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo owner;

	internal ProfileUserInfo(global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo usi, global::com.daltedor.contentlibrary.UserProfile2 p2)
	 : base(p2){
		owner = usi;
	}
	
	public override global::System.String getEmail() {
		global::System.String email = base.getEmail();
		if (email == null) {
			// owner._profile2 is the same profile passed to base by toUserInfo, so a missing email
			// is taken from its AlternateEmail property, cast to a string. The result is null when
			// that property is absent.
			global::com.daltedor.contentlibrary.UserProperty email2 = owner._profile2.getProperty("AlternateEmail");
			return email2 == null ? null : (global::System.String)email2.getValue();
		}
		return email;
	}
}



    /// <summary>
    /// Answers the identity fields through the owner's getters. Department and meta properties are
    /// always null here.
    /// </summary>
    internal class SiteUserInfo : global::com.daltedor.contentlibrary.UserInfo
    {
	
	internal global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo owner;

	internal SiteUserInfo(global::com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo usi, global::com.daltedor.contentlibrary.ContentSite site)
	 : base(site){
		owner = usi;
	}

	public override global::System.String getAccountName() {
		return owner.getUserName();
	}

	public override global::System.String getDepartment() {
		return null;
	}

	public override global::System.String getEmail() {
		return owner.getEmail();
	}

	public override global::System.String getSipAddress() {
		return owner.getSipAddress();
	}

	public override global::System.String getDisplayName() {
		return owner.getDisplayName();
	}

	public override global::System.String getUserLocalId() {
		// The local id is the account name, which is the owner's user name, so it is "" rather
		// than null when the constructor received a null user name.
		return getAccountName();
	}

	public override global::System.String getMetaProperty(global::System.String propName) {
		return null;
	}
}
}
}
