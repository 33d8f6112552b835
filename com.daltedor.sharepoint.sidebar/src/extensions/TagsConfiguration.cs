/*
 * Holds the tag filter settings as one shared instance. The static constructor builds it from user
 * registry settings merged with provisioned registry settings. Its getters and setter read and
 * write named keys through the ProvisionedItem base methods.
 */
using System;
using IKVM.Attributes;
using com.daltedor.common.settings;
using com.daltedor.contentlibrary;
using com.daltedor.settings;
namespace com.daltedor.sharepoint.sidebar.extensions
{
	public class TagsConfiguration : ProvisionedItem
	{
		/// <summary>
		/// These are the key names in the settings store; the "And" and "Or" constants are the
		/// stored values for the predicate.
		/// </summary>
		const string TagsPredicate = "TagsPredicate";

		const string TagsFilterUseViewScope = "TagsFilterUseViewScope";

		const string AndPredicate = "And";

		const string OrPredicate = "Or";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		static TagsConfiguration config;

		[LineNumberTable(new byte[] { 159, 134, 162, 111 })]
		TagsConfiguration(ISettingsProvider settings)
			: base(settings, "")
		{
		}

		[LineNumberTable(new byte[] { 159, 137, 130, 99, 103, 109, 236, 51 })]
		static TagsConfiguration()
		{
			ProvisionedRegistrySettings provisionedSettings = new ProvisionedRegistrySettings();
			// Built once when the type initializes, and getTagsConfiguration returns that same
			// instance on every call.
			config = new TagsConfiguration(new MergedSettings(new UserRegistrySettings(), provisionedSettings));
		}

		[LineNumberTable(30)]
		public static TagsConfiguration getTagsConfiguration()
		{
			return config;
		}

		[LineNumberTable(40)]
		public virtual bool getTagsFilterUseViewScope()
		{
			// Falls back to false when the key is not set.
			return getBooleanValue(TagsFilterUseViewScope, false);
		}

		[LineNumberTable(new byte[] { 159, 131, 98, 109 })]
		public virtual CamlLogicalOperator getTagsPredicate()
		{
			string value = getValue(TagsPredicate);
			// A missing value, or any text other than "And" in any letter case, gives Or.
			if (value != null && java.lang.String.instancehelper_equalsIgnoreCase(value, AndPredicate))
			{
				return CamlLogicalOperator.And;
			}
			return CamlLogicalOperator.Or;
		}

		[LineNumberTable(new byte[] { 159, 130, 162, 127, 3 })]
		public virtual void setTagsPredicate(CamlLogicalOperator value)
		{
			// Stores "And" only for CamlLogicalOperator.And; every other operator is stored as
			// "Or".
			setValue(TagsPredicate, value != CamlLogicalOperator.And ? OrPredicate : AndPredicate);
		}

		[LineNumberTable(56)]
		public virtual bool isUseDefaultViewReadOnly()
		{
			// Reports whether the view-scope key is locked, and checks that key rather than a
			// separate one.
			return isReadOnly(TagsFilterUseViewScope);
		}

	}

}
