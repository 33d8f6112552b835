/*
 * Declares a run-time annotation whose six members describe a sidebar action: its area, display
 * name, item type, action type, a promotional flag and a compound name. The five nested classes
 * extend java.lang.Enum and supply the member types. Each builds its declared constants in a
 * static constructor with ordinals from 0 upward, then appends further constants, created earlier
 * by static field initializers, into a private allValues array that values() copies out. valueOf
 * resolves names through java.lang.Enum. .NET callers reach constants through read-only
 * properties, and four of the types turn a name into a title through Utils.mixedCaseToTitle.
 */
namespace com.daltedor.sharepoint.sidebar.actions
{
	using System;
	using System.Runtime.CompilerServices;
	using global::com.daltedor.utils;
	using global::IKVM.Attributes;
	using global::IKVM.Runtime;
	using global::java.lang.annotation;
	
	
	
	/// <summary>
	/// Marks a type as a sidebar action. It is kept at run time so it can be read by reflection. It
	/// applies only to types, and subclasses of an annotated action inherit it.
	/// </summary>
	[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)9729)]
	[global::IKVM.Attributes.AnnotationAttributeAttribute("com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute")]
	[global::java.lang.annotation.InheritedAttribute(new object[] {
			((byte)(64)), 
			"Ljava/lang/annotation/Inherited;"})]
	[global::java.lang.annotation.RetentionAttribute(new object[] {
			((byte)(64)), 
			"Ljava/lang/annotation/Retention;", 
			"value", 
			new object[] {
				((byte)(101)), 
				"Ljava/lang/annotation/RetentionPolicy, IKVM/OpenJDK/Core, Version=8/1/5717/0, Culture=n" +
					"eutral, PublicKeyToken=13235d27fcbfff58;", 
				"RUNTIME"}})]
	[global::java.lang.annotation.TargetAttribute(new object[] {
			((byte)(64)), 
			"Ljava/lang/annotation/Target;", 
			"value", 
			new object[] {
				((byte)(91)), 
				new object[] {
						((byte)(101)), 
						"Ljava/lang/annotation/ElementType, IKVM/OpenJDK/Core, Version=8/1/5717/0, Culture=n" +
							"eutral, PublicKeyToken=13235d27fcbfff58;", 
						"TYPE"}}})]
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
			"java.lang.annotation.Annotation"})]
	public interface ActionInformation : global::java.lang.annotation.Annotation
	{
		
		// Defaults to the None constant. The default names the constant by its text, so renaming
		// None breaks this default.
		[global::IKVM.Attributes.AnnotationDefaultAttribute(new object[] {
				((byte)(101)), 
				"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionAttribute;", 
				"None"})]
		global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute attribute();
		
		// Defaults to UseClassName. The default is looked up by the constant's name, so that name
		// must stay exactly as it is.
		[global::IKVM.Attributes.AnnotationDefaultAttribute(new object[] {
				((byte)(101)), 
				"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionNames;", 
				"UseClassName"})]
		global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames name();
		
		// Defaults to the None item type. The default is found by the constant name "None".
		[global::IKVM.Attributes.AnnotationDefaultAttribute(new object[] {
				((byte)(101)), 
				"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ItemType;", 
				"None"})]
		global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType item();
		
		// This member has no default, so every use of the annotation has to set the action type.
		global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType type();
		
		// The promotional flag is off unless it is set.
		[global::IKVM.Attributes.AnnotationDefaultAttribute(false)]
		bool marketing();
		
		// Defaults to ComplexName None. The member name keeps its spelling, because it is part of
		// the annotation's interface.
		[global::IKVM.Attributes.AnnotationDefaultAttribute(new object[] {
				((byte)(101)), 
				"Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ComplexName;", 
				"None"})]
		global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName complextName();
		
		// The area of the sidebar an action belongs to. Each constant's ordinal must equal its
		// __Enum value, and allValues must list the constants in ordinal order.
		[global::System.Serializable()]
		[global::IKVM.Attributes.InnerClassAttribute(null, ((global::IKVM.Attributes.Modifiers)(16409)))]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionAt" +
			"tribute;>;")]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16433))]
		public sealed class ActionAttribute : global::java.lang.Enum
		{
			
			/// <summary>
			/// Set to the constant named "None", ordinal 0, by the static constructor, and null
			/// until that constructor runs. The None property and GENERAL both return this same
			/// object.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute none;
			
			/// <summary>
			/// Holds the "Tooltip" constant, ordinal 1. It is a different object from TableTooltip,
			/// which has ordinal 17.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute tooltip;
			
			/// <summary>
			/// Holds the "Breadcrumbs" constant, ordinal 2, read by the Breadcrumbs property.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute breadcrumbs;
			
			/// <summary>
			/// Holds the "DocumentId" constant, ordinal 3.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute documentId;
			
			/// <summary>
			/// Holds the "Offline" constant, ordinal 4. OFFLINE_ITEM is a separate constant with
			/// ordinal 13, so code that compares with one does not match the other.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute offline;
			
			/// <summary>
			/// Holds the "Toolbar" constant, ordinal 5.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute toolbar;
			
			/// <summary>
			/// Holds the "DeepLink" constant, ordinal 6, the example name the valueOf comment uses.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute deepLink;
			
			/// <summary>
			/// Holds the "GotoLocation" constant, ordinal 7.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute gotoLocation;
			
			/// <summary>
			/// Holds the "OfficeApp" constant, ordinal 8.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute officeApp;
			
			/// <summary>
			/// Holds the "Properties" constant, ordinal 9.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute properties;
			
			/// <summary>
			/// Holds the "UserSetting" constant, ordinal 10, an ActionAttribute that is never equal
			/// to ItemType's UserSetting.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute userSetting;
			
			/// <summary>
			/// Holds the "Teams" constant, ordinal 11.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute teams;
			
			/// <summary>
			/// Holds the "Browser" constant, ordinal 12, the last declared one. OpenInBrowser is a
			/// separate constant with ordinal 15.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute browser;
			
			/// <summary>
			/// Written once, by the static constructor: the 13 declared constants at indexes 0 to
			/// 12, then the 10 extra constants at 13 to 22, 23 entries in all. Only values() reads
			/// it, and it hands out copies, so the array itself is never given to callers.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(4122))]
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] allValues;
			
			/// <summary>
			/// The body is empty. Because the class has an explicit static constructor, C# runs
			/// that constructor before the first use of any static member, so calling this forces
			/// every constant to exist before other code reads the fields.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName()]
			public static void staticInit()
			{
			}
			
			/// <summary>
			/// Private, so constants come only from this class. str becomes the name that toString
			/// and valueOf work with, and i becomes the ordinal. The ordinal is taken as given, so
			/// only the static code keeps ordinals unique and in step with allValues.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)46))]
			private ActionAttribute(string str, int i) : 
					base(str, i)
			{
				// Keeps the new instance reachable up to this point and changes no state.
				global::System.GC.KeepAlive(this);
			}

			// Further constants named by the usage trackers, after the declared ones.
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute OFFLINE_ITEM = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("OFFLINE_ITEM", 13);
			/// <summary>
			/// Ordinal 14. Like the other extra constants, it is built by a static field
			/// initializer, and C# runs all of those before the static constructor body, so these
			/// objects exist before none through browser are created.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute OpenChannel = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("OpenChannel", 14);
			/// <summary>
			/// Ordinal 15. This is an ActionAttribute, distinct from Browser (ordinal 12) and from
			/// ActionNames.OpenInBrowser, which shares its name but not its type.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute OpenInBrowser = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("OpenInBrowser", 15);
			/// <summary>
			/// Ordinal 16, placed at index 16 of allValues by withExtraConstants.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute OpenLocalFileSystem = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("OpenLocalFileSystem", 16);
			/// <summary>
			/// Ordinal 17. It is separate from tooltip, ordinal 1, even though both names contain
			/// "Tooltip".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute TableTooltip = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("TableTooltip", 17);
			/// <summary>
			/// Ordinal 18. It is a constant of ActionAttribute and has no relation to
			/// ActionType.Update, because the two types never compare equal.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute UPDATE = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("UPDATE", 18);
			/// <summary>
			/// Ordinal 19.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute ViewFormSelected = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("ViewFormSelected", 19);
			/// <summary>
			/// Ordinal 20, whose name string is "cjx". No property or __Enum member exists for it,
			/// so .NET code reaches it only through this field or values().
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute cjx = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("cjx", 20);
			/// <summary>
			/// Ordinal 21, named "ckd".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute ckd = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("ckd", 21);
			/// <summary>
			/// Ordinal 22, named "ckg", the last extra constant. It sits at the final index of
			/// allValues, 22.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute ckg = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("ckg", 22);
			// The annotation default, under the name the trackers use for "not set".
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute GENERAL => none;

			/// <summary>
			/// Returns a new array of declared.Length + 10 entries: declared in its own order, then
			/// the ten extra constants from OFFLINE_ITEM to ckg. With the 13 declared constants
			/// passed in, the extras land at indexes 13 to 22, so each index equals that constant's
			/// ordinal. A null declared would throw on declared.Length.
			/// </summary>
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] withExtraConstants(global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] declared)
			{
				// The order here has to follow the ordinals given to the field initializers, 13 to
				// 22. Swapping two entries would put a constant at an index other than its
				// ordinal.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] extra = { OFFLINE_ITEM, OpenChannel, OpenInBrowser, OpenLocalFileSystem, TableTooltip, UPDATE, ViewFormSelected, cjx, ckd, ckg };
				// For 13 declared constants this is 13 + 10 = 23 slots.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] all = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[declared.Length + extra.Length];
				// Declared constants fill indexes 0 to declared.Length - 1, keeping their order.
				declared.CopyTo(all, 0);
				// Extras start right after the declared ones, at index declared.Length, which is
				// 13 here.
				extra.CopyTo(all, declared.Length);
				return all;
			}

			
			/// <summary>
			/// Constants are built in ordinal order, and allValues is filled last. The name string
			/// passed to each constructor is what toString and valueOf use, so a name must match
			/// its field and its __Enum entry.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
					159,
					130,
					66,
					31,
					160,
					118})]
			static ActionAttribute()
			{
				// Ordinal 0. The annotation default for attribute() names this constant by the
				// text "None", which must match this string.
				none = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("None", 0);
				// Each name string matches its __Enum member, for example "Tooltip" and Tooltip =
				// 1.
				tooltip = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("Tooltip", 1);
				breadcrumbs = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("Breadcrumbs", 2);
				documentId = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("DocumentId", 3);
				// "Offline", ordinal 4, differs from "OFFLINE_ITEM" in both case and text, so
				// exact name lookups keep them apart.
				offline = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("Offline", 4);
				toolbar = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("Toolbar", 5);
				deepLink = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("DeepLink", 6);
				// "GotoLocation", ordinal 7.
				gotoLocation = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("GotoLocation", 7);
				officeApp = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("OfficeApp", 8);
				properties = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("Properties", 9);
				// "UserSetting", ordinal 10, also used as a name in ItemType, but the two
				// constants belong to different classes.
				userSetting = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("UserSetting", 10);
				teams = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("Teams", 11);
				// Ordinal 12 closes the declared range. Ordinals 13 to 22 already belong to the
				// extra constants, so a new declared constant here would need ordinal 23 or a
				// shift of every extra one.
				browser = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute("Browser", 12);
				// values() returns copies of this array. Its order must follow the ordinals 0 to
				// 12.
				allValues = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] {
                    none, tooltip, breadcrumbs, documentId, offline, toolbar, deepLink, gotoLocation, officeApp, properties, userSetting, teams, browser };
				// Further constants the trackers name; appended after the ordinals above.
				allValues = withExtraConstants(allValues);
			}
			
			/// <summary>
			/// Builds a readable title from the constant's name, so the result depends on the name
			/// passed in the static constructor.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)50))]
			public string toTitleString() {
				// toString returns the constructor's name string, for example "GotoLocation" or
				// "OFFLINE_ITEM". The shape of the title is decided entirely by
				// Utils.mixedCaseToTitle.
				return global::com.daltedor.utils.Utils.mixedCaseToTitle(this.toString());
			}
			
			/// <summary>
			/// Hands out a fresh array each time, so a caller that changes the result cannot change
			/// allValues or what later callers see.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] values() {
				// Reads the shared array. If values() is the first static use of the class, the
				// static constructor has already filled it before this line runs.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] a = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.allValues;
				// Clone gives a new array of the same length and entries, 23 here, so writes to it
				// never reach allValues.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[] b = ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute[])(a.Clone()));
				// Copies all a.Length entries of a into b starting at index 0, so b keeps exactly
				// the order of allValues.
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(a, 0, b, 0, a.Length);
				return b;
			}
			
			/// <summary>
			/// Looks a constant up by its exact, case-sensitive name, such as "DeepLink". Following
			/// java.lang.Enum, an unknown name throws IllegalArgumentException and a null name
			/// throws NullPointerException.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute valueOf(string str) {
				// ClassLiteral supplies the java.lang.Class of this type. java.lang.Enum.valueOf
				// returns a java.lang.Enum, which is cast back to ActionAttribute before it is
				// returned.
				return ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute>.Value, str)));
			}
			
			/// <summary>
			/// Exposes the internal none field to .NET code. It returns the same object as GENERAL,
			/// so comparing either with the value of attribute() gives the same result.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute None
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.none;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 1 constant, not TableTooltip.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute Tooltip
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.tooltip;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 2 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute Breadcrumbs
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.breadcrumbs;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 3 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute DocumentId
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.documentId;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 4 constant, not OFFLINE_ITEM.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute Offline
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.offline;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 5 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute Toolbar
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.toolbar;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 6 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute DeepLink
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.deepLink;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 7 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute GotoLocation
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.gotoLocation;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 8 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute OfficeApp
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.officeApp;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 9 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute Properties
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.properties;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 10 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute UserSetting
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.userSetting;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 11 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute Teams
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.teams;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 12 constant, the last one that has a property. The extra
			/// constants are public fields instead, with no property.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute Browser
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionAttribute.browser;
				}
			}
			
			/// <summary>
			/// Numbers that mirror the ordinals, for .NET callers. Adding a constant means adding a
			/// field, a property, an entry in allValues and an entry here, all with the same
			/// number.
			/// </summary>
			[global::System.Serializable()]
			[global::IKVM.Attributes.HideFromJavaAttribute()]
			public enum __Enum : int {
				
				/// <summary>
				/// Matches the ordinal of none, the annotation default.
				/// </summary>
				None = 0,
				
				/// <summary>
				/// Matches the ordinal of tooltip.
				/// </summary>
				Tooltip = 1,
				
				Breadcrumbs = 2,
				
				DocumentId = 3,
				
				Offline = 4,
				
				Toolbar = 5,
				
				/// <summary>
				/// Matches the ordinal of deepLink.
				/// </summary>
				DeepLink = 6,
				
				GotoLocation = 7,
				
				OfficeApp = 8,
				
				Properties = 9,
				
				/// <summary>
				/// Matches the ordinal of userSetting.
				/// </summary>
				UserSetting = 10,
				
				Teams = 11,
				
				/// <summary>
				/// The highest member. The extra constants, ordinals 13 to 22, have no member here,
				/// so casting such an ordinal to __Enum gives a value that has no name.
				/// </summary>
				Browser = 12,
			}
		}
		
		// The display name of an action. UseClassName, ordinal 0, is the annotation default.
		// Ordinals run from 0 to 24 and must match __Enum.
		[global::System.Serializable()]
		[global::IKVM.Attributes.InnerClassAttribute(null, ((global::IKVM.Attributes.Modifiers)(16409)))]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionNam" +
			"es;>;")]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16433))]
		public sealed class ActionNames : global::java.lang.Enum
		{
			
			/// <summary>
			/// Holds the "UseClassName" constant, ordinal 0. The annotation default for name() and
			/// the NONE property both resolve to this object.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames useClassName;
			
			/// <summary>
			/// Holds the "Navigate" constant, ordinal 1.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames navigate;
			
			/// <summary>
			/// Holds the "OpenContainingLocation" constant, ordinal 2.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames openContainingLocation;
			
			/// <summary>
			/// Holds the "FilterByTags" constant, ordinal 3.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames filterByTags;
			
			/// <summary>
			/// Holds the "OpenInApp" constant, ordinal 4.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames openInApp;
			
			/// <summary>
			/// Holds the "OpenDocument" constant, ordinal 5.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames openDocument;
			
			/// <summary>
			/// Holds the "DownloadFile" constant, ordinal 6.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames downloadFile;
			
			/// <summary>
			/// Holds the "AddItems" constant, ordinal 7.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames addItems;
			
			/// <summary>
			/// Holds the "ViewProperties" constant, ordinal 8.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames viewProperties;
			
			/// <summary>
			/// Holds the "EditProperties" constant, ordinal 9.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames editProperties;
			
			/// <summary>
			/// Holds the "SetLabel" constant, ordinal 10.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames setLabel;
			
			/// <summary>
			/// Holds the "DeleteItems" constant, ordinal 11.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames deleteItems;
			
			/// <summary>
			/// Holds the "RefreshItem" constant, ordinal 12.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames refreshItem;
			
			/// <summary>
			/// Holds the "CopyLink" constant, ordinal 13.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames copyLink;
			
			/// <summary>
			/// Holds the "CopyAddress" constant, ordinal 14.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames copyAddress;
			
			/// <summary>
			/// Holds the "NavigationHistory" constant, ordinal 15.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames navigationHistory;
			
			/// <summary>
			/// Holds the "Share" constant, ordinal 16.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames share;
			
			/// <summary>
			/// Holds the "StopSharing" constant, ordinal 17.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames stopSharing;
			
			/// <summary>
			/// Holds the "ShareDetails" constant, ordinal 18.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames shareDetails;
			
			/// <summary>
			/// Holds the "ShowPreview" constant, ordinal 19. Preview, ordinal 26, is a different
			/// constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames showPreview;
			
			/// <summary>
			/// Holds the "Expand" constant, ordinal 20.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames expand;
			
			/// <summary>
			/// Holds the "Discover" constant, ordinal 21.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames discover;
			
			/// <summary>
			/// Holds the "SortAscending" constant, ordinal 22.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames sortAscending;
			
			/// <summary>
			/// Holds the "SortDescending" constant, ordinal 23.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames sortDescending;
			
			/// <summary>
			/// Holds the "LicenseGenerated" constant, ordinal 24, the last declared one.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames licenseGenerated;
			
			/// <summary>
			/// Filled by the static constructor with the 25 declared constants, then the 14 extras
			/// from withExtraConstants, 39 entries in all, so each index equals an ordinal from 0
			/// to 38.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(4122))]
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] allValues;
			
			/// <summary>
			/// Calling this empty method runs the static constructor first if it has not yet run,
			/// so every constant field is set afterwards.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName()]
			public static void staticInit()
			{
			}
			
			/// <summary>
			/// Builds the title from the constant name, so renaming a constant changes its
			/// displayed text.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)35))]
			public string toTitleString() {
				// For the extra constants the input is their own name string, for example
				// "SHOW_RECENTLY_POPUP", which is passed to Utils.mixedCaseToTitle unchanged.
				return global::com.daltedor.utils.Utils.mixedCaseToTitle(this.toString());
			}
			
			/// <summary>
			/// Private. The name and ordinal go straight to java.lang.Enum, which stores them for
			/// toString, name and ordinal.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)29))]
			private ActionNames(string str, int i) : 
					base(str, i)
			{
				// Keeps the new instance reachable up to this point and changes no state.
				global::System.GC.KeepAlive(this);
			}

			// Further constants named by the usage trackers, after the declared ones.
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames OpenInBrowser = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("OpenInBrowser", 25);
			/// <summary>
			/// Ordinal 26. As with every extra constant, its field initializer runs before the
			/// static constructor body, so it exists before useClassName is built.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames Preview = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("Preview", 26);
			/// <summary>
			/// Ordinal 27, whose name is in upper case with underscores, unlike the declared names.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames SHOW_RECENTLY_POPUP = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("SHOW_RECENTLY_POPUP", 27);
			/// <summary>
			/// Ordinal 28, named "ckn". It has no property and no __Enum member.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames ckn = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("ckn", 28);
			/// <summary>
			/// Ordinal 29, named "cko".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames cko = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("cko", 29);
			/// <summary>
			/// Ordinal 30, named "ckr".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames ckr = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("ckr", 30);
			/// <summary>
			/// Ordinal 31, named "cks".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames cks = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("cks", 31);
			/// <summary>
			/// Ordinal 32, named "cku".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames cku = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("cku", 32);
			/// <summary>
			/// Ordinal 33, named "ckw".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames ckw = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("ckw", 33);
			/// <summary>
			/// Ordinal 34, named "clc".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames clc = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("clc", 34);
			/// <summary>
			/// Ordinal 35, named "cld".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames cld = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("cld", 35);
			/// <summary>
			/// Ordinal 36, named "cle".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames cle = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("cle", 36);
			/// <summary>
			/// Ordinal 37, named "clg".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames clg = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("clg", 37);
			/// <summary>
			/// Ordinal 38, named "clk", the last extra constant and the last entry of allValues.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames clk = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("clk", 38);
			// The annotation default, under the name the trackers use for "not set".
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames NONE => useClassName;

			/// <summary>
			/// Returns declared followed by the 14 extra constants. With 25 declared constants, the
			/// extras land at indexes 25 to 38, matching their ordinals from OpenInBrowser to clk.
			/// </summary>
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] withExtraConstants(global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] declared)
			{
				// The order must follow the ordinals 25 to 38 given in the field initializers;
				// moving an entry breaks the rule that index equals ordinal.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] extra = { OpenInBrowser, Preview, SHOW_RECENTLY_POPUP, ckn, cko, ckr, cks, cku, ckw, clc, cld, cle, clg, clk };
				// For 25 declared constants this is 25 + 14 = 39 slots.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] all = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[declared.Length + extra.Length];
				// Declared constants keep indexes 0 to 24.
				declared.CopyTo(all, 0);
				// Extras begin at index declared.Length, 25 here.
				extra.CopyTo(all, declared.Length);
				return all;
			}

			
			/// <summary>
			/// The order of construction fixes the ordinals. Inserting a constant in the middle
			/// shifts every later ordinal and its __Enum value.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
					159,
					135,
					130,
					127,
					82,
					127,
					70,
					127,
					89,
					255,
					55,
					60})]
			static ActionNames()
			{
				// Ordinal 0. The name() default names this constant by the text "UseClassName", so
				// this string must stay as it is.
				useClassName = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("UseClassName", 0);
				navigate = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("Navigate", 1);
				openContainingLocation = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("OpenContainingLocation", 2);
				filterByTags = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("FilterByTags", 3);
				// "OpenInApp", ordinal 4, the example name the valueOf comment uses.
				openInApp = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("OpenInApp", 4);
				openDocument = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("OpenDocument", 5);
				downloadFile = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("DownloadFile", 6);
				addItems = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("AddItems", 7);
				viewProperties = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("ViewProperties", 8);
				editProperties = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("EditProperties", 9);
				setLabel = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("SetLabel", 10);
				deleteItems = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("DeleteItems", 11);
				refreshItem = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("RefreshItem", 12);
				copyLink = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("CopyLink", 13);
				copyAddress = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("CopyAddress", 14);
				navigationHistory = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("NavigationHistory", 15);
				// "Share", ordinal 16. StopSharing and ShareDetails follow at 17 and 18.
				share = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("Share", 16);
				stopSharing = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("StopSharing", 17);
				shareDetails = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("ShareDetails", 18);
				showPreview = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("ShowPreview", 19);
				expand = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("Expand", 20);
				discover = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("Discover", 21);
				sortAscending = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("SortAscending", 22);
				sortDescending = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("SortDescending", 23);
				// Ordinal 24 closes the declared range. The extras already hold 25 to 38, so a new
				// declared constant would collide with OpenInBrowser unless every extra ordinal
				// moved up.
				licenseGenerated = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames("LicenseGenerated", 24);
				// Lists the 25 declared constants in ordinal order. Only after this does
				// withExtraConstants add the rest.
				allValues = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] {
						global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.useClassName,
						navigate,
						openContainingLocation,
						filterByTags,
						openInApp,
						openDocument,
						downloadFile,
						addItems,
						viewProperties,
						editProperties,
						setLabel,
						deleteItems,
						refreshItem,
						copyLink,
						copyAddress,
						navigationHistory,
						share,
						stopSharing,
						shareDetails,
						showPreview,
						expand,
						discover,
						sortAscending,
						sortDescending,
						licenseGenerated};
				// Further constants the trackers name; appended after the ordinals above.
				allValues = withExtraConstants(allValues);
			}
			
			/// <summary>
			/// Returns a copy, so the shared array stays unchanged. Its length is 25.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] values() {
				// Reads the shared array, which the static constructor has filled before any
				// static member runs.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] a = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.allValues;
				// The copy has 39 entries, 25 declared plus 14 extras, in ordinal order, and it is
				// a separate array from allValues.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[] b = ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames[])(a.Clone()));
				// Copies every entry of a into b from index 0, leaving the order unchanged.
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(a, 0, b, 0, a.Length);
				return b;
			}
			
			/// <summary>
			/// Takes the exact constant name, for example "OpenInApp". Unknown names throw, as in
			/// java.lang.Enum.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames valueOf(string str) {
				// Passes the class of ActionNames and str to java.lang.Enum.valueOf, then casts
				// the java.lang.Enum result back to ActionNames.
				return ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames>.Value, str)));
			}
			
			/// <summary>
			/// Returns the ordinal 0 constant, the same object as NONE.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames UseClassName
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.useClassName;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 1 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames Navigate
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.navigate;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 2 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames OpenContainingLocation
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.openContainingLocation;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 3 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames FilterByTags
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.filterByTags;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 4 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames OpenInApp
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.openInApp;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 5 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames OpenDocument
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.openDocument;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 6 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames DownloadFile
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.downloadFile;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 7 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames AddItems
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.addItems;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 8 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames ViewProperties
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.viewProperties;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 9 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames EditProperties
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.editProperties;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 10 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames SetLabel
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.setLabel;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 11 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames DeleteItems
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.deleteItems;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 12 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames RefreshItem
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.refreshItem;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 13 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames CopyLink
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.copyLink;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 14 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames CopyAddress
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.copyAddress;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 15 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames NavigationHistory
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.navigationHistory;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 16 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames Share
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.share;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 17 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames StopSharing
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.stopSharing;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 18 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames ShareDetails
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.shareDetails;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 19 constant, not Preview.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames ShowPreview
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.showPreview;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 20 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames Expand
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.expand;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 21 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames Discover
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.discover;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 22 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames SortAscending
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.sortAscending;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 23 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames SortDescending
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.sortDescending;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 24 constant, the last one with a property.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames LicenseGenerated
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionNames.licenseGenerated;
				}
			}
			
			/// <summary>
			/// Holds numbers only for the 25 declared constants. The extras, ordinals 25 to 38,
			/// have no member.
			/// </summary>
			[global::System.Serializable()]
			[global::IKVM.Attributes.HideFromJavaAttribute()]
			public enum __Enum : int {
				
				/// <summary>
				/// Matches the ordinal of useClassName, the annotation default.
				/// </summary>
				UseClassName = 0,
				
				Navigate = 1,
				
				OpenContainingLocation = 2,
				
				FilterByTags = 3,
				
				OpenInApp = 4,
				
				OpenDocument = 5,
				
				DownloadFile = 6,
				
				AddItems = 7,
				
				ViewProperties = 8,
				
				EditProperties = 9,
				
				SetLabel = 10,
				
				DeleteItems = 11,
				
				RefreshItem = 12,
				
				CopyLink = 13,
				
				CopyAddress = 14,
				
				NavigationHistory = 15,
				
				/// <summary>
				/// Matches the ordinal of share.
				/// </summary>
				Share = 16,
				
				StopSharing = 17,
				
				ShareDetails = 18,
				
				ShowPreview = 19,
				
				Expand = 20,
				
				Discover = 21,
				
				SortAscending = 22,
				
				SortDescending = 23,
				
				/// <summary>
				/// The highest member. Ordinals 25 to 38 cast to this enum give values without
				/// names.
				/// </summary>
				LicenseGenerated = 24,
			}
		}
		
		// Whether an action creates, reads, updates or deletes. This type has no toTitleString.
		// The ordinals are Create 0, Read 1, Delete 2, Update 3, so Delete comes before Update,
		// and __Enum must keep that same order.
		[global::System.Serializable()]
		[global::IKVM.Attributes.InnerClassAttribute(null, ((global::IKVM.Attributes.Modifiers)(16409)))]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ActionType;" +
			">;")]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16433))]
		public sealed class ActionType : global::java.lang.Enum
		{
			
			/// <summary>
			/// Holds the "Create" constant, ordinal 0.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType create;
			
			/// <summary>
			/// Holds the "Read" constant, ordinal 1.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType read;
			
			/// <summary>
			/// Holds the "Delete" constant, ordinal 2, which puts it ahead of update.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType delete;
			
			/// <summary>
			/// Holds the "Update" constant, ordinal 3. ActionAttribute.UPDATE is an unrelated
			/// object of a different type.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType update;
			
			/// <summary>
			/// Filled by the static constructor with Create, Read, Delete and Update, then the six
			/// extras, ten entries in all, each at the index of its ordinal.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(4122))]
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] allValues;
			
			/// <summary>
			/// Calling this runs the static constructor first if it has not run, so all four fields
			/// and the six extras are set afterwards.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName()]
			public static void staticInit()
			{
			}
			
			/// <summary>
			/// Private. The name and ordinal go to java.lang.Enum, which stores them.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)28))]
			private ActionType(string str, int i) : 
					base(str, i)
			{
				// Keeps the new instance reachable up to this point and changes no state.
				global::System.GC.KeepAlive(this);
			}

			// Further constants named by the usage trackers, after the declared ones.
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType ACTION_PERFORMED = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("ACTION_PERFORMED", 4);
			/// <summary>
			/// Ordinal 5. Like every extra constant, it is built by a field initializer before the
			/// static constructor body runs, so it exists before create is built.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType ContextMenu = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("ContextMenu", 5);
			/// <summary>
			/// Ordinal 6, named "Open".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType Open = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("Open", 6);
			/// <summary>
			/// Ordinal 7, named "cln". It has no property and no __Enum member.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType cln = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("cln", 7);
			/// <summary>
			/// Ordinal 8, named "clo".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType clo = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("clo", 8);
			/// <summary>
			/// Ordinal 9, named "clq", the last entry of allValues.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType clq = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("clq", 9);

			/// <summary>
			/// Returns declared followed by the six extras. With the four declared constants, the
			/// extras land at indexes 4 to 9, matching ordinals from ACTION_PERFORMED to clq.
			/// </summary>
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] withExtraConstants(global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] declared)
			{
				// The order must follow ordinals 4 to 9 from the field initializers.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] extra = { ACTION_PERFORMED, ContextMenu, Open, cln, clo, clq };
				// For four declared constants this is 4 + 6 = 10 slots.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] all = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[declared.Length + extra.Length];
				// Declared constants keep indexes 0 to 3.
				declared.CopyTo(all, 0);
				// Extras begin at index declared.Length, 4 here.
				extra.CopyTo(all, declared.Length);
				return all;
			}

			
			/// <summary>
			/// The ordinals follow construction order, not the usual create, read, update, delete
			/// order.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)28))]
			static ActionType()
			{
				// Ordinal 0. The type() member has no default, so no annotation default names a
				// constant of this class.
				create = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("Create", 0);
				read = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("Read", 1);
				// Delete takes ordinal 2 here, so sorting by ordinal gives Create, Read, Delete,
				// Update.
				delete = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("Delete", 2);
				// Ordinal 3, the last declared one. ACTION_PERFORMED already holds 4.
				update = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType("Update", 3);
				// Lists the declared constants in ordinal order, before withExtraConstants adds
				// the six others.
				allValues = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] {
						global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.create,
						read,
						delete,
						update};
				// Further constants the trackers name; appended after the ordinals above.
				allValues = withExtraConstants(allValues);
			}
			
			/// <summary>
			/// Returns a fresh array of four constants, in ordinal order.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] values() {
				// Reads the shared array, filled before any static member runs.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] a = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.allValues;
				// The copy holds ten constants, Create at index 0 through clq at index 9, in an
				// array separate from allValues.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[] b = ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType[])(a.Clone()));
				// Copies every entry of a into b from index 0, keeping the order.
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(a, 0, b, 0, a.Length);
				return b;
			}
			
			/// <summary>
			/// Looks up the constant with exactly the name str through java.lang.Enum.valueOf and
			/// casts the result back to ActionType. "update" in lower case does not match "Update".
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType valueOf(string str) {
				return ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType>.Value, str)));
			}
			
			/// <summary>
			/// Returns the ordinal 0 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType Create
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.create;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 1 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType Read
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.read;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 2 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType Delete
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.delete;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 3 constant. The extra constants are public fields with no
			/// property.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType Update
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ActionType.update;
				}
			}
			
			/// <summary>
			/// Numbers for the four declared constants only; ordinals 4 to 9 have no member.
			/// </summary>
			[global::System.Serializable()]
			[global::IKVM.Attributes.HideFromJavaAttribute()]
			public enum __Enum : int {
				
				/// <summary>
				/// Matches the ordinal of create.
				/// </summary>
				Create = 0,
				
				/// <summary>
				/// Matches the ordinal of read.
				/// </summary>
				Read = 1,
				
				/// <summary>
				/// Matches the ordinal of delete, keeping Delete before Update.
				/// </summary>
				Delete = 2,
				
				/// <summary>
				/// The highest member, matching update.
				/// </summary>
				Update = 3,
			}
		}
		
		// An optional compound name for an action. None, ordinal 0, is the annotation default.
		[global::System.Serializable()]
		[global::IKVM.Attributes.InnerClassAttribute(null, ((global::IKVM.Attributes.Modifiers)(16409)))]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ComplexNa" +
			"me;>;")]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16433))]
		public sealed class ComplexName : global::java.lang.Enum
		{
			
			/// <summary>
			/// Holds the "None" constant, ordinal 0, returned by both the None and NONE properties.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName none;
			
			/// <summary>
			/// Holds the "ComplexDocumentAction" constant, ordinal 1.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName complexDocumentAction;
			
			/// <summary>
			/// Filled by the static constructor with none, complexDocumentAction and then clu,
			/// three entries at indexes 0 to 2.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(4122))]
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] allValues;
			
			/// <summary>
			/// Calling this runs the static constructor first if it has not run.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName()]
			public static void staticInit()
			{
			}
			
			/// <summary>
			/// Private. The name and ordinal go to java.lang.Enum.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)23))]
			private ComplexName(string str, int i) : 
					base(str, i)
			{
				// Keeps the new instance reachable up to this point and changes no state.
				global::System.GC.KeepAlive(this);
			}

			// Further constants named by the usage trackers, after the declared ones.
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName clu = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName("clu", 2);
			// The annotation default, under the name the trackers use for "not set".
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName NONE => none;

			/// <summary>
			/// Appends clu after the declared constants. With two declared ones, clu lands at index
			/// 2, its ordinal.
			/// </summary>
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] withExtraConstants(global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] declared)
			{
				// The single extra constant, ordinal 2.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] extra = { clu };
				// For two declared constants this is 2 + 1 = 3 slots.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] all = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[declared.Length + extra.Length];
				// none and complexDocumentAction keep indexes 0 and 1.
				declared.CopyTo(all, 0);
				// clu goes at index declared.Length, 2 here.
				extra.CopyTo(all, declared.Length);
				return all;
			}

			
			/// <summary>
			/// Only two constants exist. allValues must list None first, so it stays ordinal 0.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
					159,
					136,
					66,
					63,
					2})]
			static ComplexName()
			{
				// Ordinal 0. The complextName() default names this constant by the text "None".
				none = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName("None", 0);
				// Ordinal 1, the last declared constant. clu, built earlier by its field
				// initializer, already holds 2.
				complexDocumentAction = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName("ComplexDocumentAction", 1);
				// Lists the two declared constants before withExtraConstants appends clu.
				allValues = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] {
						global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName.none,
						complexDocumentAction};
				// Further constants the trackers name; appended after the ordinals above.
				allValues = withExtraConstants(allValues);
			}
			
			/// <summary>
			/// toString gives the constructor's name string, for example "ComplexDocumentAction",
			/// and Utils.mixedCaseToTitle decides the title.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)26))]
			public string toTitleString() {
				// For clu the input is the string "clu".
				return global::com.daltedor.utils.Utils.mixedCaseToTitle(this.toString());
			}
			
			/// <summary>
			/// Returns a new array of three constants, None, ComplexDocumentAction and clu, in
			/// ordinal order.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] values() {
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] a = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName.allValues;
				// Clone makes the array returned to the caller separate from allValues.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[] b = ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName[])(a.Clone()));
				// Copies every entry of a into b from index 0, keeping the order.
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(a, 0, b, 0, a.Length);
				return b;
			}
			
			/// <summary>
			/// Looks up the constant with exactly the name str through java.lang.Enum.valueOf and
			/// casts the result back to ComplexName.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName valueOf(string str) {
				return ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName>.Value, str)));
			}
			
			/// <summary>
			/// Returns the ordinal 0 constant, the same object as NONE.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName None
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName.none;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 1 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName ComplexDocumentAction
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ComplexName.complexDocumentAction;
				}
			}
			
			/// <summary>
			/// Numbers for the two declared constants. clu, ordinal 2, has no member.
			/// </summary>
			[global::System.Serializable()]
			[global::IKVM.Attributes.HideFromJavaAttribute()]
			public enum __Enum : int {
				
				/// <summary>
				/// Matches the ordinal of none.
				/// </summary>
				None = 0,
				
				/// <summary>
				/// Matches the ordinal of complexDocumentAction.
				/// </summary>
				ComplexDocumentAction = 1,
			}
		}
		
		// The kind of item an action acts on. Ordinals run from 0 to 31 and must match __Enum.
		// UserSetting here is a different type from ActionAttribute.UserSetting, even though the
		// name is the same.
		[global::System.Serializable()]
		[global::IKVM.Attributes.InnerClassAttribute(null, ((global::IKVM.Attributes.Modifiers)(16409)))]
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation$ItemType" +
			";>;")]
		[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16433))]
		public sealed class ItemType : global::java.lang.Enum
		{
			
			/// <summary>
			/// Holds the "None" constant, ordinal 0, the item() default. The ACTION property
			/// returns this same object.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType none;
			
			/// <summary>
			/// Holds the "Site" constant, ordinal 1. SITE, with ordinal 44, is a separate constant
			/// whose name differs only in case.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType site;
			
			/// <summary>
			/// Holds the "Library" constant, ordinal 2. LIBRARY, ordinal 46, is separate.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType library;
			
			/// <summary>
			/// Holds the "CustomList" constant, ordinal 3.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType customList;
			
			/// <summary>
			/// Holds the "DocumentSet" constant, ordinal 4. DOCUMENT_SET, ordinal 47, is separate.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType documentSet;
			
			/// <summary>
			/// Holds the "Folder" constant, ordinal 5. FOLDER, ordinal 48, is separate.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType folder;
			
			/// <summary>
			/// Holds the "Document" constant, ordinal 6.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType document;
			
			/// <summary>
			/// Holds the "CustomListItem" constant, ordinal 7.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType customListItem;
			
			/// <summary>
			/// Holds the "SharedChannel" constant, ordinal 8. TEAMS_SHARED_CHANNEL, ordinal 54, is
			/// separate.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType sharedChannel;
			
			/// <summary>
			/// Holds the "PrivateChannel" constant, ordinal 9. TEAMS_PRIVATE_CHANNEL, ordinal 53,
			/// is separate.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType privateChannel;
			
			/// <summary>
			/// Holds the "Channel" constant, ordinal 10.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType channel;
			
			/// <summary>
			/// Holds the "Team" constant, ordinal 11.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType team;
			
			/// <summary>
			/// Holds the "Group" constant, ordinal 12. GROUP, ordinal 57, is separate.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType group;
			
			/// <summary>
			/// Holds the "LocationUrl" constant, ordinal 13.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType locationUrl;
			
			/// <summary>
			/// Holds the "Favorite" constant, ordinal 14. FAVORITE, ordinal 60, is separate.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType favorite;
			
			/// <summary>
			/// Holds the "FollowedSite" constant, ordinal 15.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType followedSite;
			
			/// <summary>
			/// Holds the "RegisteredSite" constant, ordinal 16.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType registeredSite;
			
			/// <summary>
			/// Holds the "GroupByItem" constant, ordinal 17.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType groupByItem;
			
			/// <summary>
			/// Holds the "VirtualItem" constant, ordinal 18. VIRTUAL, ordinal 52, is separate.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType virtualItem;
			
			/// <summary>
			/// Holds the "HomeLocation" constant, ordinal 19.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType homeLocation;
			
			/// <summary>
			/// Holds the "Outlook" constant, ordinal 20.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType outlook;
			
			/// <summary>
			/// Holds the "View" constant, ordinal 21.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType view;
			
			/// <summary>
			/// Holds the "ViewLibrary" constant, ordinal 22.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType viewLibrary;
			
			/// <summary>
			/// Holds the "FavoritesList" constant, ordinal 23.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType favoritesList;
			
			/// <summary>
			/// Holds the "TeamsList" constant, ordinal 24.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType teamsList;
			
			/// <summary>
			/// Holds the "SitesList" constant, ordinal 25.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType sitesList;
			
			/// <summary>
			/// Holds the "RecentItems" constant, ordinal 26.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType recentItems;
			
			/// <summary>
			/// Holds the "UserSetting" constant, ordinal 27.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType userSetting;
			
			/// <summary>
			/// Holds the "HistoryItem" constant, ordinal 28.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType historyItem;
			
			/// <summary>
			/// Holds the "PeopleTab" constant, ordinal 29.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType peopleTab;
			
			/// <summary>
			/// Holds the "FavoritesFolder" constant, ordinal 30. FAVORITES_FOLDER, ordinal 63, and
			/// FAVORITE_FOLDER, ordinal 59, are two further separate constants.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType favoritesFolder;
			
			/// <summary>
			/// Holds the "LicenseFile" constant, ordinal 31, the last declared one.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			internal static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType licenseFile;
			
			/// <summary>
			/// Filled by the static constructor with the 32 declared constants, then the 36 extras,
			/// 68 entries in all, each at the index of its ordinal.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(4122))]
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] allValues;
			
			/// <summary>
			/// Calling this runs the static constructor first if it has not run, so all 32 fields
			/// and the 36 extras are set afterwards.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName()]
			public static void staticInit()
			{
			}
			
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)44))]
			public string toTitleString() {
				// toString returns the name string, for example "CustomListItem" or
				// "ALL_OFFICE_365_TEAMS", and Utils.mixedCaseToTitle decides the title.
				return global::com.daltedor.utils.Utils.mixedCaseToTitle(this.toString());
			}
			
			/// <summary>
			/// Private. The name and ordinal go to java.lang.Enum.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)37))]
			private ItemType(string str, int i) : 
					base(str, i)
			{
				// Keeps the new instance reachable up to this point and changes no state.
				global::System.GC.KeepAlive(this);
			}

			// Further constants named by the usage trackers, after the declared ones.
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType BOOKMARK = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("BOOKMARK", 32);
			/// <summary>
			/// Ordinal 33. Every extra constant is built by a field initializer, and all of those
			/// run before the static constructor body, so these 36 objects exist before none is
			/// created.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType File = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("File", 33);
			/// <summary>
			/// Ordinal 34, named "Workspace".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Workspace = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Workspace", 34);
			/// <summary>
			/// Ordinal 35, named "cly". It has no property and no __Enum member.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cly = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cly", 35);
			/// <summary>
			/// Ordinal 36, named "cmg".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cmg = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cmg", 36);
			/// <summary>
			/// Ordinal 37, named "cmh".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cmh = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cmh", 37);
			/// <summary>
			/// Ordinal 38, named "cml".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cml = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cml", 38);
			/// <summary>
			/// Ordinal 39, named "cmn".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cmn = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cmn", 39);
			/// <summary>
			/// Ordinal 40, named "cms".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cms = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cms", 40);
			/// <summary>
			/// Ordinal 41, named "cmv".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cmv = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cmv", 41);
			/// <summary>
			/// Ordinal 42, named "cnc".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cnc = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cnc", 42);
			/// <summary>
			/// Ordinal 43, named "cnf".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType cnf = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("cnf", 43);
			/// <summary>
			/// Ordinal 44. It differs from the Site property's constant, ordinal 1, only in case,
			/// so any code that matches names has to keep case.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType SITE = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("SITE", 44);
			/// <summary>
			/// Ordinal 45, named "LIST".
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType LIST = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("LIST", 45);
			/// <summary>
			/// Ordinal 46, distinct from Library at ordinal 2.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType LIBRARY = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("LIBRARY", 46);
			/// <summary>
			/// Ordinal 47, distinct from DocumentSet at ordinal 4.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType DOCUMENT_SET = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("DOCUMENT_SET", 47);
			/// <summary>
			/// Ordinal 48, distinct from Folder at ordinal 5.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType FOLDER = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("FOLDER", 48);
			/// <summary>
			/// Ordinal 49.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType LIST_ELEMENT = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("LIST_ELEMENT", 49);
			/// <summary>
			/// Ordinal 50.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType UNKNOWN_CONTENT_NODE = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("UNKNOWN_CONTENT_NODE", 50);
			/// <summary>
			/// Ordinal 51, the longest name in the type.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType VIRTUAL_SHARED_DOCUMENTS_TEAM_CHANNEL_OR_GROUP = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("VIRTUAL_SHARED_DOCUMENTS_TEAM_CHANNEL_OR_GROUP", 51);
			/// <summary>
			/// Ordinal 52.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType VIRTUAL = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("VIRTUAL", 52);
			/// <summary>
			/// Ordinal 53.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType TEAMS_PRIVATE_CHANNEL = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("TEAMS_PRIVATE_CHANNEL", 53);
			/// <summary>
			/// Ordinal 54.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType TEAMS_SHARED_CHANNEL = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("TEAMS_SHARED_CHANNEL", 54);
			/// <summary>
			/// Ordinal 55.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType TEAMS_CHANNEL = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("TEAMS_CHANNEL", 55);
			/// <summary>
			/// Ordinal 56.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType TEAMS = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("TEAMS", 56);
			/// <summary>
			/// Ordinal 57, distinct from Group at ordinal 12.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType GROUP = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("GROUP", 57);
			/// <summary>
			/// Ordinal 58.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType SITE_CONFIG = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("SITE_CONFIG", 58);
			/// <summary>
			/// Ordinal 59, named "FAVORITE_FOLDER" without the plural "S" that FAVORITES_FOLDER at
			/// ordinal 63 has.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType FAVORITE_FOLDER = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("FAVORITE_FOLDER", 59);
			/// <summary>
			/// Ordinal 60, distinct from Favorite at ordinal 14.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType FAVORITE = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("FAVORITE", 60);
			/// <summary>
			/// Ordinal 61.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType ALL_FAVORITES = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("ALL_FAVORITES", 61);
			/// <summary>
			/// Ordinal 62.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType ALL_FAVORITES_ROOT = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("ALL_FAVORITES_ROOT", 62);
			/// <summary>
			/// Ordinal 63.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType FAVORITES_FOLDER = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("FAVORITES_FOLDER", 63);
			/// <summary>
			/// Ordinal 64.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType ALL_SHAREPOINT_SITES = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("ALL_SHAREPOINT_SITES", 64);
			/// <summary>
			/// Ordinal 65.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType ALL_OFFICE_365_TEAMS = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("ALL_OFFICE_365_TEAMS", 65);
			/// <summary>
			/// Ordinal 66.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType RECENT_LOCATIONS = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("RECENT_LOCATIONS", 66);
			/// <summary>
			/// Ordinal 67, the last extra constant and the last entry of allValues.
			/// </summary>
			public static readonly global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType UNKNOWN_BASE_VIEW_ITEM = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("UNKNOWN_BASE_VIEW_ITEM", 67);
			// The annotation default, under the name the trackers use for "not set".
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType ACTION => none;

			/// <summary>
			/// Returns declared followed by the 36 extras. With 32 declared constants, the extras
			/// land at indexes 32 to 67, matching their ordinals from BOOKMARK to
			/// UNKNOWN_BASE_VIEW_ITEM.
			/// </summary>
			private static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] withExtraConstants(global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] declared)
			{
				// The order must follow the ordinals 32 to 67 from the field initializers. Moving
				// one entry puts it at an index that no longer equals its ordinal.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] extra = { BOOKMARK, File, Workspace, cly, cmg, cmh, cml, cmn, cms, cmv, cnc, cnf, SITE, LIST, LIBRARY, DOCUMENT_SET, FOLDER, LIST_ELEMENT, UNKNOWN_CONTENT_NODE, VIRTUAL_SHARED_DOCUMENTS_TEAM_CHANNEL_OR_GROUP, VIRTUAL, TEAMS_PRIVATE_CHANNEL, TEAMS_SHARED_CHANNEL, TEAMS_CHANNEL, TEAMS, GROUP, SITE_CONFIG, FAVORITE_FOLDER, FAVORITE, ALL_FAVORITES, ALL_FAVORITES_ROOT, FAVORITES_FOLDER, ALL_SHAREPOINT_SITES, ALL_OFFICE_365_TEAMS, RECENT_LOCATIONS, UNKNOWN_BASE_VIEW_ITEM };
				// For 32 declared constants this is 32 + 36 = 68 slots.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] all = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[declared.Length + extra.Length];
				// Declared constants keep indexes 0 to 31.
				declared.CopyTo(all, 0);
				// Extras begin at index declared.Length, 32 here.
				extra.CopyTo(all, declared.Length);
				return all;
			}

			
			/// <summary>
			/// Construction order fixes the ordinals. A new constant belongs at the end, unless
			/// every later __Enum value is moved up to match.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
					159,
					133,
					162,
					127,
					98,
					127,
					160,
					109,
					127,
					160,
					93,
					242,
					59})]
			static ItemType()
			{
				// Ordinal 0. The item() default names this constant by the text "None".
				none = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("None", 0);
				// "Site", ordinal 1. The extra constant SITE, ordinal 44, already exists at this
				// point.
				site = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Site", 1);
				library = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Library", 2);
				customList = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("CustomList", 3);
				documentSet = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("DocumentSet", 4);
				folder = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Folder", 5);
				document = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Document", 6);
				customListItem = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("CustomListItem", 7);
				// "SharedChannel" takes ordinal 8, before PrivateChannel at 9 and Channel at 10.
				sharedChannel = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("SharedChannel", 8);
				privateChannel = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("PrivateChannel", 9);
				channel = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Channel", 10);
				team = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Team", 11);
				// "Group", ordinal 12. Group is also a property name here, which does not clash
				// with the lower-case field.
				group = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Group", 12);
				locationUrl = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("LocationUrl", 13);
				favorite = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Favorite", 14);
				followedSite = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("FollowedSite", 15);
				registeredSite = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("RegisteredSite", 16);
				groupByItem = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("GroupByItem", 17);
				virtualItem = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("VirtualItem", 18);
				homeLocation = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("HomeLocation", 19);
				outlook = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("Outlook", 20);
				view = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("View", 21);
				viewLibrary = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("ViewLibrary", 22);
				favoritesList = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("FavoritesList", 23);
				teamsList = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("TeamsList", 24);
				sitesList = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("SitesList", 25);
				recentItems = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("RecentItems", 26);
				// "UserSetting", ordinal 27, a different constant from ActionAttribute's
				// "UserSetting", ordinal 10.
				userSetting = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("UserSetting", 27);
				historyItem = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("HistoryItem", 28);
				peopleTab = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("PeopleTab", 29);
				favoritesFolder = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("FavoritesFolder", 30);
				// Ordinal 31 closes the declared range. BOOKMARK already holds 32, so a new
				// declared constant would need every extra ordinal moved up.
				licenseFile = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType("LicenseFile", 31);
				// This list must hold all 32 constants in ordinal order, because values() copies
				// it as it is.
				allValues = new global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] {
						global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.none,
						site,
						library,
						customList,
						documentSet,
						folder,
						document,
						customListItem,
						sharedChannel,
						privateChannel,
						channel,
						team,
						group,
						locationUrl,
						favorite,
						followedSite,
						registeredSite,
						groupByItem,
						virtualItem,
						homeLocation,
						outlook,
						view,
						viewLibrary,
						favoritesList,
						teamsList,
						sitesList,
						recentItems,
						userSetting,
						historyItem,
						peopleTab,
						favoritesFolder,
						licenseFile};
				// Further constants the trackers name; appended after the ordinals above.
				allValues = withExtraConstants(allValues);
			}
			
			/// <summary>
			/// Each call allocates a new copy of the 32 entries. Loops that call this often should
			/// keep the result.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] values() {
				// Reads the shared array, filled before any static member runs.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] a = global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.allValues;
				// The copy holds 68 entries, None at index 0 through UNKNOWN_BASE_VIEW_ITEM at 67,
				// in an array separate from allValues.
				global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[] b = ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType[])(a.Clone()));
				// Copies every entry of a into b from index 0, keeping ordinal order.
				global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(a, 0, b, 0, a.Length);
				return b;
			}
			
			/// <summary>
			/// Matching is exact, so "customList" does not find CustomList.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTableAttribute(((ushort)1))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType valueOf(string str) {
				// Passes the class of ItemType and str to java.lang.Enum.valueOf, then casts the
				// java.lang.Enum result back to ItemType.
				return ((global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType>.Value, str)));
			}
			
			/// <summary>
			/// Returns the ordinal 0 constant, the same object as ACTION.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType None
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.none;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 1 constant, not SITE.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Site
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.site;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 2 constant, not LIBRARY.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Library
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.library;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 3 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType CustomList
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.customList;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 4 constant, not DOCUMENT_SET.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType DocumentSet
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.documentSet;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 5 constant, not FOLDER.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Folder
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.folder;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 6 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Document
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.document;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 7 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType CustomListItem
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.customListItem;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 8 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType SharedChannel
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.sharedChannel;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 9 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType PrivateChannel
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.privateChannel;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 10 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Channel
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.channel;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 11 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Team
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.team;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 12 constant, not GROUP.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Group
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.group;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 13 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType LocationUrl
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.locationUrl;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 14 constant, not FAVORITE.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Favorite
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.favorite;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 15 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType FollowedSite
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.followedSite;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 16 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType RegisteredSite
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.registeredSite;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 17 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType GroupByItem
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.groupByItem;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 18 constant, not VIRTUAL.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType VirtualItem
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.virtualItem;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 19 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType HomeLocation
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.homeLocation;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 20 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType Outlook
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.outlook;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 21 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType View
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.view;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 22 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType ViewLibrary
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.viewLibrary;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 23 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType FavoritesList
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.favoritesList;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 24 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType TeamsList
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.teamsList;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 25 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType SitesList
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.sitesList;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 26 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType RecentItems
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.recentItems;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 27 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType UserSetting
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.userSetting;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 28 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType HistoryItem
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.historyItem;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 29 constant.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType PeopleTab
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.peopleTab;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 30 constant, not FAVORITES_FOLDER.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType FavoritesFolder
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.favoritesFolder;
				}
			}
			
			/// <summary>
			/// Returns the ordinal 31 constant, the last one with a property.
			/// </summary>
			[global::IKVM.Attributes.ModifiersAttribute((global::IKVM.Attributes.Modifiers)(16409))]
			public static global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType LicenseFile
			{
				[global::IKVM.Attributes.HideFromJavaAttribute()]
				get {
					return global::com.daltedor.sharepoint.sidebar.actions.ActionInformation.ItemType.licenseFile;
				}
			}
			
			/// <summary>
			/// Numbers for the 32 declared constants only. Ordinals 32 to 67 have no member, so
			/// casting them gives values without names.
			/// </summary>
			[global::System.Serializable()]
			[global::IKVM.Attributes.HideFromJavaAttribute()]
			public enum __Enum : int {
				
				/// <summary>
				/// Matches the ordinal of none, the item() default.
				/// </summary>
				None = 0,
				
				/// <summary>
				/// Matches the ordinal of site.
				/// </summary>
				Site = 1,
				
				Library = 2,
				
				CustomList = 3,
				
				DocumentSet = 4,
				
				Folder = 5,
				
				Document = 6,
				
				CustomListItem = 7,
				
				SharedChannel = 8,
				
				PrivateChannel = 9,
				
				Channel = 10,
				
				Team = 11,
				
				Group = 12,
				
				LocationUrl = 13,
				
				Favorite = 14,
				
				FollowedSite = 15,
				
				RegisteredSite = 16,
				
				GroupByItem = 17,
				
				VirtualItem = 18,
				
				HomeLocation = 19,
				
				Outlook = 20,
				
				View = 21,
				
				ViewLibrary = 22,
				
				FavoritesList = 23,
				
				TeamsList = 24,
				
				SitesList = 25,
				
				RecentItems = 26,
				
				/// <summary>
				/// Matches the ordinal of userSetting in this class, 27, not the 10 of
				/// ActionAttribute's UserSetting.
				/// </summary>
				UserSetting = 27,
				
				HistoryItem = 28,
				
				PeopleTab = 29,
				
				FavoritesFolder = 30,
				
				/// <summary>
				/// The highest member, matching licenseFile.
				/// </summary>
				LicenseFile = 31,
			}
		}
	}
}
