/*
 * Accepts files whose name matches a regular expression, which is compiled once in the
 * constructor.
 */
using System;
using java.lang;
using java.util;
using java.util.regex;
using java.io;
using FilenameFilter = java.io.FilenameFilter;

namespace com.daltedor.common
{
	public class PatternFileNameFilter:java.lang.Object, FilenameFilter
	{
		public PatternFileNameFilter(System.String pattern)
		{
			_pattern = Pattern.compile(pattern);
		}
		/// <summary>
		/// matches() requires the whole name to fit the pattern, not just part of it; the directory
		/// argument is ignored.
		/// </summary>
		public virtual bool accept(java.io.File dir, System.String name)
		{
			return _pattern.matcher((java.lang.CharSequence) name).matches();
		}
		private Pattern _pattern;
	}
}
