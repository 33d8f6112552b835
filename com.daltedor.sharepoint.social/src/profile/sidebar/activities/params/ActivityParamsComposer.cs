/*
 * Turns a template containing numbered parameter tokens into display text plus style ranges. The
 * constructor stores the template, then createStyleRanges scans it for each token, swaps in the
 * indexed parameter's text and asks ParamRangeFactory for ranges at that position. getText and
 * getStyleRanges return the rewritten text and the collected ranges.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.@params
{
	using com.daltedor.sharepoint.social.profile.sidebar.activities.ranges;

	using IActivityParam = Obvaro.SDK.Social.Internal.IActivityParam;

	using Level = java.util.logging.Level;

	using Logger = java.util.logging.Logger;

	using Matcher = java.util.regex.Matcher;

	using Pattern = java.util.regex.Pattern;

	using Font = org.eclipse.swt.graphics.Font;
	public class ActivityParamsComposer : object
	{
		public ActivityParamsComposer(string templateText, IActivityParam[] @params, Font baseFont)
		{
			pattern = Pattern.compile("(vmw__openparam__)(\\d+)(vmw__closeparam__)");

			_text = templateText;
			// _text must be assigned first because createStyleRanges reads and rewrites it.
			_paramRanges = createStyleRanges(@params, baseFont);
		}

		public virtual string getText()
		{
			return _text;
		}

		public virtual ParamRange[] getStyleRanges()
		{
			return _paramRanges;
		}

		private ParamRange[] createStyleRanges(IActivityParam[] @params, Font baseFont)
		{
			List<ParamRange> arL = new List<ParamRange>();

		
				Matcher m = pattern.matcher(_text as string);
				while (m.find() == true)
				{ 
					// Group 2 holds only digits, so the index is never negative.
					int paramId = int.Parse(m.group(2));
					string text = "";

					if (paramId < @params.Length)
					{
						// Get param by index
						IActivityParam i = @params[paramId];
						text = i.getText();
						// m.start() is an offset into the already rewritten text, so "a {token 0}
						// b" with parameter text "X" becomes "a X b" and its ranges start at 2.
						java.util.List styledRange = ParamRangeFactory.createParamRange(m.start(), i, baseFont);
						for (int j = 0; j < styledRange.size(); j++)
						{
							arL.Add((ParamRange)styledRange.get(j));
						}
					}
					else
					{
						// An out-of-range index gets no range, and its token is replaced by an
						// empty string.
						Log.log(Level.SEVERE, "createStyleRanges: idx :" + paramId + " > params.length " + @params.Length);
					}

					// Remove open and close tags
					string part1 = _text.Substring(0,  m.start());
					string part2 = _text.Substring(m.end());
					_text = part1 + text + part2;
					// The matcher is rebuilt because _text changed, so scanning restarts at the
					// beginning of the new text.
					m = pattern.matcher(_text as string);
				}
			return arL.ToArray();
		}


		public static Pattern oldPattern = Pattern.compile("(\\{)(\\d+)(\\})");
		private static Logger Log = Logger.getLogger(typeof(ActivityParamsComposer).FullName);

		private Pattern pattern;
		private string _text;

		ParamRange[] _paramRanges;
	}
}
