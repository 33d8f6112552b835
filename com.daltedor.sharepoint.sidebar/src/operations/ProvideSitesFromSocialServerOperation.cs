/*
 * Builds a social provisioning store from the user profile's social site and server URL, then adds
 * that store's provisioned sites, with the store itself, to the configuration provider. Afterwards
 * it continues with the wrapped sync operation's next operation when one was given, and logs
 * failures as severe.
 */
using System;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.provisioning;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.operations
{
	public class ProvideSitesFromSocialServerOperation: OperationBase
	{	
		private static readonly java.util.logging.Logger Log;
		/// <summary>
		/// Optional; when null, chaining falls back to the base class's next operation.
		/// </summary>
		private SyncMyLinksOperation _syncOperation = null;
		
		static ProvideSitesFromSocialServerOperation()
		{
        	Log = java.util.logging.Logger.getLogger(typeof(ProvideSitesFromSocialServerOperation).FullName);
		}
		
		public ProvideSitesFromSocialServerOperation(SyncMyLinksOperation syncOperation)
			: base(Messages.ProvideSitesFromSocialServerOperation)
		{
			_syncOperation = syncOperation;
		}

		protected internal override void run()
		{
			SocialProvisioningStore provisioningStore = new SocialProvisioningStore(UserProfileHelper.getSocialSite(), UserProfileHelper.getSocialServerUrl());
			ExtensionsHelper.getConfigurationProvider().addProvisionedSites(provisioningStore.getProvisionedSites(), provisioningStore);
		}

		protected internal sealed override OperationBase onGetNextOperation()
		{
			// Sealed, so subclasses cannot change how this step chains into the sync sequence.
			return (_syncOperation == null) ? base.onGetNextOperation() : _syncOperation.nextOperation();
		}

		protected internal override void onError(Exception e)
		{
			// Only logs the exception with its stack trace; nothing is rethrown here.
			Log.log(java.util.logging.Level.SEVERE, 
					"ProvideSitesFromSocialServerOperation: Provide sites from social server failed.", 
					e);
		}
	}
}
