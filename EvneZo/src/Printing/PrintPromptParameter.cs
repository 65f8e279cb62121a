/*
 * Holds the print prompt setting; the batch presenter treats null as prompting.
 */
namespace EvneZo.Printing
{
    public class PrintPromptParameter
    {
        public bool? Prompt { get; set; }
    }
}
