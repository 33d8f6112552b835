/*
 * Gathers the outcomes of a batch request into one result. It either pairs each child of a batch
 * XML node with the content node at the same index, or holds a single result with no node. The
 * first failing outcome is kept, so overall success means none failed.
 */
using System;
using System.Collections;
using System.Xml;

namespace com.daltedor.contentlibrary
{
	internal class SPBatchResult : BatchResult
	{
		private OperationResult _firstFailure;
		private ArrayList _results = new ArrayList();

		public SPBatchResult(ContentNode[] nodes, XmlNode batchNode)
		{
			int i = 0;
			// nodes must have at least as many entries as batchNode has children.
			foreach (XmlNode resultNode in batchNode.ChildNodes)
			{
				addResult(parseResult(nodes[i], resultNode));
				i++;
			}
		}

		public SPBatchResult(bool success, string errorMessage)
		{
			addResult(new SPOperationResult(null, success, errorMessage));
		}

		private void addResult(OperationResult result)
		{
			_results.Add(result);
			if (_firstFailure == null && !result.isSuccess())
				_firstFailure = result;
		}

		public OperationResult getFirstFailure()
		{
			return _firstFailure;
		}

		private SPOperationResult parseResult(ContentNode node, XmlNode resultNode)
		{
			string errText = null;
			int errCode = 0;
			XmlNode errCodeElm = resultNode["ErrorCode"];
			if (errCodeElm != null)
			{
				// ErrorCode is hexadecimal, so "0x0" gives 0 and counts as success; a result with
				// no ErrorCode element also succeeds.
				errCode = Convert.ToInt32(errCodeElm.InnerText, 16);
				if (errCode != 0)
				{
					XmlNode errTextElm = resultNode["ErrorText"];
					if (errTextElm != null)
						errText = errTextElm.InnerText;
				}
			}
			return new SPOperationResult(node, errCode == 0, errText);
		}

		public bool isSuccess()
		{
			return getFirstFailure() == null;
		}

		public OperationResult[] getOperationsResults()
		{
			return (OperationResult[]) _results.ToArray(typeof (OperationResult));
		}
	}
}
