/*
 * Represents a fixed set of four overwrite choices as static instances of a class whose
 * constructor is private, so no other instances can exist and callers can compare them by
 * reference; valueOf turns a name back into its instance.
 */
using System;

namespace Obvaro.SDK
{
    public class OverwriteAction
    {
        private readonly string _name;

        public static readonly OverwriteAction OverwriteExisting = new OverwriteAction("OverwriteExisting");
        public static readonly OverwriteAction CreateNew = new OverwriteAction("CreateNew");
        public static readonly OverwriteAction Skip = new OverwriteAction("Skip");
        public static readonly OverwriteAction Choose = new OverwriteAction("Choose");

        /// <summary>
        /// Compares the text to each instance's name with exact, case-sensitive string equality:
        /// "Skip" gives Skip, but "skip" gives null.
        /// </summary>
        public static OverwriteAction valueOf(String value) {
  if (value == OverwriteAction.OverwriteExisting.ToString())
    return OverwriteAction.OverwriteExisting;
  if (value == OverwriteAction.CreateNew.ToString())
    return OverwriteAction.CreateNew;
  if (value == OverwriteAction.Skip.ToString())
    return OverwriteAction.Skip;
  if (value == OverwriteAction.Choose.ToString())
  return OverwriteAction.Choose;
  // Unknown or null input returns null instead of throwing, so callers must check the result.
  return null;
}

        /// <summary>
        /// Returns the name that valueOf matches against.
        /// </summary>
        public override string ToString() {
            return _name;
        }

        private OverwriteAction(string name)
        {
            this._name = name;
        }
    }
}
