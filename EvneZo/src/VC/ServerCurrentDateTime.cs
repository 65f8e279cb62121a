/*
 * Supplies the current time from the session's host clock rather than the local machine.
 */
using System;
using CIA_CSS;

namespace EvneZo.VC
{
  public class ServerCurrentDateTime : ICurrentDateTime
  {
    private ICSS_Session _session;

    public DateTime GetCurrentDateTime()
    {
      return _session.HostDateTime;
    }

    public ServerCurrentDateTime(ICSS_Session session)
    {
      _session = session;
    }
  }
}
