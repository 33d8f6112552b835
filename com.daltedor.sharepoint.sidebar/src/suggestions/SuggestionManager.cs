/*
 * Keeps a bounded, recency-ordered list of visited library locations and counts repeat visits, so
 * that a location visited often enough leads to a suggest-favorite dialog. addSuggestion filters
 * out navigation events that do not qualify. It then adds a new suggestion, or moves an existing
 * one to the end and raises its count. It trims the oldest entry and prompts when the count equals
 * the current threshold. Each prompt removes that suggestion from the list and, for online
 * locations, triples the threshold until the feature is switched off in configuration. After each
 * qualifying visit the whole manager is handed to the configuration provider for saving, which is
 * why it supports both Java and .NET serialization.
 */
using com.daltedor.sharepoint.sidebar;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.io;
using java.lang;
using java.util;
using List = java.util.List;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.dialogs;
using org.eclipse.jface.window;
using org.eclipse.swt.widgets;
using ikvm.@internal;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.suggestions
{
    
    [ImplementsAttribute(new string[] {
        "com.daltedor.sharepoint.sidebar.favorites.ISuggestionManager", 
        "java.io.Serializable"})]
    [System.Serializable()]
    public class SuggestionManager : Object, favorites.ISuggestionManager, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable {
        
        // Fixed stream identifier for Java serialization; changing it prevents previously saved
        // managers from being read back.
        private const long serialVersionUID = -3636782464182452492L;
        
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static Logger Log;
        
        // Ordered oldest first: new and promoted suggestions are appended at the end, and trimming
        // removes index 0, so the front is the least recently visited location.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        [SignatureAttribute("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/suggestions/Suggestion;>;")]
        private List _suggestions;
        
        // Upper bound on tracked suggestions; the list may briefly hold one more before
        // addSuggestion trims it.
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private int _maxCapacity;
        
        // Visit count that triggers the dialog; it is not final because each online prompt
        // multiplies it by three.
        private int _maxCount;
        
        // Created lazily by getCallerId and passed to the logger in the static initializer.
        [System.Runtime.CompilerServices.SpecialName()]
        private static CallerID callerId;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName()]
        public static void ensureClassInitialized() {
        }
        
        [LineNumberTable(new byte[] {
                159, 133, 162, 137, 108, 105, 104})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SuggestionManager() {
            // Defaults: at most 10 remembered locations, and the first prompt comes when a count
            // reaches 3.
            this._suggestions = new ArrayList();
            this._maxCapacity = 10;
            this._maxCount = 3;
        }
        
        // Shows the dialog for a suggestion and advances the escalation rule; returns true only
        // when the dialog's open() result is 2.
        [LineNumberTable(new byte[] {
                159, 110, 161, 67, 110, 116, 111, 107, 112, 142, 
                100, 175})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool showSuggestFavoriteDialog(Suggestion sug, Shell shell, bool isOfflineLocation) {
            int isOffline = isOfflineLocation ? 1 : 0;
            // Removing the suggestion first means a prompted location starts from scratch if
            // visited again, instead of re-triggering at every later visit.
            this._suggestions.remove((Object)sug);
            com.daltedor.sharepoint.sidebar.dialogs.SuggestFavoriteDialog.ensureClassInitialized();
            SuggestFavoriteDialog dialog = new SuggestFavoriteDialog(shell, sug.getName(), (isOffline != 0));
            int result = ((Window)dialog).open() != 2 ? 0 : 1;
            // Escalation for the online path: 3 becomes 9, 9 becomes 27, and 27 becomes 81 because
            // 27 is not greater than 27. At the next prompt the value 81 exceeds 27, so
            // suggestions are hidden. This check also runs on offline prompts, although only
            // online prompts raise the value.
            if (this._maxCount > 27) {
                SuggestionManager.Log.finest("maxCount have reached 27, disabling the suggested favorite feature");
                ((BaseConfigurationElement)NavigationConfiguration.HideSuggestedFavorites).setValue(true);
            }
            else {
                if (isOffline == 0) {
                    this._maxCount *= 3;
                }
            }
            return result != 0;
        }
        
        // Removes the entry at index, increments its count, and re-appends it so it becomes the
        // most recent entry. Returns the stored instance, whose count carries all earlier visits.
        [LineNumberTable(new byte[] {
                159, 112, 162, 115, 103, 110})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Suggestion promoteSuggestion(int index) {
            Suggestion sug = (Suggestion)this._suggestions.remove(index);
            sug.increaseCount();
            this._suggestions.add(sug);
            return sug;
        }
        
        [LineNumberTable(new byte[] {
                159, 115, 162, 114, 130, 108, 123, 61, 137, 127, 
                8, 115})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void printSuggestions() {
            // Skips building the multi-line dump entirely when FINE messages would be discarded.
            if (!SuggestionManager.Log.isLoggable(Level.FINE)) {
                return;
            }
            StringBuilder s = new StringBuilder("\nSuggestion List:\n");
            Iterator i = this._suggestions.iterator();
            while (i.hasNext()) {
                Suggestion sug = (Suggestion)i.next();
                s.append("\t").append((Object)sug).append(JTextUtil.NewLine);
            }
            s.append("Total ").append(this._suggestions.size()).append(" suggestions");
            SuggestionManager.Log.fine(s.toString());
        }
        
        [LineNumberTable(new byte[] {
                159, 134, 98, 250, 61})]
        static SuggestionManager() {
            // Static initialization obtains the class logger through the lazily created caller
            // identity.
            SuggestionManager.Log = Logger.getLogger(ClassLiteral<SuggestionManager>.Value.getName(), SuggestionManager.getCallerId());
        }
        
        // Prompts immediately for an offline library item, without counting visits or touching the
        // list or saved state. The suggestion is built from the item's name and full URL.
        [LineNumberTable(new byte[] {
                159, 130, 66, 117, 163, 127, 6, 104, 104, 105})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool addOfflineSuggestion(ViewItem item, Shell shell) {
            // Returns false without prompting when offline suggestions are hidden or the item has
            // no library.
            if (((BaseConfigurationElement)NavigationConfiguration.HideSuggestedOfflineFavorites).isTrue() || item.getLibrary() == null) {
                return false;
            }
            SuggestionManager.Log.finest(new StringBuilder("Adding offline suggestion ").append(item.getAccessUrl()).toString());
            string name = item.getName();
            string fullUrl = item.getFullUrl();
            Suggestion sug = new Suggestion(name, fullUrl);
            return this.showSuggestFavoriteDialog(sug, shell, true);
        }
        
        [LineNumberTable(new byte[] {
                159, 127, 130, 110, 63, 22, 135, 108, 125, 119, 
                131, 99, 127, 1, 104, 109, 110, 107, 112, 102, 
                112, 173, 112, 175, 110, 127, 2, 107, 112, 174, 
                106, 127, 2, 112, 112, 172, 103, 108})]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool addSuggestion(INavigationData data, NavigationContent.NavigationContextChangeReason reason, Shell shell) {
            string log = JTextUtil.format("hideSuggestions: {0}, locationChanged: {1}, isLibrary: {2}", new object[] {
                        Boolean.valueOf(((BaseConfigurationElement)NavigationConfiguration.HideSuggestedFavorites).isTrue()),
                        Boolean.valueOf(reason == NavigationContent.NavigationContextChangeReason.NavigateToAnotherLocation),
                        Boolean.valueOf((data.getLibrary() != null ? 1 : 0) != 0)});
            SuggestionManager.Log.fine(log);
            // A visit counts only when suggestions are enabled, the change is a navigation to
            // another location, the data has a library, the location is not offline, and
            // getLocationFavorite(false) returns a value. Any other event returns false and saves
            // nothing.
            if (((BaseConfigurationElement)NavigationConfiguration.HideSuggestedFavorites).isTrue() || reason != NavigationContent.NavigationContextChangeReason.NavigateToAnotherLocation || data.getLibrary() == null || data.getLocation().isOfflineItem() || data.getLocationFavorite(false) == null) {
                return false;
            }
            int result = 0;
            SuggestionManager.Log.finest(new StringBuilder("Adding suggestion ").append((Object)data).toString());
            ViewItem[] breadcrumbs = data.getBreadCrumbs();
            // Expects at least one breadcrumb: the last one names the suggestion, and all of them
            // joined with backslashes form its path. An empty array makes the index -1, and the
            // access throws.
            string name = ((BaseViewItem)breadcrumbs[breadcrumbs.Length - 1]).toString();
            string path = JTextUtil.join("\\", (object[])breadcrumbs);
            Suggestion sug = new Suggestion(name, path);
            // Matching relies on Suggestion's equals, so a freshly built instance can find the
            // stored one for the same location.
            int pos = this._suggestions.indexOf((Object)sug);
            if (pos > -1) {
                SuggestionManager.Log.finest("Suggestion was in list, promting to the top");
                sug = this.promoteSuggestion(pos);
            }
            else {
                SuggestionManager.Log.finest("New suggestion in list");
                this._suggestions.add((Object)sug);
            }
            int size = this._suggestions.size();
            SuggestionManager.Log.finest(new StringBuilder("Suggestions size is ").append(size).toString());
            // After an append, size can be at most capacity plus one, so removing a single oldest
            // entry restores the bound.
            if (size > this._maxCapacity) {
                SuggestionManager.Log.finest("Reached maximum suggestion capacity, removing the last suggestion from list");
                this._suggestions.remove(0);
            }
            int count = sug.getCount();
            SuggestionManager.Log.finest(new StringBuilder("Suggestion count is ").append(count).toString());
            // The test is equality, not "at least". A stored count already above a raised
            // threshold does not prompt again until the threshold catches up with it.
            if (sug.getCount() == this._maxCount) {
                SuggestionManager.Log.finest("Suggestion reached max count, showing suggest favorite dialog");
                result = this.showSuggestFavoriteDialog(sug, shell, false) ? 1 : 0;
            }
            this.printSuggestions();
            // Every qualifying visit is saved, whether or not a dialog was shown.
            com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getConfigurationProvider().saveSuggestionManager(this);
            return result != 0;
        }
        
        [LineNumberTable(106)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string toString() {
            // Delegates to the list's string form so the manager prints as its suggestions.
            return Object.instancehelper_toString(this._suggestions);
        }
        
        internal static CallerID getCallerId() {
            // Creates the identity on first use and reuses it afterwards.
            if (SuggestionManager.callerId == null) {
                SuggestionManager.callerId = new CallerIdImpl();
            }
            return SuggestionManager.callerId;
        }
        
        [HideFromJavaAttribute()]
        public static implicit operator java.io.Serializable(SuggestionManager _src_) {
            java.io.Serializable result;
            result.__ref = _src_;
            return result;
        }
        
        [System.Security.SecurityCritical()]
        [HideFromJavaAttribute()]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            // .NET serialization writes the object through the Java serialization helper, so both
            // paths store the same fields.
            ikvm.@internal.Serialization.writeObject(this, info);
        }
        
        void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            this.GetObjectData(info, context);
        }
        
        [HideFromJavaAttribute()]
        protected SuggestionManager(SerializationInfo info, StreamingContext context) {
            // Counterpart of GetObjectData: fills the fields from the serialized data instead of
            // running the default constructor's initial values.
            ikvm.@internal.Serialization.readObject(this, info);
        }
        
        private sealed class CallerIdImpl : CallerID {
            internal CallerIdImpl() {
            }
        }
    }
}
