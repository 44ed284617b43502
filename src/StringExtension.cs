using System;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class StringExtension
{
    #region extension methods
    /// <summary>
    /// Truncates the specified value.
    /// </summary>
    /// <param name="value">Value that will be truncated.</param>
    /// <param name="maxLength">The maximum length.</param>
    /// <returns></returns>
    static public string Truncate(this string value, int maxLength)
    {
        //if the string is null or empty, there is nothing to truncate, return it as is.
        if (string.IsNullOrEmpty(value)) { return value; }
        //if the actual length of string is not greater than maxlength, return the actual string
        if (value.Length <= maxLength) { return value; }
        //select portion of string starting from 0 with max length and return to the caller.
        return value.Substring(0, maxLength);
    }

    /// <summary>
    /// Formats the string base on the format and format provider.
    /// </summary>
    /// <param name="aFormat">Format of the string.</param>
    /// <param name="anObject">An object.</param>
    /// <returns></returns>
    public static string ToString(this object anObject, string aFormat)
    {
        // A null provider leaves the choice of culture to each member's own ToString.
        return ToString(anObject, aFormat, null);
    }

    /// <summary>
    /// Formats the string.
    /// </summary>
    /// <param name="anObject">An object.</param>
    /// <param name="aFormat">Format of the string.</param>
    /// <param name="formatProvider">The format provider.</param>
    /// <returns></returns>
    public static string ToString(this object anObject, string aFormat, IFormatProvider formatProvider)
    {
        StringBuilder sb = new StringBuilder();
        // A null anObject throws here.
        System.Type type = anObject.GetType();
        // Matches {Name} or {Name:format}. Empty braces and nested braces are not matched and stay
        // as literal text.
        Regex reg = new Regex(@"({)([^}]+)(})", RegexOptions.IgnoreCase);

        MatchCollection mc = reg.Matches(aFormat);
        int startIndex = 0;
        foreach (Match m in mc)
        {
            Group g = m.Groups[2]; //it's second in the match between { and }
            // g.Index points just past '{', so the extra -1 keeps the brace out of the copied
            // literal text.
            int length = g.Index - startIndex - 1;
            sb.Append(aFormat.Substring(startIndex, length));

            // --- get the formats ---
            string toGet = string.Empty;
            string toFormat = string.Empty;

            int formatIndex = g.Value.IndexOf(":"); //formatting would be to the right of a :
            if (formatIndex == -1) //no formatting, no worries
            {
                toGet = g.Value;
            }
            else //pickup the formatting
            {
                // Only the first ':' splits, so a format string may itself contain ':'.
                toGet = g.Value.Substring(0, formatIndex);
                toFormat = g.Value.Substring(formatIndex + 1);
            }

            // --- first try properties ---
            PropertyInfo retrievedProperty = type.GetProperty(toGet);
            // Lookup is case-sensitive and covers public members only; properties win over fields
            // with the same name.
            Type retrievedType = null;
            object retrievedObject = null;
            if (retrievedProperty != null)
            {
                retrievedType = retrievedProperty.PropertyType;
                retrievedObject = retrievedProperty.GetValue(anObject, null);
            }
            else //try fields
            {
                FieldInfo retrievedField = type.GetField(toGet);
                if (retrievedField != null)
                {
                    retrievedType = retrievedField.FieldType;
                    retrievedObject = retrievedField.GetValue(anObject);
                }
            }

            // --- if we have retrieved something ---
            if (retrievedType != null) // something got retrieved
            {
                string text = string.Empty;
                // Without a format, the member's parameterless ToString is used.
                if (toFormat == string.Empty) //no format info
                {
                    // A null member value throws, because the instance method has no target.
                    text = retrievedType.InvokeMember("ToString",
                    BindingFlags.IgnoreCase |
                    BindingFlags.Instance |
                    BindingFlags.Public |
                    BindingFlags.NonPublic |
                    BindingFlags.InvokeMethod,
                    null,
                    retrievedObject,
                    null) as string;
                }
                else //format info
                {
                    // With a format, the member's type must have ToString(string,
                    // IFormatProvider), for example "{Score:D3}" with Score 7 gives "007".
                    text = retrievedType.InvokeMember("ToString",
                    BindingFlags.IgnoreCase |
                    BindingFlags.Instance |
                    BindingFlags.Public |
                    BindingFlags.NonPublic |
                    BindingFlags.InvokeMethod,
                    null,
                    retrievedObject,
                    new object[] { toFormat, formatProvider }) as string;
                }
                sb.Append(text);
            }
            else //didn't find a property or field with that name, so be gracious and put it back
            {
                // An unknown name is written back with its braces, so the output shows which
                // placeholder failed.
                sb.Append("{");

                sb.Append(g.Value);

                sb.Append("}");
            }
            // Moves past the closing '}' so that the next literal text starts after it.
            startIndex = g.Index + g.Length + 1;
        }
        // Copies any text after the last placeholder.
        if (startIndex < aFormat.Length) //include the rest (end) of the string
        {
            sb.Append(aFormat.Substring(startIndex));
        }

        return sb.ToString();
    }

    #endregion
}
