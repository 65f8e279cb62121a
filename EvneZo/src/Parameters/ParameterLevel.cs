/*
 * Lists the levels at which a parameter can be set, from all levels down to the current user.
 */
namespace EvneZo.Parameters
{
    public enum ParameterLevel
    {
        All,
        System,
        Package,
        Division,
        Location,
        CurrentUser
    }
}
