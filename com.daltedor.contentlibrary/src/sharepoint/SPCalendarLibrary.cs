/*
 * Exposes a SharePoint calendar list as a calendar library: reading events, expanding recurring
 * series into instances, and creating, changing and deleting events and attachments. Reads go
 * through a CalendarLibrarySegment, which resynchronises with the server unless the cache is
 * requested and then filters cached items by date range. Writes build a Hashtable of field values,
 * turn it into a new, update or delete query, send it through UpdateListItems and check the
 * CamlResponse with throwIfNeeded. Deleting one occurrence of a series does not remove anything:
 * it adds a RECURRING_DELETED item that getExpandedCalendarItems later uses to hide that
 * occurrence. SPConnectionInfo reports the site URL, credentials, user and cookies of the site's
 * connection.
 */
using System;
using System.Collections;

using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary.sharepoint.calendar;

namespace com.daltedor.contentlibrary.sharepoint
{
	class SPCalendarLibrary : SPLibrary, CalendarLibrary
	{
        /// <summary>
        /// Segment that holds this library's synchronised items; every read and every existence
        /// check before a write goes through it.
        /// </summary>
        private readonly CalendarLibrarySegment _synchronizer;

		public SPCalendarLibrary( string id, SPSite site, string sitePrefix, string listName, string description, string path, 
			string serverTemplate, string baseType, ulong flags ) : 
			base(id, site, sitePrefix, listName, description, path, serverTemplate, baseType, flags)
		{
			// The segment is built from this library, so it is created last, once the base
			// constructor has run.
			_synchronizer = new CalendarLibrarySegment(this);
		}

        #region CalendarLibrary ........................................................................

        /// <summary>
        /// Defaults to a fresh server sync rather than the cache.
        /// </summary>
        public CalendarItem[] getCalendarItems( DateTime from, DateTime to ) 
		{
			return getCalendarItems(from, to, false);
		}

		public CalendarItem[] getCalendarItems( DateTime from, DateTime to, bool useCach ) 
		{
            return _synchronizer.getItems(from, to, useCach);
		}
		
