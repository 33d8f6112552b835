using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.swt.@internal.ole.win32;

namespace com.daltedor.common.win32.mapi
{
    /// <summary>
    /// Properties are read by hex tag strings or full names through the base class. Recipients and
    /// attachments come from sub-storages whose names start with the prefixes below.
    /// </summary>
    public class Message : MapiObject, IMessage
    {
        private static /*final*/ Logger Log = Logger.getLogger(Class.forName("com.daltedor.common.win32.mapi.Message" ).getName());

        /// <summary>
        /// The file extension for ms mail messages.
        /// </summary>
        public const string MESSAGE_FILE_EXTENSION = ".msg";

        // This is the position where the actual properties start in the properties storage
        private const int PROPERTIES_STREAM_HEADER_TOP = 32;
        // The following storage prefix is appended by MS to all storages containing
        // attachment files.
        private const string ATTACH_STORAGE_PREFIX = "__attach_version1.0_#";
        // and this is the prefix of storages containing recipient info.
        private const string RECIP_STORAGE_PREFIX = "__recip_version1.0_#";

        // PR_IMPORTANCE (http://msdn.microsoft.com/en-us/library/cc842333.aspx)
        private const string PR_IMPORTANCE = "0017";
        // PR_PRIORITY (http://msdn.microsoft.com/en-us/library/cc815866.aspx)
        private const string PR_PRIORITY = "0026";

        // PR_SENSITIVITY (http://msdn.microsoft.com/en-us/library/cc818404.aspx)
        private const string PR_SENSITIVITY = "0036";
        // PR_SUBJECT (http://msdn.microsoft.com/en-us/library/cc815668.aspx)
        private const string PR_SUBJECT_W = "0037";
        // PR_CLIENT_SUBMIT_TIME (http://msdn.microsoft.com/en-us/library/cc418372.aspx)
        private const string PR_CLIENT_SUBMIT_TIME = "0039";

        // PR_REPLY_RECIPIENT_NAMES (http://msdn.microsoft.com/en-us/library/cc979833.aspx)
        private const string PR_REPLY_RECIPIENT_NAMES = "0050";

        private const string PR_MESSAGE_DELIVERY_TIME = "0E06";
        private const string PR_BODY_W = "1000"; // PR_BODY

        // PR_RTF_COMPRESSED - http://msdn.microsoft.com/en-us/library/ee159713.aspx 
        private const string PR_RTF_COMPRESSED = "1009";

        // PR_INTERNET_REFERENCES - http://msdn.microsoft.com/en-us/library/cc980006.aspx
        private const string PR_INTERNET_REFERENCES = "1039";

        // PR_IN_REPLY_TO_ID - http://msdn.microsoft.com/en-us/library/cc765494.aspx
        private const string PR_IN_REPLY_TO = "1042";

        // PR_CREATION_TIME (http://msdn.microsoft.com/en-us/library/cc839804.aspx)
        private const string PR_CREATION_TIME = "3007";
        // PR_LAST_MODIFICATION_TIME (http://msdn.microsoft.com/en-us/library/cc842324.aspx)
        private const string PR_LAST_MODIFICATION_TIME = "3008";

        // PR_SENDER_NAME (http://msdn.microsoft.com/en-us/library/cc765665.aspx)
        private const string PR_SENDER_NAME = "0C1A";
        // PR_SENDER_EMAIL_ADDRESS (http://msdn.microsoft.com/en-us/library/cc765747.aspx)
        private const string PR_SENDER_EMAIL_ADDRESS = "0C1F";
        // PR_SENDER_SMTP_ADDRESS (http://msdn.microsoft.com/en-us/library/cc821587.aspx)
        private const string PR_SENDER_SMTP_ADDRESS = "5D01";

        // PR_HASATTACH (http://msdn.microsoft.com/en-us/library/cc765529.aspx)
        private const string PR_HASATTACH = "0E1B";

        // PR_SENDER_ADDRTYPE (http://msdn.microsoft.com/en-us/library/cc979850.aspx)
        private const string PR_SENDER_ADDRTYPE = "0C1E";

        // PR_INTERNET_MESSAGE_ID (http://msdn.microsoft.com/en-us/library/cc765472.aspx)
        private const string PR_INTERNET_MESSAGE_ID = "1035";

