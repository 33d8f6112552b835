/*
 * Decides which field definitions a library exposes. Library filters keep attachments when the
 * library enables them, plus always-visible fields that settings do not exclude. Content filters
 * keep any field the settings do not exclude. Each filter comes in two variants: one removes
 * WorkflowStatus fields and one adds them back, whatever the base filter decided.
 */
using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
	abstract class BasicMetadataFilter : IMetadataFilter
	{
		public abstract bool ShouldIncludeField(VFContentLibrary library, FieldDefinition fieldDef);
	}

	class BasicMetadataFilterForLibraryFields : BasicMetadataFilter
	{
		public override bool ShouldIncludeField(VFContentLibrary library, FieldDefinition fieldDef)
		{
			// An Attachments field is included only when the library setting is on. It does not
			// also need to pass the visibility and exclusion checks.
			return (fieldDef.getFieldType() == FieldTypeEnum.Attachments && library.isTrue("library.schema.EnableAttachments")) 
				|| ( library.isAlwaysVisible(fieldDef)
						&& !Properties.Settings.Default.IsFieldExcludedFromContentType( fieldDef.getName() ) );
		}
	}

	class MetadataFilterNoWorkflows : BasicMetadataFilterForLibraryFields
	{
		public override bool ShouldIncludeField(VFContentLibrary library, FieldDefinition fieldDef)
		{
			return base.ShouldIncludeField(library, fieldDef) && (fieldDef.getFieldType() != FieldTypeEnum.WorkflowStatus);
		}
	}

	class MetadataFilterWorkflows : BasicMetadataFilterForLibraryFields
	{
		public override bool ShouldIncludeField(VFContentLibrary library, FieldDefinition fieldDef)
		{
			return base.ShouldIncludeField(library, fieldDef) || (fieldDef.getFieldType() == FieldTypeEnum.WorkflowStatus);
		}
	}

	class BasicMetadataFilterForContent : BasicMetadataFilter
	{
		public override bool ShouldIncludeField(VFContentLibrary library, FieldDefinition fieldDef)
		{
			return !Properties.Settings.Default.IsFieldExcludedFromContentType( fieldDef.getName() );
		}
	}

	class MetadataFilterNoWorkflowsForContent : BasicMetadataFilterForContent
	{
		public override bool ShouldIncludeField(VFContentLibrary library, FieldDefinition fieldDef)
		{
			return base.ShouldIncludeField(library, fieldDef) && (fieldDef.getFieldType() != FieldTypeEnum.WorkflowStatus);
		}
	}

	class MetadataFilterWorkflowsForContent : BasicMetadataFilterForContent
	{
		public override bool ShouldIncludeField(VFContentLibrary library, FieldDefinition fieldDef)
		{
			return base.ShouldIncludeField(library, fieldDef) || (fieldDef.getFieldType() == FieldTypeEnum.WorkflowStatus);
		}
	}

}