		/// <summary>
		/// Wraps SharePoint failures in a content-library exception; other exception types pass
		/// through unchanged.
		/// </summary>
		public CalendarItem[] getExpandedCalendarItems( DateTime from, DateTime to ) 
		{
            try
            {
                return getExpandedCalendarItems(from, to, false);
            }
            catch(SharePointException e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
		}

        /// <summary>
        /// Returns an absolute link by joining the site URL, a slash and the path the Lists service
        /// returns. Any SharePointException from the upload is reported as a maximum-request-length
        /// error for this file name, whatever its real cause.
        /// </summary>
        public string AddAttachment(string itemID, string fileName, byte[] content)
        {
            try
            {
                string result = getConnection(true).Lists.AddAttachment(getId(), itemID, fileName, content);
                return getSite().getUrl() + "/" + result;
            }
            catch (SharePointException e)
            {
                throw ContentLibraryError.MaximumRequestLengthExceeded.create(fileName, e);
            }
        }

        public void DeleteAttachment(string itemID, string attachmentURL)
        {
             getConnection(true).Lists.DeleteAttachment(getId(), itemID, attachmentURL);
        }

        /// <summary>
        /// Two passes over the items in range. The first collects the occurrences that deleted or
        /// exception items replace, keyed by master series ID. The second keeps non-recurring
        /// items, drops RECURRING_DELETED markers, and expands each series into instances within
        /// the window, skipping any instance whose local start matches a collected occurrence.
        /// </summary>
        public CalendarItem[] getExpandedCalendarItems( DateTime from, DateTime to, bool useCach ) 
		{
			// Create list of deleted recurrence
			Hashtable _deletedRecurrences = new Hashtable();
			// Both passes share this one array, so the sync (or cache read) happens only once.
			CalendarItem[] _items = getCalendarItems(from, to, useCach);
			foreach(CalendarItem item in _items) 
			{
                // Exception items go into the same table as deleted ones because an exception
                // replaces the original occurrence; without this, the edited instance and the
                // generated one would both be shown.
                if (item.getEventType() == EventType.RECURRING_DELETED ||
                    item.getEventType() == EventType.RECURRING_EXCEPTION)
					addDeletedRecurrence(item.getMasterSeriesItemID(), item.getRecurrencyID().ToLocalTime(), _deletedRecurrences); 
			}

			ArrayList _calendarItemArr = new ArrayList();

			foreach(CalendarItem item in _items) 
			{
				if(!item.isRecurrent()) 
				{
					// Don't add recurring deleted
					if(!(item.getEventType() == EventType.RECURRING_DELETED)) 
						_calendarItemArr.Add(item);
				}
				else 
				{
					// Instances carry their parent series, which is how they are matched against
					// the deleted-recurrence table below.
					CalendarItem[] _expended = item.expandInstances(from, to);
					foreach(CalendarItem te in _expended) 
					{
						// Both sides are converted with ToLocalTime, and the match must be exact
						// to the tick. For example, an exception with recurrence ID 09:00 hides
						// the instance that starts at 09:00, but not one at 09:00:01.
						if(!isDeletedRecurrence(te.getParentItem().getId(), te.getEventDate().ToLocalTime(), _deletedRecurrences)) 
							_calendarItemArr.Add(te);
					}
				}
			}

			return (CalendarItem[])_calendarItemArr.ToArray(typeof(CalendarItem));
		}

		/// <summary>
		/// Keeps a list of times per master series ID, creating the list on first use. Duplicate
		/// times are stored again, which does no harm because lookups only test whether a time is
		/// present.
		/// </summary>
		private static void addDeletedRecurrence(String parentID, DateTime timeDeleted, Hashtable _deletedRecurrences) 
		{
			ArrayList _exceptions = (ArrayList) _deletedRecurrences[parentID];
			if(_exceptions == null) 
			{
				_exceptions = new ArrayList();
				_deletedRecurrences[parentID] = _exceptions;
			}
			_exceptions.Add(timeDeleted);
		}

		/// <summary>
		/// Returns false when the series has no deletions; otherwise scans its list with
		/// DateTime.Equals, which compares ticks only and ignores Kind.
		/// </summary>
		private static bool isDeletedRecurrence(String parentID, DateTime eventDate, Hashtable _deletedRecurrences) 
		{
            if (_deletedRecurrences[parentID] == null) return false;
			foreach(DateTime dt in ((ArrayList)_deletedRecurrences[parentID])) 
				if(dt.Equals(eventDate)) return true;

			return false;
		}

		/// <summary>
		/// Always syncs with the server first, so callers get current data. Returns null when the
		/// ID is not among the synchronised items.
		/// </summary>
		public CalendarItem getCalendarItemByID( String id ) 
		{
            try
            {
                return _synchronizer.getByID(id, false);
            }
            catch (System.Net.WebException e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
			catch(SharePointException e) 
			{
				throw SPUtils.createContentLibraryException(e);
			}
		}

		#endregion
		
        public DateTime getLastSyncTime()
        {
           return this._synchronizer.GetLastSyncTime();
        }

		/// <summary>
		/// Reads from the segment without a server round trip, so the result may be stale.
		/// </summary>
		internal CalendarItem getItemFromCache(String id) 
		{
			return _synchronizer.getByID(id, true);
		}
        /// <summary>
        /// Adds the library's UTC offset in minutes (from getUtcOffset) and then this machine's
        /// offset for that time. For example, with getUtcOffset() at -60 and the machine at UTC+2,
        /// 10:00 becomes 11:00.
        /// </summary>
        internal DateTime localizeToClient(DateTime serverTime)
        {
            TimeSpan utcOffsetServer = System.TimeZone.CurrentTimeZone.GetUtcOffset(serverTime);
            return serverTime.AddMinutes(this.getUtcOffset()).AddMinutes(utcOffsetServer.TotalMinutes);
        }

        /// <summary>
        /// The exact inverse of localizeToClient: subtracts the machine's offset for the given time
        /// and then the library offset. Near a daylight-saving change the two directions can pick
        /// different machine offsets.
        /// </summary>
        internal DateTime localizeToServer(DateTime clientTime)
        {
            TimeSpan utcOffsetClient = System.TimeZone.CurrentTimeZone.GetUtcOffset(clientTime);
            return clientTime.AddMinutes(-1 * utcOffsetClient.TotalMinutes).AddMinutes(-1 * this.getUtcOffset());
        }	

        /// <summary>
        /// Tells the base class to send metadata changes through updateDocMetadata below rather
        /// than its own path.
        /// </summary>
        public override bool useWebServiceToUpdateMetadata
        {
            get { return true; }
        }

         /// <summary>
         /// Optimistic concurrency check: reloads the item from the server and refuses the update
         /// if the local copy's Modified time is older than the server's. Returns false for
         /// non-calendar nodes or for items that no longer exist.
         /// </summary>
         public override bool updateDocMetadata(ContentNode node, Hashtable newVals)
         {
               
            CalendarItem item = node as CalendarItem;
            if(item == null) return false;

            CalendarItem serverCopy = getCalendarItemByID(item.getId());  //force reload

            if (serverCopy == null) return false;

            if ((DateTime)item.getModified() < (DateTime)serverCopy.getModified()) throw new ContentLibraryException(Properties.ErrorMessages.ConflictingUpdate);

            com.daltedor.utils.log.Logger.Debug("SPCalendraLibrary.updateDocMetadata({0})", item.getId());
            // This writes into the caller's table, and Hashtable.Add throws if the ID key is
            // already there.
            newVals.Add(SPCalendarItem.ID_KEY, item.getId());
            com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse resp = UpdateCalendarItemInternal(newVals, false, false);
            throwIfNeeded(resp);           

            return true;
        }
 
        /// <summary>
        /// Sends only changed fields, plus the ID. Throws if the event no longer exists, and
        /// returns false only when the response reports an error that throwIfNeeded did not already
        /// throw.
        /// </summary>
        public bool UpdateEvent(String id,
                                String title, 
                                DateTime startTime, 
                                DateTime endTime, 
                                String location, 
                                String description,
                                bool allDay,
                                RecurrentData rData)
        {
            CalendarItem originalCalendarItem = getCalendarItemByID(id);
            if (originalCalendarItem == null) throw new ContentLibraryException(string.Format("The event does not exist anymore in calendar {0}.", getName()));
            // only fields that changed are sent.
            Hashtable newItemData = new Hashtable();
            // All-day times are relabelled as UTC without shifting the clock, so 00:00 stays 00:00
            // on the server whatever this machine's zone.
            if (allDay)
            {
                startTime = ConvertToUniversal(startTime);
                endTime = ConvertToUniversal(endTime);
            }
            newItemData.Add(SPCalendarItem.ID_KEY, id);
            if (String.Compare(originalCalendarItem.getTitle(), title, System.StringComparison.InvariantCulture) != 0)
                newItemData.Add(SPCalendarItem.TITLE_KEY, title);
            if (String.Compare(originalCalendarItem.getLocation(), location, System.StringComparison.InvariantCulture) != 0)
                newItemData.Add(SPCalendarItem.LOCATION_KEY, location);
            if (String.Compare(originalCalendarItem.getDescription(), description, System.StringComparison.InvariantCulture) != 0)
                newItemData.Add(SPCalendarItem.DESCRIPTION_KEY, description);
            // Duration is the gap between the new start and end in whole seconds, for example
            // 09:00 to 10:30 gives 5400. It is set with the indexer because both the start and end
            // branches may write it.
            if (!originalCalendarItem.getEventDate().Equals(startTime))
            {
                newItemData.Add(SPCalendarItem.EVENT_DATE_KEY, startTime);
                newItemData[SPCalendarItem.DURATION_KEY] = (int)new TimeSpan(endTime.Ticks - startTime.Ticks).TotalSeconds;
            }
            if (!originalCalendarItem.getEndTime().Equals(endTime))
            {
                newItemData.Add(SPCalendarItem.END_DATE_KEY, endTime);
                newItemData[SPCalendarItem.DURATION_KEY] = (int)new TimeSpan(endTime.Ticks - startTime.Ticks).TotalSeconds;
            }
            // Switching the all-day flag resends both dates, and uses the indexer because the
            // start or end may already have been added above, where Add would throw on the
            // duplicate key.
            if (originalCalendarItem.isAllDayEvent() != allDay)
            {
                newItemData.Add(SPCalendarItem.ALL_DAY_EVENT_KEY, allDay ? "-1" : "0");
                newItemData[SPCalendarItem.EVENT_DATE_KEY] = startTime;
                newItemData[SPCalendarItem.END_DATE_KEY] = endTime;
            }
            // Recurrence fields are sent when the event was or becomes recurring. Clearing rData
            // turns the event back into a REGULAR one, with no recurrence data.
            if (originalCalendarItem.getRecurrentData() != null || rData != null)
            {
                newItemData.Add(SPCalendarItem.RECURRENCE_KEY, rData != null ? "-1" : "0");
                newItemData.Add(SPCalendarItem.EVENT_TYPE_KEY, (rData != null ? ((int)EventType.RECURRING) : ((int)EventType.REGULAR)).ToString());
                if (rData != null)
                    UpdateRecurrentItemFields(rData, newItemData, null);
            }
            com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse resp = UpdateCalendarItemInternal(newItemData, false, false);
            throwIfNeeded(resp);
            return !resp.isError();
        }

        /// <summary>
        /// Creates a separate RECURRING_EXCEPTION item that replaces one occurrence of the series.
        /// It is tied to the series by its master ID and by originalDate, the occurrence being
        /// replaced, and it copies the series UID. Returns the new item's ID from the response.
        /// </summary>
        public String AddExceptionEvent(string id, 
                                        DateTime originalDate,
                                        string title,
                                        DateTime startTime,
                                        DateTime endTime,
                                        string location,
                                        string description,
                                        bool allDay
            )
        {
            CalendarItem originalCalendarItem = getCalendarItemByID(id);
            if (originalCalendarItem == null) throw new ContentLibraryException(string.Format("The series event does not exist anymore in calendar {0}.", getName()));
            Hashtable newItemData = new Hashtable();
            if (allDay)
            {
                startTime = ConvertToUniversal(startTime);
                endTime = ConvertToUniversal(endTime);
            }
            newItemData.Add(SPCalendarItem.EVENT_TYPE_KEY, ((int)EventType.RECURRING_EXCEPTION).ToString());
            newItemData.Add(SPCalendarItem.MASTER_SERIES_KEY, id);
            newItemData.Add(SPCalendarItem.RECURRENCE_ID_KEY, originalDate);
            newItemData.Add(SPCalendarItem.RECURRENCE_KEY, "-1");
            newItemData.Add(SPCalendarItem.TITLE_KEY, title);
            newItemData.Add(SPCalendarItem.EVENT_DATE_KEY, startTime);
            newItemData.Add(SPCalendarItem.END_DATE_KEY, endTime);
            newItemData.Add(SPCalendarItem.LOCATION_KEY, location);
            newItemData.Add(SPCalendarItem.DESCRIPTION_KEY, description);
            newItemData.Add(SPCalendarItem.ALL_DAY_EVENT_KEY, allDay);
            // Throws if the series has no UID field or that field is not a StringValue.
            newItemData.Add("UID", ((com.daltedor.contentlibrary.metadata.StringValue)originalCalendarItem.getMetadata().getFieldValue("UID")).getValue());
            newItemData.Add(SPCalendarItem.RECURRENCE_DATA_KEY, "-");
            com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse resp = UpdateCalendarItemInternal(newItemData, true, false);
            throwIfNeeded(resp);
            return resp.getAffectedID();
        }

        public String AddEvent(String title, 
                                DateTime startTime, 
                                DateTime endTime, 
                                String location, 
                                String description,
                                bool allDay,
                                RecurrentData rData)
        {
            return AddEvent(title, startTime, endTime, location, description, allDay, rData, null);
        }

        /// <summary>
        /// For recurring events, sets the RECURRING type, a time-zone rule (the default from
        /// SPTimeZoneRule.formatXML when none is given) and a fresh GUID as the UID. Non-recurring
        /// events get no event-type field. Returns the created item's ID.
        /// </summary>
        public String AddEvent(String title, 
                                DateTime startTime, 
                                DateTime endTime, 
                                String location, 
                                String description,
                                bool allDay,
                                RecurrentData rData,
                                string timeZoneRuleXML)
        {
            Hashtable newItemData = new Hashtable();
            if (allDay)
            {
                startTime = ConvertToUniversal(startTime);
                endTime = ConvertToUniversal(endTime);
            }
            if (rData != null)
            {
                newItemData.Add(SPCalendarItem.EVENT_TYPE_KEY, (((int)EventType.RECURRING)).ToString());
                if (timeZoneRuleXML == null) timeZoneRuleXML = SPTimeZoneRule.formatXML();
                newItemData.Add(SPCalendarItem.TIME_ZONE_RULE_KEY, timeZoneRuleXML);
                UpdateRecurrentItemFields(rData, newItemData, System.Guid.NewGuid().ToString());
            }

            newItemData.Add(SPCalendarItem.TITLE_KEY, title);
            newItemData.Add(SPCalendarItem.EVENT_DATE_KEY, startTime);
            newItemData.Add(SPCalendarItem.END_DATE_KEY, endTime);
            newItemData.Add(SPCalendarItem.LOCATION_KEY, location);
            newItemData.Add(SPCalendarItem.DESCRIPTION_KEY, description);
            newItemData.Add(SPCalendarItem.ALL_DAY_EVENT_KEY, allDay ? "-1" : "0");
            newItemData.Add(SPCalendarItem.RECURRENCE_KEY, rData != null ?  "-1" : "0");
            com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse resp = UpdateCalendarItemInternal(newItemData, true, false);
            throwIfNeeded(resp);
            return resp.getAffectedID();
        }

        /// <summary>
        /// An item that has a master item is not removed: it is updated to RECURRING_DELETED so it
        /// keeps hiding its occurrence. Any other item is deleted outright by ID.
        /// </summary>
        public bool DeleteEvent(String id)
        {
            Hashtable newItetData = new Hashtable();
            newItetData.Add(SPCalendarItem.ID_KEY, id);
            CalendarItem calendarItem = getCalendarItemByID(id);
            if (calendarItem == null) throw new ContentLibraryException(string.Format("The event does not exist anymore in calendar {0}.", getName()));
            com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse resp;
            if (calendarItem.getMasterItem() != null)
            {
                newItetData.Add(SPCalendarItem.EVENT_TYPE_KEY, ((int)EventType.RECURRING_DELETED).ToString());
                resp = UpdateCalendarItemInternal(newItetData, false /*as update*/, false);
            }
            else
            {
                resp = UpdateCalendarItemInternal(newItetData, false, true);
            }
            throwIfNeeded(resp);
            return !resp.isError();
        }

        /// <summary>
        /// Adds a RECURRING_DELETED marker item whose recurrence ID, start and end are all the
        /// occurrence date, linked to the series and carrying its recurrence data and UID.
        /// getExpandedCalendarItems then hides that occurrence. All-day series get the date
        /// relabelled as UTC to match how their times were stored.
        /// </summary>
        public bool DeleteRecurrentInstanceEvent(String id, DateTime originalDate)
        {
            CalendarItem originalCalendarItem = getCalendarItemByID(id);
            if (originalCalendarItem == null) throw new ContentLibraryException(string.Format("The event does not exist anymore in calendar {0}.", getName()));
            if (originalCalendarItem.isAllDayEvent())
                originalDate = ConvertToUniversal(originalDate);
            Hashtable newItemData = new Hashtable();
            newItemData.Add(SPCalendarItem.RECURRENCE_ID_KEY, originalDate);
            newItemData.Add(SPCalendarItem.EVENT_DATE_KEY, originalDate);
            newItemData.Add(SPCalendarItem.END_DATE_KEY, originalDate);
            newItemData.Add(SPCalendarItem.EVENT_TYPE_KEY, ((int)EventType.RECURRING_DELETED).ToString());
            newItemData.Add(SPCalendarItem.MASTER_SERIES_KEY, id);
            UpdateRecurrentItemFields(originalCalendarItem.getRecurrentData(), newItemData,
                ((com.daltedor.contentlibrary.metadata.StringValue)originalCalendarItem.getMetadata().getFieldValue("UID")).getValue()); //add the same uid for deleted event as original parent
            newItemData.Add(SPCalendarItem.RECURRENCE_KEY, "-1");
            com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse resp = UpdateCalendarItemInternal(newItemData, true, false);
            throwIfNeeded(resp);
            return !resp.isError();
        }


        /// <summary>
        /// Stores the inner XML of the formatted recurrence data. The UID is added only when one is
        /// given, so updates to an existing series keep their UID.
        /// </summary>
        private static void UpdateRecurrentItemFields(RecurrentData rData, Hashtable fields, string uid)
        {
            RecurrentDataFormatter rdf = new RecurrentDataFormatter(rData);
            System.Xml.XmlNode xml = rdf.toXML();
            string recurrentDataXML = xml.InnerXml;
            fields.Add(SPCalendarItem.RECURRENCE_DATA_KEY, recurrentDataXML);
            if (uid != null)
                fields.Add("UID", uid);
        }

        /// <summary>
        /// Picks the query kind: new takes priority over delete, and otherwise the call is an
        /// update. The ID is read from the literal "ID" key and is used only for deletes. Network
        /// and SharePoint failures are rethrown as content-library exceptions.
        /// </summary>
        private com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse UpdateCalendarItemInternal(Hashtable fields, bool isNew, bool isDelete)
        {
            System.Xml.XmlNode query;
            string id = (string)fields["ID"];
            if (isNew) 
                query = SPXmlUtils.CreateNewQuery(fields, this);
            else if (isDelete) 
                query = SPXmlUtils.CreateDeleteQuery(id);
            else
            query = SPXmlUtils.CreateUpdateQuery(fields);

            try
            {
                System.Xml.XmlNode updates = UpdateListItems(query);
                return new com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse(updates);
            }
            catch (System.Net.WebException e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
            catch (SharePointException e)
            {
                throw SPUtils.createContentLibraryException(e);
            }
        }

        /// <summary>
        /// Copies the fields down to whole seconds and marks the value as UTC, which drops
        /// milliseconds but does not convert it: 09:00 local becomes 09:00 UTC.
        /// </summary>
        private static DateTime ConvertToUniversal(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, DateTimeKind.Utc);
        }

        /// <summary>
        /// Double dispatch, so visitors get the calendar-specific callback.
        /// </summary>
        public override void accept(com.daltedor.contentlibrary.visitors.ContentNodeVisitor visitor)
        {
            visitor.visitCalendarLibrary(this);
        }

        /// <summary>
        /// Logs the code, then maps three known codes to specific content-library errors. Any other
        /// error code throws a generic exception with the server's message. Responses without an
        /// error pass through.
        /// </summary>
        private static void throwIfNeeded(com.daltedor.contentlibrary.sharepoint.Utils.CamlResponse resp)
        {
            if (resp.isError())
            {
                com.daltedor.utils.log.Logger.Error("ErrorCode=" + resp.getErrorCode());
                switch (resp.getErrorCode())
                {
                    case 0x80070005:
                        throw ContentLibraryError.UsernameOrPasswordIncorrect.create();
                    case 0x81020016:
                        throw ContentLibraryError.ItemNotFound.create();
                    case 0x81020089:
                        throw ContentLibraryError.ItemLockedForEdit.create(resp.getErrorMessage());
                }

                throw new ContentLibraryException(resp.getErrorMessage());
            }
        }
	}

	/// <summary>
	/// Synchronised item set for one calendar library, built on a calendar request builder. It also
	/// forces a full resync when this machine's time zone changes.
	/// </summary>
	class CalendarLibrarySegment : SPLibrarySegment 
	{
        /// <summary>
        /// Zone seen when the segment was created or last reset, compared by standard name on each
        /// sync.
        /// </summary>
        private System.TimeZone _lastTimeZone = System.TimeZone.CurrentTimeZone;

        public CalendarLibrarySegment(SPCalendarLibrary lib)
            : base(new SPCalendarRequestBuilder(lib))
		{
		}

        public CalendarItem[] getItems(DateTime from, DateTime to)
		{return getItems(from, to, false);}

        /// <summary>
        /// Syncs first unless the cache is requested, then returns the cached calendar items that
        /// match isInRange, in segment order.
        /// </summary>
        public CalendarItem[] getItems(DateTime from, DateTime to, bool useCach)
		{
            if (!useCach) SynchServer();

			ArrayList ret = new ArrayList();
			foreach(ContentNode node in this.GetItems())
			{
				if(node is CalendarItem && isInRange(from, to, (CalendarItem)node))
					ret.Add(node);
			}
			return (CalendarItem[])ret.ToArray(typeof(CalendarItem));
		}

		/// <summary>
		/// Makes the base segment keep only calendar items.
		/// </summary>
		protected override bool IsRelevant(ContentNode node)
		{
			return node is CalendarItem;
		}

		/// <summary>
		/// In range if the event span overlaps [from, to] inclusively, or if the recurrence ID
		/// falls inside it. Any exception from the getters is swallowed, and the item is then
		/// treated as out of range.
		/// </summary>
		private static bool isInRange(DateTime from, DateTime to, CalendarItem item)
		{
			try 
			{
				if((item.getEventDate()<=to && item.getEndTime()>=from) ||
					(item.getRecurrencyID()<=to && item.getRecurrencyID()>=from))
				   return true;
			}
			catch
			{}

			return false;
		}


		/// <summary>
		/// Resetting the token before the base sync makes it fetch everything again, so items are
		/// reloaded after a zone change instead of being returned with times based on the old zone.
		/// </summary>
		public override void SynchServer()
		{
            // _lastTimeZone holds the zone seen when the segment was created or last reset.
            if (_lastTimeZone != null && System.TimeZone.CurrentTimeZone.StandardName != _lastTimeZone.StandardName)
            {
                _lastTimeZone = System.TimeZone.CurrentTimeZone;
                ResetToken();
            }
			base.SynchServer();
			// Called after every sync so the library's content types are refreshed too; null means
			// no progress reporting.
			GetLibrary().getContentTypes((ContentTaskProgress)null);	// to force content type update.
		}

		/// <summary>
		/// Linear search by ID using string value equality; returns null when nothing matches.
		/// </summary>
		public CalendarItem getByID(String id, bool useCache)
		{
            if (!useCache) SynchServer();
			foreach(ContentNode node in this.GetItems()) 
				if(node.getId()== id)
					 return (CalendarItem)node;
            return null;
		}
    }





    /// <summary>
    /// Connection details for a site. The URL and Basic credentials are captured once at
    /// construction from the site's connection; user info is loaded lazily on first request.
    /// </summary>
    class SPConnectionInfo : ConnectionInfoEx
    {
        private readonly SPSite _site;
        private UserInfo _userInfo;
        private readonly string _url;
        private readonly System.Net.NetworkCredential _netCred;

        public string cookies;
        internal SPConnectionInfo(SPSite site)
        {
            _site = site;
            com.daltedor.sharepoint.services.SharePointConnection conn = site.getConnection(false);
            _url = conn.SiteUrl;
            _netCred = conn.Credentials.GetCredential(new Uri(_url), "Basic");
        }

        /// <summary>
        /// Fallback user built only from the network credential, used when the logged-in user
        /// cannot be resolved. Email, SIP address, department and meta properties are all null.
        /// </summary>
        private class EmptyUserInfo : UserInfo
        {
            private System.Net.NetworkCredential _netCred;
            public EmptyUserInfo(ContentSite site, System.Net.NetworkCredential netCred) : base(site) 
            {
                _netCred = netCred;
            }
            public override string getUserLocalId()
            {
                return getAccountName();
            }
            public override string getAccountName()
            {
                if(com.daltedor.utils.CultureUtils.NotEmpty(_netCred.Domain)) 
                    return _netCred.Domain + "\\" + _netCred.UserName;
                else
                    return _netCred.UserName;
            }
            public override string getDisplayName()
            {
                return _netCred.UserName;
            }
            public override string getEmail()
            {
                return null;
            }
            public override string getSipAddress()
            {
                return null;
            }
            public override string getDepartment()
            {
                return null;
            }
            public override string getMetaProperty(string key)
            {
                return null;
            }
        }

        #region ConnectionInfoEx to Sharepoint ..........................................................................

        /// <summary>
        /// Cached after the first call, so a lookup failure is replaced by the credential-based
        /// fallback for the rest of this object's life.
        /// </summary>
        public UserInfo getUserInfo()
        {
            if (_userInfo == null)
                _userInfo = SPUtils.getLoggedInUser(_site) ?? new EmptyUserInfo(_site, _netCred);
            return _userInfo;
        }

        public string getUser()
        {
            return getUserInfo().getAccountName(true);
        }
        public string getPassword()
        {
            return _netCred.Password;
        }
        public string getUrl()
        {
            return _url;
        }
        public string getServerType()
        {
            return "SharePoint";
        }
        public string getCookies()
        {
            return getCookies(_site.getConnection(false));
        }

        /// <summary>
        /// Serialises the cookies held for the connection's root site: the absolute URI first, then
        /// each non-null cookie as a fixed marker, its name, another fixed marker and its value. A
        /// site with no cookies yields only the URI.
        /// </summary>
        public static String getCookies(com.daltedor.sharepoint.services.SharePointConnection conn)
        {
            Uri uri = new Uri(conn.RootSite);
            System.Net.CookieCollection cookies = conn.CookieContainer.GetCookies(uri);

            // 4000 is only the initial capacity; the builder grows past it if needed.
            System.Text.StringBuilder ret = new System.Text.StringBuilder(4000);
            ret.Append(uri.AbsoluteUri);
            for (int i = 0; i < cookies.Count; i++)
            {
                System.Net.Cookie cookie = cookies[i];
                if (cookie != null)
                {
                    ret.Append("vmw$%12^^");
                    ret.Append(cookie.Name);
                    ret.Append("cookieDelm$$23$$");
                    ret.Append(cookie.Value);
                }
            }

            return ret.ToString();
        }

        #endregion
    }
}