        // PR_CONVERSATION_TOPIC (http://msdn.microsoft.com/en-us/library/cc839651.aspx)
        private const string PR_CONVERSATION_TOPIC = "0070";

        // PR_CONVERSATION_ID (http://msdn.microsoft.com/en-us/library/cc765451.aspx)
        private const string PR_CONVERSATION_ID = "3013";

        // PR_CONVERSATION_INDEX_TRACKING (http://msdn.microsoft.com/en-us/library/cc765568.aspx)
        private const string PR_CONVERSATION_INDEX_TRACKING = "3016";

        // PR_CONVERSATION_INDEX (http://msdn.microsoft.com/en-us/library/cc765519.aspx)
        private const string PR_CONVERSATION_INDEX = "0071";

        // PR_MSG_EDITOR_FORMAT. (http://msdn.microsoft.com/en-us/library/cc765665.aspx)
        private const string PR_MSG_EDITOR_FORMAT = "5909";

        // PR_BODY_FORMAT (http://msdn.microsoft.com/en-us/library/cc765596.aspx).
        private const string PR_BODY_FORMAT = "FA49";

        // PR_MESSAGE_CLASS (http://msdn.microsoft.com/en-us/library/cc839892.aspx).
        private const string PR_MESSAGE_CLASS = "001A";

        /// <summary>
        /// Displayed importance for High.
        /// </summary>
        private const string importanceHigh = "High";

        /// <summary>
        /// Displayed importance for Normal.
        /// </summary>
        private const string importanceNorm = "Normal";

        /// <summary>
        /// Displayed importance for Low.
        /// </summary>
        private const string importanceLow = "Low";

        /// <summary>
        /// Displayed importance for Unrecognized and empty.
        /// </summary>
        private const string importanceUnk = "Unrecognized";

        private const int IMPORTANCE_HIGH = 2;
        private const int IMPORTANCE_NORM = 1;
        private const int IMPORTANCE_LOW  = 0;

        /// <summary>
        /// Displayed sensitivity for Normal.
        /// </summary>
        private const string sensitivityNormal = "Normal";
        /// <summary>
        /// Displayed sensitivity for Personal.
        /// </summary>
        private const string sensitivityPersonal = "Personal";
        /// <summary>
        /// Displayed sensitivity for Private.
        /// </summary>
        private const string sensitivityPrivate = "Private";
        /// <summary>
        /// Displayed sensitivity for Confidential.
        /// </summary>
        private const string sensitivityConfidential = "Confidential";

        /// <summary>
        /// Sensitivity value for normal.
        /// </summary>
        private const int sensitivityNormalValue = 0;
        /// <summary>
        /// Sensitivity value for personal.
        /// </summary>
        private const int sensitivityPersonalValue = 1;
        /// <summary>
        /// Sensitivity value for private.
        /// </summary>
        private const int sensitivityPrivateValue = 2;
        /// <summary>
        /// Sensitivity value for confidential.
        /// </summary>
        private const int sensitivityConfidentialValue = 3;

        /// <summary>
        /// DocPlus body format enumeration (The MsgEditorFormat property.).
        /// </summary>
        public const int olFormatHTML = 2;
        /// <summary>
        /// Compare getMsgEditorFormat results against these values.
        /// </summary>
        public const int olFormatPlain = 1;
        public const int olFormatRichText = 3;
        public const int olFormatUnspecified = 0;

        /// <summary>
        /// Named string properties are looked up by their full name. This one is checked before the
        /// older name below.
        /// </summary>
        public const string PR_SharePointLocation = "http://schemas.microsoft.com/mapi/string/{30dd5043-d605-45b1-bbd4-c85ac5b6c46a}/SharePointLocation";

        public const string PR_OldSharePointLocation = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/SharePointLocation";

        /// <summary>
        /// A cache for the message recipients.
        /// </summary>
        private Set/*<IRecipient>*/ _recipients;

        /// <summary>
        /// The name to the "saving target" to save to.
        /// </summary>
        private readonly string _storageFilePath;

        /// <summary>
        /// A cache for the message attachments.
        /// </summary>
        private List/*<Attachment>*/ _attachments;
        private string _cachedSenderEmailAddress;
        private string[] _extraProerties;

