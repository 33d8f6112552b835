/*
 * Turns search-box text into a flat list of positioned tokens for an editor, tagged as field,
 * operator, value or free text. parse hands the text to a SearchTextParser, whose callbacks go to
 * a TokenCollector that appends tokens and tracks each token's character offset. The finished list
 * then passes through postParsing and is cached against the text. The collector reaches back into
 * its owning parser through two static accessors to look up fields by display name and operators
 * by symbol. A static operator table, built once in the static constructor, gives each symbol its
 * display message and the type names it applies to.
 */
using System;

using IKVM.Attributes;

using ikvm.@internal;

using java.lang;

using java.util;

using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.search.editor
{
	
	
	/// <summary>
	/// Each instance holds a one-entry cache, so repeated calls with unchanged text cost only a
	/// string comparison.
	/// </summary>
	public class SearchEditorParser : global::java.lang.Object
	{
		/// <summary>
		/// Shared by all instances; receives the parse failures that parse catches instead of
		/// rethrowing.
		/// </summary>
		private static global::java.util.logging.Logger Log;
		
		/// <summary>
		/// Built in the constructor from the same provider held in _fieldsProvider, so parsing and
		/// getField resolve names against one field set.
		/// </summary>
		private SearchTextParser _parser;
		
		private global::com.daltedor.sharepoint.sidebar.search.ISearchFieldsProvider _fieldsProvider;
		
		/// <summary>
		/// Together with _lastTokenList this forms the cache; on equal text parse returns the
		/// stored list object itself, not a copy.
		/// </summary>
		private string _lastText;
		
		/// <summary>
		/// Holds the list after postParsing; a caller that modifies the returned list also modifies
		/// what later cache hits return.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/search/editor/Token;>;")]
		private global::java.util.List _lastTokenList;
		
		/// <summary>
		/// getOperator searches this table by exact, case-sensitive name; the colon operator lives
		/// in a separate array and so is never found by that search.
		/// </summary>
		internal static global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator[] _operators;
		
		internal static global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator[] _colonOperator;
		
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID _callerId;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
									{
										159,
										136,
										130,
										137,
										104,
										109
									})]
		public SearchEditorParser(global::com.daltedor.sharepoint.sidebar.search.ISearchFieldsProvider fieldsProvider) : 
				base()
		{
			_fieldsProvider = fieldsProvider;
			_parser = new SearchTextParser(fieldsProvider);
		}
		
		/// <summary>
		/// Returns the cached list when text equals the previous text. The check needs _lastText to
		/// be non-null, so the first call, and any call after a null text, always parses. Otherwise
		/// tokens go into a fresh list through a new TokenCollector whose offset starts at zero. A
		/// SearchParseException is logged at SEVERE and not rethrown, so tokens collected before
		/// the failure are still post-processed, cached and returned.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/search/editor/Token;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
									{
										159,
										129,
										130,
										119,
										136,
										167,
										255,
										9,
										160,
										91,
										98,
										182,
										104,
										142
									})]
		public virtual global::java.util.List parse(string text)
		{
			if ((_lastText != null) && global::java.lang.String.instancehelper_equals(_lastText, text))
			{
				return _lastTokenList;
			}
			global::java.util.ArrayList tokenList = new global::java.util.ArrayList();
			try
			{
				_parser.parse(text, new global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser.TokenCollector(this, tokenList));
			}
			catch (SearchTextParser.SearchParseException e)
			{
				global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser.Log.log(global::java.util.logging.Level.SEVERE, "", e);
			}
			// The text is cached whether or not parsing failed, so repeating a failing text
			// returns the partial list without logging again.
			_lastText = text;
			_lastTokenList = postParsing(tokenList);
			return _lastTokenList;
		}
		
		/// <summary>
		/// A lone Field token means the text was only a field name with nothing after it. It is
		/// replaced by a FreeText token at offset 0 with the same text, built without the field's
		/// metadata. Example: typing 'title' when a field displays as 'Title' yields one FreeText
		/// token 'Title'. Lists of any other length come back unchanged, so a Field token ending a
		/// longer list keeps its type.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/search/editor/Token;>;)Ljava/util/List<Lcom/daltedor/sharepoint/sidebar/search/editor/Token;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
									{
										159,
										102,
										162,
										159,
										3,
										110,
										105,
										185
									})]
		private global::java.util.List postParsing(global::java.util.List tokenList)
		{
			if ((tokenList.size() == 1) && (((global::com.daltedor.sharepoint.sidebar.search.editor.Token)tokenList.@get(0)).type == global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.Field))
			{
				global::com.daltedor.sharepoint.sidebar.search.editor.Token t = (global::com.daltedor.sharepoint.sidebar.search.editor.Token)tokenList.@get(0);
				// Removing and then adding keeps the list at one element, since it held only this
				// token.
				tokenList.@remove(t);
				tokenList.@add(new global::com.daltedor.sharepoint.sidebar.search.editor.Token(0, t.text, global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.FreeText));
			}
			return tokenList;
		}
		
		/// <summary>
		/// Linear scan in table order that returns the first operator whose getName equals text
		/// exactly; null means text names no operator.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
									{
										159,
										131,
										98,
										114,
										111,
										3,
										201
									})]
		private global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator getOperator(string text)
		{
			global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator[] array = global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser._operators;
			for (int i = 0; i < array.Length; i++)
			{
				global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator op = array[i];
				if (global::java.lang.String.instancehelper_equals(op.getName(), text))
				{
					return op;
				}
			}
			return null;
		}
		
		/// <summary>
		/// The four comparison operators accept only the listed numeric and date type names,
		/// contains accepts only System.String, and '=' is given null in place of a type list. The
		/// contains symbol is read from SideBarMessages.SearchOperator rather than written as a
		/// literal, so it is whatever that message holds.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
									{
										159,
										138,
										162,
										250,
										160,
										154,
										105,
										127,
										18,
										127,
										18,
										127,
										18,
										127,
										18,
										116,
										255,
										0,
										58,
										230,
										72,
										105,
										63,
										0,
										230,
										159,
										92
									})]
		static SearchEditorParser()
		{
			SearchEditorParser.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser>.Value.getName(), SearchEditorParser.getCallerId());
			SearchEditorParser._operators = new global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator[]
			{
				new global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator("<", SearchMessages.LessThan, new string[]
				{
					"System.Double",
					"System.DateTime",
					"System.Int64"
				}),
				new global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator(">", SearchMessages.MoreThan, new string[]
				{
					"System.Double",
					"System.DateTime",
					"System.Int64"
				}),
				new global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator("<=", SearchMessages.EqualLessThan, new string[]
				{
					"System.Double",
					"System.DateTime",
					"System.Int64"
				}),
				new global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator(">=", SearchMessages.EqualMoreThan, new string[]
				{
					"System.Double",
					"System.DateTime",
					"System.Int64"
				}),
				new global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator("=", SearchMessages.Equals, null),
				new global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator(global::com.daltedor.sharepoint.sidebar.SideBarMessages.SearchOperator, SearchMessages.Contains, new string[]
				{
					"System.String"
				})
			};
			// Kept apart from _operators, so getOperator never returns it; it is reachable only
			// through COLON_OPERATOR.
			SearchEditorParser._colonOperator = new global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator[]
			{
				new global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser.ColonSearchOperator(":", SearchMessages.Contains, new string[]
				{
					"System.String"
				})
			};
		}
		
		/// <summary>
		/// Calls getFields on every lookup and compares each field's display name to name ignoring
		/// case, returning the first match or null. equalsIgnoreCase only matches strings of equal
		/// length, so the display name that the collector emits in place of the typed word has the
		/// same length, which keeps its offsets aligned with the text.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
									{
										159,
										134,
										130,
										152,
										117,
										227,
										61,
										233,
										70
									})]
		public virtual global::com.daltedor.contentlibrary.search.SearchMetadata getField(string name)
		{
			global::com.daltedor.contentlibrary.search.SearchMetadata[] array = _fieldsProvider.getFields();
			for (int i = 0; i < array.Length; i++)
			{
				global::com.daltedor.contentlibrary.search.SearchMetadata field = array[i];
				if (global::java.lang.String.instancehelper_equalsIgnoreCase(_fieldsProvider.getDisplayKeyName(field), name))
				{
					return field;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Static accessor that lets TokenCollector read the private provider of the parser that
		/// owns it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(22)]
		internal static global::com.daltedor.sharepoint.sidebar.search.ISearchFieldsProvider fieldsProviderOf(global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser sep)
		{
			return sep._fieldsProvider;
		}
		
		/// <summary>
		/// Static accessor for getOperator, so the collector's lookups use the owner's operator
		/// table.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[global::IKVM.Attributes.LineNumberTable(43)]
		internal static global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator operatorOf(global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser sep, string str)
		{
			return sep.getOperator(str);
		}
		
		/// <summary>
		/// Creates one LocalCallerID on first use and returns that same object afterwards; the
		/// static constructor passes it to Logger.getLogger.
		/// </summary>
		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			if (global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser._callerId == null)
			{
				global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser._callerId = new global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser.LocalCallerID();
			}
			return global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser._callerId;
		}

		/// <summary>
		/// Returns the shared array itself, so a change to one of its elements is seen by every
		/// parser.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator[] OPERATORS { [global::IKVM.Attributes.HideFromJava] get { return global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser._operators; } }

		public static global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator[] COLON_OPERATOR { [global::IKVM.Attributes.HideFromJava] get { return global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser._colonOperator; } }
		
		/// <summary>
		/// Built with the name ':', but getName returns SideBarMessages.SearchOperator, the same
		/// name as the contains entry in _operators, so comparing by getName cannot tell the two
		/// apart.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.InnerClass(null, 0)]
		[global::IKVM.Attributes.EnclosingMethod(null, null, null)]
		internal class ColonSearchOperator : global::com.daltedor.sharepoint.sidebar.search.editor.SearchOperator
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											97,
											130,
											236,
											159,
											75
										})]
			internal ColonSearchOperator(string name, string displayName, string[] types) : 
					base(name, displayName, types)
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(186)]
			public override string getName()
			{
				return global::com.daltedor.sharepoint.sidebar.SideBarMessages.SearchOperator;
			}
		}
		
		/// <summary>
		/// Turns parser callbacks into Token objects in the list given to its constructor, the same
		/// list parse later passes to postParsing. Callbacks must arrive in text order, because
		/// each token's start offset is the running sum of the lengths of all earlier tokens and
		/// spaces.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		[global::IKVM.Attributes.EnclosingMethod(null, "parse", "(Ljava.lang.String;)Ljava.util.List;")]
		internal class TokenCollector : global::java.lang.Object, SearchTextParser.ParseEvents
		{
			/// <summary>
			/// Character offset where the next token starts; advanced by addToken, by onSpace and
			/// by the space pieces skipped in addOpratorTokens.
			/// </summary>
			internal int _currentIndex;
			
			/// <summary>
			/// True only right after onFreeText has emitted a Field token. onSpace leaves it set,
			/// so a space may separate a field from its operator, while adding any token clears it.
			/// </summary>
			internal bool _lastIsPossibleField;
			
			[global::IKVM.Attributes.Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser _owner;
			
			[global::IKVM.Attributes.Modifiers(Modifiers.Synthetic | Modifiers.Final | Modifiers.Private)]
			private global::java.util.List _tokens;
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											142,
											98,
											239,
											123,
											105
										})]
			internal TokenCollector(global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser sep, global::java.util.List l) : 
					base()
			{
				_owner = sep;
				_tokens = l;
				this._currentIndex = 0;
			}
			
			/// <summary>
			/// Stamps the token with the current offset, then advances the offset by the token
			/// text's length. Example: at offset 6, adding 'Title' places it at 6 and moves the
			/// offset to 11.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											126,
											130,
											112,
											110,
											116,
											104
										})]
			private void addToken(string token, global::com.daltedor.sharepoint.sidebar.search.editor.TokenType type, object data)
			{
				global::com.daltedor.sharepoint.sidebar.search.editor.Token t = new global::com.daltedor.sharepoint.sidebar.search.editor.Token(this._currentIndex, token, type, data);
				this._tokens.@add(t);
				this._currentIndex += global::java.lang.String.instancehelper_length(token);
				this._lastIsPossibleField = false;
			}
			
			/// <summary>
			/// Expects tokens laid out as field text, optional space, operator, optional space,
			/// value, with each space piece beginning with a space character. tokens[0] is never
			/// read; the Field token carries the provider's display name instead. Space pieces add
			/// to the offset but produce no token. Example: ['Size',' ','&gt;=',' ','10'] gives
			/// Field at 0, Operator '&gt;=' at 5 and Value '10' at 8, and leaves the offset at 10.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											124,
											130,
											99,
											126,
											113,
											118,
											133,
											127,
											0,
											101,
											113,
											118,
											133,
											114
										})]
			private void addOpratorTokens(global::com.daltedor.contentlibrary.search.SearchMetadata field, object value, string[] tokens)
			{
				int i = 1;
				this.addToken(global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser.fieldsProviderOf(this._owner).getDisplayKeyName(field), global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.Field, field);
				if (global::java.lang.Character.isSpaceChar(global::java.lang.String.instancehelper_charAt(tokens[i], 0)))
				{
					this._currentIndex += global::java.lang.String.instancehelper_length(tokens[i]);
					i++;
				}
				// The symbol is looked up in the owner's table; a symbol missing from it still
				// yields an Operator token, with null data.
				this.addToken(tokens[i], global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.Operator, global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser.operatorOf(this._owner, tokens[i]));
				i++;
				if (global::java.lang.Character.isSpaceChar(global::java.lang.String.instancehelper_charAt(tokens[i], 0)))
				{
					this._currentIndex += global::java.lang.String.instancehelper_length(tokens[i]);
					i++;
				}
				this.addToken(tokens[i], global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.Value, value);
			}
			
			/// <summary>
			/// Like each comparison callback in this class, this delegates to addOpratorTokens, so
			/// the Operator token comes from the symbol in tokens rather than from which callback
			/// ran.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											120,
											130,
											108
										})]
			public virtual void onBiggerThan(global::com.daltedor.contentlibrary.search.SearchMetadata field, object value, string[] tokens)
			{
				this.addOpratorTokens(field, value, tokens);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											119,
											130,
											108
										})]
			public virtual void onContains(global::com.daltedor.contentlibrary.search.SearchMetadata field, object value, string[] tokens)
			{
				this.addOpratorTokens(field, value, tokens);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											118,
											130,
											108
										})]
			public virtual void onEqual(global::com.daltedor.contentlibrary.search.SearchMetadata field, object value, string[] tokens)
			{
				this.addOpratorTokens(field, value, tokens);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											117,
											130,
											108
										})]
			public virtual void onEqualOrBiggerThan(global::com.daltedor.contentlibrary.search.SearchMetadata field, object value, string[] tokens)
			{
				this.addOpratorTokens(field, value, tokens);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											116,
											130,
											108
										})]
			public virtual void onEqualOrLessThan(global::com.daltedor.contentlibrary.search.SearchMetadata field, object value, string[] tokens)
			{
				this.addOpratorTokens(field, value, tokens);
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											115,
											130,
											108
										})]
			public virtual void onLessThan(global::com.daltedor.contentlibrary.search.SearchMetadata field, object value, string[] tokens)
			{
				this.addOpratorTokens(field, value, tokens);
			}
			
			/// <summary>
			/// Handles words the parser did not pair with an operator. After a field-name word, the
			/// next word either completes it as an operator or shows that it was plain text. In the
			/// plain-text case the earlier Field token is retyped to FreeText in place and keeps
			/// its display-name text and metadata. Otherwise the word is tested as a field name.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											114,
											130,
											105,
											110,
											100,
											179,
											127,
											9,
											208,
											110,
											100,
											126,
											170,
											176
										})]
			public virtual void onFreeText(string text)
			{
				if (this._lastIsPossibleField)
				{
					global::com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator curr = global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser.operatorOf(this._owner, text);
					if (curr != null)
					{
						this.addToken(text, global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.Operator, curr);
					}
					else
					{
						((global::com.daltedor.sharepoint.sidebar.search.editor.Token)this._tokens.@get(this._tokens.size() - 1)).type = global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.FreeText;
						this.addToken(text, global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.FreeText, null);
					}
				}
				else
				{
					// Example: 'title' matching a field displayed as 'Title' emits a Field token
					// 'Title' and sets the flag, so a following '>' becomes an Operator token.
					global::com.daltedor.contentlibrary.search.SearchMetadata field = this._owner.getField(text);
					if (field != null)
					{
						this.addToken(global::com.daltedor.sharepoint.sidebar.search.editor.SearchEditorParser.fieldsProviderOf(this._owner).getDisplayKeyName(field), global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.Field, field);
						// Set only after addToken returns, because addToken clears the flag.
						this._lastIsPossibleField = true;
					}
					else
					{
						this.addToken(text, global::com.daltedor.sharepoint.sidebar.search.editor.TokenType.FreeText, null);
					}
				}
			}
			
			/// <summary>
			/// Records nothing and leaves the offset unchanged.
			/// </summary>
			[IKVM.Attributes.ThrowsAttribute(new string[]
										{
											"com.daltedor.sharepoint.sidebar.search.SearchTextParser$SearchParseException"
										})]
			[global::IKVM.Attributes.LineNumberTable(138)]
			public virtual void onParseError(global::System.Exception e, string errorText, string[] tokens)
			{
			}
			
			/// <summary>
			/// Whitespace only moves the offset; it creates no token and does not clear the
			/// possible-field flag.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
										{
											159,
											107,
											98,
											180
										})]
			public virtual void onSpace(string spaces)
			{
				this._currentIndex += global::java.lang.String.instancehelper_length(spaces);
			}
			
			/// <summary>
			/// Does nothing; the lone-field conversion happens afterwards in postParsing.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(149)]
			public virtual void onEnd()
			{
			}
		}
		
		private sealed class LocalCallerID : global::ikvm.@internal.CallerID
		{
			internal LocalCallerID() : 
					base()
			{
			}
		}
	}
}
