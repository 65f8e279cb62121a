/*
 * Reads a multiple-per-page flag: only the exact, case-sensitive strings "1" or "MULTIPAGE" give
 * true, and anything else, null included, gives false.
 */
using System.Drawing.Printing;
using EvneZo.Mapping;
using EvneZo.Serialization;
using EvneZo.Templates;
using EvneZo.Validation;

namespace EvneZo.Printing.VC
{
  internal class MultiplePerPageParameterSerializer : ISerializer<MultiplePerPageParameter>
  {
    public MultiplePerPageParameter Deserialize(string str)
    {
      return new MultiplePerPageParameter
      {
        MultiplePerPage = (str == "1" || str == "MULTIPAGE")
      };
    }

    /// <summary>
    /// Reading only; writing the setting back always throws.
    /// </summary>
    public string Serialize(MultiplePerPageParameter t)
    {
      throw new System.NotSupportedException();
    }
  }
}
