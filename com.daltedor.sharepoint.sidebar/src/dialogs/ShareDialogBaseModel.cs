/*
 * Holds the choices made in a sharing dialog: a sharing scope, an allow-others-to-share flag,
 * notes, an email flag, a contribute flag and an ordered set of sharing assignments keyed by Id.
 * Callers add and remove assignments, then read them back through getShareWithList, which hides
 * all of them while the scope is public. updateSharedWith rewrites the permission and invite flag
 * of every stored entry. isSharingWithExternalUsers and the static isPublicCommunity test
 * assignments by PrincipalType and, for communities, by a communityType property. Subclasses
 * choose the starting scope in their constructors.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using java = global::java;
	using com = global::com;
	using org = global::org;
	using obvaro = global::com.daltedor.obvaro.bridge;
	using swt = global::org.eclipse.swt;
	using sharepoint = global::com.daltedor.sharepoint;
	
	
	public abstract class ShareDialogBaseModel : global::java.lang.Object{
        /// <summary>
        /// These are the values kept in shareOption. setShareOption does not check its argument
        /// against them, so any int is stored as given.
        /// </summary>
        public const int SHARING_OPTION_NO_ONE = 1;
        public const int SHARING_OPTION_PEOPLE_OR_COMMUNITY = 2;
        public const int SHARING_OPTION_PUBLIC = 3;

        /// <summary>
        /// Holds one of the SHARING_OPTION_ values, and the constructor sets it to 1 (no one).
        /// </summary>
        private int shareOption;
        private bool allowOthersToShare;
        private string sharingNotes;
        [Signature("Ljava/util/LinkedHashMap<Ljava/lang/String;Lcom/daltedor/social/ISharingAssignment;>;")]
        private global::java.util.LinkedHashMap shareWhithList;
        private bool everyoneCanContribute;
        private bool sendEmail;

        [global::IKVM.Attributes.LineNumberTable(40)]
        public virtual int getShareOption(){
            return shareOption;
        }

        [global::IKVM.Attributes.LineNumberTable(50)]
        public virtual bool isAllowOthersToShare(){
            return allowOthersToShare;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 126, 97, 67, 104})]
        public virtual void setEveryoneCanContribute(bool everyoneCanContribute){
            this.everyoneCanContribute = everyoneCanContribute;
        }

        [global::IKVM.Attributes.LineNumberTable(70)]
        public virtual string getSharingNotes(){
            return sharingNotes;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] {159, 120, 130, 116})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addUserProfileToShare(global::com.daltedor.social.ISharingAssignment userProfile){
            // An assignment whose Id is already present overwrites the earlier one, so the map
            // holds at most one entry per Id.
            shareWhithList.put(userProfile.Id, userProfile);
        }

        [Signature("()Ljava/util/List<Lcom/daltedor/social/ISharingAssignment;>;")]
        [LineNumberTable(new byte[] {
            159, 117, 130, 103, 106, 127, 1, 51, 137
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual global::java.util.List getShareWithList(){
            // A new list is built on each call, so adding to it or removing from it leaves the map
            // unchanged.
            global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
            // 3 is SHARING_OPTION_PUBLIC. In that scope an empty list is returned, but the map
            // keeps its entries for when the scope changes back. For example, with A and then B
            // added, scope 2 gives [A, B] and scope 3 gives [].
            if (getShareOption() != 3){
                global::java.util.Iterator iterator = shareWhithList.entrySet().iterator();
                while (((global::java.util.Iterator)iterator).hasNext()){
                    global::java.util.Map.Entry entry = (global::java.util.Map.Entry)((global::java.util.Iterator)iterator).next();
                    ((global::java.util.List)arrayList).add((global::com.daltedor.social.ISharingAssignment)entry.getValue());
                }
            }
            return arrayList;
        }

        [LineNumberTable(60)]
        public virtual bool isEveryoneCanContribute()
        {
            return everyoneCanContribute;
        }

        [LineNumberTable(new byte[] { 159, 129, 161, 67, 104 })]
        public virtual void setAllowOthersToShare(bool allowOthersToShare)
        {
            this.allowOthersToShare = allowOthersToShare;
        }

        [LineNumberTable(new byte[] { 159, 124, 162, 104 })]
        public virtual void setSharingNotes(string sharingNotes)
        {
            this.sharingNotes = sharingNotes;
        }

        [LineNumberTable(new byte[] { 159, 119, 162, 116, 147 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeUserProfileToShare(global::com.daltedor.social.ISharingAssignment userProfile)
        {
            // Only the Id is compared, and an assignment that is not in the map is ignored.
            if (shareWhithList.containsKey(userProfile.Id))
                shareWhithList.remove(userProfile.Id);
        }

        [LineNumberTable(new byte[] { 
        159, 113, 130, 106, 125, 31, 1
    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isPublicCommunity(global::com.daltedor.social.ISharingAssignment entry)
        {
            bool flag;
            // Only PrincipalType 3 can qualify, and then communityType must be "public" or
            // "publicInviteOnly". The literal is the receiver of equals, so a null property value
            // gives false instead of an exception.
            if (entry.PrincipalType != 3)
                flag = false;
            else if (!global::java.lang.String.instancehelper_equals("public", ((global::com.daltedor.utils.IPropertiesBase)entry.Properties).getString("communityType")))
                flag = global::java.lang.String.instancehelper_equals("publicInviteOnly", (object) ((global::com.daltedor.utils.IPropertiesBase)entry.Properties).getString("communityType"));
            else
                flag = true;
            return flag;
        }

        [LineNumberTable(new byte[] { 159, 131, 98, 104 })]
        public virtual void setShareOption(int shareOption)
        {
            this.shareOption = shareOption;
        }

        [LineNumberTable(new byte[] { 159, 134, 162, 233, 55, 104, 136, 236, 71 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShareDialogBaseModel()
        {
            // Defaults are an empty list, the no-one scope and resharing allowed. The notes stay
            // null and the other flags stay false until they are set.
            shareWhithList = new global::java.util.LinkedHashMap();
            shareOption = 1;
            allowOthersToShare = true;
        }

        [LineNumberTable(80)]
        public virtual bool getSendEmail()
        {
            return sendEmail;
        }

        [LineNumberTable(new byte[] { 159, 121, 97, 67, 104 })]
        public virtual void setSendEmail(bool sendEmail)
        {
            this.sendEmail = sendEmail;
        }

        [LineNumberTable(new byte[] { 159, 115, 130, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isSharingWithExternalUsers()
        {
            // This tests the filtered list rather than the raw map, so entries hidden by the
            // public scope are not counted.
            return global::com.daltedor.common.collections.JColl.isAny((global::java.lang.Iterable)getShareWithList(), (global::com.daltedor.common.collections.Predicate)new ShareDialogBaseModel.ExternalUserPredicate());
        }

        [LineNumberTable(new byte[] { 
        159, 111, 97, 67, 127, 13, 117, 127, 20, 
        121, 241, 60, 236, 70
    })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void updateSharedWith(int permission, bool invitePeople)
        {
            // The keys are copied to an array first so that entries can be replaced while looping.
            // Because each key already exists, put keeps the original order.
            string[] keys = (string[]) this.shareWhithList.keySet().toArray(new string[0]);
            foreach (string key in keys)
            {
                global::com.daltedor.social.ISharingAssignment sharingAssignment = (global::com.daltedor.social.ISharingAssignment) this.shareWhithList.get(key);
                // The new SharingAssignment copies every field but takes the given permission. The
                // Properties object passed to it then receives PROP_INVITE_PEOPLE as "true" or
                // "false".
                global::com.daltedor.social.SharingAssignment sharingAssignment1 = new global::com.daltedor.social.SharingAssignment(sharingAssignment.Id, sharingAssignment.IdType, sharingAssignment.PrincipalType, permission, sharingAssignment.Title, sharingAssignment.CustomAccessLevel, sharingAssignment.Properties);
                ((global::com.daltedor.social.ISharingAssignment) sharingAssignment1).Properties.setProperty("PROP_INVITE_PEOPLE", (object) global::java.lang.String.valueOf(invitePeople));
                this.shareWhithList.put(key, sharingAssignment1);
            }
        }

        /// <summary>
        /// isSharingWithExternalUsers uses this predicate. The object overload casts its argument
        /// and forwards it to the typed overload, so an argument that is not an ISharingAssignment
        /// throws InvalidCastException.
        /// </summary>
        [Signature("Ljava/lang/Object;Lcom/daltedor/common/collections/Predicate<Lcom/daltedor/social/ISharingAssignment;>;")]
        internal class ExternalUserPredicate : global::java.lang.Object, global::com.daltedor.common.collections.Predicate
        {
            [LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 110 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal ExternalUserPredicate()
            {
            }

            [LineNumberTable(112)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool evaluate(global::com.daltedor.social.ISharingAssignment item)
            {
                return item.PrincipalType == 5;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool evaluate(object obj)
            {
                return evaluate((global::com.daltedor.social.ISharingAssignment)obj);
            }
        }
    }
}
