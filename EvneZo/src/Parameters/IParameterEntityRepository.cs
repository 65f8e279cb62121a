/*
 * Returns, for a chosen parameter level, a loader function that takes a string and a direction and
 * yields long-list items.
 */
namespace EvneZo.Parameters
{
    using System;
    using System.Collections.Generic;
    using Bramelio.LongList;

    internal interface IParameterEntityRepository
    {
        Func<
            string,
            Direction,
            IEnumerable<IItem>>
            GetLoader(ParameterLevel level);
    }
}
