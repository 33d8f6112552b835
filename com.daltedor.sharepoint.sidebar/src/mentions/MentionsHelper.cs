/*
 * Adds @-mention support to the StyledText built by MentionsControl. The suggestion view model
 * gets the partial term between '@' and the caret, and picked mentions are recorded. On every
 * line-style request, each mention title is found again in the text, its start offset is updated,
 * and it is painted bold in the link color. Both styling and HTML export walk the mentions sorted
 * by start offset. Asking the widget for its whole text returns HTML in which each mention is a
 * vcard span.
 */
using System;
using System.Net;
using System.Text;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.social;
using org.eclipse.swt;
using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.mentions
{
	public class MentionsHelper : java.lang.Object
	{
		/// <summary>
		/// Created before the line-style listener is added, since getStyledText reads the text
		/// widget from it.
		/// </summary>
		private MentionsControl _control;

		/// <summary>
		/// Holds one entry per mention as judged by indexOf; repeats are reached from that entry
		/// through getNext.
		/// </summary>
		private java.util.List _mentionsList;

		/// <summary>
		/// Gets is partial term which pointed by '@'. 
		/// </summary>
		/// <returns>is partial term</returns>
		public virtual string getTerm(string startsWith)
		{
			// The text is rebuilt from its start through the first occurrence of startsWith, then
			// cut at the caret, so the '@' found is the last one before the caret. Example: text
			// "Hi @an more", startsWith "@an", caret 6 gives "Hi @an", '@' at 3 after a space, and
			// the term "an".
			string text = getStyledText().getText();
			string prefix = text.Substring(0, text.IndexOf(startsWith, StringComparison.Ordinal));

			startsWith = prefix + startsWith;

			// trim text after caret
			startsWith = startsWith.Substring(0, Math.Min(startsWith.Length, getStyledText().getCaretOffset()));

			int aOffset = startsWith.LastIndexOf('@');

			if (aOffset >= 0)
			{
				// An '@' right after a character other than a space or newline counts only when a
				// recorded mention ends exactly there, so an '@' inside a word gets no
				// suggestions.
				if (aOffset > 0 && startsWith[aOffset - 1] != ' ' && startsWith[aOffset - 1] != '\n')
				{
					bool found = false;
					for (java.util.Iterator it = getOrderedMentions().iterator(); it.hasNext(); )
					{
						Mention mention = (Mention)it.next();
						if (mention.getStartIndex() + mention.getTitle().Length == aOffset)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						return null;
					}
				}
				// The term excludes the '@'. The result is null when the text after '@' already
				// begins with a mention title whose recorded start is the character after '@'.
				string mentionPart = startsWith.Substring(aOffset);
				for (java.util.Iterator it = getOrderedMentions().iterator(); it.hasNext(); )
				{
					Mention mention = (Mention)it.next();
					if (mentionPart.StartsWith("@" + mention.getTitle(), StringComparison.Ordinal) && mention.getStartIndex() == aOffset + 1)
					{
						return null;
					}
				}
				return mentionPart.Substring(1);
			}
			return null;
		}

		/// <summary>
		/// With no equal mention listed, the mention becomes a new entry; otherwise it goes to the
		/// existing entry's add, so the list keeps one entry per mention.
		/// </summary>
		public virtual void addMention(Mention mention)
		{
			int index = _mentionsList.indexOf(mention);
			if (index < 0)
			{
				_mentionsList.add(mention);
			}
			else
			{
				((Mention)_mentionsList.get(index)).add(mention);
			}
		}

		public MentionsHelper(Composite parent, int textStyle, ContentSite location):this(parent, textStyle, location, null)
		{
		}

		public MentionsHelper(Composite parent, int textStyle, ContentSite location, IOffice365TeamChannel channel)
		{
			ClearImplementation owner = new ClearImplementation(this);

			// A channel selects the channel view model; without one, suggestions come from the
			// share manager of location.
			SuggestedViewModel viewModel = (channel != null) ? (SuggestedViewModel)new ChannelMentionsViewModel(this, channel) : new MentionsViewModel(this, location);

			MentionsProvider provider = new MentionsProvider(viewModel);
			_control = new MentionsControl(owner, provider, parent, null, new Style(this, textStyle), this);
			_mentionsList = new java.util.ArrayList();

			getStyledText().addLineStyleListener(new MentionsHelperLineStyleListener(this));
		}

		public virtual StyledText getStyledText()
		{
			return _control.getText();
		}

		/// <summary>
		/// Flattens each entry together with its getNext chain into a fresh list on every call,
		/// then sorts it by start offset.
		/// </summary>
		protected internal virtual java.util.List getOrderedMentions()
		{
			java.util.ArrayList orderedList = new java.util.ArrayList();
			for (java.util.Iterator it = _mentionsList.iterator(); it.hasNext(); )
			{
				for (Mention m = (Mention)it.next(); m != null; m = m.getNext())
				{
					orderedList.add(m);
				}
			}
			java.util.Collections.sort(orderedList, new MentionsHelperComparator(this));
			return orderedList;
		}

		/// <summary>
		/// Text between mentions is HTML-encoded and each mention's title is replaced by a span
		/// holding the encoded title and id. Example: "Hi Ann!" with Ann at 3 gives encoded "Hi ",
		/// the span, then encoded "!".
		/// </summary>
		private string createHtmlSnippet(string text)
		{
			// With no mentions the whole text is HTML-encoded as plain text.
			if (_mentionsList.size() > 0)
			{
				string template = "<span class=\"vcard\"><span class=\"fn\">{0}</span><span class=\"x-lconn-userid\">{1}</span></span>";
				StringBuilder result = new StringBuilder();
				int position = 0;
				// Ascending order keeps each gap starting at or after position; an earlier start
				// would hand Substring a negative length, which throws.
				for (java.util.Iterator it = getOrderedMentions().iterator(); it.hasNext(); )
				{
					Mention mention = (Mention)it.next();
					string name = mention.getTitle();
					int start = mention.getStartIndex();
					result.Append(WebUtility.HtmlEncode(text.Substring(position, start - position)));
					string id = java.lang.String.valueOf((object)mention.getId());
					string html = JTextUtil.format(template, new object[] { WebUtility.HtmlEncode(name), WebUtility.HtmlEncode(id) });
					result.Append(html);
					position = start + name.Length;
				}
				result.Append(WebUtility.HtmlEncode(text.Substring(position)));
				return result.ToString();
			}
			return WebUtility.HtmlEncode(text);
		}

		/// <summary>
		/// Reassigns start offsets along each entry's chain from the current text, and drops
		/// entries whose title no longer appears.
		/// </summary>
		private void syncMentions(string fullText)
		{
			for (int i = 0; i < _mentionsList.size(); i++)
			{
				Mention first = (Mention)_mentionsList.get(i);
				string name = first.getTitle();
				int mentionCount = first.countCopies();
				java.util.ArrayList occurences = new java.util.ArrayList();
				// Searching again from idx + 1 also finds overlapping matches: title "aa" in "aaa"
				// yields 0 and 1.
				for (int idx = fullText.IndexOf(name, StringComparison.Ordinal); idx >= 0; idx = fullText.IndexOf(name, idx + 1, StringComparison.Ordinal))
				{
					occurences.add(java.lang.Integer.valueOf(idx));
				}
				if (occurences.size() == 0)
				{
					// Stepping i back keeps the loop on the element that slid into this slot.
					_mentionsList.remove(i);
					i--;
					continue;
				}
				// Fewer matches than copies trims copies with remove; more matches drops the
				// earliest ones, so copies map to the last occurrences. Example: two copies of
				// "Ann" with matches at 0, 10 and 20 get offsets 10 and 20.
				if (occurences.size() < mentionCount)
				{
					int add = mentionCount - occurences.size();
					for (int j = 0; j < add; j++)
					{
						first.remove();
					}
				}
				else
				{
					if (occurences.size() > mentionCount)
					{
						int remove = occurences.size() - mentionCount;
						for (int j = 0; j < remove; j++)
						{
							occurences.remove(0);
						}
					}
				}
				// Offsets go out in ascending order, first to the list entry, then to each copy
				// reached through getNext.
				for (java.util.Iterator it = occurences.iterator(); it.hasNext(); )
				{
					int offset = ((java.lang.Integer)it.next()).intValue();
					first.setStartIndex(offset);
					first = first.getNext();
				}
			}
		}

		public MentionsHelper(Composite parent, int textStyle):this(parent, textStyle, UserProfileHelper.getSocialSite())
		{
		}

		public MentionsHelper(Composite parent, int textStyle, IOffice365TeamChannel channel):this(parent, textStyle, null, channel)
		{
		}

		/// <summary>
		/// Caps suggestions at five and builds the text widget with the style passed to the helper,
		/// not the style argument of createStyledText.
		/// </summary>
		internal class Style : com.daltedor.sharepoint.sidebar.toolkit.TextWithSuggestedList.Style
		{
			internal MentionsHelper mh;

			private int textStyle;

			internal Style(MentionsHelper mh, int textStyle)
			{
				this.mh = mh;
				this.textStyle = textStyle;
			}

			public override int getMaxSuggestions()
			{
				return 5;
			}

			protected internal override StyledText createStyledText(Composite parent, int style)
			{
				return new StyledTextWithPopupMenuApply(this, parent, textStyle);
			}

			internal class StyledTextWithPopupMenuApply : StyledTextWithPopupMenu
			{
				internal MentionsHelper.Style mh;

				internal StyledTextWithPopupMenuApply(MentionsHelper.Style mh, Composite a, int b) : base(a, b)
				{
					this.mh = mh;
				}

				/// <summary>
				/// SWT end offsets are inclusive, so 0 to length - 1 is the whole text and yields
				/// the mention HTML; any other range gives plain text from the base class.
				/// </summary>
				public override string getText(int start, int end)
				{
					if (start == 0 && end == getText().Length - 1)
					{
						return mh.mh.createHtmlSnippet(getText());
					}
					return base.getText(start, end);
				}
			}
		}

		/// <summary>
		/// Owner callbacks MentionsControl requires; focus loss, cancel and apply change nothing
		/// here.
		/// </summary>
		internal class ClearImplementation : java.lang.Object, ISuggestedListOwner
		{
			internal MentionsHelper mh;

			internal ClearImplementation(MentionsHelper mh)
			{
				this.mh = mh;
			}

			public virtual void onFocusLost()
			{
			}

			public virtual void onCancel()
			{
			}

			public virtual void applyValue(int reason)
			{
			}
		}

		internal class MentionsHelperLineStyleListener : java.lang.Object, LineStyleListener
		{
			internal MentionsHelper mh;

			internal MentionsHelperLineStyleListener(MentionsHelper mh)
			{
				this.mh = mh;
			}

			/// <summary>
			/// With no mentions the event's styles stay as supplied. Otherwise offsets are
			/// resynchronised first, so each range covers a title exactly where it now stands.
			/// </summary>
			public virtual void lineGetStyle(LineStyleEvent @event)
			{
				if (mh._mentionsList.size() > 0)
				{
					mh.syncMentions(mh.getStyledText().getText());
					java.util.ArrayList ranges = new java.util.ArrayList();
					for (java.util.Iterator it = mh.getOrderedMentions().iterator(); it.hasNext(); )
					{
						Mention mention = (Mention)it.next();
						StyleRange range = new StyleRange();
						range.start = mention.getStartIndex();
						range.length = mention.getTitle().Length;
						range.foreground = JUIUtil.getLinkColor();
						// Mentions are drawn bold in the link color.
						range.fontStyle |= SWT.BOLD;
						ranges.add(range);
					}
					@event.styles = (StyleRange[])ranges.toArray(new StyleRange[0]);
				}
			}
		}

		internal class MentionsHelperComparator : java.lang.Object, java.util.Comparator
		{
			internal MentionsHelper mh;

			internal MentionsHelperComparator(MentionsHelper mh)
			{
				this.mh = mh;
			}

			/// <summary>
			/// Orders by start offset alone; mentions at the same offset compare equal.
			/// </summary>
			public virtual int compare(Mention o1, Mention o2)
			{
				int result = o1.getStartIndex() - o2.getStartIndex();
				return result;
			}

			/// <summary>
			/// The untyped overload used by Collections.sort casts both arguments to Mention.
			/// </summary>
			public virtual int compare(object obj1, object obj2)
			{
				return compare((Mention)obj1, (Mention)obj2);
			}

			public virtual java.util.Comparator thenComparing(java.util.Comparator a) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a);

			public virtual java.util.Comparator reversed() => java.util.Comparator.__n0fc25931f46fc65a052dbe47((java.util.Comparator)this);

			public virtual java.util.Comparator thenComparing(java.util.function.Function a, java.util.Comparator b) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a, b);

			public virtual java.util.Comparator thenComparing(java.util.function.Function a) => java.util.Comparator.__n992a14a2cb15bee3f22bad92((java.util.Comparator)this, a);

			public virtual java.util.Comparator thenComparingInt(java.util.function.ToIntFunction a) => java.util.Comparator.__nb04b953c84fde04b7646fdaf((java.util.Comparator)this, a);

			public virtual java.util.Comparator thenComparingLong(java.util.function.ToLongFunction a) => java.util.Comparator.__na9863834c1fecd6e3862a9ac((java.util.Comparator)this, a);

			public virtual java.util.Comparator thenComparingDouble(java.util.function.ToDoubleFunction a) => java.util.Comparator.__nf585929e0bbd59de4c59f838((java.util.Comparator)this, a);

			bool java.util.Comparator.equals(object a) => java.lang.Object.instancehelper_equals((object)this, a);
		}
	}
}
