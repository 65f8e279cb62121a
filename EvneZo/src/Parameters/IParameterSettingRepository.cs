/*
 * Declares storage of parameter values per parameter target in two forms. The plain form keys a
 * value by target alone; the second form also keys each value by an instance of another type.
 */
namespace EvneZo.Parameters
{
    internal interface IParameterSettingRepository<TParameter>
    {
        void Set(ParameterTarget target, TParameter parameter);
        TParameter Get(ParameterTarget target);
    }

    internal interface IParameterSettingRepository<TParameter, TInstance>
    {
        void Set(
            ParameterTarget target, TInstance instance, TParameter parameter);
        TParameter Get(
            ParameterTarget target, TInstance instance);
    }
}
