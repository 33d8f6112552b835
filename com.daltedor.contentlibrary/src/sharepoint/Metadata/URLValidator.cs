/*
 * Decides whether a value is an acceptable URL, treating null or empty input as valid. A value
 * containing ", " is split at the first occurrence, and only the part before it is checked. Each
 * URL passes if it is a well-formed absolute URI as given or after normalization.
 */
using System;

using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.Properties;

using com.daltedor.utils;
using com.daltedor.utils.validation;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
internal class URLValidator:IValidator
{
    public bool isValid(object value, IAskUser askUser, IProperties context)
    {
        if (value == null) return true;

        string str = value.ToString();

        if (string.IsNullOrEmpty(str)) return true;

        int separatorIndex = str.IndexOf(", ");
        if (separatorIndex < 0)
            return validateUrl(str);

        string url = str.Substring(0, separatorIndex);
        string text = str.Substring(separatorIndex + 2);
        // A bare ", " yields two empty parts and counts as valid.
        if (url.Equals("") && text.Equals("")) return true;
        try {
            return validateUrl(url);
        } catch (Exception) {
            return false;
        }
    }
    /// <summary>
    /// The raw string is tried first; only if that fails is the normalized form tried.
    /// </summary>
    private bool validateUrl(string url) {
        return (Uri.IsWellFormedUriString(url, UriKind.Absolute) || Uri.IsWellFormedUriString(WebHelpers.normalizeUrl(url, true), UriKind.Absolute));
    }
    public string getErrorMessage()
    {
        return ErrorMessages.URLWrongFormatOfURL;
    }
}
}
