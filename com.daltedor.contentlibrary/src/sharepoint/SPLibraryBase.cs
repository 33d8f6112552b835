/*
 * Supplies SharePoint-style library properties by name, plus checks that classify fields, and
 * leaves the site and schema to subclasses. getString answers a few fixed properties and forwards
 * "site." names to the site. It resolves "library.schema." and "library.settings." names through
 * prefix lookups against the schema attributes and the main configuration provider. The field
 * checks compare a field's display name, name, ID and category against application settings.
 */
using System;
using com.daltedor.contentlibrary.utils;
using com.daltedor.utils;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.configurations;
using com.daltedor.contentlibrary.Properties;
using com.daltedor.sharepoint.services;
using com.daltedor.contentlibrary.syncOffline.storage;

namespace com.daltedor.contentlibrary.sharepoint
{
	public abstract class SPLibraryBase : IPropertiesBase
	{

		public abstract ContentSite getSite();
		public abstract SharePointListSchemaTable getLibrarySchema();

		/// <summary>
		/// Gives subclasses the shared OfflineListItemStorage instance.
		/// </summary>
		protected OfflineListItemStorage OfflineInst { get { return OfflineListItemStorage.Instance; } }

		//-----------------------------------------------------------------
		//-------- Implementation of IPropertiesBase  ---------------------

		public virtual String getString(String propName) 
		{
			switch (propName) {
				case "library.FieldsServerType":		return "SharePoint";
				case "library.DefaultOrderByField":	return "FileLeafRef";
				case "library.SupportsViewActions":
				case "library.SupportsGetContentNodesById": 
				// true + "" produces the string "True".
				case "library.DefaultOrderByFieldAscending":return true + "";
			}
			if (propName.StartsWith("site.")) return getSite().getString(propName);

			// Each resolver returns null when its prefix does not match. So "library.schema.X"
			// reads attribute X from the schema, "library.settings.X" reads X from configuration,
			// and any other name yields null.
			return
				prefixPropertyResolver (propName, "library.schema.", delegate(String p) { return getLibrarySchema().ListAttributes[p]; }) ??
				prefixPropertyResolver(propName, "library.settings.", delegate(String p){ return BaseConfigurationElement.MainProvider.getValue(p); });
		}

		public bool isTrue(String propertyName)
		{
			return SPUtils.IsTrue(this.getString(propertyName));
		}

		public bool isFalse(String propertyName)
		{
			// The exact negation of isTrue, so any value that isTrue does not accept makes this
			// return true.
			return !this.isTrue(propertyName);
		}

		public static String prefixPropertyResolver(String propName, String prefix, Functor<String, String> getter)
		{
			// Uses an ordinal match; for "library.settings.PageSize" with prefix
			// "library.settings.", the getter receives "PageSize".
			return propName.StartsWith(prefix, StringComparison.Ordinal) ? getter(propName.Substring(prefix.Length)) : null;
		}


		public virtual Boolean isAlwaysVisible(FieldDefinition field)
		{
			return Properties.Settings.Default.IsFieldAlwaysVisible(field.getName());
		}


		public virtual Boolean isIncludedInQuery(FieldDefinition field)
		{
			return isFieldContained(field, delegate(String n) { return Properties.Settings.Default.IsFieldIncludedInQuery(n); });
		}

		public virtual Boolean isExcludedFromQuery(FieldDefinition field)
		{
			return isFieldContained(field, delegate(String n) { return Properties.Settings.Default.IsFieldExcludedFromQuery(n); });
		}

		protected static Boolean isFieldContained(FieldDefinition field, Predicate<String> isContained)
		{
			// Short-circuits in this order, so the first identifier that matches decides and the
			// later getters are not called.
			return  isContained(field.getDisplayName()) || 
					isContained(field.getName()) || 
					isContained(field.getID()) ||
					isContained(field.getCategoryName());
		}

		public static Boolean isFieldItemCounter(FieldDefinition field)
		{
			return  isFieldContained(field, delegate(String n) { return Properties.Settings.Default.IsItemCounterField(n); });
		}
    }
}
