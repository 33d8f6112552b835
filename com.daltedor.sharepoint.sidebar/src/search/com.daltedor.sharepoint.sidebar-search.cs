/*
 * Turns callbacks from SearchTextParser into a ContentQuery. QueryBuilderParseEvents maps each
 * callback to the matching add...Element on the query and throws SearchSyntaxException on a parse
 * error. QueryBuilderFreeTextParseEvents sits in front of another ParseEvents and merges runs of
 * free text, plus the spaces between them, into one onFreeText call. It flushes that text before
 * every field comparison and at the end. SearchFieldsProvider gives the parser the searchable
 * fields and their display names, optionally limited to the fields that have a keyword mapping.
 */
using System;
using java.util;
using com.daltedor.contentlibrary.search;

namespace com.daltedor.sharepoint.sidebar.search{

	public class QueryBuilderFreeTextParseEvents:SearchTextParser.ParseEvents {

		/// <summary>
		/// Sets _hasParsedValue to true, overriding the field's false initializer, so spaces seen
		/// before any free text are forwarded.
		/// </summary>
		public QueryBuilderFreeTextParseEvents(SearchTextParser.ParseEvents internalParseEvent):base(){
			_internalParseEvent = internalParseEvent;
			_hasParsedValue = true;
		}

		private SearchTextParser.ParseEvents _internalParseEvent;
		private string _curFreeText;
		private string _curSpace;
		private bool _hasParsedValue = false;

		/// <summary>
		/// Pending free text is flushed first so the wrapped handler receives elements in input
		/// order; every comparison callback does the same.
		/// </summary>
		public virtual void  onBiggerThan(SearchMetadata field, Object value, String[] tokens) {
			ensureFreeTextFlush();
			_internalParseEvent.onBiggerThan(field, value, tokens);
			_hasParsedValue = true;
		}

		public virtual void  onContains(SearchMetadata field, Object value, String[] tokens) {
			ensureFreeTextFlush();
			_internalParseEvent.onContains(field, value, tokens);
			_hasParsedValue = true;
		}

		public virtual void  onEqual(SearchMetadata field, Object value, String[] tokens) {
			ensureFreeTextFlush();
			_internalParseEvent.onEqual(field, value, tokens);
			_hasParsedValue = true;
		}

		public virtual void  onEqualOrBiggerThan(SearchMetadata field, Object value, String[] tokens) {
			ensureFreeTextFlush();
			_internalParseEvent.onEqualOrBiggerThan(field, value, tokens);
			_hasParsedValue = true;
		}

		public virtual void  onEqualOrLessThan(SearchMetadata field, Object value, String[] tokens) {
			ensureFreeTextFlush();
			_internalParseEvent.onEqualOrLessThan(field, value, tokens);
			_hasParsedValue = true;
		}

		public virtual void  onLessThan(SearchMetadata field, Object value, String[] tokens) {
			ensureFreeTextFlush();
			_internalParseEvent.onLessThan(field, value, tokens);
			_hasParsedValue = true;
		}

		/// <summary>
		/// Text is accumulated, not forwarded. For "a", space " ", "b" the buffer becomes "a", then
		/// "a b"; for "a" then "b" with no space it becomes "ab".
		/// </summary>
		public virtual void  onFreeText(String text) {
			if (_curFreeText == null) {
				_curFreeText = text;
			} else if (_curSpace != null) {
				_curFreeText += _curSpace + text;
				_curSpace = null;
			} else {
				_curFreeText += text;
			}
		}

		public virtual void onSpace(String spaces) {
			// Only the first space after free text is held. A second onSpace while one is pending
			// matches neither branch and is dropped.
			if (_curFreeText != null && _curSpace == null) {//add the space only if we are mid freetext and not entering a custom field
				_curSpace = spaces;
			} else if (_curSpace == null && _hasParsedValue) {//just bypass it to the child if the previous value wasn't a freetext and we are not waiting for operator resolution)
				_internalParseEvent.onSpace(spaces);
			}
		}

		/// <summary>
		/// Errors pass straight through without flushing pending free text.
		/// </summary>
		public virtual void onParseError(Exception cause, String errorText, String[] tokens) {
			_internalParseEvent.onParseError(cause, errorText, tokens);
		}

		/// <summary>
		/// Flushes buffered text but does not call the wrapped handler's onEnd.
		/// </summary>
		public virtual void onEnd() {
			ensureFreeTextFlush();
			_hasParsedValue = true;
		}

		/// <summary>
		/// A held trailing space is appended before forwarding, so "a" followed by " " and then a
		/// field comparison forwards "a ".
		/// </summary>
		private void ensureFreeTextFlush() {
			if(_curFreeText != null){
				if(_curSpace != null){
					_curFreeText +=  _curSpace;
					_curSpace = null;
				}
				_internalParseEvent.onFreeText(_curFreeText);
				_hasParsedValue = true;
				_curFreeText = null;
			}
		}

	}

