namespace EvneZo.Printing
{
    /// <summary>
    /// A printer by its id and name. Two printers are the same printer when their names match, so
    /// an installed printer equals the one read back from a parameter.
    /// </summary>
    public struct Printer
    {
        public string Id { get; private set; }
        public string Name { get; private set; }

        public Printer(string id, string name)
            : this()
        {
            Id = id;
            Name = name;
        }

        public override bool Equals(object obj)
        {
            return obj is Printer && string.Equals(((Printer)obj).Name, Name, System.StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).ToUpperInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
