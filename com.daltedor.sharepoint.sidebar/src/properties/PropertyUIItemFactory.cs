/*
 * Maps a metadata field to the sidebar property item that edits and displays it. It picks the
 * concrete BasePropertyUIItem subclass from the field's type and, for some types, from its
 * definition or from a library setting. Create tests the cases in a fixed order and passes choice,
 * multiple-choice and lookup fields to createChoiceUIItem, which decides by the choice
 * definition's name, display format and lookup kind. Before returning, Create attaches the item's
 * default label provider, if it has one, to the item's property descriptor. A field whose type
 * matches no case yields null, so callers must handle a missing item.
 */
namespace com.daltedor.sharepoint.sidebar.properties {
    using System;
    using Sfn = global::ikvm.@internal.SuppressFillInStackTraceAttribute;
    using System.Runtime.CompilerServices;
    using global::com.daltedor.contentlibrary.metadata;
    using global::com.daltedor.utils;
    
    
    public partial class PropertyUIItemFactory : global::java.lang.Object {
        
        /// <summary>
        /// Returns a new item bound to fieldInfo and owner, or null when no case matches. The
        /// checks form an if-else chain, so the first match wins. A field accepted by the record
        /// check becomes an IsRecordPropertyUIItem whatever its field type, and none of the later
        /// type checks run for it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 138, 98, 99, 109, 111, 110, 121, 110, 105, 110, 105, 110, 105, 110, 127, 
        1, 110, 121, 110, 105, 109, 159, 0, 113, 110, 113, 110, 105, 110, 105, 110, 
        113, 107, 105, 107, 105, 107, 105, 107, 105, 105, 108, 114})]
        public static BasePropertyUIItem Create(Field fieldInfo, ViewItemProperties owner) {
            // Stays null unless a branch below assigns it. Both the label-provider step and the
            // return rely on that.
            BasePropertyUIItem i = null;
            FieldTypeEnum fieldType = fieldInfo.getDefinition().getFieldType();
            // This test runs before every type comparison, so it overrides them all. It receives
            // the full definition as well as the type.
            if (global::com.daltedor.sharepoint.sidebar.properties.IsRecordPropertyUIItem.isRecordField(fieldType, fieldInfo.getDefinition())) {
                i = new global::com.daltedor.sharepoint.sidebar.properties.IsRecordPropertyUIItem(fieldInfo, owner);
            } else {
                // Plain text, recurrence and computed fields all share the single-line string
                // item.
                if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.SingleString.Equals(fieldType) || global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.Recurrence.Equals(fieldType) || global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.Computed.Equals(fieldType)) {
                    i = new global::com.daltedor.sharepoint.sidebar.properties.StringPropertyUIItem(fieldInfo, owner);
                } else {
                    if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.UnKnown.Equals(fieldType)) {
                        i = new global::com.daltedor.sharepoint.sidebar.properties.UnknownPropertyUIItem(fieldInfo, owner);
                    } else {
                        if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.File.Equals(fieldType)) {
                            i = new global::com.daltedor.sharepoint.sidebar.properties.FilePropertyUIItem(fieldInfo, owner);
                        } else {
                            if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.MulitLineString.Equals(fieldType)) {
                                i = new global::com.daltedor.sharepoint.sidebar.properties.MultiLinePropertyUIItem(fieldInfo, owner);
                            } else {
                                // Attachments need the matching type and also need the owning
                                // item's library to report library.schema.EnableAttachments as
                                // true. If that property is not true, the field matches none of
                                // the later branches and Create returns null.
                                if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.Attachments.Equals(fieldType) && ((global::com.daltedor.utils.IPropertiesBase)(owner.getItem().getLibrary())).isTrue("library.schema.EnableAttachments")) {
                                    i = new global::com.daltedor.sharepoint.sidebar.properties.AttachmentsUIItem(fieldInfo, owner);

                                } else {
                                    // All three types go to createChoiceUIItem. That method casts
                                    // the definition to ChoiceFieldDefinition, so lookup fields
                                    // must carry a definition of that kind.
                                    if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.Choice.Equals(fieldType) || global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.MultipleChoice.Equals(fieldType) || global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.Lookup.Equals(fieldType)) {
                                        i = createChoiceUIItem(fieldInfo, owner);
                                    } else {
                                        if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.TaxonomyFieldType.Equals(fieldType)) {
                                            // The cast relies on every TaxonomyFieldType field
                                            // having a TaxonomyFieldDefinition. isCustom then
                                            // picks the managed metadata item over the managed
                                            // keywords item.
                                            TaxonomyFieldDefinition fieldDefinition = ((TaxonomyFieldDefinition)(fieldInfo.getDefinition()));
                                            if (fieldDefinition.isCustom()) {
                                                i = new global::com.daltedor.sharepoint.sidebar.properties.ManagedMetadataUIItem(fieldInfo, owner);
                                            } else {
                                                i = new global::com.daltedor.sharepoint.sidebar.properties.ManagedKeywordsUIItem(fieldInfo, owner);
                                            }
                                        } else {
                                            // Yes/no and all-day-event flags use the same
                                            // drop-down item that createChoiceUIItem returns for
                                            // non-lookup drop-down and radio-button choices.
                                            if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.YesNo.Equals(fieldType) || global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.AllDayEvent.Equals(fieldType)) {
                                                i = new global::com.daltedor.sharepoint.sidebar.properties.DropDownPropertyUIItem(fieldInfo, owner);
                                            } else {
                                                // Plain numbers and rating numbers share one number
                                                // item. The separate Rating type is handled further
                                                // down by its own item.
                                                if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.Number.Equals(fieldType) || global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.RatingsNumber.Equals(fieldType)) {
                                                    i = new global::com.daltedor.sharepoint.sidebar.properties.NumberPropertyUIItem(fieldInfo, owner);
                                                } else {
                                                    if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.Currency.Equals(fieldType)) {
                                                        i = new global::com.daltedor.sharepoint.sidebar.properties.CurrencyPropertyUIItem(fieldInfo, owner);
                                                    } else {
                                                        if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.DateAndTime.Equals(fieldType)) {
                                                            i = new global::com.daltedor.sharepoint.sidebar.properties.DateTimePropertyUIItem(fieldInfo, owner);
                                                        } else {
                                                            // Hyperlink or picture fields and cross-project
                                                            // links reuse one item.
                                                            if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.HyperlinkOrPicture.Equals(fieldType) || global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.CrossProjectLink.Equals(fieldType)) {
                                                                i = new global::com.daltedor.sharepoint.sidebar.properties.HyperlinkOrPictureUIItem(fieldInfo, owner);
                                                            } else {
                                                                if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.PersonOrGroup.Equals(fieldType)) {
                                                                    i = new global::com.daltedor.sharepoint.sidebar.properties.PersonOrGroupPropertyUIItem(fieldInfo, owner);
                                                                } else {
                                                                    if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.WorkflowStatus.Equals(fieldType)) {
                                                                        i = new global::com.daltedor.sharepoint.sidebar.properties.WorkflowStatusUIItem(fieldInfo, owner);
                                                                    } else {
                                                                        if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.ModerationStatus.Equals(fieldType)) {
                                                                            i = new global::com.daltedor.sharepoint.sidebar.properties.ModerationStatusUIItem(fieldInfo, owner);
                                                                        } else {
                                                                            // This is the last case tested. Any field type not
                                                                            // matched by here leaves the item null.
                                                                            if (global::com.daltedor.contentlibrary.metadata.FieldTypeEnum.Rating.Equals(fieldType)) {
                                                                                i = new global::com.daltedor.sharepoint.sidebar.properties.RatingUIItem(fieldInfo, owner);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The descriptor receives the item's default label provider here, so the caller gets
            // back an item whose descriptor already has it set. When the item or its default
            // provider is null, this step leaves the descriptor untouched.
            if (i != null && i.getDefaultLabelProvider() != null) {
                i.getPropertyDescriptor().setLabelProvider((global::org.eclipse.jface.viewers.ILabelProvider)i.getDefaultLabelProvider());
            }
            return i;
        }
        
        /// <summary>
        /// Chooses the item for a choice-style field. The internal name _ComplianceTag is tested
        /// first, so that field becomes a RetentionLabelUIItem whatever its format. Otherwise,
        /// Dropdown and RadioButtons formats get a drop-down and Checkbox gets a dialog-based
        /// chooser. In both cases a LookupFieldDefinition selects the lookup variant. Any other
        /// format falls back to a plain string item, so this method never returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
        159, 127, 162, 109, 110, 110, 123, 105, 139, 139, 110, 105, 139, 171, 105})]
        private static BasePropertyUIItem createChoiceUIItem(Field fieldInfo, ViewItemProperties owner) {
            ChoiceFieldDefinition choiceDefinition = ((ChoiceFieldDefinition)(fieldInfo.getDefinition()));
            if (((FieldDefinition)(choiceDefinition)).hasName("_ComplianceTag")) {
                return new RetentionLabelUIItem(fieldInfo, owner);
            } else {
                if (choiceDefinition.getFormat().Equals(ChoiceFormat.Dropdown) || choiceDefinition.getFormat().Equals(ChoiceFormat.RadioButtons)) {
                    // The runtime type of the definition decides the lookup variant, not the field
                    // type that Create tested.
                    if (choiceDefinition is LookupFieldDefinition) {
                        return new LookupDropDownPropertyUIItem(fieldInfo, owner);
                    } else {
                        return new DropDownPropertyUIItem(fieldInfo, owner);
                    }
                } else {
                    if (choiceDefinition.getFormat().Equals(ChoiceFormat.Checkbox)) {
                        if (choiceDefinition is LookupFieldDefinition) {
                            return new LookupDialogChoiceUIItem(fieldInfo, owner);
                        } else {
                            return new DialogChoiceUIItem(fieldInfo, owner);
                        }
                    } else {
                        return new StringPropertyUIItem(fieldInfo, owner);
                    }
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PropertyUIItemFactory() : 
                base() {
        }
    }
}
