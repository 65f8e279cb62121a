/*
 * Holds a parameter's Id and Name and bases equality and hashing on Id alone, so entities that
 * share an Id but differ in Name count as equal.
 */
namespace EvneZo.Parameters
{
    public class ParameterEntity
    {
        public string Id { get; private set; }
        public string Name { get; private set; }

        public ParameterEntity(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a ParameterEntity becomes null through as, so the comparison
            // returns false.
            return Equals(obj as ParameterEntity);
        }

        public bool Equals(ParameterEntity entity)
        {
            // If parameter is null, return false.
            if (entity == null)
            {
                return false;
            }

            return entity.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
