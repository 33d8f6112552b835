/*
 * Holds business card display settings and the field list for each social server type, read from a
 * properties source and served through static getters. Each static getter calls getConfig, which
 * looks up the current server type in a shared map. On the first request for a type, getConfig
 * creates an instance, fills its extension label map, caches it, loads properties from the
 * branding resource file or the provider's default layout, and hands both to init. Private helpers
 * parse integers (decimal or 0x hex), colors and field type keywords, and private setters store
 * values, scaling heights as they go. The nested BizcardField holds one field's settings, and the
 * nested enum types list field kinds, layouts and card locations.
 */
#pragma warning disable 1718
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social;
using ikvm.@internal;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.widgets;
using System;
using Enum = java.lang.Enum;
using Object = java.lang.Object;
using String = java.lang.String;


namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	public partial class BizcardConfig : Object
	{
		/// <summary>
		/// Cache of one config per social server type, keyed by the string UserProfileHelper
		/// returns. Entries are added in getConfig and are not removed anywhere in this class, so a
		/// type's settings are built once per process.
		/// </summary>
		[Modifiers(Modifiers.Private|Modifiers.Static)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/sharepoint/social/profile/sidebar/bizcard/BizcardConfig;>;")]
		private static Map _configs = new HashMap();
		/// <summary>
		/// Class logger. Its initializer calls getCallerID, so the caller identity object is
		/// created during static setup.
		/// </summary>
		internal static Logger logger_ = Logger.getLogger(ClassLiteral<BizcardConfig>.Value.getName(), getCallerID());
		/// <summary>
		/// The instance defaults below are repeated in the constructor. Heights go through
		/// JUIUtil.scale; the line counts and spacing do not.
		/// </summary>
		private BizcardConfig.Layout layout_ = BizcardConfig.Layout.DEFAULT;
		private Color backgroundColor_ = null;
		private int verticalSpacing_ = 1;
		private int shortViewLines_ = 10;
		private int pictureVerticalLines_ = -1;
		private int shortViewHeight_ = JUIUtil.scale(162);
		private int minimizedViewHeight_ = JUIUtil.scale(30);
		private int defaultViewStatus_ = 2;
		private int defaultFullViewHeight_ = JUIUtil.scale(238);
		private BizcardConfig.BizcardField[] fields_ = null;
		/// <summary>
		/// Static, so one value is shared by every server type's config, unlike the instance
		/// settings above. It starts at -1, and getLabelsWidth returns it as is.
		/// </summary>
		private static int labelsWidth_ = -1;
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;")]
		[Modifiers(Modifiers.Private)]
		private Map _extensionLabelsNlsMap;
		[Modifiers(Modifiers.Static|Modifiers.Synthetic)]
		[System.Runtime.CompilerServices.SpecialName]
		private static CallerID callerID_;

		/// <summary>
		/// Applies the current server type's background color to a control. getConfig runs first,
		/// so even a null control triggers loading. The control keeps its own background when
		/// either the control or the configured color is null.
		/// </summary>
		[LineNumberTable(new byte[] {159, 76, 98, 103, 108, 111})]
		public static void setBackgroundColor(Control c)
		{
			BizcardConfig bizcardConfig = getConfig();
			if (c != null)
			{
				Color backgroundColor_ = bizcardConfig.backgroundColor_;
				if (backgroundColor_ != null)
				{
					c.setBackground(bizcardConfig.backgroundColor_);
				}
			}
		}

		/// <summary>
		/// Each getter below reads from the config of the server type current at call time, so
		/// results can differ if that type changes between calls.
		/// </summary>
		[LineNumberTable(307)]
		public static int getDefaultViewStatus() => getConfig().defaultViewStatus_;

		[LineNumberTable(282)]
		public static int getVerticalSpacing() => getConfig().verticalSpacing_;

		/// <summary>
		/// Reads the shared static width directly without getConfig, so calling it does not trigger
		/// loading.
		/// </summary>
		[LineNumberTable(277)]
		public static int getLabelsWidth() => labelsWidth_;

		[LineNumberTable(302)]
		public static int getMinimizedViewHeight() => getConfig().minimizedViewHeight_;

		[LineNumberTable(297)]
		public static int getShortViewHeight() => getConfig().shortViewHeight_;

		[LineNumberTable(292)]
		public static int getPictureVerticalLines() => getConfig().pictureVerticalLines_;

		[LineNumberTable(272)]
		public static BizcardConfig.Layout getLayout() => getConfig().layout_;

		[LineNumberTable(312)]
		public static int getDefaultFullViewHeight() => getConfig().defaultFullViewHeight_;

		/// <summary>
		/// Returns the stored array itself rather than a copy, so element changes made by a caller
		/// show in later calls; it is null until setFields stores one.
		/// </summary>
		[LineNumberTable(317)]
		public static BizcardConfig.BizcardField[] getFields() => getConfig().fields_;

		[LineNumberTable(287)]
		public static int getShortViewLines() => getConfig().shortViewLines_;

		/// <summary>
		/// Indexes into the current field array. A null array, or an index outside 0 to length-1,
		/// throws instead of returning null.
		/// </summary>
		[LineNumberTable(322)]
		public static BizcardConfig.BizcardField getField(int i) => getFields()[i];

		/// <summary>
		/// Display bound to the calling thread. SWT returns null on a thread that has none, so
		/// SystemColor and getColor need to run on the UI thread.
		/// </summary>
		private static Display Display => Display.getCurrent();

		/// <summary>
		/// Looks up a predefined SWT color by its constant. System colors belong to the display and
		/// are shared.
		/// </summary>
		[LineNumberTable(260)]
		private static Color SystemColor(int color) => Display.getSystemColor(color);

		/// <summary>
		/// Parses a trimmed integer, decimal by default or hex after a case-insensitive 0x prefix.
		/// For example, " 0x1F " trims to "0x1F", strips to "1F" and returns 31, while "255"
		/// returns 255. Bad digits, or a bare "0x" that leaves nothing to parse, throw
		/// NumberFormatException to the caller.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 125, 98, 100, 105, 110, 100, 138 })]
		[Throws(new string[] { "java.lang.NumberFormatException" })]
		private static int getIntFromString(string s)
		{
			int radix = 10;
			s = String.instancehelper_trim(s);
			if (JTextUtil.startsWithIgnoreCase(s, "0x"))
			{
				radix = 16;
				s = String.instancehelper_substring(s, 2);
			}
			return Integer.parseInt(s, radix);
		}

		/// <summary>
		/// Returns the cached config for the current server type, or builds it. The new instance
		/// goes into _configs before its properties are read. If getProperties or init then throws,
		/// later calls for that type get the cached instance with whatever values it holds at that
		/// point instead of loading again.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 44, 162, 103, 114, 100, 131, 103, 119, 110, 109 })]
		private static BizcardConfig getConfig()
		{
			string socialServerType = UserProfileHelper.getSocialServerType();
			BizcardConfig bizcardConfig = (BizcardConfig)_configs.get(socialServerType);
			if (bizcardConfig != null)
			{
				return bizcardConfig;
			}
			bizcardConfig = new BizcardConfig();
			bizcardConfig._extensionLabelsNlsMap = ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getExtensionLabelsNlsMap(socialServerType);
			_configs.put(socialServerType, bizcardConfig);
			// Properties are read only after the label map is set, so the map is in place before
			// init runs.
			Properties properties = getProperties(socialServerType);
			init(bizcardConfig, properties);
			return bizcardConfig;
		}

		/// <summary>
		/// Sets the same defaults as the field initializers: DEFAULT layout, no background color,
		/// spacing 1, 10 short view lines, picture lines -1, view status 2, scaled heights of 162,
		/// 30 and 238, and no fields.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 135, 162, 233, 160, 210, 108, 104, 104, 105, 104, 113, 110, 104, 113, 232, 159, 37 })]
		public BizcardConfig()
		{
			layout_ = BizcardConfig.Layout.DEFAULT;
			backgroundColor_ = null;
			verticalSpacing_ = 1;
			shortViewLines_ = 10;
			pictureVerticalLines_ = -1;
			shortViewHeight_ = JUIUtil.scale(162);
			minimizedViewHeight_ = JUIUtil.scale(30);
			defaultViewStatus_ = 2;
			defaultFullViewHeight_ = JUIUtil.scale(238);
			fields_ = null;
		}

		/// <summary>
		/// Chooses the properties source for a server type. A non-empty branding resource is opened
		/// as a file path. If that file does not exist, the FileNotFoundException is swallowed and
		/// the provider's bizcard layout is loaded instead, as it is when no resource is
		/// configured. Other failures from loading are not caught here.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 47, 130, 114, 137, 155, 130 })]
		private static Properties getProperties(string serverType)
		{
			string bizcardResource = ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getBizcardResource(serverType);
			if (JTextUtil.notEmpty(bizcardResource))
			{
				try
				{
					return JConfigUtils.loadProperties(new FileInputStream(bizcardResource));
				}
				catch (FileNotFoundException)
				{
				}
			}
			return JConfigUtils.loadProperties(SocialProvider.instance().getBizcardLayout());
		}

		/// <summary>
		/// Maps a field type keyword, case-insensitively, to a FieldType. Some keywords differ from
		/// the constant names ("links" gives LINKS_LIST, "workinghours" gives WORKING_HOURS), so
		/// FieldType.valueOf cannot stand in for this. An unknown keyword, such as "date", is
		/// logged as a warning and yields TEXT, the same result as "text".
		/// </summary>
		[LineNumberTable(new byte[] {
			159, 129, 98, 103, 121, 121, 121, 121, 121, 118,
			118, 150, 127, 5
		})]
		private static BizcardConfig.FieldType getFieldType(string s)
		{
			BizcardConfig.FieldType result = BizcardConfig.FieldType.TEXT;
			if (String.instancehelper_equalsIgnoreCase("separator", s))
			{
				result = BizcardConfig.FieldType.SEPARATOR;
			}
			else if (String.instancehelper_equalsIgnoreCase("phone", s))
			{
				result = BizcardConfig.FieldType.PHONE;
			}
			else if (String.instancehelper_equalsIgnoreCase("email", s))
			{
				result = BizcardConfig.FieldType.EMAIL;
			}
			else if (String.instancehelper_equalsIgnoreCase("text", s))
			{
				result = BizcardConfig.FieldType.TEXT;
			}
			else if (String.instancehelper_equalsIgnoreCase("person", s))
			{
				result = BizcardConfig.FieldType.PERSON;
			}
			else if (String.instancehelper_equalsIgnoreCase("links", s))
			{
				result = BizcardConfig.FieldType.LINKS_LIST;
			}
			else if (String.instancehelper_equalsIgnoreCase("action", s))
			{
				result = BizcardConfig.FieldType.ACTION;
			}
			else if (String.instancehelper_equalsIgnoreCase("extension", s))
			{
				result = BizcardConfig.FieldType.EXTENSION;
			}
			else if (String.instancehelper_equalsIgnoreCase("html", s))
			{
				result = BizcardConfig.FieldType.HTML;
			}
			else if (String.instancehelper_equalsIgnoreCase("workinghours", s))
			{
				result = BizcardConfig.FieldType.WORKING_HOURS;
			}
			else
			{
				logger_.log(Level.WARNING, JTextUtil.format("Bizcard unknown field type {0}", s));
			}
			return result;
		}

		/// <summary>
		/// Parses a plain decimal integer, returning -1 on any NumberFormatException. A null value
		/// also ends up as -1, and a literal "-1" cannot be told apart from bad input.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 122, 98, 150, 98 })]
		private static int getInt(string value)
		{
			try
			{
				return Integer.parseInt(value);
			}
			catch (NumberFormatException)
			{
				return -1;
			}
		}

		/// <summary>
		/// Turns a color setting into an SWT Color. The words white, red and gray, in any case, map
		/// to fixed system color constants; any other text is split on commas. Three parts are red,
		/// green and blue values, so "0xFF, 128, 0" creates a new Color of 255, 128, 0. One part is
		/// taken as a system color constant, so "12" returns SystemColor(12). Any other count, such
		/// as "1,2", is logged and null is returned. Number parse errors propagate to the caller.
		/// </summary>
		[LineNumberTable(new byte[] {
			159, 120, 130, 99, 110, 109, 110, 109, 110, 142,
			109, 102, 127, 7, 102, 145, 159, 11
		})]
		[Throws(new string[] { "java.lang.NumberFormatException" })]
		private static Color getColor(string s)
		{
			Color result = null;
			if (String.instancehelper_equalsIgnoreCase("white", s))
			{
				result = SystemColor(1);
			}
			else
			{
				if (String.instancehelper_equalsIgnoreCase("red", s))
				{
					result = SystemColor(3);
				}
				else
				{
					if (String.instancehelper_equalsIgnoreCase("gray", s))
					{
						result = SystemColor(15);
					}
					else
					{
						// The split keeps any spaces around each part; getIntFromString trims each
						// one before parsing.
						string[] parts = String.instancehelper_split(s, ",");
						if (parts.Length == 3)
						{
							result = new Color(Display, getIntFromString(parts[0]), getIntFromString(parts[1]), getIntFromString(parts[2]));
						}
						else if (parts.Length == 1)
						{
							result = SystemColor(getIntFromString(parts[0]));
						}
						else
						{
							logger_.severe(new StringBuilder().append("Unabel to parse color '").append(s).append("'").toString());
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The setters below store a value and return what they stored. The plain ones, like this
		/// one, keep n unchanged.
		/// </summary>
		[LineNumberTable(327)]
		private BizcardConfig.Layout setLayout(BizcardConfig.Layout l)
		{
			BizcardConfig.Layout result = l;
			layout_ = l;
			return result;
		}

		[LineNumberTable(332)]
		private Color setBackgroundColor(Color n)
		{
			Color result = n;
			backgroundColor_ = n;
			return result;
		}

		[LineNumberTable(337)]
		private int setVerticalSpacing(int n)
		{
			int result = n;
			verticalSpacing_ = n;
			return result;
		}

		[LineNumberTable(342)]
		private int setShortViewLines(int n)
		{
			int result = n;
			shortViewLines_ = n;
			return result;
		}

		/// <summary>
		/// Stores the scaled height. Then, when OS.WIN32_MAJOR is below 6 and at least one shell
		/// exists, it adds twice the difference between the first shell's text height and 13. For a
		/// scaled height of 162 and a text height of 16, that gives 162 + 6 = 168; a text height of
		/// 11 lowers it to 158. The adjusted value is both stored and returned.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 54, 66, 109, 105, 108, 159, 7 })]
		private int setShortViewHeight(int n)
		{
			shortViewHeight_ = JUIUtil.scale(n);
			if (OS.WIN32_MAJOR < 6)
			{
				Shell[] shells = Display.getDefault().getShells();
				shortViewHeight_ += (!JColl.hasElements(shells) ? 0 : (JUIUtil.getTextHeight(shells[0]) - 13) * 2);
			}
			return shortViewHeight_;
		}

		/// <summary>
		/// Unlike setShortViewLines and setPictureVerticalLines, this stores the scaled value,
		/// matching the scaled default.
		/// </summary>
		[LineNumberTable(362)]
		private int setMinimizedViewHeight(int n)
		{
			int num = JUIUtil.scale(n);
			int result = num;
			minimizedViewHeight_ = num;
			return result;
		}

		[LineNumberTable(347)]
		private int setPictureVerticalLines(int n)
		{
			int result = n;
			pictureVerticalLines_ = n;
			return result;
		}

		/// <summary>
		/// Public and virtual, unlike most setters here; it stores the value unscaled.
		/// </summary>
		[LineNumberTable(367)]
		public virtual int setDefaultViewStatus(int n)
		{
			int result = n;
			defaultViewStatus_ = n;
			return result;
		}

		/// <summary>
		/// Public and virtual; stores and returns the scaled height, so the value read back by
		/// getDefaultFullViewHeight is already scaled.
		/// </summary>
		[LineNumberTable(372)]
		public virtual int setDefaultFullViewHeight(int n)
		{
			int num = JUIUtil.scale(n);
			int result = num;
			defaultFullViewHeight_ = num;
			return result;
		}

		[LineNumberTable(377)]
		private BizcardConfig.BizcardField[] setFields(BizcardConfig.BizcardField[] n)
		{
			BizcardConfig.BizcardField[] result = n;
			fields_ = n;
			return result;
		}

		/// <summary>
		/// Lazily creates the single BizcardCallerID shared by the class. The first call comes from
		/// the logger_ initializer.
		/// </summary>
		internal static CallerID getCallerID()
		{
			if (BizcardConfig.callerID_ == null)
			{
				BizcardConfig.callerID_ = new BizcardConfig.BizcardCallerID();
			}
			return BizcardConfig.callerID_;
		}

		/// <summary>
		/// Exposes the class logger as a static property.
		/// </summary>
		[Modifiers(Modifiers.Public|Modifiers.Static)]
		[HideFromJava]
		public static Logger Log => logger_;


		/// <summary>
		/// One configured card field: its source names, labels, empty value text, type, color,
		/// delimiter, HTML flag, length and line limit, plus a link to the config that owns it. The
		/// constructor sets defaults, and the setters fill in the rest afterwards.
		/// </summary>
		public class BizcardField : Object
		{
			private string[] names_;
			private string label_;
			private string emptyValue_;
			private BizcardConfig.FieldType type_;
			private Color color_;
			private string delimiter_;
			private bool html_;
			private int length_;
			private int maxLines_;
			private string label2007_;
			[Modifiers(Modifiers.Synthetic|Modifiers.Final)]
			internal BizcardConfig config_;
			[LineNumberTable(149)]
			public virtual BizcardConfig.FieldType getType() => type_;

			/// <summary>
			/// Defaults are TEXT type, length -1 and one line, with null names, labels, empty
			/// value, color and delimiter. The given config is kept in config_.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 115, 98, 144, 104, 104, 104, 108, 104, 104, 104, 104, 104 })]
			public BizcardField(BizcardConfig bc)
			{
				config_ = bc;
				
				BizcardConfig.BizcardField bizcardField = this;
				names_ = null;
				label_ = null;
				emptyValue_ = null;
				type_ = BizcardConfig.FieldType.TEXT;
				color_ = null;
				delimiter_ = null;
				html_ = false;
				length_ = -1;
				maxLines_ = 1;
				label2007_ = null;
			}

			/// <summary>
			/// Sets the control's foreground only when both the control and this field's color are
			/// present. Unlike getColor, it applies no fallback, so otherwise the control keeps its
			/// current color.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 100, 98, 108, 111 })]
			public virtual void setForegroundColor(Control c)
			{
				if (c != null)
				{
					Color color_ = this.color_;
					if (color_ != null)
					{
						c.setForeground(this.color_);
					}
				}
			}

			/// <summary>
			/// Resolves the color to draw with: the field's own color if set, else the given
			/// shell's foreground, else system color 21 when the shell is null.
			/// </summary>
			[LineNumberTable(154)]
			public virtual Color getColor(Shell shl)
			{
				if (color_ == null)
				{

					return (shl != null ? shl.getForeground() : BizcardConfig.SystemColor(21));
				}
				return color_;
			}

			[LineNumberTable(new byte[] { 159, 99, 162, 104 })]
			public virtual void setNames(string[] names)
			{
				names_ = names;
			}

			[LineNumberTable(new byte[] { 159, 97, 66, 104 })]
			public virtual void setMaxLines(int maxLines)
			{
				maxLines_ = maxLines;
			}

			[LineNumberTable(new byte[] { 159, 96, 98, 104 })]
			public virtual void setLabel(string label)
			{
				label_ = label;
			}

			[LineNumberTable(new byte[] { 159, 95, 130, 104 })]
			public virtual void setEmptyValue(string emptyValue)
			{
				emptyValue_ = emptyValue;
			}

			[LineNumberTable(new byte[] { 159, 94, 162, 104 })]
			public virtual void setType(BizcardConfig.FieldType type)
			{
				type_ = type;
			}

			[LineNumberTable(new byte[] { 159, 92, 66, 104 })]
			public virtual void setColor(Color color)
			{
				color_ = color;
			}

			[LineNumberTable(new byte[] { 159, 91, 98, 104 })]
			public virtual void setDelimiter(string delimiter)
			{
				delimiter_ = delimiter;
			}

			[LineNumberTable(new byte[] { 159, 90, 129, 67, 104 })]
			public virtual void setHtml(bool html)
			{

				html_ = html;
			}

			[LineNumberTable(new byte[] { 159, 86, 98, 104 })]
			public virtual void setLength(int len)
			{
				length_ = len;
			}

			[LineNumberTable(124)]
			public virtual string[] getNames() => names_;

			/// <summary>
			/// Summary text for logs. It passes a null shell to getColor, so with no field color
			/// the system fallback color is printed.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 84, 66, 63, 32, 40 })]
			public override string toString()
			{
				return String.format("Name %s, Label %s, EmptyValue %s, Type %s, Color %s", Object.instancehelper_toString(getNames()), getLabel(), getEmptyValue(), getType(), getColor(null));
			}

			[LineNumberTable(129)]
			public virtual string getLabel() => label_;

			[LineNumberTable(144)]
			public virtual string getEmptyValue() => emptyValue_;

			[LineNumberTable(new byte[] { 159, 83, 98, 104 })]
			public virtual void setLabel2007(string value)
			{
				label2007_ = value;
			}

			[LineNumberTable(134)]
			public virtual int getMaxLines() => maxLines_;

			[LineNumberTable(139)]
			public virtual string getLabel2007() => label2007_;

			[LineNumberTable(159)]
			public virtual string getDelimiter() => delimiter_;

			/// <summary>
			/// True whenever a delimiter has been set to any non-null string.
			/// </summary>
			[LineNumberTable(164)]
			public virtual bool hasDelimiter()
			{
				return delimiter_ != null;
			}

			[LineNumberTable(215)]
			public virtual bool isHtml() => html_;

			[LineNumberTable(220)]
			public virtual int getLength() => length_;
		}


		/// <summary>
		/// Enum of where a card is shown, with ordinals SIDEBAR 0, SEARCH_RESULT 1 and
		/// SEARCH_DETAIL 2. The nested __Enum mirrors those ordinals and must be kept in step with
		/// the static constructor.
		/// </summary>
		[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
		[Serializable]
		[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/social/profile/sidebar/bizcard/BizcardConfig$BizcardLocation;>;")]
		[InnerClass(null, Modifiers.Static | Modifiers.Final)]
		public sealed class BizcardLocation : Enum
		{
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.BizcardLocation sidebar_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.BizcardLocation searchResult_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.BizcardLocation searchDetail_;
			[Modifiers(Modifiers.Private|Modifiers.Static|Modifiers.Final)]
			private static BizcardConfig.BizcardLocation[] values_;

			[LineNumberTable(46)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private BizcardLocation(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			/// <summary>
			/// Creates the constants in ordinal order and records them in values_. That array order
			/// is the order values() returns.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 130, 66, 31, 18 })]
			static BizcardLocation()
			{
				sidebar_ = new BizcardConfig.BizcardLocation("SIDEBAR", 0);
				searchResult_ = new BizcardConfig.BizcardLocation("SEARCH_RESULT", 1);
				searchDetail_ = new BizcardConfig.BizcardLocation("SEARCH_DETAIL", 2);
				values_ = new BizcardConfig.BizcardLocation[3] { sidebar_, searchResult_, searchDetail_ };
			}

			/// <summary>
			/// Returns a fresh copy on each call, so callers that modify the result cannot change
			/// values_.
			/// </summary>
			[LineNumberTable(1)]
			public static BizcardConfig.BizcardLocation[] values()
			{
				BizcardConfig.BizcardLocation[] array;
				int length;
				array = new BizcardConfig.BizcardLocation[length = values_.Length];
				Array.Copy(values_, 0, array, 0, length);
				return array;
			}

			/// <summary>
			/// Looks a constant up by its exact name through java.lang.Enum.valueOf; an unknown
			/// name throws IllegalArgumentException.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(1)]
			public static BizcardConfig.BizcardLocation valueOf(string str)
			{
				return (BizcardConfig.BizcardLocation)Enum.valueOf(ClassLiteral<BizcardConfig.BizcardLocation>.Value, str);
			}

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.BizcardLocation SIDEBAR => sidebar_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.BizcardLocation SEARCH_RESULT => searchResult_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.BizcardLocation SEARCH_DETAIL => searchDetail_;

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				SIDEBAR = 0,
				SEARCH_RESULT = 1,
				SEARCH_DETAIL = 2
			}
		}
		/// <summary>
		/// Kinds of card field, with ordinals from 0 (TEXT) to 9 (WORKING_HOURS). getFieldType maps
		/// configuration keywords to these, and __Enum repeats the same numbering.
		/// </summary>
		[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
		[Serializable]
		[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/social/profile/sidebar/bizcard/BizcardConfig$FieldType;>;")]
		[InnerClass(null, Modifiers.Static | Modifiers.Final)]
		public sealed class FieldType : Enum
		{
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType text_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType email_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType phone_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType person_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType separator_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType linksList_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType action_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType extension_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType html_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.FieldType workingHours_;
			[Modifiers(Modifiers.Private|Modifiers.Static|Modifiers.Final)]
			private static BizcardConfig.FieldType[] values_;

			[LineNumberTable(41)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private FieldType(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			/// <summary>
			/// The order here sets the ordinals and the values() order. Adding a kind means
			/// extending values_, __Enum and getFieldType together.
			/// </summary>
			[LineNumberTable(new byte[] { 159, 132, 162, 31, 98 })]
			static FieldType()
			{
				text_ = new BizcardConfig.FieldType("TEXT", 0);
				email_ = new BizcardConfig.FieldType("EMAIL", 1);
				phone_ = new BizcardConfig.FieldType("PHONE", 2);
				person_ = new BizcardConfig.FieldType("PERSON", 3);
				separator_ = new BizcardConfig.FieldType("SEPARATOR", 4);
				linksList_ = new BizcardConfig.FieldType("LINKS_LIST", 5);
				action_ = new BizcardConfig.FieldType("ACTION", 6);
				extension_ = new BizcardConfig.FieldType("EXTENSION", 7);
				html_ = new BizcardConfig.FieldType("HTML", 8);
				workingHours_ = new BizcardConfig.FieldType("WORKING_HOURS", 9);
				values_ = new BizcardConfig.FieldType[10] { text_, email_, phone_, person_, separator_, linksList_, action_, extension_, html_, workingHours_ };
			}

			/// <summary>
			/// Returns a copy of the ten constants, which callers may modify without affecting
			/// values_.
			/// </summary>
			[LineNumberTable(1)]
			public static BizcardConfig.FieldType[] values()
			{
				BizcardConfig.FieldType[] array;
				int length;
				array = new BizcardConfig.FieldType[length = values_.Length];
				Array.Copy(values_, 0, array, 0, length);
				return array;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(1)]
			public static BizcardConfig.FieldType valueOf(string str)
			{
				return (BizcardConfig.FieldType)Enum.valueOf(ClassLiteral<BizcardConfig.FieldType>.Value, str);
			}

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.FieldType TEXT => text_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.FieldType EMAIL => email_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.FieldType PHONE => phone_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.FieldType PERSON => person_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.FieldType SEPARATOR => separator_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.FieldType LINKS_LIST => linksList_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.FieldType ACTION => action_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.FieldType EXTENSION => extension_;
			/// <summary>A field holding HTML, shown only on the card's front.</summary>
			[HideFromJava]
			public static BizcardConfig.FieldType HTML => html_;
			/// <summary>The working hours, drawn as a separator line above the next field.</summary>
			[HideFromJava]
			public static BizcardConfig.FieldType WORKING_HOURS => workingHours_;

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				TEXT = 0,
				EMAIL = 1,
				PHONE = 2,
				PERSON = 3,
				SEPARATOR = 4,
				LINKS_LIST = 5,
				ACTION = 6,
				EXTENSION = 7,
				HTML = 8,
				WORKING_HOURS = 9
			}
		}
		/// <summary>
		/// Card layouts, DEFAULT (ordinal 0) and DETAILED (1). A new config starts with DEFAULT
		/// until setLayout changes it.
		/// </summary>
		[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
		[Serializable]
		[Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/social/profile/sidebar/bizcard/BizcardConfig$Layout;>;")]
		[InnerClass(null, Modifiers.Static | Modifiers.Final)]
		public sealed class Layout : Enum
		{
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.Layout default_;
			[Modifiers(Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			internal static BizcardConfig.Layout detailed_;
			[Modifiers(Modifiers.Private|Modifiers.Static|Modifiers.Final)]
			private static BizcardConfig.Layout[] values_;

			[LineNumberTable(36)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private Layout(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			[LineNumberTable(new byte[] { 159, 133, 130, 31, 2 })]
			static Layout()
			{
				default_ = new BizcardConfig.Layout("DEFAULT", 0);
				detailed_ = new BizcardConfig.Layout("DETAILED", 1);
				values_ = new BizcardConfig.Layout[2] { default_, detailed_ };
			}

			/// <summary>
			/// Returns a new array of both layouts on each call.
			/// </summary>
			[LineNumberTable(1)]
			public static BizcardConfig.Layout[] values()
			{
				BizcardConfig.Layout[] array;
				int length;
				array = new BizcardConfig.Layout[length = values_.Length];
				Array.Copy(values_, 0, array, 0, length);
				return array;
			}

			/// <summary>
			/// Exact-name lookup, so "default" in lower case throws instead of matching DEFAULT.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[LineNumberTable(1)]
			public static BizcardConfig.Layout valueOf(string str)
			{
				return (BizcardConfig.Layout)Enum.valueOf(ClassLiteral<BizcardConfig.Layout>.Value, str);
			}

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.Layout DEFAULT => default_;

			[Modifiers(Modifiers.Public|Modifiers.Static|Modifiers.Final|Modifiers.Enum)]
			[HideFromJava]
			public static BizcardConfig.Layout DETAILED => detailed_;

			[Serializable]
			[HideFromJava]
			public enum __Enum
			{
				DEFAULT = 0,
				DETAILED = 1
			}
		}
		/// <summary>
		/// Empty CallerID subclass. Its single instance, created by getCallerID, is passed to
		/// Logger.getLogger when logger_ is set up.
		/// </summary>
		[Modifiers(Modifiers.Private|Modifiers.Synthetic)]
		private sealed class BizcardCallerID : CallerID
		{
			internal BizcardCallerID()
			{
			}
		}
	}
}
