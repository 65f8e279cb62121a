/*
 * Declares one method that shows a message given its title and text.
 */
namespace EvneZo.Messages
{
    public interface IMessageService
    {
        void ShowMessage(string title, string message);
    }
}