        public virtual string getExtraProperty(string propName)
        {
            // The array is read as flat name/value pairs: names at even indexes, each value right
            // after its name. It must have even length, or a trailing name with no value overruns.
            // The first matching name wins, and a null array or no match gives null.
            for (int i = 0; _extraProerties != null && i < _extraProerties.Length; i+=2)
                if (String.instancehelper_equals(propName, _extraProerties[i]))
                    return _extraProerties[i + 1];
            return null;
        }

        public virtual string getSenderAddressType() {
            // Once a non-empty address has been set through setSenderEmailAddress, the type is
            // reported as SMTP whatever the stored property says. isResolved depends on this.
            return !JTextUtil.IsNullOrEmpty(_cachedSenderEmailAddress)? 
                "SMTP"
                : getMapiPropertyString(PR_SENDER_ADDRTYPE);
        }

        public virtual string getSenderEmailAddress() {
            // Lookup order is the set address, then the SMTP address property, then the plain
            // sender address property. Empty strings fall through to the next source.
            if (JTextUtil.notEmpty(_cachedSenderEmailAddress)) {
                return _cachedSenderEmailAddress;
            }

            var senderAddress = getSenderSmtpAddress();

            if (JTextUtil.IsNullOrEmpty(senderAddress)) {
                senderAddress = getMapiPropertyString(PR_SENDER_EMAIL_ADDRESS);
            }
            return senderAddress;
        }

        private string getSenderSmtpAddress() {
            return getMapiPropertyString(PR_SENDER_SMTP_ADDRESS);
        }

        /// <summary>
        /// Return the recipients of the given type, separated by semicolons.
        /// </summary>
        ///  <returns>The recipients of the given type.</returns>
        private string getRecipientsEmails(RecipientType wantedType)
        {
            StringBuilder sbRecipients = new StringBuilder();
            // Call only after loadStorage has filled the recipient set.
            for (Iterator itRecipients = _recipients.iterator(); itRecipients.hasNext();)
            {
                IRecipient rec = (IRecipient)itRecipients.next();

                if (rec.getRecipientType() == wantedType)
                {
                    // Each recipient is written through its string form. The trailing separator is
                    // removed below, so two matches give "a;b" and none gives an empty string.
                    sbRecipients.append(rec).append(";");
                }
            }

            if (sbRecipients.length() > 0)
                sbRecipients.deleteCharAt(sbRecipients.length() - 1);

            return sbRecipients.toString();
        }

        /// <summary>
        /// Check if all the attachments are hidden.
        /// </summary>
        private bool allAttachmentsAreHidden()
        {
            // An empty list returns true.
            for (Iterator itAttachments = _attachments.iterator(); itAttachments.hasNext();)
            {
                Attachment Att = (Attachment)itAttachments.next();
                if (!Att.isHidden()) return false;
            }
            return true;
        }

        private bool getConversationIndexTracking() {
            return getMapiPropertyBoolean(PR_CONVERSATION_INDEX_TRACKING);
        }

        public virtual string getConversationIndex() {
            try {
                string retVal = "";
                // A missing property gives an empty string. An exception is logged and also gives
                // an empty string, so callers cannot tell the two apart.
                byte[] valData = getMapiPropertyBytes(PR_CONVERSATION_INDEX);
                if (valData != null)
                    retVal = JTextUtil.convertByteArrayToString(valData);
                return retVal;
            } catch (System.Exception ex) {
                Log.log(Level.SEVERE,"Exception caught while getting conversation index.", ex);
                return "";
            }
        }

        public virtual string getConversationTopic() {
            return getMapiPropertyString(PR_CONVERSATION_TOPIC);
        }
    
