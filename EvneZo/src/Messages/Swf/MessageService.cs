/*
 * Shows messages via MessageBox; Show takes the text first, then the caption.
 */
using System.Windows.Forms;

namespace EvneZo.Messages.Swf
{
  public class MessageService : IMessageService
  {
    public void ShowMessage(string title, string message)
    {
      MessageBox.Show(message, title);
    }
  }
}
