/*
 * Builds a parameter string from a target by taking its level's entity string and, when an entity
 * is set, appending ".`" and the entity id; a null target throws ArgumentNullException.
 */
namespace EvneZo.Parameters.VC {
    using System;

    public static class ExtensionsForParameterTarget {
        public static string ToParameterString(this ParameterTarget target) {
            if (target == null) {
                throw new ArgumentNullException("target");
            }
            string str = ExtensionsForParameterLevel.ToParameterEntity(target.Level);
            if (target.Entity != null) {
                // For example, if the level maps to X and Entity.Id is 42, the result is "X.`42".
                str = str + ".`" + target.Entity.Id;
            }
            return str;
        }
    }
}