        public Message(string storageFilePath)
            : base(storageFilePath)
        {
            _storageFilePath = storageFilePath;
        }
        protected internal override void loadStorage(IStorage storage)
        {
            Log.fine("Reading message");
            base.loadStorage(storage);

            // Insertion order is kept. A recipient equal to one already added is dropped by the
            // set.
            _recipients = new LinkedHashSet();
            _attachments = new ArrayList();
            HashMap attachments = new HashMap();
            HashMap recipients = new HashMap();

            for (Iterator itStgs = _subStorages.iterator(); itStgs.hasNext(); )
            {
                string stgId = (string)itStgs.next();

                if (String.instancehelper_startsWith(stgId, RECIP_STORAGE_PREFIX))
                {
                    IStorage recipStorage = (IStorage)getMapiProperty(stgId);
                    if (recipStorage != null)
                    {
                        recipients.put(stgId, new Recipient(recipStorage));
                    }
                    
                } else if (String.instancehelper_startsWith(stgId, ATTACH_STORAGE_PREFIX))
                {
                    IStorage attStorage = (IStorage)getMapiProperty(stgId);
                    if (attStorage != null)
                    {
                        attachments.put(stgId, new Attachment(attStorage));
                    }
                }
            }
            // The maps are keyed by storage name. Sorting the keys makes recipients and
            // attachments come out in lexicographic storage-name order rather than hash order.
            // Both lists are rebuilt on every load, and storages that yield null are skipped.
            TreeSet recipientsKeys = new TreeSet(recipients.keySet());
            for (Iterator iterator = recipientsKeys.iterator(); iterator.hasNext(); )
            {
                string sKey = (string)iterator.next();
                _recipients.add((IRecipient)recipients.get(sKey));
            }
            TreeSet attachmentKeys = new TreeSet(attachments.keySet());
            for (Iterator iterator = attachmentKeys.iterator(); iterator.hasNext();)
            {
                string sKey = (string)iterator.next();
                _attachments.add((Attachment)attachments.get(sKey));
            }
        }

        public virtual string getStorageFilePath()
        {
            return _storageFilePath;
        }
        
        public virtual int getImportance()
        {
            return getMapiPropertyInt32(PR_IMPORTANCE);
        }

        public static string getImportanceAsText(int importance) 
        {
            // Values other than 2, 1 and 0 map to "Unrecognized", including any value returned for
            // a missing property.
            if (importance == IMPORTANCE_HIGH)
                return importanceHigh;
            else if (importance == IMPORTANCE_NORM)
                return importanceNorm;
            else if (importance == IMPORTANCE_LOW)
                return importanceLow;
            return importanceUnk;
        }

        public static string getSensitivityAsText(int sensitivity)
        {
            // Values outside 0 to 3 return an empty string rather than a label.
            if (sensitivity == sensitivityNormalValue)
                return sensitivityNormal;
            if (sensitivity == sensitivityPersonalValue)
                return sensitivityPersonal;
            if (sensitivity == sensitivityPrivateValue)
                return sensitivityPrivate;
            if (sensitivity == sensitivityConfidentialValue)
                return sensitivityConfidential;
            return "";
        }

        public virtual int getPriority()
        {
            return getMapiPropertyInt32(PR_PRIORITY);
        }
    
        public virtual int getSensitivity()
        {
            return getMapiPropertyInt32(PR_SENSITIVITY);
        }

        public virtual string getSubject()
        {
            return getMapiPropertyString(PR_SUBJECT_W);
        }

        public virtual Date getClientSubmitTime()
        {
            return getMapiPropertyDate(PR_CLIENT_SUBMIT_TIME);
        }
    
        public virtual string getReplyRecipientNames()
        {
            return getMapiPropertyString(PR_REPLY_RECIPIENT_NAMES);
        }

        public virtual Date getDeliveryTime()
        {
            return getMapiPropertyDate(PR_MESSAGE_DELIVERY_TIME);
        }

        public virtual string getBody()
        {
            return getMapiPropertyString(PR_BODY_W);
        }

        public virtual string getRtf() {
            return "";
        }
  
        public virtual string getHtml()
        {
            return getExtraProperty("http://schemas.microsoft.com/mapi/proptag/0x10130102");
        }
    
        public virtual string getReferences()
        {
            return getMapiPropertyString(PR_INTERNET_REFERENCES);
        }
        public virtual string getInReplyTo()
        {
            return getMapiPropertyString(PR_IN_REPLY_TO);
        }

        public virtual Date getCreationTime()
        {
            return getMapiPropertyDate(PR_CREATION_TIME);
        }

        public virtual Date getLastModificationTime()
        {
            return getMapiPropertyDate(PR_LAST_MODIFICATION_TIME);
        }

