// Stand-in for the vendor's common library MSC.VC.Common: the Utility helpers the parts call.
using System.Collections;
using System.Text;

namespace MSC.VC.Common
{
    public static partial class Utility
    {
        /// <summary>Splits comma text (items joined by commas, quoted with "" where needed) into list.</summary>
        public static void CommaTextToList(string text, ArrayList list)
        {
            list.Clear();
            var item = new StringBuilder();
            bool quoted = false, any = false;
            for (int i = 0; i < (text ?? "").Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') item.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') item.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = any = true;
                else if (c == ',') { list.Add(item.ToString()); item.Clear(); any = false; }
                else { item.Append(c); any = true; }
            }
            if (any || item.Length > 0 || (text ?? "").EndsWith(",")) list.Add(item.ToString());
        }
    }
}
