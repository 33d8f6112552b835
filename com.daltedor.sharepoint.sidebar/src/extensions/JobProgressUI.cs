/*
 * Declares a disposable progress UI that can be shown and hidden, with two nested contracts: a
 * validator that accepts or rejects a job object, and a provider of the panel that hosts progress.
 */
using System;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.common.controls;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.extensions {
    [global::IKVM.Attributes.ImplementsAttribute(new string[] {"com.daltedor.common.Disposable"})]
    public interface JobProgressUI : global::com.daltedor.common.Disposable
    {
        public interface JobValidator
        {
            bool validateJob(global::System.Object arg0);
        }
        public interface ProgressUIProvider
        {
            global::com.daltedor.common.controls.TightContainer getProgressPanel();
        }
        void showProgressUI();
        void hideProgressUI();
    }
}
