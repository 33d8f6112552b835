using System;
using System.Collections.Generic;
using com.daltedor.configurations;
using com.daltedor.obvaro.data;
using Microsoft.Office.Interop.Outlook;
using Redemption;

namespace Daltedor.Harmony.SpinMoudle.Bridge
{
    public partial class OutlookBridge
    {
        /// <summary>
        /// Listens to sent mail and to the chosen folders' new items; contacts are handed to the
        /// engine's listener, buffered until the engine adds one.
        /// </summary>
        public OutlookBridge(IHarmony harmony)
        {
            _obvaro = harmony;
            _application = harmony.Application;
            _emailConfiguration = harmony.ConfigurationProvider.EmailConfiguration;
            _addressCache = new Dictionary<string, Contact>(StringComparer.OrdinalIgnoreCase);
            _itemsList = new List<RDOItems>();
            _listener = new DummyMailListener();
            _actionsQueue = new ActionsQueue<QueuedContact>("Contacts resolver", ResolveAddressEntry, Interval);
            _itemAdd = Items_ItemAdd;
            _itemSend = Application_ItemSend;
            _application.Application.ItemSend += _itemSend;
            Properties.Settings.Default.SettingsSaving += Default_SettingsSaving;
            AddFolderListeners();
        }

        private void Application_ItemSend(object item, ref bool cancel)
        {
            var mail = item as MailItem;
            if (mail != null && SocialConfiguration.EnablePeopleViews.isTrue())
                ExtractDataForSentItem(mail.Recipients);
        }
    }
}
