using com.daltedor.common;
using java.util;
using String = java.lang.String;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	public partial class BizcardConfig
	{
		/// <summary>
		/// Fills the configuration from the bizcard layout properties. Settings left out keep their
		/// defaults. The fields are "field.1", "field.2" ... up to the first one missing, each given
		/// as "field.N.names" (comma separated profile properties) with the optional "label",
		/// "label2007", "emptyValue", "type", "color", "delimiter", "html", "length" and "maxLines".
		/// A label that names an extension label of the branding is replaced by its text.
		/// </summary>
		private static void init(BizcardConfig config, Properties props)
		{
			string layout = props.getProperty("layout");
			if (JTextUtil.notEmpty(layout))
			{
				config.setLayout(String.instancehelper_equalsIgnoreCase("detailed", layout) || String.instancehelper_equalsIgnoreCase("expandable", layout) ? Layout.DETAILED : Layout.DEFAULT);
			}
			string background = props.getProperty("backgroundColor");
			if (JTextUtil.notEmpty(background))
			{
				config.setBackgroundColor(getColor(background));
			}
			int value;
			if ((value = getInt(props, "verticalSpacing")) >= 0)
			{
				config.setVerticalSpacing(value);
			}
			if ((value = getInt(props, "shortViewLines")) >= 0)
			{
				config.setShortViewLines(value);
			}
			if ((value = getInt(props, "shortViewHeight")) >= 0)
			{
				config.setShortViewHeight(value);
			}
			if ((value = getInt(props, "minimizedViewHeight")) >= 0)
			{
				config.setMinimizedViewHeight(value);
			}
			if ((value = getInt(props, "pictureVerticalLines")) >= 0)
			{
				config.setPictureVerticalLines(value);
			}
			if ((value = getInt(props, "defaultViewStatus")) >= 0)
			{
				config.setDefaultViewStatus(value);
			}
			if ((value = getInt(props, "defaultFullViewHeight")) >= 0)
			{
				config.setDefaultFullViewHeight(value);
			}
			if ((value = getInt(props, "labelsWidth")) >= 0)
			{
				labelsWidth_ = JUIUtil.scale(value);
			}
			ArrayList fields = new ArrayList();
			for (int i = 1; JTextUtil.notEmpty(props.getProperty("field." + i + ".names")); i++)
			{
				fields.add(readField(config, props, "field." + i + "."));
			}
			config.setFields((BizcardField[])fields.toArray(new BizcardField[0]));
		}

		private static BizcardField readField(BizcardConfig config, Properties props, string prefix)
		{
			BizcardField field = new BizcardField(config);
			field.setNames(String.instancehelper_split(props.getProperty(prefix + "names"), "\\s*,\\s*"));
			field.setLabel(config.localizedLabel(props.getProperty(prefix + "label")));
			field.setLabel2007(config.localizedLabel(props.getProperty(prefix + "label2007")));
			field.setEmptyValue(props.getProperty(prefix + "emptyValue"));
			string type = props.getProperty(prefix + "type");
			if (type != null)
			{
				field.setType(getFieldType(type));
			}
			string color = props.getProperty(prefix + "color");
			if (JTextUtil.notEmpty(color))
			{
				field.setColor(getColor(color));
			}
			field.setDelimiter(props.getProperty(prefix + "delimiter"));
			field.setHtml(JTextUtil.isTrue(props.getProperty(prefix + "html")));
			int length = getInt(props, prefix + "length");
			if (length > 0)
			{
				field.setLength(length);
			}
			int maxLines = getInt(props, prefix + "maxLines");
			if (maxLines > 0)
			{
				field.setMaxLines(maxLines);
			}
			return field;
		}

		private string localizedLabel(string label)
		{
			if (label == null || _extensionLabelsNlsMap == null)
			{
				return label;
			}
			string text = (string)_extensionLabelsNlsMap.get(label);
			return text != null ? text : label;
		}

		/// <summary>The setting's number, or -1 when it is missing or no number.</summary>
		private static int getInt(Properties props, string key)
		{
			string text = props.getProperty(key);
			return text == null ? -1 : getInt(String.instancehelper_trim(text));
		}
	}
}
