/*
 * Declares one K2 work item: text fields for title, form URL, activity, folio, workflow URL, time,
 * status and process name, a list the attribute types as commands, and settable title and
 * completion state.
 */
using ikvm.@internal;
using System.Collections.Generic;

namespace com.daltedor.sharepoint.sidebar.extensions {
    public interface K2Data {
        string getTitle();
        string getOpenFormUrl();
        string getActivity();
        string getFolio();
        string getShowWorkflowUrl();
        string getTime();
        string getStatus();
        string getProcessName();
        [global::IKVM.Attributes.SignatureAttribute("()Ljava/util/List<Lcom/daltedor/sharepoint/view/ICommand;>;")]
        global::java.util.List getActions();
        void setTitle(string arg0);
        void setCompleted(bool arg0);
        bool isCompleted();
    }
}