	public class QueryBuilderParseEvents:SearchTextParser.ParseEvents {

		public QueryBuilderParseEvents(ContentQuery query):base(){
			_query = query;
		}

		private ContentQuery _query;

		/// <summary>
		/// Values of type "System.String" are cast and returned as they are. Values of type
		/// "System.Double" are formatted by Utils.dateTimeToGMT. Any other type uses ToString.
		/// </summary>
		public static String formatValue(String type, Object value)
		{
			if (Object.ReferenceEquals(type, "System.String"))
			{
				return (String)value;
			}
			else if (Object.ReferenceEquals(type, "System.Double"))
			{
				return com.daltedor.utils.Utils.dateTimeToGMT(value);
			}
			return value.ToString();
		}

		public virtual void  onBiggerThan(SearchMetadata field, Object value, String[] tokens) {
			_query.addBiggerThanElement(field, formatValue(field.type, value));
		}

		public virtual void  onContains(SearchMetadata field, Object value, String[] tokens) {
			// The last argument is true only when the value has no double quote. For example,
			// sales gives true, while a quoted "sales team" gives false.
			String formattedValue = formatValue(field.type, value);
			//if a search term with spaces we don't use the [any] operator, otherwise it will return everything
			_query.addTextMatchElement(field, formattedValue, formattedValue.IndexOf('\"') == -1);
		}

		public virtual void  onEqual(SearchMetadata field, Object value, String[] tokens) {
			_query.addEqualsElement(field, formatValue(field.type, value));
		}

		public virtual void  onEqualOrBiggerThan(SearchMetadata field, Object value, String[] tokens) {
			_query.addEqualsOrBiggerThanElement(field, formatValue(field.type, value));
		}

		public virtual void  onEqualOrLessThan(SearchMetadata field, Object value, String[] tokens) {
			_query.addEqualsOrLessThanElement(field, formatValue(field.type, value));
		}

		public virtual void  onLessThan(SearchMetadata field, Object value, String[] tokens) {
			_query.addLessThanElement(field, formatValue(field.type, value));
		}

		public virtual void  onFreeText(String text) {
			_query.addFreeTextElement(text);
		}

		/// <summary>
		/// The query has no element for whitespace, so spaces are dropped here.
		/// </summary>
		public virtual void onSpace(String spaces) {}

		public virtual void onParseError(Exception cause, String errorText, String[] tokens) {
			// Throwing stops parse at the first error. SearchNavigateOperation.onUIError displays
			// this exception's message.
			throw new SearchSyntaxException(errorText, cause);
		}

		public virtual void onEnd() {}
	}

	public class SearchFieldsProvider:ISearchFieldsProvider{
		private Map _mapping;
		private SearchMetadata[] _fields;
		/// <summary>
		/// With filterByMapping, the fields are reduced to those named in mapping; otherwise they
		/// are kept unchanged.
		/// </summary>
		public SearchFieldsProvider(Map mapping, SearchMetadata[] fields, bool filterByMapping):base() {
			_mapping = mapping;
			_fields = filterByMapping?filterMetadata(fields):fields;
		}

		private SearchMetadata[] filterMetadata(SearchMetadata[] fields){
			// A null field list or a null mapping yields no fields at all, not the unfiltered
			// list.
			if(fields == null || _mapping == null){
				return new SearchMetadata[0];
			}
			ArrayList list = new ArrayList();
			foreach (SearchMetadata field in fields) {
				if(_mapping.get(field.name)!=null){
					list.add(field);
				}
			}
			return (SearchMetadata[]) list.toArray(new com.daltedor.contentlibrary.search.SearchMetadata[0]);
		}

		/// <summary>
		/// No mapping and no filtering, so every display name is the field name itself.
		/// </summary>
		public SearchFieldsProvider(SearchMetadata[] fields):this(null,fields,false){}

		/// <summary>
		/// Returns the mapped display name when there is one, otherwise the raw field name; a null
		/// field gives null.
		/// </summary>
		public virtual String getDisplayName(SearchMetadata field){
			if(field == null){
				return null;
			}
			if(_mapping!=null){
				String display = (String) _mapping.get(field.name);
				if(display != null){
					return display;
				}
			}
			return field.name;
		}

		public virtual String getDisplayKeyName(SearchMetadata field){
			String displayName = getDisplayName(field);
			// Spaces become hyphens so the name works as one keyword, for example "Job Title"
			// becomes "Job-Title".
			return displayName == null?null:displayName.Replace(' ', '-');
		}
		public virtual SearchMetadata[] getFields(){
			return _fields;
		}
	}
}
