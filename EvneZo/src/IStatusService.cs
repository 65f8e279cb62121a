/*
 * Declares one method that sets a status text string.
 */
namespace EvneZo
{
    internal interface IStatusService
    {
        void SetStatus(string status);
    }
}
