/*
 * Converts the print prompt setting to and from "1", "0" or null. Deserialize sets Prompt only for
 * exactly "1" or "0". Any other string, including null, leaves Prompt unset, and an unset Prompt
 * serializes back to null.
 */
using EvneZo.Serialization;

namespace EvneZo.Printing
{
    public class PrintPromptParameterSerializer : ISerializer<PrintPromptParameter>
    {
        public PrintPromptParameter Deserialize(string str)
        {
            PrintPromptParameter param = new PrintPromptParameter();
            if (str == "1")
            {
                param.Prompt = true;
            }
            else if (str == "0")
            {
                param.Prompt = false;
            }
            return param;
        }

        public string Serialize(PrintPromptParameter t)
        {
            // An unset Prompt gives null, which the repository sends as "@" (no setting).
            if (!t.Prompt.HasValue)
            {
                return null;
            }
            if (t.Prompt.GetValueOrDefault() == false)
            {
                return "0";
            }
            else
            {
                return "1";
            }
        }
    }
}
