/*
 * Wraps one user activity as a repeater row and gives it value equality, so two items holding
 * equal activities count as the same row. isTopLevel tells root activities from replies by whether
 * a parent id is present.
 */
using System;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using IKVM.Runtime;
using java.beans;
using com.daltedor.common;
using java.util;
using Obvaro.SDK.Social.Internal;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.repeater{
    
    
    public class UserActivityRepeaterItem : java.lang.Object, RepeaterItem, PropertyChangeListener, EventListener {
        
        private readonly IUserActivity _userActivity;
        
        public virtual IUserActivity getActivity() {
            return _userActivity;
        }
        
        public virtual bool isTopLevel() {
            // A null activity counts as top level, as does any activity whose parent id is null.
            if (_userActivity != null && (_userActivity.getParentId() != null)) {
                return false;
            }
            return true;
        }
        
        public UserActivityRepeaterItem(IUserActivity userActivity) {
            this._userActivity = userActivity;
        }
        
        public override bool equals(object obj) {
            if (this == obj) {
                return true;
            }
            // The exact runtime types must match, so an instance of a subclass never equals a
            // plain item.
            if (((object)obj == null) || (!(GetType().Equals(obj.GetType())))) {
                return false;
            }
            UserActivityRepeaterItem other = ((UserActivityRepeaterItem)(obj));
            return JTextUtil.nullEquals(_userActivity, other._userActivity);
        }
        
        public virtual void propertyChange(PropertyChangeEvent e) {
        }
        
        public override int hashCode() {
            int hashCode = 1;
            // Starts at 1 and mixes in the activity's hash with a factor of 31. A null activity
            // yields 31, and any other activity yields 31 plus its GetHashCode.
            hashCode = ((31 * hashCode) + ((_userActivity != null) ? _userActivity.GetHashCode() : 0));
            return hashCode;
        }
        
        public override string toString() {
            return ((_userActivity == null) ? "null" : _userActivity.ToString());
        }
    }
}
