/*
 * Chooses a printable's default target: null for no printable, OrderForSignature when IsControlled
 * holds, otherwise Prescription.
 */
using EvneZo.Templates;

namespace EvneZo
{
  internal class DefaultPrintableTargetAutoDetector : IPrintableTargetAutoDetector
  {
    public Target? Detect(IPrintable printable)
    {
      return (printable == null) ? (Target?)null :
        (printable.IsControlled() ? Target.OrderForSignature : Target.Prescription);
    }
  }
}
