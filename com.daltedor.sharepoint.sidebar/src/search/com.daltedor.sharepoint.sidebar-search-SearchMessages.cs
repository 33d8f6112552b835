/*
 * Holds the search UI's localized strings as public static fields that NLS fills from the resource
 * bundle named by BUNDLE_NAME, so each field is read directly and nothing is ever instantiated.
 */
using System;
using com.daltedor.utils;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.search{
	public class SearchMessages:NLS {
		private const String BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.search.search";

		public static String AboutMe;

		public static String AddSearchOperator;

		public static String Contains;

		public static String Department;

		public static String Email;

		public static String EqualLessThan;

		public static String EqualMoreThan;

		public static String Equals;

		public static String ExpectValue;

		public static String AdvancedSearchBy;

		public static String FirstName;

		public static String Interests;

		public static String InvalidBoolean;

		public static String InvalidDate;

		public static String InvalidNumber;

		public static String LastName;

		public static String LessThan;

		public static String Memberships;

		public static String MoreThan;

		public static String Responsibilities;

		public static String SelectExistingValue;

		public static String Skills;

		public static String Title;

		public static String TypeSearchHere;

		/// <summary>
		/// Runs once before any field is first read. initializeMessages binds each public static
		/// String to the bundle entry of the same name.
		/// </summary>
		static SearchMessages(){
			// init resource bundles
			NLS.initializeMessages(BUNDLE_NAME, typeof(SearchMessages));
		}
		private SearchMessages(){
			// do not instantiate
		}
	}
}
