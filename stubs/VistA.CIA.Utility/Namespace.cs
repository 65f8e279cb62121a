// Stand-in for the vendor library VistA.CIA.Utility: 002 names only its namespace (using lines).
namespace VistA.CIA.Utility
{
    /// <summary>Placeholder so the using lines of the library's namespace compile.</summary>
    public static class UtilityNamespace { }
}
