/*
 * Declares a generic one-way conversion from an input type to an output type.
 */
namespace EvneZo.Mapping
{
    public interface IMapper<TInput, TOutput>
    {
        TOutput Map(TInput input);
    }
}
