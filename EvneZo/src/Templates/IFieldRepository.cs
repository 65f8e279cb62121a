namespace EvneZo.Templates
{
    using System.Collections.Generic;

    public interface IFieldRepository
    {
        /// <summary>
        /// Returns the fields a template for this target can use.
        /// </summary>
        IEnumerable<Field> GetAll(Target target);
    }
}