        /// <summary>
        /// Returns the message sender name and email.
        /// </summary>
        /// <returns>Sender's name (and email).</returns>
        public virtual string getFrom()
        {
            getSenderAddressType();

            string sSenderEmail = null;
            sSenderEmail = getSenderEmailAddress();
            string sSenderName = getMapiPropertyString(PR_SENDER_NAME);

            // The address is appended only when it is non-empty, does not start with "/", and
            // contains "@". If it equals the name ignoring case, only the name is returned.
            // Otherwise the result is the name followed by the address in angle brackets. The name
            // alone may be null.
            bool email = !JTextUtil.IsNullOrEmpty(sSenderEmail) && String.instancehelper_startsWith(sSenderEmail, "/")==false && String.instancehelper_contains(sSenderEmail, "@");
            bool theSame = String.instancehelper_equalsIgnoreCase(sSenderName, sSenderEmail); 

            return (email && !theSame)? JTextUtil.format("{0} <{1}>" , new object[] { sSenderName , sSenderEmail }) : sSenderName;
        }

        public virtual void setExtraProperties(string[] extProperties) 
        {
            // The array reference is kept as given, so later changes by the caller show up in
            // getExtraProperty.
            _extraProerties = extProperties;
        }

        /// <summary>
        /// A non-empty value here overrides both stored sender addresses and forces the address
        /// type to SMTP.
        /// </summary>
        public virtual void setSenderEmailAddress(string emailAddress) 
        {
            _cachedSenderEmailAddress = emailAddress;
        }

        /// <summary>
        /// Returns a list of the message recipients (the ones with a type of "to").
        /// </summary>
        /// <returns>A list of the message recipients (the ones with a type of "to").</returns>
        public virtual string getTo()
        {
            return getRecipientsEmails(RecipientType.To);
        }

        /// <summary>
        /// Returns a list of the message recipients (the ones with a type of "cc").
        /// </summary>
        /// <returns>A list of the message recipients (the ones with a type of "cc").</returns>
        public virtual string getCC()
        {
            return getRecipientsEmails(RecipientType.CC);
        }

        /// <summary>
        /// Returns a list of the message recipients (the ones with a type of "bcc").
        /// </summary>
        /// <returns>A list of the message recipients (the ones with a type of "bcc").</returns>
        public virtual string getBCC()
        {
            return getRecipientsEmails(RecipientType.BCC);
        }

        /// <summary>
        /// Check if this message has attachments (counting or not on the hidden attachments).
        /// </summary>
        /// <param name="includeHidden">Should we take hidden attachments into account?</param>
        /// <returns>
        /// True if we have attachments, false if there are no attachments
        /// (or only hidden ones if includeHidden is false). 
        /// </returns>
        public virtual bool getHasAttachments(bool includeHidden)
        {
            // The stored has-attachments flag is checked first; if it is false, the attachment
            // list is never looked at.
            if (getMapiPropertyBoolean(PR_HASATTACH))
            {
                // With includeHidden false, the extra property must read as false and at least one
                // attachment must be visible. An empty attachment list counts as all hidden, so
                // the result is then false even when the stored flag is true.
                if (includeHidden || (JTextUtil.isFalse(getExtraProperty("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B")) 
                    && !allAttachmentsAreHidden()))
                    return true;
            }
            return false;
        }
    
        /// <summary>
        /// Return a list of all the attachments for this message.
        /// </summary>
        ///  <returns>A list of all the attachments for this message.</returns>
        public virtual List/*<Attachment>*/ getAttachments()
        {
            // This is the internal list itself, so changes made by callers change this message's
            // attachments.
            return _attachments;
        }

        /// <summary>
        /// Return a list of all the recipents for this message. 
        /// </summary>
        ///  <returns>A list of all the recipients for this message.</returns>
        public virtual Iterable/*<IRecipient>*/ getRecipients()
        {
            // Read-only view over the live set; it reflects a later reload.
            return Collections.unmodifiableCollection(_recipients);
        }

        public virtual string getCategories()
        {
            return getExtraProperty("http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/cetegory/0x0000001F");
        }

