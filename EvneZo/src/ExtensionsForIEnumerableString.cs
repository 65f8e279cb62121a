namespace EvneZo
{
    using System.Collections.Generic;
    using System.Linq;
    using MSC.VC.Common;
    using System;
    using System.Collections;

    public static class ExtensionsForIEnumerableString
    {
        /// <summary>
        /// Returns an array suitable for a Remote Procedure Call
        /// as an input parameter list
        /// </summary>
        public static string[] ToRpcArray(this IEnumerable<string> list)
        {
            // Numbers each entry from 1 and joins number and text with a \x01 separator; for
            // example ["a","b"] becomes "1\x01a" and "2\x01b".
            return list.Select((string s, int i) => (i + 1).ToString() + '\x0001' + s).ToArray();
        }

        public static string[] ToRpcArray(this string str)
        {
            // Splits on new lines and drops blank lines before numbering, so numbers stay
            // consecutive.
            return str.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToRpcArray();
        }

        /// <summary>
        /// Splits a delimited string into an IEnumerable of strings
        /// </summary>
        public static IEnumerable<string> ParseMultilineToEnumerable(this string str)
        {
            ArrayList arrList = new ArrayList();
            // CommaTextToList does the splitting, so quoting and delimiter rules follow that
            // helper.
            Utility.CommaTextToList(str, arrList);
            return arrList.Cast<string>();
        }

        /// <summary>
        /// Splits a delimited string and joins the parts with new lines
        /// </summary>
        public static string ParseMultilineToString(this string str)
        {
            return string.Join(Environment.NewLine, ParseMultilineToEnumerable(str).ToArray());
        }
    }
}
