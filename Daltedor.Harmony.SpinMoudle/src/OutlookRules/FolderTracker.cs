/*
 * Links Outlook mail folders to web addresses stored in each folder's WebViewURL, and uploads the
 * messages placed in those folders to that address. FolderTracker owns the root folder, a
 * lock-guarded list of FollowedFolder objects and one task scheduler that every follower queues
 * work on. A follower connects to its address through MSGWrapper and then does one of three
 * things: runs periodic whole-folder passes, runs passes inside a configured daily time window, or
 * listens for new items. Each item becomes a queued task that saves the message as a temporary
 * .msg file and uploads it through the active explorer's widget. On success the original is
 * deleted; on failure it is moved to a Conflicts subfolder and a notification is written. Queued
 * tasks only start running after RunOutlookRules has launched its background thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Web;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Redemption;
using log4net;
using Daltedor.Harmony;
using Microsoft.Office.Interop.Outlook;

using Daltedor.Utils;
using com.daltedor.utils;

using Thread = System.Threading.Thread;
using Exception = System.Exception;
using Daltedor.Harmony.Utils;
using Daltedor.Harmony.SpinMoudle.Properties;

using com.daltedor.configurations;
using Daltedor.Native;

namespace Daltedor.Harmony.SpinMoudle.OutlookRules
{
    public partial class FolderTracker : IDisposable
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(FolderTracker));
        /// <summary>
        /// Name of the root folder that holds the drop folders. It is static, so it is shared by
        /// all instances, and the constructor overwrites it with the branding product name.
        /// </summary>
        private static string ObvaroFolders = "harmon.ie";
        private static string ConflictsFolderName = "Conflicts";
        /// <summary>
        /// Product name inserted into notification texts. It starts equal to the default root
        /// folder name and the constructor reassigns both.
        /// </summary>
        private static string ProductName = ObvaroFolders;

        /// <summary>
        /// Count is not an outcome. It only sizes the counter array in UploadStatistics, so any new
        /// outcome must be added before it.
        /// </summary>
        public enum Stats : int {Success, AlreadyExists, UploadedCheckedOut, Failure, Delayed, Count};
        /// <summary>
        /// Outcome counters for a single whole-folder pass. A new instance is created for every
        /// pass and handed to every item task that the pass queues.
        /// </summary>
        public class UploadStatistics
        {
            /// <summary>
            /// Set when the object is created. ReportStatus measures the elapsed time of the pass
            /// from this value.
            /// </summary>
            public readonly DateTime Start = DateTime.Now;
            private int[] _uploadStats = new int[(int)Stats.Count];
            /// <summary>
            /// Incremented once for every recorded outcome, so it counts finished or delayed items,
            /// not items queued. Items skipped before an outcome is recorded are not included.
            /// </summary>
            public int TotalItemsToUpload { [MethodImpl( MethodImplOptions.Synchronized )] get; private set; }

            public int getStat(Stats type)
            {
                return _uploadStats[( int )type];
            }

            /// <summary>
            /// The synchronized attribute locks on the instance, so item tasks that record outcomes
            /// at the same time cannot lose increments.
            /// </summary>
            [MethodImpl( MethodImplOptions.Synchronized )]
            public void markUpload(Stats type)
            {
                _uploadStats[( int )type]++;
                TotalItemsToUpload++;
            }
        }

        public partial class FollowedFolder : IDisposable
        {
            /// <summary>
            /// Query parameter added to the folder's WebViewURL while its address has no matching
            /// favorite. UrlsAreEqual strips the query, so the flag does not stop the folder from
            /// matching its address.
            /// </summary>
            private const string NoFavoriteKey = "NoFavorite";

            private readonly FolderTracker _owner;
            /// <summary>
            /// Attached to the folder's ItemAdd event only in event-driven mode. Reconnect and
            /// Dispose detach it.
            /// </summary>
            private readonly IRDOItemsEvents_ItemAddEventHandler _itemAdd;
            private readonly RDOItems _folderItems;

            public string TargetAddress { get; private set; }
            public string FolderName
            {
                // Returns an empty string when there is no folder object, so name lookups never
                // see null.
                get { return _folder != null ? _folder.Name : string.Empty; }
            }
            public string FullName{get; private set;}
            public string EntryId { get; private set; }
            public string StoreId { get; private set; }
            private readonly RDOFolder _folder;
            /// <summary>
            /// Created on first use by getConflicts. Dispose releases it.
            /// </summary>
            private RDOFolder _conflicts;
            private bool _isDisposed;
            /// <summary>
            /// False until the first FollowFavorite call. This lets the "location not accessible"
            /// notice appear only once, and later reconnect attempts retry silently.
            /// </summary>
            private bool _afterFirstStart;
            /// <summary>
            /// Last state passed to NotifyNoFavorites, so repeated calls with the same state do
            /// nothing.
            /// </summary>
            private bool _noFavorite;
            private IHarmony Harmony
            {
                get{return _owner._harmony;}
            }
            /// <summary>
            /// Connection handle returned by ConnectRulesToFolder; null means the folder is not
            /// connected. StartFollowing skips the work while it is set and UploadItem skips the
            /// work while it is null. It is volatile because scheduler tasks read it from another
            /// thread.
            /// </summary>
            private volatile string _targetFavorite;

            /// <summary>
            /// Creates the Conflicts subfolder under the followed folder the first time it is
            /// needed, then returns the cached instance.
            /// </summary>
            private RDOFolder getConflicts()
            {
                if( _conflicts == null )
                    _conflicts = MailUtils.CreateFolder( _folder, ConflictsFolderName, OlDefaultFolders.olFolderConflicts );
                return _conflicts;
            }

            /// <summary>
            /// Disconnects the address and clears WebViewURL before disposing. InitListeners only
            /// picks up folders with a non-empty WebViewURL, so an unfollowed folder is not
            /// followed again on the next traversal.
            /// </summary>
            public void StopFollowing()
            {
                if( _isDisposed )
                    return;

                MSGWrapper.DisconnectRulesFolder( TargetAddress );
                _folder.WebViewURL = string.Empty;
                Dispose();
            }

            /// <summary>
            /// An empty extMessage adds nothing. A non-empty one is wrapped in the "more details"
            /// template and appended to the main message.
            /// </summary>
            private void NotifyLocationInaccessible( string extMessage )
            {
                if( extMessage.NotEmpty() )
                    extMessage = EncodedFormat( DisplayStrings.RulesMoreDetails, extMessage );
                CreateNotification( true, DisplayStrings.RulesLocationNotAcessible_Subj,
                                    EncodedFormat( DisplayStrings.RulesLocationNotAcessible_Msg,
                                                   EncodedUrl( TargetAddress ), ProductName ) + extMessage );
            }

            /// <summary>
            /// Does nothing while already connected. Otherwise it queues FollowFavorite after delay
            /// milliseconds, using the folder EntryId as the task id. Reconnect sets
            /// _targetFavorite to null first so that this check lets it through.
            /// </summary>
            public void StartFollowing( bool refreshOnError, bool verify, long delay )
            {
                if( _targetFavorite != null )
                    return;
                QueuedTask uploadTask = new QueuedTask
                    {
                        RunTask = () => FollowFavorite( refreshOnError, verify, delay ),
                        DueDate = DateTime.Now.AddMilliseconds( delay ),
                        TaskId = EntryId,
                        TaskName = string.Format( "Upload to '{0}'", TargetAddress )
                    };
                _owner._tasksQueue.addTask( uploadTask );
            }

            /// <summary>
            /// The delay here is in minutes, unlike StartFollowing, which uses milliseconds. The
            /// current time is appended to the task id, so the id differs from the plain EntryId
            /// used by other tasks.
            /// </summary>
            public void RunNow( int delay )
            {
                QueuedTask uploadTask = new QueuedTask
                {
                    RunTask = () => UploadAllItems( null ),
                    DueDate = DateTime.Now.AddMinutes( delay ),
                    TaskId = string.Concat( EntryId, "-run-now-", DateTime.Now ),
                    TaskName = string.Format( "Upload to '{0}'", TargetAddress )
                };
                _owner._tasksQueue.addTask( uploadTask );
            }

            /// <summary>
            /// After connecting, this picks exactly one mode, in this order: periodic passes when
            /// FolderUploadInterval is positive, a daily time window when the scheduler is enabled,
            /// otherwise event listening plus one immediate pass.
            /// </summary>
            public void FollowFavorite( bool refreshOnError, bool verify, long delay )
            {
                // With verify, the folder is flagged or unflagged according to whether a favorite
                // exists for its address.
                if( verify )
                    NotifyNoFavorites( !MSGWrapper.HasFavoriteForUrl( TargetAddress ) );

                // Captured before the flag is set, so only the first call can produce the "not
                // accessible" notice.
                bool notifyUploadPending = !_afterFirstStart;
                _afterFirstStart = true;
                _targetFavorite = MSGWrapper.ConnectRulesToFolder( TargetAddress, refreshOnError );
                // A failed connection leaves _targetFavorite null. As a result, UploadItem ignores
                // items until a later StartFollowing succeeds.
                if( _targetFavorite == null )
                {
                    if( notifyUploadPending )
                        NotifyLocationInaccessible( string.Empty );
                }
                else if( SidebarConfiguration.FolderUploadInterval.getInt() > 0 )
                {
                    // First pass after MailDelayInterval milliseconds, then repeated every
                    // FolderUploadInterval. The folder's EntryID is used as the task id.
                    QueuedTask uploadTask = new QueuedTask()
                    {
                        DueDate = DateTime.Now.AddMilliseconds( SidebarConfiguration.MailDelayInterval.getInt() ),
                        Interval = SidebarConfiguration.FolderUploadInterval.getInt(),
                        RunTask = () => UploadAllItems( null ),
                        TaskId = _folder.EntryID,
                        TaskName = string.Format( "Periodic upload of all items to '{0}'", TargetAddress )
                    };
                    _owner._tasksQueue.addTask( uploadTask );
                    Log.DebugFormat( "Scheduled {0}", uploadTask.TaskName );
                }
                else if( SidebarConfiguration.DropFolderEnableScheduler.isTrue() )
                {
                    // The start time is resolved against now and the end time against that start
                    // date, giving the window in which item tasks may still upload.
                    DateTime dueDate = MailUtils.GetCurrentDateTimeByTimeStr( SidebarConfiguration.DropFolderSrheduleStartTime.getValue(), DateTime.Now );
                    DateTime stopDate = MailUtils.GetCurrentDateTimeByTimeStr( SidebarConfiguration.DropFolderScheduleEndTime.getValue(), dueDate);
                    // stopDate is computed before the random offset. The offset therefore shortens
                    // the window: for a start of 18:00, an end of 22:00 and an offset of 15,
                    // dueDate becomes 18:15 and the pass receives a 3h45m window.
                    if( SidebarConfiguration.DropFolderSchedulerUseRandomStart.isTrue() )
                        dueDate = dueDate.AddMinutes( MailUtils.GetRandomNumberBetween( 1, 60 ) );
                    QueuedTask uploadTask = new QueuedTask()
                    {
                        DueDate = dueDate,
                        Interval = SidebarConfiguration.DropFolderSchedulerRepeatInterval.getInt(),
                        RunTask = () => UploadAllItems( stopDate - dueDate),
                        TaskId = _folder.EntryID,
                        TaskName = string.Format( "Upload of all items to '{0}' at {1}", TargetAddress, dueDate.ToString() )
                    };
                    _owner._tasksQueue.addTask( uploadTask );
                    Log.DebugFormat( "Scheduled {0}", uploadTask.TaskName );
                }
                else
                {
                    // The handler is attached through Harmony.Invoke, which marshals onto the
                    // Outlook thread. The pass that follows uploads the items that were already in
                    // the folder. In the two scheduled modes no handler is attached, so new items
                    // wait for the next pass.
                    Harmony.Invoke( ( MethodInvoker )( () => _folderItems.ItemAdd += _itemAdd ) );
                    UploadAllItems( null );
                }
            }

            /// <summary>
            /// Queues one task per message and then a report. A null interval means no cutoff.
            /// Otherwise the cutoff is now plus the interval: 3h45m at 18:15 gives 22:00.
            /// </summary>
            private void UploadAllItems(TimeSpan? interval)
            {
                DateTime stopDate = interval.HasValue ? DateTime.Now + interval.Value : DateTime.MaxValue;
                Log.DebugFormat("Started Folder '{0}'", _folder.Name);

                // Fresh counters for this pass. They are shared by the pass's item tasks and its
                // report task.
                UploadStatistics stats = new UploadStatistics();

                // The Exchange synchronizer path is used only when the option is on and the folder
                // is an RDOFolder2. It runs through SafeInvoke on the Outlook thread, with Log
                // passed along.
                if (SidebarConfiguration.UseExchangeSynchonizer.isTrue() && _folder is RDOFolder2)
                    Harmony.SafeInvoke(
                        ( MethodInvoker )(() =>
                            {
                                Log.Info("UploadAll Items using - UseExchangeSynchonizer'");
                                RDOFolder2 folder2 = _folder as RDOFolder2;
                                // Synchronizer items pass their EntryID as the task name too, and
                                // carry the window's stopDate, like the plain enumeration below.
                                foreach( RDOSyncMessageItem item in folder2.ExchangeSynchonizer.SyncItems(String.Empty, null).SafeEnum() )
                                    AddItem( item.EntryID, item.EntryID, stopDate, stats);
                                // The report is queued after every item task of the pass, and it
                                // reads the counters only when it runs.
                                ReportStatus( stats );
                            }),
                        Log );
                else
                {
                    Log.DebugFormat("Uploading items to '{0}'", TargetAddress);
                    foreach (IRDOMail item in _folderItems.SafeEnum())
                    {
                        // Document items are skipped before a task is created, so they never reach
                        // the statistics.
                        if (item is RDODocumentItem)
                        {
                            Log.DebugFormat("Item {0} is an RDODocument & not an email.", item.SubjectOrUntitled());
                            continue;
                        }
                        // Items found by plain enumeration carry stopDate too, so the scheduled
                        // window cuts them off as well.
                        AddItem(item.EntryID, item.SubjectOrUntitled(), stopDate, stats);
                        // Brief pause between enqueued items while walking the folder.
                        Thread.Sleep(1);
                    }
                    ReportStatus(stats);
                }
                Log.DebugFormat("Finished Folder '{0}'", _folder.Name);
            }

            /// <summary>
            /// Acts only when the state changes. It rewrites the folder's WebViewURL so the flag
            /// survives in Outlook, and it notifies the user only when the flag is set.
            /// </summary>
            public void NotifyNoFavorites( bool newState )
            {
                if( newState == _noFavorite )
                    return;
                _noFavorite = newState;

                // Any existing flag is removed first, so setting it twice never produces a
                // duplicate parameter and clearing it restores the bare address.
                UriQueryBuilder url = new UriQueryBuilder( TargetAddress ).removeQueryParam( NoFavoriteKey );

                if( newState )
                {
                    _folder.WebViewURL = url.addQueryParam( NoFavoriteKey, true ).ToString();
                    // Written through the owner, so this notice goes to the root folder rather
                    // than this folder's Conflicts subfolder.
                    _owner.CreateNotification( false,
                                               string.Format(DisplayStrings.RulesFolderNotAssociatedWithFavorites_Subj, _folder.Name),
                                               EncodedFormat(DisplayStrings.RulesFolderNotAssociatedWithFavorites_Msg,
                                                             _folder.Name, EncodedUrl(TargetAddress), ProductName ));
                }
                else
                    _folder.WebViewURL = url.ToString();
            }

            /// <summary>
            /// Queues a task that writes one summary notification to the root folder for the pass.
            /// The notification uses the six counters, the folder name and address, the start time
            /// and the elapsed time.
            /// </summary>
            private void ReportStatus( UploadStatistics stats)
            {
                QueuedTask sessionReport = new QueuedTask
                {
                    DueDate = DateTime.Now,
                    RunTask = () =>
                    {
                        // Truncates the elapsed time to whole 100000-tick (10 ms) units, then
                        // trims trailing zeros from the text. For example, 1.23456 s becomes
                        // 12300000 ticks, which is "00:00:01.2300000" and then "00:00:01.23".
                        TimeSpan time = new TimeSpan( ( DateTime.Now - stats.Start ).Ticks / 100000L * 100000L );
                        // When nothing was recorded, no report is written, so empty passes stay
                        // silent.
                        if( stats.TotalItemsToUpload > 0 )
                        {
                            _owner.CreateNotification( false,
                                                       DisplayStrings.RulesFolderSessionReportTitle.format( FolderName ),
                                                       DisplayStrings.RulesFolderSessionReportMessage.format(
                                                           stats.TotalItemsToUpload, stats.getStat( Stats.Success ),
                                                           stats.getStat( Stats.AlreadyExists ),
                                                           stats.getStat( Stats.UploadedCheckedOut ),
                                                           stats.getStat( Stats.Failure ),
                                                           stats.getStat( Stats.Delayed ), FullName,
                                                           TargetAddress, stats.Start, time.ToString().TrimEnd( '0' ) ) );
                        }
                    },
                    TaskId = EntryId + "Report" + DateTime.Now,
                    TaskName = string.Format("Report for session '{0}'", DateTime.Now.Date)
                };
                _owner._tasksQueue.addTask(sessionReport);
            }

            /// <summary>
            /// Event-driven uploads pass no statistics and no cutoff, so they are never counted,
            /// reported or delayed.
            /// </summary>
            private void OnItemAdd(RDOMail item)
            {
                Log.DebugFormat("onItemAdd - Folder {0}", item.SubjectOrUntitled() );
                AddItem( item.EntryID, item.SubjectOrUntitled(), DateTime.MaxValue, null );
            }

            /// <summary>
            /// Wraps one message in a queued task keyed by its item EntryID. The cutoff is checked
            /// when the task runs, not when it is queued.
            /// </summary>
            private void AddItem(string itemEntryID, string subject, DateTime stopDate, UploadStatistics stats)
            {
                UploadMailInfo mailInfo = new UploadMailInfo( StoreId, EntryId, itemEntryID );
                QueuedTask uploadTask = new QueuedTask
                {
                    DueDate = DateTime.Now,
                    RunTask = () =>
                    {
                        // The cutoff applies only while the scheduler option is on. Past it, the
                        // item is counted as Delayed and left in place, so a later pass picks it
                        // up again.
                        if( SidebarConfiguration.DropFolderEnableScheduler.isTrue() && DateTime.Now >= stopDate )
                        {
                            Log.DebugFormat( "MigrateEmailsAfterWorkHours | Upload Failed - Time Ended - Stop Date {0}", stopDate );
                            Thread.Sleep( 10 );
                            if( stats != null )
                                stats.markUpload( Stats.Delayed );
                        }
                        else
                        {
                            UploadItem( mailInfo, stats );
                            // Pauses MailDelayInterval milliseconds after each upload, which
                            // spaces uploads out on the scheduler thread.
                            Thread.Sleep( SidebarConfiguration.MailDelayInterval.getInt() );
                        }
                    },
                    TaskId = mailInfo.ItemID,
                    TaskName = string.Format( "Uploading '{0}'", subject )
                };
                _owner._tasksQueue.addTask( uploadTask );
                Log.DebugFormat( "Scheduled {0}", uploadTask.TaskName );
            }

            /// <summary>
            /// Public entry for uploading a single item of this folder by its EntryID. It fills in
            /// this folder's store and entry ids.
            /// </summary>
            public void UploadItem( string itemEntryId, UploadStatistics stats)
            {
                UploadItem( new UploadMailInfo( StoreId, EntryId, itemEntryId ), stats );
            }

            /// <summary>
            /// Uploads one message and sets its fate. A successful or checked-out upload deletes
            /// it. An encrypted item, an "already exists" result or a failure moves it to Conflicts
            /// with a notice. No explorer, or an inaccessible location, leaves it in the folder.
            /// </summary>
            void UploadItem( UploadMailInfo v, UploadStatistics stats)
            {
                // Disposed or unconnected followers ignore the request without recording any
                // outcome.
                if( _isDisposed || _targetFavorite == null )
                    return;

                // Re-resolves the connection on each upload. A null result keeps the previous
                // handle instead of dropping the connection.
                _targetFavorite = MSGWrapper.ConnectRulesToFolder( TargetAddress, false ) ?? _targetFavorite;

                string itemName = null;
                string errorNotification = null;
                RDOMail msg = null;

                // Each upload uses its own RDO session. Objects registered with RefSave are
                // released when this block ends.
                using( RefDisposer<RDOSession> session = MailUtils.CreateRdoSession( Harmony.Application ).RefDisposer() )
                {
					// When attachment auto-save is on, the saved file name replaces the subject in
					// checked-out notices, and a conflict exception supplies the item name.
					bool isAttachmentRenameSupported = UploadConfiguration.AutoPDFSave.isTrue() ||
                                                       UploadConfiguration.AutoAttachmentSave.isTrue();
                    try
                    {
                        msg = MailUtils.GetMessageFromID( session.Item, v.ItemID, v.StoreId).RefSave(session );
                        // Missing items and document items return before any outcome is recorded,
                        // so they are not counted.
                        if( msg == null || msg is RDODocumentItem)
                        {
                            if( msg == null)
                                Log.ErrorFormat("FolderTracker: Could not find item. EntryId='{0}'", v.ItemID);
                            else
                                Log.DebugFormat("Item {0} is an RDODocument & not an email.", msg.SubjectOrUntitled());
                            return;
                        }
                        itemName = msg.SubjectOrUntitled();
                        // Set to false on every path that must keep the original message. Only
                        // success and checked-out uploads leave it true.
                        bool mailClear = true;
                        // The temporary file is removed in the finally block whatever the outcome.
                        string tempPath = PathMethods.GetTempFileNameWithExtension( ".msg" );
                        try
                        {
                            // The bit mask built in the constructor selects which message fields
                            // are resolved before the message is saved.
                            MailUtils.PopulateMessageFields(Harmony, msg, _owner._resolverFields);
                                msg.SaveAs(
                                    tempPath,
                                    rdoSaveAsType.olMSGUnicode
                                    );

                            Log.DebugFormat("FolderTracker: Preparing to Save '{0}' to '{1}'.", itemName, TargetAddress );

                            // The widget's control supplies the window handle the upload call
                            // needs. Without an explorer window there is no widget.
                            IWidgetHost host = _owner.GetCurrentExplorer( false );
                            IWidget widget = host != null ? host.GetWidget(_owner._module) : null;

                            // When the S/MIME setting is "ask", encrypted messages are refused.
                            // The message is kept, counted as Failure and moved to Conflicts with
                            // a notice.
                            if( SmimeBehaviorEnum.FromSettings() == SmimeBehaviorEnum.SmimeAskBehavior && msg is RDOEncryptedMessage)
                            {
                                mailClear = false;
                                errorNotification = DisplayStrings.RulesItemEncrypted_Msg;
                                Log.DebugFormat("FolderTracker: Encrypted item can not be uploaded. Error notification: {0}", errorNotification);
                                if( stats != null )
                                    stats.markUpload( Stats.Failure );
                            }
                            else if( widget != null)
                            {
                                bool isUnique = EmailConfiguration2.UniqueDropFolderEmailName.isTrue();
                                string[] resultString = MSGWrapper.UploadEMailMessage(
                                        tempPath,
                                        itemName + ".msg",
                                        _targetFavorite,
                                        true,
                                        "DefaultNoNavigation",
                                        false,
                                        true,
                                        isUnique,
                                        ((SpinControl)widget.Control).MsgHandle);

                                // A null or empty result is treated as "already exists". The
                                // original is moved to Conflicts with that notice.
                                if( Coll.isEmptyOrNull( resultString ) )
                                {
                                    mailClear = false;
                                    errorNotification = DisplayStrings.RulesItemAlreadyExists_Msg;
                                    Log.DebugFormat("FolderTracker: upload result is empty. Error notification: {0}", errorNotification);
                                    if( stats != null )
                                        stats.markUpload( Stats.AlreadyExists );
                                }
                                else if( resultString[1].NotEmpty() )
                                {
                                    // Index 1 holds the checked-out location and index 2 holds the
                                    // saved file name.
                                    string checkedOutUrl = resultString[ 1 ];
                                    string savedName = resultString[ 2 ];
                                    string fileName = isAttachmentRenameSupported ? savedName : itemName;
                                    string checkedOutSubj = string.Format( DisplayStrings.RulesItemCheckInRequired_Subj, fileName );
                                    string checkedOutMsg = EncodedFormat( isAttachmentRenameSupported
                                                                ? DisplayStrings.RulesItemCheckInRequired_Item
                                                                : DisplayStrings.RulesItemCheckInRequired_Msg,
                                                              fileName, EncodedUrl(checkedOutUrl), ProductName );
                                    Log.DebugFormat("FolderTracker: item '{0}' is checked out. Create notification", fileName);

                                    // A checked-out upload still counts as uploaded. mailClear
                                    // stays true, so the original is deleted and only a check-in
                                    // reminder is written.
                                    CreateNotification( false, checkedOutSubj, fileName, checkedOutMsg );
                                    if( stats != null )
                                        stats.markUpload( Stats.UploadedCheckedOut );
                                }
                                else
                                {
                                    if( stats != null )
                                        stats.markUpload( Stats.Success );
                                    Log.DebugFormat("FolderTracker: Successfully uploaded '{0} to '{1}'.", itemName, TargetAddress);
                                }
                            }
                            else
                            {
                                // Without an explorer, nothing is counted and no notice is set.
                                // The message stays in the folder and the failure is only logged.
                                mailClear = false;
                                Log.ErrorFormat("FolderTracker: Could not Save '{0}' to '{1}'. No available explorer", itemName, TargetAddress );
                            }
                        }
                        finally
                        {
                            PathMethods.SafeDelete( tempPath, Log );
                        }
                        if( mailClear )
                        {
                            // Moves the original to Deleted Items. msg is cleared so the Conflicts
                            // move below cannot touch it.
                            msg.Delete( redDeleteFlags.dfMoveToDeletedItems );
                            msg = null;
                        }
                    }
                    catch( Exception exception )
                    {
                        // An exception with an empty message falls back to the generic
                        // internal-error text.
                        errorNotification = exception.Message;
                        if( string.IsNullOrEmpty( errorNotification ) )
                            errorNotification = DisplayStrings.InternalError;
                        Log.DebugFormat("FolderTracker: exception caught while uploading item: {0}", errorNotification);

                        if( exception is MessageException )
                        {
                            MessageException ex = ( MessageException )exception;
                            // Argument 0 marks an unreachable location. The error text is cleared
                            // so the item stays in the folder instead of going to Conflicts, and
                            // the follower reconnects.
                            if( ex.getArg( 0 ).IsTrue() )
                            {
                                Log.DebugFormat("FolderTracker: notify location inaccessible: {0}", errorNotification);
                                NotifyLocationInaccessible( errorNotification );
                                errorNotification = null;
                                Reconnect();
                            }
                            else if( isAttachmentRenameSupported )
                            {
                                // Argument 1 carries the conflicting item name, which replaces the
                                // subject in the notice.
                                itemName = ex.getArg( 1 );
                                errorNotification = DisplayStrings.RulesItemAlreadyExists_Msg;
                            }
                        }
                        Log.Error( string.Format( "Could not save '{0}' to '{1}'.", itemName, TargetAddress ), exception );

                        // Every exception is counted as Failure, including the
                        // unreachable-location case.
                        if( stats != null )
                            stats.markUpload( Stats.Failure );
                    }

                    if( errorNotification.NotEmpty() )
                    {
                        Log.DebugFormat("FolderTracker: errorNotification is not empty: {0}. Notify user and move original item to Conflicts folder.", errorNotification);
                        // When the item name is known, the raw error becomes the "more details"
                        // part of the "cannot be saved" message.
                        if( itemName != null )
                            errorNotification = EncodedFormat( DisplayStrings.RulesItemCannotBeSaved_Msg, itemName, EncodedUrl( TargetAddress ), ProductName ) + EncodedFormat( DisplayStrings.RulesMoreDetails, errorNotification );

                        // The returned moved item is released at once. If the message was already
                        // deleted or never opened, nothing moves.
                        if( msg != null) msg.Move( getConflicts() ).RefRelease();
                        string itemSaveErrorSubj = string.Format(DisplayStrings.RulesItemSaveError_Subj, itemName ?? string.Empty);
                        Log.DebugFormat("FolderTracker: notification created. {0}: {1}", itemSaveErrorSubj, errorNotification);
                        // The item name is used as the conversation topic when it is known;
                        // otherwise the subject is used.
                        CreateNotification( true, itemSaveErrorSubj, itemName ?? itemSaveErrorSubj, errorNotification );
                    }
                }
            }

            /// <summary>
            /// Disable event, wait the reconnect interval and try to connect listener with same rule again
            /// </summary>
            private void Reconnect()
            {
                Log.DebugFormat( "Suspending listener for folder '{0}' with address '{1}'",
                                 _folder.Name, TargetAddress );
                MSGWrapper.DisconnectRulesFolder( TargetAddress );
                // Detaching first keeps a later event-driven FollowFavorite from attaching the
                // handler a second time.
                _folderItems.ItemAdd -= _itemAdd;
                _targetFavorite = null;
                // Retries with refresh enabled and verification off, after ReconnectInterval
                // milliseconds.
                StartFollowing( true, false, SidebarConfiguration.ReconnectInterval.getLong() );
            }

            private void CreateNotification( bool isError, string subject, string text)
            {
                CreateNotification( isError, subject, subject, text );
            }

            /// <summary>
            /// Follower notices go into this folder's Conflicts subfolder, which is created if it
            /// is missing.
            /// </summary>
            private void CreateNotification( bool isError, string subject, string conversationTopic, string text)
            {
                MailUtils.CreateNotification( getConflicts(), isError, subject, conversationTopic, text );
            }

            /// <summary>
            /// Idempotent. It detaches the item handler and releases the item collection and the
            /// Conflicts folder.
            /// </summary>
            public void Dispose()
            {
                if( _isDisposed )
                    return;
                Log.DebugFormat( "Disposing listener for folder '{0}' with address '{1}'",
                                 _folder.Name, TargetAddress );
                _folderItems.ItemAdd -= _itemAdd;
                _folderItems.RefRelease();
                _conflicts.RefRelease();
                _isDisposed = true;
            }
        }

        /// <summary>
        /// Carries the store, folder and item ids of one message from the moment it is queued to
        /// its upload.
        /// </summary>
        private class UploadMailInfo
        {
            public string ItemID { get; private set; }
            public string FolderId { get; private set; }
            public string StoreId { get; private set; }
            public UploadMailInfo(string storeId, string folderId, string itemId )
            {
                ItemID = itemId;
                FolderId = folderId;
                StoreId = storeId;
            }
        }

        private readonly Module _module;
        private readonly IHarmony _harmony;
        /// <summary>
        /// Guarded by locking the list itself. Readers iterate over the snapshots returned by
        /// GetFollowedFolders.
        /// </summary>
        private readonly List<FollowedFolder> _followedFolders = new List<FollowedFolder>();
        /// <summary>
        /// One scheduler is shared by every follower. Nothing queued runs until RunOutlookRules
        /// calls runTasks.
        /// </summary>
        private readonly IQueuedTasksScheduler _tasksQueue;
        /// <summary>
        /// Ensures that InitListeners and the scheduler thread start only once.
        /// </summary>
        private volatile bool _isRunning;
        private volatile RDOFolder _rootFolder;
        public FolderTracker( Module module )
        {
            _module = module;
            _harmony = _module.Harmony;
            // Overwrites the static names, so the root folder name and product texts follow
            // branding for every instance.
            ObvaroFolders = ProductName = _harmony.ConfigurationProvider.BrandingConfiguration.ProductName;
            _tasksQueue = new QueuedTasksScheduler();
            Daltedor.Harmony.Preferences.EmailConfiguration conf = _harmony.ConfigurationProvider.EmailConfiguration;
            // Bit mask of fields to resolve: 1 sender, 2 subject, 4 body, 8 preview. For an
            // enterprise user with preview saving, it is 1|2|4|8 = 15; with resolving disabled, it
            // is 0.
            _resolverFields = 0;
            if( !conf.DisableFieldsResolving )
            {
                _resolverFields |= 1;           //Sender
                _resolverFields |= 2;           //Subject
                _resolverFields |= 4;           //Body
                if( _harmony.IsEnterprise && conf.SaveMailPreviewData )
                    _resolverFields |= 8;       //AutoPreview
            }
        }

        private int _resolverFields;

        /// <summary>
        /// Prefers the folder cached by entry id and validates it. The cache is dropped when a
        /// configured custom account no longer owns its store. The code then falls back to looking
        /// the folder up by name under the current root.
        /// </summary>
        public void InitRootFolder()
        {
            Log.Debug("init root folder");

            string folderId = SidebarConfiguration.FolderEntryId.getValue();
            using( RefDisposer<RDOSession> session = MailUtils.CreateRdoSession( _harmony.Application ).RefDisposer() )
            {
                if( folderId.NotEmpty() )
                {
                    Log.Debug( "taking root folder from cach" );
                    _rootFolder = GetFolderAndValidate( session, folderId );
                    string customAccount = SidebarConfiguration.OutlookDropFoldersCustomAccount.getValue();
                    // The reset applies only when a custom account is configured and the cached
                    // folder's store user differs from it.
                    if( customAccount.NotEmpty() && ShouldResetRootFolder( _rootFolder ) )
                    {
                        Log.Debug( "reseting root folder" );
                        // Clearing the cached id makes the next start search for the root folder
                        // again.
                        SidebarConfiguration.FolderEntryId.setValue( (string)null );
                        CreateNotification( false,
                                            string.Format( DisplayStrings.RulesFolderCreatedInNewLocation_Subj,
                                                           ObvaroFolders ),
                                            string.Format(
                                                DisplayStrings.RulesFolderCreatedInNewLocation_Msg,
                                                customAccount ) );
                        _rootFolder = null;
                    }
                }
                // The lookup by name can also return null. The root is then created on demand by
                // CreateRootFolder.
                if( _rootFolder == null )
                    _rootFolder = MailUtils.GetFolder( GetRootFolder( session ).RefSave( session ), ObvaroFolders );
            }
        }

        /// <summary>
        /// Compares the store's current user SMTP address with the configured account, ignoring
        /// case. A store with no account or no user is kept.
        /// </summary>
        private bool ShouldResetRootFolder( RDOFolder rootFolder )
        {
            if( _rootFolder == null)
                return false;
            using( RefDisposer<RDOStore> storeToUpload = rootFolder.Store.RefDisposer() )
            {
                if( storeToUpload.Item.StoreAccount.RefSave( storeToUpload ) != null &&
                    storeToUpload.Item.StoreAccount.CurrentUser.RefSave( storeToUpload ) != null )
                {
                    string smtpAddress = storeToUpload.Item.StoreAccount.CurrentUser.SMTPAddress;
                    return !SidebarConfiguration.OutlookDropFoldersCustomAccount.getValue().EqualsIgnoreCase( smtpAddress );
                }
                Log.Debug("Failed reseting root folder");
                return false;
            }
        }

        /// <summary>
        /// Creating the root also starts following, so notices and uploads have a home from then
        /// on.
        /// </summary>
        private void CreateRootFolder()
        {
            using( RefDisposer<RDOSession> session = MailUtils.CreateRdoSession( _harmony.Application ).RefDisposer() )
                _rootFolder = MailUtils.CreateFolder( GetRootFolder( session ), ObvaroFolders );
            RunOutlookRules( false );
        }

        /// <summary>
        /// Uses the configured custom account's store root when one is found; otherwise it uses the
        /// parent of the Inbox, the top of the default store.
        /// </summary>
        public RDOFolder GetRootFolder( RefDisposer<RDOSession> session)
        {
            RDOFolder rootFolder = null;
            if( SidebarConfiguration.OutlookDropFoldersCustomAccount.getValue().NotEmpty() )
                rootFolder = GetCustomRootFolder( session );
            return rootFolder ??
                   session.Item.GetDefaultFolder( rdoDefaultFolders.olFolderInbox ).RefSave( session ).Parent;
        }

        /// <summary>
        /// Returns the first account whose current user SMTP address matches the configured one,
        /// ignoring case. It returns null when none matches.
        /// </summary>
        private RDOAccount GetCustomAccountStore( RefDisposer<RDOSession> session)
        {
            Log.Debug( "Finding relevnt custom account" );
            foreach( object item in session.Item.Accounts )
            {
                RDOAccount account = item as RDOAccount;
                if( account != null && account.CurrentUser != null && account.CurrentUser.SMTPAddress.EqualsIgnoreCase(SidebarConfiguration.OutlookDropFoldersCustomAccount.getValue() ))
                {
                    Log.Debug( "account Found" );
                    return account;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the custom account to the store whose account has the same ID and returns that
        /// store's top folder, or null.
        /// </summary>
        private RDOFolder GetCustomRootFolder(RefDisposer<RDOSession> session )
        {
            RDOAccount sourceAccount = GetCustomAccountStore( session );
            if( sourceAccount != null)
            {
                RDOAccount account;
                foreach( RDOStore store in session.Item.Stores.RefSave( session ).SafeEnum() )
                {
                    Log.Warn( "Getting Store" );
                    account = store.StoreAccount.RefSave( session );
                    if( account != null && sourceAccount.ID == account.ID)
                    {
                        Log.Warn( "Store found" );
                        return store.IPMRootFolder;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Opens a folder by entry id. It rejects the folder when the folder or any ancestor is
        /// Deleted Items, and treats any exception as a missing folder.
        /// </summary>
        private RDOFolder GetFolderAndValidate(RefDisposer<RDOSession> session, string folderEntryId )
        {
            RDOFolder rootFolder;
            try
            {
                rootFolder = session.Item.GetFolderFromID( folderEntryId, null, 16 ).RefSave( session );
                if( rootFolder == null )
                    return null;

                var storeFolder = rootFolder.Store.RefSave( session ).GetDefaultFolder( rdoDefaultFolders.olFolderDeletedItems ).RefSave( session );
                // Walks up the parent chain until the top of the store, stopping early when
                // Deleted Items is met.
                for( RDOFolder parent = rootFolder;
                     parent != null && storeFolder != null;
                     parent = parent.Parent.RefSave( session) )
                {
                    if( session.Item.CompareEntryIDs( parent.EntryID, storeFolder.EntryID ) )
                        return null;
                }
                // The folder is stored in _rootFolder beyond this session. Dispose releases it
                // with RefRelease.
                rootFolder = rootFolder.RefAdd(  );
            }
            catch( Exception e)
            {
                Log.Debug( "Cannot open folder by entry-id. Folder may have been removed", e );
                return null;
            }
            return rootFolder;
        }

        public bool FolderExists( string folderName )
        {
            if( _rootFolder == null )
                return false;
            using( RefDisposer<RDOFolder> subfolder = MailUtils.GetFolder( _rootFolder, folderName ).RefDisposer() )
                return subfolder.Item != null;
        }

        /// <summary>
        /// Stops following the subfolder's address if it is followed, then deletes it. It returns
        /// false when there is no root or no such subfolder.
        /// </summary>
        public bool RemoveFolder( string folderName )
        {
            if( _rootFolder == null )
                return false;
            using (RefDisposer<RDOFolder> subfolder = _rootFolder.Folders.get__Item(folderName).RefDisposer())
            {
                if (subfolder.Item == null)
                    return false;
                FollowedFolder followedFolder = GetFollowingFolder(subfolder.Item.WebViewURL);
                if (followedFolder != null)
                {
                    followedFolder.StopFollowing();
                    lock (_followedFolders)
                        _followedFolders.Remove(followedFolder);
                }
                // The folder is looked up again by name before deleting, and the delete happens
                // only if it still exists.
                using (RefDisposer<RDOFolder> subfolder2 = MailUtils.GetFolder(_rootFolder, folderName).RefDisposer())
                    if (subfolder2.Item != null)
                    {
                        subfolder2.Item.Delete();
                        return true;
                    }
                return false;
            }
        }

        public FollowedFolder GetFollowedFolderByName(string folderName)
        {
            if (_followedFolders != null)
                foreach (FollowedFolder followedFolder in GetFollowedFolders())
                    if (followedFolder.FolderName == folderName)
                        return followedFolder;
            return null;
        }

        /// <summary>
        /// Returns the folder name and full name of the follower bound to the address, or null when
        /// none is.
        /// </summary>
        public string[] GetFolderNameForUrl( string favoriteUrl )
        {
            FollowedFolder folder = GetFollowingFolder( favoriteUrl );
            return folder != null ? new string[] { folder.FolderName, folder.FullName } : null;
        }

        /// <summary>
        /// Returns the entry id and store id of the follower bound to the address, or null.
        /// </summary>
        public string[] GetFolderEntryIdForUrl( string favoriteUrl )
        {
            FollowedFolder folder = GetFollowingFolder( favoriteUrl );
            return folder != null ? new string[] { folder.EntryId, folder.StoreId } : null;
        }

        /// <summary>
        /// True only when a same-named folder is already bound to a different address. Unbound
        /// folders and missing folders give false.
        /// </summary>
        public bool IsFolderNameExistsWithDifferentUrl( string folderName, string url )
        {
            if( _rootFolder == null )
                return false;
            using( RefDisposer<RDOFolder> subfolder = MailUtils.GetFolder( _rootFolder, folderName ).RefDisposer() )
                if( subfolder.Item != null )
                {
                    if (subfolder.Item.WebViewURL.NotEmpty() && !UrlsAreEqual(subfolder.Item.WebViewURL, url))
                        return true;
                }
            return false;
        }

        private FollowedFolder GetFollowingFolder( string url )
        {
            // Returns the first follower whose address matches, with the query ignored. A null
            // address gives null.
            return url == null ? null : GetFollowedFolders().Where( f => UrlsAreEqual( f.TargetAddress, url ) ).FirstOrDefault();
        }

        public bool StopFollowingFolder( string url )
        {
            return StopFollowingFolder(GetFollowingFolder(url));
        }

        /// <summary>
        /// Stops and removes a follower. It returns false only for null.
        /// </summary>
        public bool StopFollowingFolder(FollowedFolder followed)
        {
            if (followed != null)
            {
                followed.StopFollowing();
                lock (_followedFolders)
                    _followedFolders.Remove(followed);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the root entry id for the next InitRootFolder, then walks every folder. Folders
        /// with a WebViewURL are added as followers on the Outlook thread, each in its own session.
        /// Every follower is then started with verification.
        /// </summary>
        private void InitListeners()
        {
            if( SidebarConfiguration.OutlookDropFolders.isFalse())
                return;

            SidebarConfiguration.FolderEntryId.setValue( _rootFolder != null ? _rootFolder.EntryID : null );
            bool canSupportDropFolders = false;
            MailUtils.TraverseAllFolders( _harmony.Application, ( storeId, parentId, entryId, name, folder ) =>
            {
                canSupportDropFolders = true;
                if( folder.WebViewURL.NotEmpty() )
                    _harmony.SafeInvoke((MethodInvoker)(() =>
                    {
                        using (var session = MailUtils.CreateRdoSession(_harmony.Application).RefDisposer())
                        {
                            AddFollowedFolder(session.Item.GetFolderFromID(entryId, storeId).RefAdd());
                        }
                    }), Log);
                return true;
            });
            // When the walk never reaches any folder, drop folders are switched off through a
            // configuration override.
            if (!canSupportDropFolders)
                SidebarConfiguration.OutlookDropFolders.setOverride(bool.FalseString);
            foreach( FollowedFolder followedFolder in GetFollowedFolders() )
                followedFolder.StartFollowing( false, true, 0 );
        }

        /// <summary>
        /// Only folders with a non-empty WebViewURL become followers. Others give null.
        /// </summary>
        private FollowedFolder AddFollowedFolder( RDOFolder folder )
        {
            if( folder != null && folder.WebViewURL.NotEmpty() )
            {
                FollowedFolder followed = new FollowedFolder( this, folder );
                lock( _followedFolders )
                    _followedFolders.Add( followed );
                return followed;
            }
            return null;
        }

        /// <summary>
        /// A copy taken under the lock, so callers can iterate while other threads add or remove
        /// followers.
        /// </summary>
        private FollowedFolder[] GetFollowedFolders()
        {
            lock( _followedFolders )
                return _followedFolders.ToArray();
        }

        /// <summary>
        /// A folder can be reused for an address when it is unbound or already bound to the same
        /// address.
        /// </summary>
        private static bool isCompatible( RDOFolder folder, string url )
        {
            string webViewUrl = folder.WebViewURL;
            return string.IsNullOrEmpty( webViewUrl ) || UrlsAreEqual( webViewUrl, url );
        }

        /// <summary>
        /// Probes names until a free or compatible one is found: "Docs", then "Docs (2)", "Docs
        /// (3)" and so on. It binds that folder to the address, starts following it and optionally
        /// notifies the user. Any exception becomes an error notice and false.
        /// </summary>
        public bool CreateFolder( string folderName, string favoriteUrl, string favoriteName, bool notifyCreation )
        {
            string listDisplayUrl = WebHelpers.normalizeUrl( favoriteUrl, true );
            string createdFolderName = folderName;
            try
            {
                if( _rootFolder == null )
                    CreateRootFolder();

                using( RefDisposer disposer = new RefDisposer() )
                {
                    RDOFolder folder = MailUtils.GetFolder( _rootFolder, folderName ).RefSave( disposer );
                    int nameIndex = 2;
                    while( folder != null && !isCompatible( folder, favoriteUrl ) )
                    {
                        createdFolderName = string.Format( "{0} ({1})", folderName, nameIndex++ );
                        folder = MailUtils.GetFolder( _rootFolder, createdFolderName ).RefSave( disposer);
                    }
                    if( folder == null )
                    {
                        // Before a new folder is created, any other follower of this address is
                        // stopped, so a single folder receives its uploads.
                        FollowedFolder followed = GetFollowingFolder( favoriteUrl );
                        if( followed != null )
                            StopFollowingFolder( followed );
                        folder = MailUtils.CreateFolder( _rootFolder, createdFolderName ).RefSave( disposer );
                    }
                    folder.WebViewURL = favoriteUrl;
                    FollowedFolder addedFolder = AddFollowedFolder( folder );
                    if( addedFolder != null )
                        addedFolder.StartFollowing( false, false, 0 );
                    if( notifyCreation )
                    {
                        bool isError = false;
                        string notificationSubject = string.Format( DisplayStrings.RulesFolderCreated_Subj, createdFolderName );
                        // The text names both the requested and the actual folder when probing had
                        // to change the name.
                        string notificationBody = !createdFolderName.Equals(folderName)
                                                      ? EncodedFormat(DisplayStrings.RulesFolderCreatedWithDifferentName_Msg, createdFolderName, listDisplayUrl, folderName, favoriteName)
                                                      : EncodedFormat(DisplayStrings.RulesFolderCreatedForFavorite_Msg, folderName, listDisplayUrl, favoriteName);
                        CreateNotification( isError, notificationSubject, notificationBody );
                    }
                    return addedFolder != null;
                }
            }
            catch (Exception exp)
            {
                bool isError = true;
                string notificationSubject = string.Format( DisplayStrings.RulesFolderNotCreated_Subj, createdFolderName );
                string notificationBody = DisplayStrings.RulesFolderNotCreated_Msg;
                CreateNotification( isError, notificationSubject, EncodedFormat(notificationBody, folderName, listDisplayUrl, favoriteName) );
                Log.Error( "Failed adding folder to harmom.ie Folders", exp );
            }
            return false;
        }

        /// <summary>
        /// A follower already bound to the same entry and not marked changed is left alone.
        /// Otherwise the old binding is stopped and the given folder is rebound. The result is true
        /// even if the folder cannot be opened.
        /// </summary>
        public bool AddSyncFolder( string storeId, string entryId, string favoriteUrl, string favoriteName, bool changed )
        {
            FollowedFolder follow = GetFollowingFolder( favoriteUrl );
            if( follow != null )
            {
                if( follow.EntryId != entryId || changed )
                    StopFollowingFolder( follow );
                else
                    return true;
            }
            using( RefDisposer<RDOSession> session = MailUtils.CreateRdoSession( _harmony.Application ).RefDisposer() )
            {
                RDOFolder folder = session.Item.GetFolderFromID(entryId, storeId).RefSave(session);
                if( folder != null )
                {
                    folder.WebViewURL = favoriteUrl;
                    FollowedFolder followed = AddFollowedFolder( folder );
                    if( followed != null )
                        followed.StartFollowing( false, false, 0 );
                }
            }
            return true;
        }

        /// <summary>
        /// Flags the follower's folder as having no favorite and stops following it. The result is
        /// always an empty string.
        /// </summary>
        public string NotifyNoFavorites(string url)
        {
            FollowedFolder followed = GetFollowingFolder(url);
            if( followed != null )
            {
                followed.NotifyNoFavorites(true);
                StopFollowingFolder( followed );
            }
            return string.Empty;
        }

        public void CreateNotification( bool isError, string subject, string body )
        {
            CreateNotification( isError, subject, subject, body );
        }

        /// <summary>
        /// Root notices create the root folder first when needed, which also starts following.
        /// </summary>
        private void CreateNotification(bool isError, string subject, string conversationTopic, string body)
        {
            if( _rootFolder == null )
                CreateRootFolder();
            MailUtils.CreateNotification( _rootFolder, isError, subject, conversationTopic, body );
        }

        /// <summary>
        /// Each call restarts followers that have lost their connection, since connected ones
        /// return early. Only the first call traverses folders and starts the scheduler thread.
        /// </summary>
        public void RunOutlookRules( bool refreshOnError )
        {
            foreach( FollowedFolder followedFolder in GetFollowedFolders() )
                followedFolder.StartFollowing( refreshOnError, true, 0 );
            if( _isRunning )
                return;
            _isRunning = true;
            InitListeners();
            Localize.StartThread(
                true,
                "Outlook rules",
                () =>
                    {
                        // Polls once a second until the module is available, then initializes the
                        // sidebar and waits StartInterval before running tasks.
                        while( !_module.IsAvailable(true ) )
                            Thread.Sleep( 1000 );
                        GetCurrentExplorer( true );
                        Thread.Sleep( SidebarConfiguration.StartInterval.getInt() );
                        _tasksQueue.runTasks();
                    } );
        }

        public void RunNow( string favoriteUrl, int delay )
        {
            FollowedFolder followed = GetFollowingFolder( favoriteUrl );
            if( followed != null )
                followed.RunNow( delay );
        }

        /// <summary>
        /// Runs on the Outlook thread through Invoke. It returns the active explorer's host, or
        /// null, and optionally initializes its sidebar.
        /// </summary>
        private IWidgetHost GetCurrentExplorer( bool init )
        {
            IWidgetHost widget = null;
            _harmony.Invoke((MethodInvoker)(() =>
            {
                using( RefDisposer<Microsoft.Office.Interop.Outlook.Explorer> activeExplorer = _harmony.Application.ActiveExplorer().RefDisposer() )
                    widget = _harmony.GetOutlookWindow(activeExplorer.Item) as IWidgetHost;
                if (widget != null && init)
                    widget.InitSidebar();
            }));
            return widget;
        }

        private static string EncodedFormat( string format, params string[] args )
        {
            // Only the arguments are HTML-encoded, not the template. A subject such as "A & B" is
            // inserted as "A &amp; B".
            args = Coll.ConvertAll( args, a => HttpUtility.HtmlEncode( a ) );
            return string.Format( format, args );
        }

        private static string EncodedUrl( string url )
        {
            // Path-encodes non-empty addresses, so a space becomes %20. Null or empty input is
            // returned unchanged.
            return url.NotEmpty() ? HttpUtility.UrlPathEncode( url ) : url;
        }
        public void Dispose()
        {
            Log.Debug("FolderTracer is disposed.");
            // The scheduler is stopped first, so no queued upload runs against a follower that is
            // being disposed.
            _tasksQueue.stopRunning();
            FollowedFolder[] followedFolders;
            lock( _followedFolders )
            {
                // The followers are snapshotted and cleared under the lock, then disposed outside
                // it.
                followedFolders = GetFollowedFolders();
                _followedFolders.Clear();
            }
            foreach( FollowedFolder followedFolder in followedFolders )
                followedFolder.Dispose();
            _rootFolder.RefRelease();
            _rootFolder = null;
        }

        /// <summary>
        /// Null on either side never matches. Both addresses are normalized and stripped of their
        /// query before a case-insensitive comparison, so the NoFavorite flag does not affect
        /// matching.
        /// </summary>
        private static bool UrlsAreEqual( string url1, string url2 )
        {
            if( url1 == null || url2 == null )
                return false;
            url1 = WebHelpers.getUrlWithNormalizedRootFolderPath( url1 );
            url2 = WebHelpers.getUrlWithNormalizedRootFolderPath( url2 );
            return WebHelpers.normalizeUrl( UrlUtils.StripQuery( url1 ), false, false, true ).EqualsIgnoreCase( WebHelpers.normalizeUrl( UrlUtils.StripQuery( url2 ), false, false, true ) );
        }

        /// <summary>
        /// Removes every subfolder through RemoveFolder, which stops its follower, then empties
        /// what remains in the root.
        /// </summary>
        public string EmptyRootFolder()
        {
            if( _rootFolder == null)
                return string.Empty;

            foreach (RDOFolder folder in _rootFolder.Folders.SafeEnum())
                RemoveFolder(folder.Name);
            ( ( RDOFolder2 )_rootFolder).EmptyFolder( true);
            return string.Empty;
        }

        public string deleteNotificationsFromRootFolder()
        {
            if( _rootFolder == null)
                return string.Empty;
            // Only items recognized as notifications are moved to Deleted Items; other root items
            // stay.
            foreach (IRDOMail item in _rootFolder.Items.SafeEnum())
                if (MailUtils.IsObvaroNotification(item))
                    item.Delete(redDeleteFlags.dfMoveToDeletedItems);
            return string.Empty;
        }

        public bool IsConflictNotificationExists( string olFolderName, string notificationMessage )
        {
            if( _rootFolder == null)
                return false;
            // A missing drop folder yields null through the null-conditional access, and the
            // method then returns false.
            RDOFolder folder = _rootFolder.Folders.get__Item(olFolderName)?.Folders.get__Item(ConflictsFolderName);
            if( folder == null)
                return false;

            // Matches on a substring of the subject within the folder's Conflicts subfolder.
            return folder.Items.SafeEnum().Any(item => item.Subject.Contains(notificationMessage));
        }

        public bool IsNotificationExists( string expectedMessage )
        {
            // Requires an exact subject match among the root folder's own items.
            return _rootFolder != null && _rootFolder.Items.SafeEnum().Any(item => item.Subject.Equals(expectedMessage));
        }
    }
}
