/*
 * Turns an HTML activity snippet into a template string and a list of activity parameter objects.
 * `parse` resets the shared counter and template, parses the HTML into a DOM and walks the child
 * nodes through `parseNode`. `parseNode` dispatches text nodes, anchors, spans and line breaks,
 * and recurses into other elements. Each text node, span or classified anchor appends one param to
 * the list and one numbered placeholder to `templateText` through `addToTemplate`. `getLinkType`
 * classifies anchors, asking the optional resolver first and then checking for a profile URL.
 * `parse` is synchronized because `tIdx` and `templateText` are instance state rewritten during
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using Obvaro.SDK.Social.Internal;
using com.daltedor.sharepoint.social.profile.sidebar.activities.@params;
using com.daltedor.utils;
using org.w3c.dom;
using com.daltedor.contentlibrary.feed;
using java.util;
using java.util.logging;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources
{
	public class HtmlFeedParser : java.lang.Object
	{
		private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.social.profile.sidebar.activities.sources.HtmlFeedParser>.Value.getName());
		
		/// <summary>
		/// A single-element array so that the static `addToTemplate` can advance the counter
		/// through a reference and the caller sees the new value.
		/// </summary>
		protected internal int[] tIdx = new int[1];
		
		/// <summary>
		/// Built up during one `parse` call and reset to empty at its start.
		/// </summary>
		protected internal string templateText = "";
		
		protected internal com.daltedor.contentlibrary.ContentSite _site;
		
		private Obvaro.SDK.Social.Internal.ILinkTypeResolver _linkTypeResolver;
		
		/// <summary>
		/// Advanced once per anchor in `getLinkProps` and never reset by `parse`, so link indices
		/// keep growing across calls on the same instance.
		/// </summary>
		private int _linkIndex = 0;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void  parseNode(org.w3c.dom.Node nd, java.util.List actParams, System.Object context)
		{
			Log.log(java.util.logging.Level.FINE, new java.lang.StringBuilder("parse node : ").append(nd.getNodeType()).append(" ").append(nd.getNodeName()).append(" ").append(nd.getTextContent()).toString());
			org.w3c.dom.NamedNodeMap attrs = nd.getAttributes();
			if (null != attrs)
			{
				Log.log(java.util.logging.Level.FINE, new java.lang.StringBuilder("number of attributes: ").append(attrs.getLength()).toString());
				for (int i = 0; i < attrs.getLength(); i++)
				{
					Log.log(java.util.logging.Level.FINE, new java.lang.StringBuilder("attr key=").append(attrs.item(i).getLocalName()).append(" val=").append(attrs.item(i).getTextContent()).toString());
				}
			}
			else
			{
				Log.log(java.util.logging.Level.FINE, "null attributes");
			}
			// Node types other than text and element, such as comments, are skipped along with any
			// children.
			if (nd.getNodeType() == org.w3c.dom.Node.__Fields.TEXT_NODE)
			{
				parseTextNode(nd, actParams);
			}
			else if (nd.getNodeType() == org.w3c.dom.Node.__Fields.ELEMENT_NODE)
			{
				// An anchor's children are not walked; its whole text content becomes the link
				// text.
				if (Obvaro.SDK.Social.Internal.PConst.TAG_ANCHOR.Equals(nd.getNodeName()))
				{
					Log.log(java.util.logging.Level.FINE, "before getLinkProps");
					com.daltedor.utils.IProperties props = getLinkProps(nd, context);
					parseAnchorTag(actParams, nd, props, context);
				}
				else if (Obvaro.SDK.Social.Internal.PConst.TAG_SPAN.Equals(nd.getNodeName()))
				{
					parseSpanTag(actParams, nd, context);
				}
				else if (Obvaro.SDK.Social.Internal.PConst.TAG_BR.Equals(nd.getNodeName()))
				{
					// A line break adds separator text to the template but adds no param and does
					// not advance the counter.
					templateText = templateText + com.daltedor.common.JTextUtil.DIV_BLANK_SPACE;
				}
				else
				{
					// For a p element a separator is added before its children are walked.
					if (Obvaro.SDK.Social.Internal.PConst.TAG_SPAN.Equals(nd.getNodeName()) || Obvaro.SDK.Social.Internal.PConst.TAG_P.Equals(nd.getNodeName()))
					{
						templateText = templateText + com.daltedor.common.JTextUtil.DIV_BLANK_SPACE;
					}
					// Any other element, for example a div or b, contributes nothing itself and
					// only its children are parsed.
					org.w3c.dom.NodeList childs = nd.getChildNodes();
					for (int i = 0; i < childs.getLength(); i++)
					{
						org.w3c.dom.Node child = childs.item(i);
						parseNode(child, actParams, context);
					}
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void  parseTextNode(org.w3c.dom.Node nd, java.util.List actParams)
		{
			// Plain text is added with the flag false, while `parseSpanTag` passes true for span
			// content.
			actParams.add(new com.daltedor.sharepoint.social.profile.sidebar.activities.@params.TextActivityParam(nd.getTextContent(), false));
			templateText = addToTemplate(templateText, tIdx);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual com.daltedor.utils.IProperties getLinkProps(org.w3c.dom.Node nd, System.Object context)
		{
			Log.log(java.util.logging.Level.FINE, "getLinkProps");
			// The link index is post-incremented, so the first anchor gets 0. TEXT, CONTEXT and
			// LINK_INDEX are set before the attributes, so an attribute with the same local name
			// overwrites them.
			com.daltedor.utils.IProperties propertyBag = new com.daltedor.utils.PropertyBag().setProperty(Obvaro.SDK.Social.Internal.PConst.TEXT, nd.getTextContent()).setProperty(Obvaro.SDK.Social.Internal.PConst.CONTEXT, context).setProperty(Obvaro.SDK.Social.Internal.PConst.LINK_INDEX, java.lang.Integer.valueOf(_linkIndex++));
			org.w3c.dom.NamedNodeMap attrs = nd.getAttributes();
			for (int i = 0; i < attrs.getLength(); i++)
			{
				propertyBag.setProperty(attrs.item(i).getLocalName(), attrs.item(i).getTextContent());
			}
			return propertyBag;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void  parseAnchorTag(java.util.List actParams, org.w3c.dom.Node nd, com.daltedor.utils.IProperties linkProps, System.Object context)
		{
            Log.log(java.util.logging.Level.FINE, new java.lang.StringBuilder().append("parseAnchorTag").append(linkProps).toString());

            // `getLinkType` can store USER_NAME into `linkProps`, and the Person branch below
            // reads that value back.
            LinkType ltype = getLinkType(linkProps);
			// Each recognised type adds exactly one param and one placeholder. Any other type, for
			// example None from the resolver, adds neither.
			if (LinkType.Person == ltype)
			{
				System.String userName = linkProps.getString(Obvaro.SDK.Social.Internal.PConst.USER_NAME); 
				actParams.add(new com.daltedor.sharepoint.social.profile.sidebar.activities.@params.ProfileActivityParam(linkProps.getString(Obvaro.SDK.Social.Internal.PConst.TEXT), userName, _site));
				templateText = addToTemplate(templateText, tIdx);
			}
			else if (LinkType.Document == ltype || LinkType.Folder == ltype)
			{
				actParams.add(new com.daltedor.sharepoint.social.profile.sidebar.activities.@params.DocumentActivityParam(linkProps.getString(Obvaro.SDK.Social.Internal.PConst.TEXT), linkProps.getString(Obvaro.SDK.Social.Internal.PConst.ATTR_HREF)));
				templateText = addToTemplate(templateText, tIdx);
			}
			else if (LinkType.Web == ltype)
			{
				actParams.add(new com.daltedor.sharepoint.social.profile.sidebar.activities.@params.LinkActivityParam(linkProps.getString(Obvaro.SDK.Social.Internal.PConst.TEXT), linkProps.getString(Obvaro.SDK.Social.Internal.PConst.ATTR_HREF)));
				templateText = addToTemplate(templateText, tIdx);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual void  parseSpanTag(java.util.List actParams, org.w3c.dom.Node nd, System.Object context)
		{
			actParams.add(new com.daltedor.sharepoint.social.profile.sidebar.activities.@params.TextActivityParam(nd.getTextContent(), true));
			templateText = addToTemplate(templateText, tIdx);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static System.String addToTemplate(System.String templateText, int[] tIdx)
		{
			templateText = templateText + "vmw__openparam__" + tIdx[0] + "vmw__closeparam__";
			tIdx[0]++;
			return templateText;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized | System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual System.String parse(System.String html, java.util.List actParams, System.Object context)
		{
			// A null input returns an empty string without touching the list or resetting the
			// fields.
			if (null == html) return "";
			// Numbering starts at the list's current size, so each placeholder equals the index of
			// its param in `actParams`. If the list already holds 2 items, the first new
			// placeholder is 2.
			tIdx = new int[]{actParams.size()};
			templateText = "";
			try
			{
				org.w3c.dom.Node document = com.daltedor.common.JTextUtil.ParseHtml(html, false, com.daltedor.common.JTextUtil.getTransformerFactory().newTransformer(), com.daltedor.common.JTextUtil.createHtmlParser());
				if (null != document && document.getChildNodes().getLength() > 0)
				{
					// Descends two levels, to the first child of the document's first child, and
					// walks that node's children as the content.
					org.w3c.dom.NodeList childs = document.getFirstChild().getFirstChild().getChildNodes();
					for (int i = 0; i < childs.getLength(); i++)
					{
						org.w3c.dom.Node nd = childs.item(i);
						parseNode(nd, actParams, context);
					}
				}
			}
			catch (System.Exception e)
			{
				com.daltedor.sharepoint.social.profile.sidebar.activities.sources.HtmlFeedParser.Log.log(java.util.logging.Level.SEVERE, "Activities Provider Html Parsing failed", e);
			}
			return templateText;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual Obvaro.SDK.Social.Internal.LinkType getLinkType(com.daltedor.utils.IProperties linkProps)
		{
			// A non-None answer from the resolver wins outright. Otherwise a profile URL gives
			// Person, with USER_NAME taken from the href, and anything else gives Web, so this
			// fallback never yields None.
			Obvaro.SDK.Social.Internal.LinkType lType = Obvaro.SDK.Social.Internal.LinkType.None;
			if (null != _linkTypeResolver)
				lType = _linkTypeResolver.getLinkTypeProps(linkProps);
			if (lType != Obvaro.SDK.Social.Internal.LinkType.None)
			{
				return lType;
			}
			if (PeopleUtils.isProfileUrl(linkProps.getString(Obvaro.SDK.Social.Internal.PConst.ATTR_HREF)))
			{
				System.String userName = PeopleUtils.getUserName(linkProps.getString(Obvaro.SDK.Social.Internal.PConst.ATTR_HREF));
				linkProps.setProperty(Obvaro.SDK.Social.Internal.PConst.USER_NAME, userName);
                lType = Obvaro.SDK.Social.Internal.LinkType.Person;
			}
			else
			{
                // people, documents are resolved by product specific methods in linkTypeResolver
                lType = Obvaro.SDK.Social.Internal.LinkType.Web;
			}
			return lType;
		}
		/// <summary>
		/// Replaces the resolver used by `getLinkType`. With null, only the profile URL check
		/// applies.
		/// </summary>
		public virtual void  setLinkTypeResolver(Obvaro.SDK.Social.Internal.ILinkTypeResolver linkTypeResolver)
		{
			this._linkTypeResolver = linkTypeResolver;
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HtmlFeedParser(com.daltedor.contentlibrary.ContentSite site, Obvaro.SDK.Social.Internal.ILinkTypeResolver linkTypeResolver)
		{
			// The site is passed to every `ProfileActivityParam` created for Person links.
			_site = site;
			_linkTypeResolver = linkTypeResolver;
		}
    }
}
