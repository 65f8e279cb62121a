/*
 * Declares a single yes-or-no check of whether the current user is an administrator.
 */
namespace EvneZo.Authorization
{
    public interface IAuthorizationService
    {
        bool IsAdministrator();
    }
}
