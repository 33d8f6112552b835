/*
 * Extends MnemonicAssigner to log, at FINE level, where a label's own mnemonic differs from the
 * suggested one or from an earlier label with the same text. Reserved labels go into a map shared
 * by all instances, and assign returns the label unchanged.
 */
using java.lang;
using java.text;
using java.util;
using java.util.logging;

namespace org.eclipse.ui.views.markers
{
	/// <summary>
	/// Assignes mnemonics for menu items
	/// and print dublicate logs - for instance, two
	/// identical strings with different mnemonics
	/// </summary>
	public class MnemonicsManager : org.eclipse.ui.views.markers.MnemonicAssigner
	{
		public MnemonicsManager(Logger logger)
		{
			if (logger == null)
			{
				string message = "logger cann be null";
				throw new IllegalArgumentException(message);
			}
			this._logger = logger;
		}

		private void compare(string inputString, string autoString)
		{
			this.compareMnemonic(inputString, autoString);
			this.compareSameString(inputString);
		}

		public override void reserve(string inputString)
		{
			base.reserve(inputString);
			// Stores the full label under its text without markers, replacing any earlier label
			// with that text, for compareSameString to find.
			MnemonicsManager._allSrtings.put(MnemonicAssigner.withoutMnemonic(inputString), inputString);
		}

		private void compareMnemonic(string inputString, string autoString)
		{
			if (Character.toLowerCase(MnemonicAssigner.getMnemonic(inputString)) != Character.toLowerCase(MnemonicAssigner.getMnemonic(autoString)))
			{
				this._logger.fine(MessageFormat.format("Logger: {3}. Predefined mnemonic for ''{0}'' is ''{1}'', automatical - ''{2}''", new object[]
				{
					inputString,
					Character.valueOf(MnemonicAssigner.getMnemonic(inputString)),
					Character.valueOf(MnemonicAssigner.getMnemonic(autoString)),
					this._logger.getName()
				}));
			}
		}

		private void compareSameString(string inputString)
		{
			string text = (string)MnemonicsManager._allSrtings.get(MnemonicAssigner.withoutMnemonic(inputString));
			if (!(text == null || Character.toLowerCase(MnemonicAssigner.getMnemonic(inputString)) == Character.toLowerCase(MnemonicAssigner.getMnemonic(text))))
			{
				this._logger.fine(MessageFormat.format("Logger: {2}. There are two strings with different mnemonics: ''{0}'', ''{1}''", new object[]
				{
					inputString,
					text,
					this._logger.getName()
				}));
			}
		}

		static MnemonicsManager()
		{
			MnemonicsManager._allSrtings = new Hashtable(50);
		}

		public MnemonicsManager()
			: this(MnemonicAssigner.LOG)
		{
		}

		public override string assign(string inputString)
		{
			string suggestion = this.suggest(inputString);
			// Comparing before reserve means the lookup sees an earlier label, not this one; a
			// label without '&' is logged too when a mnemonic was suggested, since '\0' differs
			// from any key.
			this.compare(inputString, suggestion);
			this.reserve(inputString);
			// The base method reserves the suggested key without storing the suggestion in the
			// map.
			base.reserve(suggestion);
			return inputString;
		}

		private readonly Logger _logger;

		internal static readonly Map _allSrtings;
	}
}
