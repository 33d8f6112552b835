/*
 * Picks and tracks menu mnemonics, each marked by a single '&' before a character. The constructor
 * loads the allowed keys from Messages.ValidMnemonics, and assign asks suggest for a label, then
 * reserves its mnemonic so later labels avoid it. All key checks ignore case.
 */
using java.lang;
using java.text;
using java.util;
using java.util.logging;

namespace org.eclipse.ui.views.markers
{
	/// <summary>
	///  Utilities to assigns mnemonics for menu items.
	/// </summary>
	public class MnemonicAssigner : object
	{
		/// <summary>
		/// Appends the keys to validHotkeys and stores each one lower-cased in validKeys, the set
		/// isValidMnemonic consults.
		/// </summary>
		private void addKeys(string keys)
		{
			validHotkeys = new StringBuilder(String.valueOf(validHotkeys)).append(keys).toString();
			for (int i = 0; i < keys.Length; i++)
			{
				validKeys.add(Character.valueOf(Character.toLowerCase(keys[i])));
			}
		}

		/// <summary>
		/// Finds the first single '&amp;' with a character after it, skipping each "&amp;&amp;"
		/// pair; e.g. "A&amp;&amp;B &amp;Cut" gives 5. It returns the length when there is none,
		/// including a lone trailing '&amp;'.
		/// </summary>
		private static int getAmpersandIndex(string inputString)
		{
			for (int i = 0; i < inputString.Length - 1; i++)
			{
				char c = inputString[i];
				if (c == '&')
				{
					if (inputString[i + 1] == '&')
					{
						i++;
					}
					else
					{
						return i;
					}
				}
			}
			return inputString.Length;
		}

		public virtual string suggest(string inputString)
		{
			char mnemonic = getMnemonic(inputString);
			string result;
			// An existing mnemonic is kept only while it is not reserved; otherwise the markers
			// are stripped and a new position is searched.
			if (mnemonic != '\0' && !isReserved(mnemonic))
			{
				result = inputString;
			}
			else
			{
				string text = withoutMnemonic(inputString);
				int bestIndex = -1;
				int bestScore = -1;
				int wordStart = 1;
				for (int i = 0; i < text.Length; i++)
				{
					char c = text[i];
					// The first allowed, unreserved character is taken and the loop stops there;
					// earlier characters only update wordStart.
					if (isValidMnemonic(c) && !isReserved(c))
					{
						int score = 0;
						if (Character.isUpperCase(c))
						{
							score++;
						}
						if (wordStart != 0)
						{
							score += 2;
						}
						if (score <= bestScore)
						{
							break;
						}
						bestIndex = i;
						bestScore = score;
						break;
					}
					else
					{
						wordStart = (Character.isWhitespace(c) ? 1 : 0);
					}
				}
				if (bestIndex >= 0)
				{
					// With 'o' reserved and 'p' allowed, "Open File" becomes "O&pen File".
					result = new StringBuilder(String.valueOf(text.Substring(0, bestIndex))).append('&').append(text.Substring(bestIndex)).toString();
				}
				else
				{
					MnemonicAssigner.LOG.info(MessageFormat.format("Mnemonic for ''{0}'' not found.", new object[]
					{
						inputString
					}));
					// With no letter left, no mnemonic is given and the text is returned
					// without one.
					result = text;
				}
			}
			return result;
		}

		public virtual void reserve(string inputString)
		{
			this.reserve(MnemonicAssigner.getMnemonic(inputString));
		}

		/// <summary>
		/// Yields the character after the first single '&amp;', or '\0' when there is no mnemonic.
		/// </summary>
		public static char getMnemonic(string inputString)
		{
			int ampersandIndex = MnemonicAssigner.getAmpersandIndex(inputString);
			char result;
			if (ampersandIndex < inputString.Length - 1)
			{
				result = inputString[ampersandIndex + 1];
			}
			else
			{
				result = '\0';
			}
			return result;
		}

		public virtual void reserve(char toReserve)
		{
			this.assigned.add(Character.valueOf(Character.toLowerCase(toReserve)));
		}

		public virtual bool isReserved(char toCheck)
		{
			return this.assigned.contains(Character.valueOf(Character.toLowerCase(toCheck)));
		}

		public static string withoutMnemonic(string toRemove)
		{
			string text = toRemove;
			// Removes one marker per pass and rescans, so "&Save" becomes "Save" while "&&" pairs
			// stay.
			for (int i = MnemonicAssigner.getAmpersandIndex(text); i < text.Length; i = MnemonicAssigner.getAmpersandIndex(text))
			{
				text = new StringBuilder(String.valueOf(text.Substring(0, i))).append(text.Substring(i + 1)).toString();
			}
			return text;
		}

		public virtual bool isValidMnemonic(char next)
		{
			return this.validKeys.contains(Character.valueOf(Character.toLowerCase(next)));
		}

		public virtual string assign(string inputString)
		{
			// Reserving the suggestion's mnemonic makes later suggest calls on this instance skip
			// that key.
			string suggestion = this.suggest(inputString);
			this.reserve(suggestion);
			return suggestion;
		}

		private Set assigned;

		private string validHotkeys;

		private Set validKeys;

		public static Logger LOG { get; private set; }

		static MnemonicAssigner()
		{
			MnemonicAssigner.LOG = Logger.getLogger(typeof(MnemonicAssigner).FullName);
		}

		public MnemonicAssigner()
		{
			this.assigned = new HashSet();
			this.validHotkeys = "";
			this.validKeys = new HashSet();
			this.addKeys(Messages.ValidMnemonics);
		}
	}
}
