/*
 * Loads the bundled effective_tld_names.dat list into a tree of SubdomainNode objects keyed by
 * domain label, rightmost label first. It then reports how much of a hostname lies before its
 * matched suffix. addEffectiveTLDEntry builds one path per entry and marks its last node as an
 * entry end. getEffectiveTLDLength walks the same tree through findNode, where a '!' prefix marks
 * an exception and a '*' child matches any label.
 */
using System;
using java.io;
using java.lang;
using java.net;
using java.util;
using com.daltedor.common;


namespace com.daltedor.common
{
	public class PublicSuffix:java.lang.Object
	{
		/// <summary>
		/// Tree node: _children maps a label to the next node leftward, _exception marks a '!'
		/// rule, and _stopOK marks that an entry ends here.
		/// </summary>
		internal class SubdomainNode:java.lang.Object
		{
			private bool isException()
			{
				return _exception;
			}
			private bool isStopOK()
			{
				return _stopOK;
			}
			private Map getChildren()
			{
				return _children;
			}
		
			private void setStopOK()
			{
				_stopOK = true;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal SubdomainNode(PublicSuffix _enclosing, bool ex, bool stop)
			{
				System.SByte temp_ex = ex ? (System.SByte) 1 : (System.SByte) 0;
				System.SByte temp_stop = stop ? (System.SByte) 1 : (System.SByte) 0;
				this._enclosing = _enclosing;
				this._exception = 0 != temp_ex;
				this._stopOK = 0 != temp_stop;
				this._children = new HashMap();
			}
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool exceptionOf(SubdomainNode pssn)
			{
				
				return pssn.isException();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static bool stopOKOf(SubdomainNode pssn)
			{
				
				return pssn.isStopOK();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static Map childrenOf(SubdomainNode pssn)
			{
				
				return pssn.getChildren();
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static void markStopOK(SubdomainNode pssn)
			{
				
				pssn.setStopOK();
			}
		
			private bool _exception;
			private bool _stopOK;
			private Map _children;
			internal PublicSuffix _enclosing;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PublicSuffix():base()
		{
			_root = new SubdomainNode(this, false, false);
			InputStream stream = ikvm.runtime.Util.getClassFromObject(this).getResource("/effective_tld_names.dat").openStream();
			try
			{
				BufferedReader reader = new BufferedReader(new InputStreamReader(stream, "UTF-8"));
				System.String line = null;
				while ((line = reader.readLine()) != null)
				{
					// Blank lines and lines starting with // are skipped; the finally block closes
					// the stream even if parsing throws.
					if (line.Length > 0 && !line.StartsWith("//", StringComparison.Ordinal))
						addEffectiveTLDEntry(_root, line);
				}
			}
			finally
			{
				stream.close();
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int getEffectiveTLDLength(System.String hostname)
		{
			System.String normalized = normalizeHostname(hostname);
			int end = normalized.Length;
			SubdomainNode node = _root;
			while (end > 0)
			{
				int start = normalized.LastIndexOf('.', end - 1);
				System.String subdomain = normalized.Substring(start + 1, end - start - 1);
				node = findNode(node, subdomain, false);
				if (node == null)
					// No child match.
					break;
				
				end = start;
				if (SubdomainNode.exceptionOf(node) || SubdomainNode.stopOKOf(node))
				{
					// Exception or Stop match.
					break;
				}
			}
			return end;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void  addEffectiveTLDEntry(SubdomainNode node, System.String line)
		{
			// Only the first whitespace-separated token of the line is used.
			System.String tld  = JTextUtil.WHITESPACE_RE.split((java.lang.CharSequence)line, 2)[0];
			for (
				// Each entry will have all its components processed, from the end going 
				// toward the beginning, creating additional SubdomainNode children as 
				// necessary.  e.g. "state.or.us" is processed as "us", then "or", then 
				// "state", creating three intermediate nodes along the way.
				int end = tld.Length; end >= 0; end = end > 0 ? tld.LastIndexOf('.', end - 1) : -1)
			{
				
				// For the leftmost label start is -1, so Substring begins at index 0.
				int start = end > 0 ? tld.LastIndexOf('.', end - 1) : -1;
				System.String subdomain = tld.Substring(start + 1, end - start - 1);
				node = findNode(node, subdomain, true);
			}
			// Set stopOK to true on the final node
			SubdomainNode.markStopOK(node);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private System.String normalizeHostname(System.String hostname)
		{
			System.SByte isLowerCaseASCII = 1;
			System.SByte isIDNalError = 1;
			// A character at or above 128 throws UnsupportedOperationException. Any character that
			// is not a lowercase letter, dots and digits included, sends the name through
			// JTextUtil.toLower.
			for (int i = 0; i < hostname.Length; i++)
			{
				int c = hostname[i];
				if (c >= 128)
				{
					isIDNalError = (System.SByte) 0;
					break;
				}
				if (!Character.isLowerCase((System.Char) c))
				{
					isLowerCaseASCII = (System.SByte) 0;
				}
			}
			if (0 == isIDNalError)
			{
				throw new java.lang.UnsupportedOperationException((System.String) "No support yet for IDN: TODO");
			}
			return 0 != (isLowerCaseASCII) ? hostname : JTextUtil.toLower(hostname);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SubdomainNode findNode(SubdomainNode node, System.String subdomain, bool create)
		{
			System.SByte temp_create = create ? (System.SByte) 1 : (System.SByte) 0;
			// A leading '!' is stripped before lookup, so an exception rule and a plain rule share
			// one key; an existing child is returned without changing its flags.
			System.SByte exception = (subdomain != null && subdomain.StartsWith("!", StringComparison.Ordinal)) ? (System.SByte) 1 : (System.SByte) 0;
			System.String processed = 0 == (exception) ? subdomain : subdomain.Substring(1);
			SubdomainNode child = (SubdomainNode) SubdomainNode.childrenOf(node).get((System.Object) processed);
			if (child != null)
			{
				return child;
			}
			// A created node takes its exception flag from the '!' prefix and is not yet an entry
			// end.
			if (0 != temp_create)
			{
				child = new SubdomainNode(this, 0 != exception, false);
				SubdomainNode.childrenOf(node).put((System.Object) processed, (System.Object) child);
				return child;
			}
			// Might be a wildcard
			return (SubdomainNode) SubdomainNode.childrenOf(node).get((System.Object) "*");
		}
		
		private SubdomainNode _root;
	}
}
