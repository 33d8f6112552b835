/*
 * Wraps a rated document as the sidebar's rating provider. It reports whether the rating can be
 * edited, a capped average rating, and the user's own rating, which it reads or writes in the
 * background. Each get or set call builds a small operation object and starts it as a named job.
 * The job calls the operation's process() in run(), which fills the shared _result field for
 * reads. When onUISuccess is called, that value goes to the caller's callback. Invalidate
 * listeners are kept in a list and notified in the order they were added.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.toolkit;

namespace com.daltedor.sharepoint.sidebar
{
    public class DocumentRatingProvider : global::java.lang.Object, IRatingProvider
    {
        
        /// <summary>
        /// Fixed at construction: false when the view item is offline, true otherwise.
        /// </summary>
        private bool _isEditable;
        
        /// <summary>
        /// Listeners in the order they were added; add does not check for duplicates, so one
        /// listener can be registered and notified more than once.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/daltedor/sharepoint/sidebar/toolkit/IRatingProvider$InvalidateListener;>;")]
        private global::java.util.ArrayList _listeners;
        
        /// <summary>
        /// May be null; personal-rating calls then return without starting a job or calling the
        /// callback, and getAverageRating reports 0.
        /// </summary>
        private global::com.daltedor.contentlibrary.RatedSocialData _item;
        
        [global::IKVM.Attributes.LineNumberTable(13)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        internal static global::com.daltedor.contentlibrary.RatedSocialData accessItem(DocumentRatingProvider provider)
        {
            return provider._item;
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 134, 66, 233, 46, 236, 84, 104, 115 })]
        public DocumentRatingProvider(global::com.daltedor.sharepoint.view.ViewItem item, global::com.daltedor.contentlibrary.RatedSocialData document)
        {
            _listeners = new global::java.util.ArrayList();
            _item = document;
            _isEditable = !item.isOfflineItem();
        }
        
        [LineNumberTable(40)]
        virtual public bool isEditable()
        {
            return _isEditable;
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 131, 66, 105, 130, 103, 110 })]
        virtual public void getPersonalRating(global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.Callback callback)
        {
            // With no document the callback is never invoked, so callers must not wait on it for a
            // null item.
            if (_item == null)
                return;
            // Starts a job named "Get personal rating"; the callback later receives the rating
            // boxed as an Integer.
            new global::com.daltedor.sharepoint.sidebar.DocumentRatingProvider.GetRatingOperation(this).execute("Get personal rating", callback);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(52)]
        virtual public double getAverageRating()
        {
            // Caps the document's average at 5.0 and passes lower values through unchanged: 6.2
            // becomes 5.0, 3.7 stays 3.7, and a negative value is not raised. A null document
            // gives 0.
            return _item != null ? !(_item.getAverageRating() > 5.0) ? _item.getAverageRating() : 5.0 : 0f;
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 128, 66, 105, 130, 104, 110 })]
        virtual public void setPersonalRating(int rating, global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.Callback callback)
        {
            if (_item == null)
                return;
            // The rating is passed to the document as given, with no range check here; the set job
            // leaves _result null, so the callback receives null on success.
            new global::com.daltedor.sharepoint.sidebar.DocumentRatingProvider.SetRatingOperation(this, rating).execute("Set rating", callback);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(65)]
        virtual public string getId()
        {
            // The document's access URL serves as the provider id.
            return _item.getAccessUrl();
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 125, 130, 110 })]
        virtual public void addInvlidateListener(global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.InvalidateListener l)
        {
            _listeners.add(l);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 124, 162, 123, 39, 137 })]
        virtual public void invalidate()
        {
            // Notifies in insertion order; a listener must not add or remove listeners from inside
            // invalidated(), because the ArrayList iterator then throws
            // ConcurrentModificationException.
            global::java.util.Iterator iterator = _listeners.iterator();
            while (iterator.hasNext()) {
                global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.InvalidateListener listener = (global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.InvalidateListener)iterator.next();
                listener.invalidated();
            }
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 122, 98, 110 })]
        virtual public void removeInvalidateListener(global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.InvalidateListener l)
        {
            // ArrayList.remove(Object) drops only the first equal entry, so a listener added twice
            // needs two removals.
            _listeners.remove(l);
        }
        
        [EnclosingMethodAttribute(null, "getPersonalRating", "(Lcom.daltedor.sharepoint.sidebar.toolkit.IRatingProvider$Callback;)V")]
        [SpecialName]
        internal class GetRatingOperation : DocumentRatingProvider.JobOperation
        {
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal DocumentRatingProvider _provider;
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 142, 98, 232, 110 })]
            internal GetRatingOperation(DocumentRatingProvider provider) : base(provider)
            {
                _provider = provider;
            }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            [LineNumberTable(47)]
            internal override void process()
            {
                // Boxes the rating into an Integer and stores it in _result, where RatingJob picks
                // it up for the callback.
                _result = global::java.lang.Integer.valueOf(global::com.daltedor.sharepoint.sidebar.DocumentRatingProvider.accessItem(_provider).getPersonalRating());
            }
        }
        
        [EnclosingMethodAttribute(null, "setPersonalRating", "(ILcom.daltedor.sharepoint.sidebar.toolkit.IRatingProvider$Callback;)V")]
        [SpecialName]
        internal class SetRatingOperation : DocumentRatingProvider.JobOperation
        {
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal DocumentRatingProvider _provider;
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private int _rating;
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 142, 98, 239, 122 })]
            internal SetRatingOperation(DocumentRatingProvider provider, int rating) : base(provider)
            {
                _provider = provider;
                _rating = rating;
            }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            [LineNumberTable(59)]
            internal override void process()
            {
                global::com.daltedor.sharepoint.sidebar.DocumentRatingProvider.accessItem(_provider).setPersonalRating(_rating);
            }
        }
        
        /// <summary>
        /// Base for the get and set operations: subclasses put their document work in process(),
        /// and execute() wraps it in a RatingJob that runs it and then reports _result.
        /// </summary>
        internal abstract class JobOperation : global::java.lang.Object
        {
            
            /// <summary>
            /// Null unless process() sets it; only the get operation assigns it.
            /// </summary>
            internal object _result;
            
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal DocumentRatingProvider _owner;
            
            internal abstract void process();
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            [LineNumberTable(16)]
            internal JobOperation(DocumentRatingProvider provider)
            {
                _owner = provider;
            }
            
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 136, 66, 201, 103 })]
            internal virtual void execute(string jobName, global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.Callback callback)
            {
                // Each call builds and starts a new job, so calling execute twice runs process()
                // twice in separate jobs.
                new global::com.daltedor.sharepoint.sidebar.DocumentRatingProvider.JobOperation.RatingJob(this, jobName, callback).start();
            }
            
            [SpecialName]
            [EnclosingMethodAttribute(null, "execute", "(Ljava.lang.String;Lcom.daltedor.sharepoint.sidebar.toolkit.IRatingProvider$Callback;)V")]
            internal class RatingJob : global::com.daltedor.common.UIOperationBase
            {
                
                [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
                internal DocumentRatingProvider.JobOperation _operation;
                
                [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
                private global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.Callback _callback;
                
                [MethodImplAttribute(MethodImplOptions.NoInlining)]
                [LineNumberTable(new byte[] { 159, 142, 98, 239, 87 })]
                internal RatingJob(DocumentRatingProvider.JobOperation operation, string jobName, global::com.daltedor.sharepoint.sidebar.toolkit.IRatingProvider.Callback callback) : base(jobName)
                {
                    _operation = operation;
                    _callback = callback;
                }
                
                [MethodImplAttribute(MethodImplOptions.NoInlining)]
                [LineNumberTable(26)]
                protected internal override void run()
                {
                    // The document read or write happens here, in the job's run step, before the
                    // success notification.
                    _operation.process();
                }
                
                [MethodImplAttribute(MethodImplOptions.NoInlining)]
                [LineNumberTable(27)]
                protected internal override void onUISuccess()
                {
                    // Passes whatever process() left in _result: an Integer for a get, null for a
                    // set.
                    _callback.done(_operation._result);
                }
            }
        }
    }
}
