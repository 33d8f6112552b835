/*
 * Attaches filtered auto-completion to a control through a JFace content proposal adapter backed
 * by a list of strings.
 */
using System.Runtime.CompilerServices;
using com.daltedor.common.jface.fieldassist;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.jface.fieldassist
{
	public class AutoCompleteField
	{
		private SimpleContentProposalProvider proposalProvider;
		
		private ContentProposalAdapter adapter;
		
		public AutoCompleteField(Control control, IControlContentAdapter controlContentAdapter, string[] proposals)
		{
			this.proposalProvider = new SimpleContentProposalProvider(proposals);
			// With filtering on, only proposals matching the typed content are offered.
			// setPropagateKeys lets keys typed in the popup also reach the control.
			this.proposalProvider.setFiltering(true);
			this.adapter = new ContentProposalAdapter(control, controlContentAdapter, this.proposalProvider, null, null);
			this.adapter.setPropagateKeys(true);
			this.adapter.setProposalAcceptanceStyle(2);
		}
		
		/// <summary>
		/// Replaces the list on the same provider, so the existing adapter offers the new proposals
		/// on its next lookup.
		/// </summary>
		public virtual void setProposals(string[] proposals)
		{
			this.proposalProvider.setProposals(proposals);
		}
	}

}
