using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;

namespace com.daltedor.sharepoint.sidebar.actions
{
	/// <summary>
	/// Runtime form of the ActionInformation annotation; each member reads the value stored under
	/// its own key name.
	/// </summary>
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.actions.ActionInformation" })]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	[Modifiers(Modifiers.Final)]
	[InnerClass("com.daltedor.sharepoint.sidebar.actions.$ProxyActionInformation", Modifiers.Final)]
	public sealed class ActionInformationAttribute : AnnotationAttributeBase, ActionInformation
	{
		// Fills every member at once from a definition array; it is hidden from editors and meant
		// for the runtime, not for hand calls.
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ActionInformationAttribute(object[] definition)
			: this()
		{
			setDefinition(definition);
		}

		private ActionInformationAttribute()
			: base(ClassLiteral<ActionInformation>.Value)
		{
		}

		// Only "type" is set here; the other members stay unset until their setters run.
		[HideFromJava]
		public ActionInformationAttribute(ActionInformation.ActionType.__Enum type)
			: this()
		{
			setValue("type", (object)type);
		}

		ActionInformation.ActionType ActionInformation.type()
		{
			// The cast fails if "type" was never set or holds another type.
			return (ActionInformation.ActionType)getValue("type");
		}

		ActionInformation.ItemType ActionInformation.item()
		{
			return (ActionInformation.ItemType)getValue("item");
		}

		[HideFromJava]
		public ActionInformation.ItemType.__Enum item
		{
			[HideFromJava]
			set
			{
				setValue("item", (object)value);
			}
		}

		ActionInformation.ActionNames ActionInformation.name()
		{
			return (ActionInformation.ActionNames)getValue("name");
		}

		[HideFromJava]
		public ActionInformation.ActionNames.__Enum name
		{
			[HideFromJava]
			set
			{
				setValue("name", (object)value);
			}
		}

		ActionInformation.ActionAttribute ActionInformation.attribute()
		{
			return (ActionInformation.ActionAttribute)getValue("attribute");
		}

		[HideFromJava]
		public ActionInformation.ActionAttribute.__Enum attribute
		{
			[HideFromJava]
			set
			{
				setValue("attribute", (object)value);
			}
		}

		// The key "complextName" must keep this spelling, because it is the name used to read and
		// store the member.
		ActionInformation.ComplexName ActionInformation.complextName()
		{
			return (ActionInformation.ComplexName)getValue("complextName");
		}

		[HideFromJava]
		public ActionInformation.ComplexName.__Enum complextName
		{
			[HideFromJava]
			set
			{
				setValue("complextName", (object)value);
			}
		}

		bool ActionInformation.marketing()
		{
			// getBooleanValue reads the same key that the marketing setter writes.
			return getBooleanValue("marketing");
		}

		[HideFromJava]
		public bool marketing
		{
			[HideFromJava]
			set
			{
				setValue("marketing", (object)value);
			}
		}
	}
}
