/*
 * Exposes one method that returns the current date and time as a DateTime value.
 */
namespace EvneZo
{
    using System;

    public interface ICurrentDateTime
    {
        DateTime GetCurrentDateTime();
    }
}
