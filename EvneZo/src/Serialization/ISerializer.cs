/*
 * Declares a two-way conversion between a value of type T and a string.
 */
namespace EvneZo.Serialization
{
    public interface ISerializer<T>
    {
        T Deserialize(string str);

        string Serialize(T t);
    }
}
