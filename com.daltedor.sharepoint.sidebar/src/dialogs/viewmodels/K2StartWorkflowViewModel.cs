/*
 * Starts a K2 workflow for one sidebar view item. getWorkflows lists the workflows for the item's
 * site and library, and getSuggestedFolio offers the item name as the default folio. The chosen
 * workflow and folio go to setWorkflow. startWorkflow must be called after setWorkflow because it
 * dereferences the stored workflow; it fills in the folio and object name, starts the process, and
 * throws K2Exception on failure.
 */
using java.lang;
using com.daltedor.contentlibrary;
using com.daltedor.common;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.view;
using String = System.String;

namespace com.daltedor.sharepoint.sidebar.dialogs.viewmodels
{

	public class K2StartWorkflowViewModel : Object
	{
		public K2StartWorkflowViewModel(ViewItem item)
		{
			_item = item;
            _k2Client = K2ClientAPI.Instance;
		}

        public virtual void setWorkflow(com.daltedor.sharepoint.services.K2Workflow workflow, String folio)
		{
			_workflow = workflow;
			_folio = folio;
		}

		public virtual K2Workflow[] getWorkflows()
		{
			K2Workflow[] workflows = _k2Client.getWorkflows(_item.getSiteUrl(), _item.getLibraryId());

			return workflows;
		}

		public virtual String getSuggestedFolio()
		{
			return _item.getName();
		}

		public virtual void startWorkflow()
		{
			_workflow.Folio = _folio;

			// Set ObjectName, if it's not set by K2;
			String objectName = (!JTextUtil.IsNullOrEmpty(_workflow.ObjectName)) ? _workflow.ObjectName : getEncodedObjectName();
			_workflow.ObjectName = objectName;

			// Start Workflow
			K2Item startResult = _k2Client.startProcessInstance(_workflow, _item.getIdAsInt());
			// A K2Failure result throws with its own error message if it has one, or else with the
			// generic message naming the workflow; a null result always throws with the generic
			// message.
			if (startResult is K2Failure)
			{
				// Fail: Unknown Issue.
				String message = JTextUtil.valOrDefault(((K2Failure) startResult).ErrorMessage, JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.K2FailedStartWorkflow, new object[]{_workflow.Name}));
				throw new K2Exception(message);
			}
			else if (startResult == null)
			{
				// Fail: Server dropped the connection
				String message = JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.K2FailedStartWorkflow, new object[]{_workflow.Name});
				throw new K2Exception(message);
			}
			// Success
		}

		private String getEncodedObjectName()
		{
            // Returns an empty string if the site URL, the library or the library path is missing,
            // so the workflow then gets an empty object name.
            if (!JTextUtil.notEmpty(_item.getSiteUrl()) || _item.getLibrary() == null || !JTextUtil.notEmpty(_item.getLibrary().getPath()))
			{
				return "";
			}
            // After the protocol and trailing slash are removed, dots and slashes become
            // underscores, so host.example/sites/a becomes host_example_sites_a.
            String siteName = JFileUtil.removeTrailingSlash(JFileUtil.removeAnyProtocol(_item.getSiteUrl())).Replace('.', '_').Replace('/', '_');
            String libraryName = K2ClientAPI.escapeDataForK2Xml(_item.getLibrary().getPath());
			return JTextUtil.format("{0}_{1}", new object[] {siteName, libraryName});
		}

		// Local Variables
		private ViewItem _item;
		private K2ClientAPI _k2Client;
		private K2Workflow _workflow;
		private String _folio;
	}

}
