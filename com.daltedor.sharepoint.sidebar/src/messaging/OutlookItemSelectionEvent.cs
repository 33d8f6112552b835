/*
 * Carries one Outlook item selection (conversation index, message id, subject, draft flag,
 * selection count and item type) as both a people-selection event and a JFace selection. The
 * constructor sets the six values, the getters return them, and the class defines no setters.
 * Subclasses supply the selection key and the user resolvers. equals and hashCode both use all six
 * values and ignore the static logger and caller id.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.sharepoint.sidebar.extensions;
using ikvm.@internal;
using java.lang;
using java.util.logging;
using org.eclipse.jface.viewers;

namespace com.daltedor.sharepoint.sidebar.messaging
{
    [Implements(new string[] { "com.daltedor.sharepoint.sidebar.extensions.IPeopleSelectionEvent" })]
    public abstract class OutlookItemSelectionEvent : java.lang.Object, IPeopleSelectionEvent, ISelection
    {
        // Shared by all instances; it is assigned once, in the static constructor.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        private string _conversationIndex;
        private string _messageId;
        private string _subject;
        private bool _isDraftMail;

        // Stored as given with no range check, so zero or a negative count passes through
        // unchanged.
        private int _selectionCount;

        private string _outlookItemType;

        // Each concrete subclass decides what key identifies its selection.
        [HideFromJava]
        public abstract string getSelectionKey();

        [HideFromJava]
        public abstract UserSelectionInfoResolver[] getUserResolvers();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 138, 129, 68, 137, 104, 104, 104, 104, 105, 105 })]
        public OutlookItemSelectionEvent(
            string conversationIndex,
            string messageId, 
            string subject,
            bool isDraftMail, 
            int selectionCount, 
            string outlookItemType)
        {
            // The bool goes through an int and back, so _isDraftMail ends up equal to isDraftMail.
            int flag;
            if (isDraftMail)
                flag = 1;
            else
                flag = 0;

            // No argument is checked, so null strings are stored; hashCode maps a null field to 0.
            _conversationIndex = conversationIndex;
            _messageId = messageId;
            _subject = subject;
            _isDraftMail = (flag != 0);
            _selectionCount = selectionCount;
            _outlookItemType = outlookItemType;
        }

        [LineNumberTable(30)]
        public virtual bool isEmpty()
        {
            // Always false, so ISelection consumers treat every instance as non-empty, even one
            // built with a selection count of 0.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(35)]
        public virtual IPeopleSelectionEvent.SelectionSource getSource()
        {
            // Fixed for every subclass; the event always reports Outlook as its origin.
            return IPeopleSelectionEvent.SelectionSource.Outlook;
        }

        [LineNumberTable(40)]
        public virtual string getConversationIndex()
        {
            return _conversationIndex;
        }
        [LineNumberTable(45)]
        public virtual string getMessageId()
        {
            return _messageId;
        }
        [LineNumberTable(50)]
        public virtual string getSubject()
        {
            return _subject;
        }
        [LineNumberTable(55)]
        public virtual bool getIsDraftMail()
        {
            return _isDraftMail;
        }
        [LineNumberTable(60)]
        public virtual int getSelectionCount()
        {
            return _selectionCount;
        }
        [LineNumberTable(65)]
        public virtual string getOutlookItemType()
        {
            return _outlookItemType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 125, 130, 101, 99, 100, 99, 111, 131, 136,
            116, 116, 116, 111, 111, 247, 58
        })]
        public override bool equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (obj == null)
                return false;
            // Compares exact runtime types, so two different subclasses holding identical values
            // are never equal.
            if (GetType() != obj.GetType())
                return false;

            OutlookItemSelectionEvent other = (OutlookItemSelectionEvent)obj;
            // Checks all six fields, the same ones hashCode uses, so objects that compare equal
            // also hash equal.
            return java.lang.String.instancehelper_equals(other._conversationIndex, _conversationIndex)
                && java.lang.String.instancehelper_equals(other._messageId, _messageId)
                && java.lang.String.instancehelper_equals(other._subject, _subject)
                && other._isDraftMail == _isDraftMail
                && other._selectionCount == _selectionCount
                && java.lang.String.instancehelper_equals(other._outlookItemType, _outlookItemType);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(89)]
        public override int hashCode()
        {
            // Starts at 17 and multiplies by 31 before adding each field. For example, with a null
            // conversation index and a null message id, the result goes from 17 to 527 and then to
            // 16337.
            int result = 17;
            result = 31 * result + (_conversationIndex == null ? 0 : java.lang.String.instancehelper_hashCode(_conversationIndex));
            result = 31 * result + (_messageId == null ? 0 : java.lang.String.instancehelper_hashCode(_messageId));
            result = 31 * result + (_subject == null ? 0 : java.lang.String.instancehelper_hashCode(_subject));
            result = 31 * result + (_isDraftMail ? 1 : 0);
            result = 31 * result + _selectionCount;
            result = 31 * result + (_outlookItemType == null ? 0 : java.lang.String.instancehelper_hashCode(_outlookItemType));
            return result;
        }

        [LineNumberTable(new byte[] { 159, 140, 98, 26 })]
        static OutlookItemSelectionEvent()
        {
            // The logger is named after this class's full name, and building it calls getCallerId,
            // which creates the caller id the first time.
            Log = Logger.getLogger(ClassLiteral<OutlookItemSelectionEvent>.Value.getName(), getCallerId());
        }

        internal static CallerID getCallerId()
        {
            // Created on the first call and returned again on every later call.
            if (callerId == null)
                callerId = new LocalCallerID();
            return callerId;
        }

        [SpecialName]
        private static CallerID callerId;

        // Declares no members; getCallerId uses an instance of this type as the class's CallerID.
        private sealed class LocalCallerID : CallerID
        {
            internal LocalCallerID()
            {
            }
        }
    }
}
