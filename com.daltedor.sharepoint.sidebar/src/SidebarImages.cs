/*
 * Defines a Java-style enum of sidebar images, with one constant, that turns each constant into an
 * image key and resolves it through one shared ImageManager built over the plugin activator's
 * image registry. A constant's key is the prefix from its Configure value followed by its name
 * with any trailing "Image" removed. String constants name other keys and folders, and two
 * background keys get whatever ImageManager.ifNeededAppendRTL returns appended, once, when the
 * class initializes.
 */
using System.Text.RegularExpressions;
using com.daltedor.common;
using ikvm.@internal;
using java.lang;
using org.eclipse.jface.resource;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar
{
	[System.Serializable]
	public sealed class SidebarImages : java.lang.Enum
	{
		public static SidebarImages no_more_images
		{
			get
			{
				return _noMoreImages;
			}
		}

		public static string DROPDOWN_BG
		{
			get
			{
				return _dropdownBg;
			}
		}

		public static string COLLAPSEARROW_BG
		{
			get
			{
				return _collapseArrowBg;
			}
		}

		private SidebarImages(string str, int i, SidebarImages.Configure conf, string suffix)
			: base(str, i)
		{
			_suffix = suffix;
			_conf = conf;
		}

		/// <summary>
		/// Looks up by the full prefixed key from toString, so the Configure value decides which
		/// registry entry is returned.
		/// </summary>
		public Image getImage()
		{
			return getImage(toString());
		}

		public ImageDescriptor getDescriptor()
		{
			return getDescriptor(toString());
		}

		public override string toString()
		{
			// For example, a constant named "ArrowImage" with SpinOrSpo and EMBEDDED_WINDOW false
			// yields "SpinArrow"; no_more_images with None stays "no_more_images", because the
			// regex only strips "Image" at the end.
			return new StringBuilder().append(_conf.getPrefix()).append(Regex.Replace(base.toString(), "Image$", "")).toString();
		}

		/// <summary>
		/// Defaults to ".png" when a constructor without a suffix argument is used.
		/// </summary>
		public string getSuffix()
		{
			return _suffix;
		}

		/// <summary>
		/// Chains to None, then to the ".png" suffix.
		/// </summary>
		private SidebarImages(string str, int i)
			: this(str, i, Configure.None)
		{
		}

		private SidebarImages(string str, int i, Configure conf)
			: this(str, i, conf, ".png")
		{
		}

		public static Image getImage(string imageKey)
		{
			return _singleton.getImageByKey(imageKey);
		}

		public static ImageDescriptor getDescriptor(string imageKey)
		{
			return _singleton.getDescriptorByKey(imageKey);
		}

		/// <summary>
		/// Runs once on first use, so Activator.getDefault() must already return an activator with
		/// an image registry by then.
		/// </summary>
		static SidebarImages()
		{
			_noMoreImages = new SidebarImages("no_more_images", 0);
			_values = new SidebarImages[1] { _noMoreImages };
			_singleton = new SidebarImageManager(Activator.getDefault().getImageRegistry());
			// Fixed at class initialization, so a later change to what ifNeededAppendRTL returns
			// does not change these keys.
			_dropdownBg = new StringBuilder().append("DropdownBG").append(ImageManager.ifNeededAppendRTL()).toString();
			_collapseArrowBg = new StringBuilder().append("CollapseArrowBG").append(ImageManager.ifNeededAppendRTL()).toString();
		}

		private SidebarImages(string str, int i, string suffix)
			: this(str, i, Configure.None, suffix)
		{
		}

		/// <summary>
		/// Hands out a copy so callers cannot alter the shared _values array.
		/// </summary>
		public static SidebarImages[] values()
		{
			SidebarImages[] array = new SidebarImages[_values.Length];
			System.Array.Copy(_values, 0, array, 0, array.Length);
			return array;
		}

		public static SidebarImages valueOf(string str)
		{
			// Throws if str matches no constant name.
			return (SidebarImages)java.lang.Enum.valueOf(ClassLiteral<SidebarImages>.Value, str);
		}

		internal static SidebarImages _noMoreImages;

		private static ImageManager _singleton;

		public const string BASE_FOLDER = "";

		public const string NAVIGATION_FOLDER = "navigation/";

		public const string ACTIONS_FOLDER = "actions/";

		public const string AJAX_LOADER = "AjaxLoader";

		public const string AJAX_LOADER_ANIMATED = "AjaxLoader.Animated";

		public const string UNRESOLVED_PRESENCE = "UnresolvedPresence";

		public const string VIEWS_FOLDER = "views/";

		public const string ARROW_INACTIVE = "Arrow.Inactive";

		public const string VIEW_HAS_UPDATES = "View.Has.Updates";

		public const string TOOLBAR_FOLDER = "toolbar/";

		internal static string _dropdownBg;

		internal static string _collapseArrowBg;

		public const string TOPICS = "topics";

		public const string COLLAGE_INVITE_BACKGROUND = "collageInviteBackground";

		public const string COLLAGE_INVITE_BUTTON = "collageInviteButton";

		public const string COLLAGE_INVITE_BUTTON_HOVER = "collageInviteButtonHover";

		public const string COLLAGE_INVITE_CLOSE = "close";

		public const string COLLAGE_INVITE_CLOSE_HOVER = "closeHover";

		private string _suffix;

		private Configure _conf;

		private static SidebarImages[] _values;

		[System.Serializable]
		internal class Configure : java.lang.Enum
		{
			private Configure(string str, int i)
				: base(str, i)
			{
			}

			static Configure()
			{
				None = new Configure("None", 0);
				// SpinOrSpo is an instance of the subclass that overrides getPrefix, while None
				// keeps the empty prefix.
				SpinOrSpo = new SpinOrSpoConfigure("SpinOrSpo", 1);
				_values = new Configure[2] { None, SpinOrSpo };
			}

			public virtual string getPrefix()
			{
				return "";
			}

			public static Configure[] values()
			{
				Configure[] array = new Configure[_values.Length];
				System.Array.Copy(_values, 0, array, 0, array.Length);
				return array;
			}

			public static Configure valueOf(string str)
			{
				return (Configure)java.lang.Enum.valueOf(ClassLiteral<Configure>.Value, str);
			}

			public static Configure None;

			public static Configure SpinOrSpo;

			private static Configure[] _values;

			[System.Serializable]
			internal class SpinOrSpoConfigure : Configure
			{
				internal SpinOrSpoConfigure(string str, int i)
					: base(str, i)
				{
				}

				public override string getPrefix()
				{
					// Reads EMBEDDED_WINDOW on every call, so the prefix follows that flag's
					// current value rather than its value at initialization.
					return JUIUtil.EMBEDDED_WINDOW ? "Spo" : "Spin";
				}
			}
		}

		/// <summary>
		/// Adds nothing to ImageManager, so every key and descriptor lookup is handled by the base
		/// class over the given registry.
		/// </summary>
		internal class SidebarImageManager : ImageManager
		{
			internal SidebarImageManager(ImageRegistry reg)
				: base(reg)
			{
			}
		}
	}
}
