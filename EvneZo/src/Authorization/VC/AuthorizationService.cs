/*
 * Decides administrator rights by asking the injected user object whether it holds one fixed key
 * name.
 */
using CSS_User;

namespace EvneZo.Authorization.VC
{
  public class AuthorizationService : IAuthorizationService
  {
    private const string ADMIN_KEY_NAME = "BEHORX PRINT";
    
    private ICSS_User _user;

    public bool IsAdministrator()
    {
      return _user.HasKey(ADMIN_KEY_NAME);
    }

    public AuthorizationService(ICSS_User user)
    {
      _user = user;
    }
  }
}
