/*
 * Maps each print target to its default printer instance string from a fixed table; targets absent
 * from the table map to null through GetOrDefault's fallback.
 */
using System.Collections.Generic;
using EvneZo.Templates;
using EvneZo.Validation;

namespace EvneZo.Printing.VC
{
  public class TargetToDefaultPrinterInstanceMapper : Mapping.IMapper<Target, string>
  {
    private static readonly Dictionary<Target, string> _map = new Dictionary<Target, string> 
    {
      { Target.Prescription, "2" },
      { Target.OrderForSignature, "4" },
      { Target.Receipt, "5" }      
    };

    public string Map(Target input)
    {
      return _map.GetOrDefault(input, null);
    }
  }
}