    	/**
    	 * Compute the Conversation ID according to:
    	 * http://msdn.microsoft.com/en-us/library/cc425994.aspx.
    	 * This method should not be used instead of PR_CONVERSATION_ID
    	 * but can be used as a backup tool while PR_CONVERSATION_ID is not available.
    	 * @return the conversation ID in hex.
    	 */
    	public virtual string getConversationId() {
    		// Any exception leaves the result empty, so callers get an empty string rather than an
    		// error.
    		string retVal = "";
    		try {
    			byte[] valData = getMapiPropertyBytes(PR_CONVERSATION_INDEX);
                // Assuming two characters per byte in the converted string, characters 12 to 44
                // are bytes 6 through 21, so at least 22 bytes are required before taking that
                // slice. The first byte must be 1 and tracking must be on; otherwise the ID is
                // derived from the topic instead.
                if (getConversationIndexTracking() && valData != null && valData.Length >= 22 && ((sbyte)valData[0] == 1))
    				retVal = String.instancehelper_substring(getConversationIndex(), 12, 44);
    			else 
    			{
    				// The topic is upper-cased and capped at 255 characters before hashing, so
    				// topics that differ only in case, or only after the 255th character, give the
    				// same ID. A null topic lands in the catch block and the result stays empty.
    				string conversationTopic = JTextUtil.toUpper(getConversationTopic());
    				if (String.instancehelper_length(conversationTopic) >255) conversationTopic = String.instancehelper_substring(conversationTopic, 0, 255);
    				java.security.MessageDigest md5 = java.security.MessageDigest.getInstance("MD5");
    				if (md5 != null)
    				{
    					byte[] md5Data = md5.digest(String.instancehelper_getBytes(conversationTopic));
    					retVal = JTextUtil.convertByteArrayToString(md5Data);
    				}
    			}
    		} catch (System.Exception ex) {
    			Log.log(Level.SEVERE, "Exception caught while getting conversation id.", ex);
    		}
    		return retVal;
    	}

     	/**
    	 * Tells us the message body format. "HTML", "Plain text", "RTF" or "Unspecified".
    	 * Unspecified type is used when we don't want to override the message's MsgEditorFormat prop.
    	 * @return Message body format in our enumaration reference values.
    	 */
    	public virtual int getMsgEditorFormat() {
    		return getMapiPropertyInt32(PR_MSG_EDITOR_FORMAT);
		}

    	/**
    	 * Tells us the message's final body format before file storing. "HTML", "Plain text" or "RTF".
    	 * @return Message body format.
    	 */
    	public virtual int getBodyFormat() {
    		return getMapiPropertyInt32(PR_BODY_FORMAT);
    	}

    	/**
    	 * Tells us out message unique ID.
    	 * @return Message unique ID for this message.
    	 */
    	public virtual string getMessageID() {
    		return getMapiPropertyString(PR_INTERNET_MESSAGE_ID);
        }
        /*!
        * \method   getSavedSharepointLocation 
        * \category Mapi Utilities
        * \brief    This function returns emails's saved sharePoint location   
        * \param    void
        * \return     
        * \note     void
        *
        */
        public virtual string getSavedSharepointLocation()
        {
            // Locations are tried in a fixed order: the newer named property, the older named
            // property, the extra property, then a plain string property. The first non-empty
            // value wins.
            string outString= getMapiPropertyString(PR_SharePointLocation);
            if (JTextUtil.IsNullOrEmpty(outString))
            {
                outString = getMapiPropertyString(PR_OldSharePointLocation);
            }
            if (JTextUtil.IsNullOrEmpty(outString))
            {
                outString = getExtraProperty("harmon.ie.saved-location");
            }
            if (JTextUtil.IsNullOrEmpty(outString))
            {
                //PT_STRING
                outString = getMapiPropertyString("SharePointLocation");
            }
            return outString;

        }


        /// <summary>
        /// Check if the recipients are resolved.
        /// </summary>
        /// <returns>True if the recipients are resolved, false if not.</returns>
        public virtual bool isResolved()
        {
            // The sender must report SMTP first. After that every recipient must be resolved, so a
            // message with an SMTP sender and no recipients counts as resolved.
            string senderAddressType = getSenderAddressType();
            if (!String.instancehelper_equals("SMTP", senderAddressType))
            {
                return false;
            }
            Iterator recipsIter = _recipients.iterator();
            while (recipsIter.hasNext())
            {
                IRecipient rec = (IRecipient) recipsIter.next();
                if (!rec.isResolved())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The base class skips this many bytes before the first property entry in the properties
        /// stream.
        /// </summary>
        protected internal override int getPropHeaderSize() {
            return PROPERTIES_STREAM_HEADER_TOP;
        }

        public virtual string getMessageClass()
        {
        	return this.getMapiPropertyString(PR_MESSAGE_CLASS);
        }
    }
}
