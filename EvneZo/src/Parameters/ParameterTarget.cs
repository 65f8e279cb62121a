/*
 * Pairs a parameter level with an optional entity, built only through the factories or by implicit
 * conversion from a level.
 */
namespace EvneZo.Parameters
{
    public class ParameterTarget
    {
        public ParameterLevel Level { get; private set; }

        public ParameterEntity Entity { get; private set; }

        public static ParameterTarget Create(ParameterLevel level)
        {
            return new ParameterTarget { Level = level };
        }

        public static ParameterTarget CreateWithEntity(ParameterLevel level, ParameterEntity entity)
        {
            return new ParameterTarget { Level = level, Entity = entity };
        }

        /// <summary>
        /// Private so that every instance comes from Create, CreateWithEntity or the conversion.
        /// </summary>
        private ParameterTarget()
        {
        }

        /// <summary>
        /// Lets a bare ParameterLevel be passed wherever a ParameterTarget is expected, leaving
        /// Entity unset.
        /// </summary>
        public static implicit operator ParameterTarget(ParameterLevel level)
        {
            return Create(level);
        }
    }
}
