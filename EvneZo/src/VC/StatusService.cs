/*
 * Publishes status text by firing a local "STATUS" event on the session.
 */
using CIA_CSS;

namespace EvneZo.VC
{
  internal class StatusService : IStatusService
  {
    private ICSS_Session _session;

    public void SetStatus(string status)
    {
      _session.EventFireLocal("STATUS", status);
    }

    public StatusService(ICSS_Session session)
    {
      _session = session;
    }
  }
}
