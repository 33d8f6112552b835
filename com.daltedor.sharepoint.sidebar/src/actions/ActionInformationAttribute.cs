/*
 * Lets .NET code apply the Java annotation ActionInformation as a custom attribute, and lets Java
 * code read it back through the interface. Member values sit in the AnnotationAttributeBase store
 * under string keys: type, item, name, attribute, complextName and marketing. The explicit
 * interface methods return Java enum constants from that store, and the HideFromJava properties
 * expose the same members as .NET __Enum values. Values enter only through setValue, called from
 * the constructors or the property setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;

namespace com.daltedor.sharepoint.sidebar.actions
{
	[Implements(new string[] { "com.daltedor.sharepoint.sidebar.actions.ActionInformation" })]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	[Modifiers(Modifiers.Final)]
	[InnerClass("com.daltedor.sharepoint.sidebar.actions.$ProxyActionInformation", Modifiers.Final)]
	public sealed class ActionInformationAttribute : AnnotationAttributeBase, ActionInformation
	{
		// Fills every member at once from a definition array; it is hidden from editors and meant
		// for the runtime, not for hand calls. Besides the compiler's layout (tag 64 first), the
		// array may list members as pairs (member name or its enum class, then the value or the
		// constant's name) or as bare __Enum values and a bare marketing flag.
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ActionInformationAttribute(params object[] definition)
			: this()
		{
			// Only the first element's type is tested. When it is a byte, the whole array goes to
			// setDefinition and none of the parsing below runs.
			if (definition.Length > 0 && definition[0] is byte)
			{
				setDefinition(definition);
				return;
			}
			for (int i = 0; i < definition.Length; i++)
			{
				object item = definition[i];
				// A Type consumes the next element as a constant name, cast to string. For
				// example, typeof(ActionInformation.ItemType) followed by a name looks that name
				// up with Java Enum.valueOf and stores the constant under item. Enum.valueOf
				// throws IllegalArgumentException when the class has no constant of that name. A
				// Type or string in last position fails the i + 1 test, matches no later branch
				// and is skipped.
				if (item is global::System.Type enumClass && i + 1 < definition.Length)
				{
					object constant = global::java.lang.Enum.valueOf(global::java.lang.Class.forType(enumClass), (string)definition[++i]);
					setValue(memberOf(enumClass), constant);
				}
				else if (item is string member && i + 1 < definition.Length)
				{
					// Any object after a string is stored as it is under that string. Nothing
					// checks the string against the known member names.
					setValue(member, definition[++i]);
				}
				else if (item is global::System.Enum)
				{
					setValue(memberOf(item.GetType().DeclaringType), item);
				}
				else if (item is bool)
				{
					setValue("marketing", item);
				}
			}
		}

		// The annotation interface's class literal tells the base which annotation the stored
		// values belong to.
		public ActionInformationAttribute()
			: base(ClassLiteral<ActionInformation>.Value)
		{
		}

		/// <summary>
		/// The annotation member whose type is the given Java enum class.
		/// </summary>
		private static string memberOf(global::System.Type enumClass)
		{
			// Types are compared exactly. ActionType and every class not listed here fall through
			// to type, so an unrelated enum class would also be stored under type.
			if (enumClass == typeof(ActionInformation.ActionNames)) return "name";
			if (enumClass == typeof(ActionInformation.ItemType)) return "item";
			if (enumClass == typeof(ActionInformation.ActionAttribute)) return "attribute";
			if (enumClass == typeof(ActionInformation.ComplexName)) return "complextName";
			return "type";
		}

		[HideFromJava]
		public ActionInformationAttribute(ActionInformation.ActionType.__Enum type)
			: this()
		{
			// Shortcut for attributes that set only the action type; this constructor sets no
			// other member.
			setValue("type", (object)type);
		}

		// Java callers read the member here, and the stored object is cast to the Java enum class.
		ActionInformation.ActionType ActionInformation.type()
		{
			return (ActionInformation.ActionType)getValue("type");
		}

		[HideFromJava]
		public ActionInformation.ActionType.__Enum type
		{
			[HideFromJava]
			get
			{
				// Converts by ordinal, which requires each __Enum value to be numbered like its
				// Java constant. A constant with ordinal 2 becomes (__Enum)2. The item, name,
				// attribute and complextName properties below use the same conversion.
				return (ActionInformation.ActionType.__Enum)((ActionInformation)this).type().ordinal();
			}
			[HideFromJava]
			set
			{
				setValue("type", (object)value);
			}
		}

		ActionInformation.ItemType ActionInformation.item()
		{
			return (ActionInformation.ItemType)getValue("item");
		}

		[HideFromJava]
		public ActionInformation.ItemType.__Enum item
		{
			[HideFromJava]
			get
			{
				return (ActionInformation.ItemType.__Enum)((ActionInformation)this).item().ordinal();
			}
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
			get
			{
				return (ActionInformation.ActionNames.__Enum)((ActionInformation)this).name().ordinal();
			}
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
			get
			{
				return (ActionInformation.ActionAttribute.__Enum)((ActionInformation)this).attribute().ordinal();
			}
			[HideFromJava]
			set
			{
				setValue("attribute", (object)value);
			}
		}

		// The key keeps the spelling complextName, matching the interface method and memberOf.
		// Renaming it in one place alone would break lookups.
		ActionInformation.ComplexName ActionInformation.complextName()
		{
			return (ActionInformation.ComplexName)getValue("complextName");
		}

		[HideFromJava]
		public ActionInformation.ComplexName.__Enum complextName
		{
			[HideFromJava]
			get
			{
				return (ActionInformation.ComplexName.__Enum)((ActionInformation)this).complextName().ordinal();
			}
			[HideFromJava]
			set
			{
				setValue("complextName", (object)value);
			}
		}

		bool ActionInformation.marketing()
		{
			// The explicit method and the property both read marketing through getBooleanValue, so
			// they return the same value.
			return getBooleanValue("marketing");
		}

		[HideFromJava]
		public bool marketing
		{
			[HideFromJava]
			get
			{
				return getBooleanValue("marketing");
			}
			[HideFromJava]
			set
			{
				setValue("marketing", (object)value);
			}
		}
	}
}
