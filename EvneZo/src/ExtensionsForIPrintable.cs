using System;

namespace EvneZo
{
  /// <summary>
  /// Adds extension methods to the IPrintable interface.
  /// </summary>
  internal static class ExtensionsForIPrintable
  {
    private const string NEEDS_REASON_ID = "NeedsReason";
    private const string NEEDS_REASON_TRUE = "True";

    private const string DEA_ID = "DEA";
    private const string DEA_TRUE_PREFIX = "2";
    private const char DEA_TRUE_35_START = '3';
    private const char DEA_TRUE_35_STOP = '6';

    /// <summary>
    /// Returns whether the prescribed medication requires a reason.
    /// </summary>
    public static bool NeedsReason(this IPrintable printable)
    {
      if (printable == null)
      {
        throw new ArgumentNullException("printable");
      }

      // The field may be absent, which is read as "no reason needed".
      IFieldInstance field_instance = printable[NEEDS_REASON_ID];

      // Exact, case-sensitive match; "true" or "TRUE" give false.
      return field_instance != null && field_instance.Text == NEEDS_REASON_TRUE;
    }

    /// <summary>
    /// Returns whether the prescribed medication is Schedule 2.
    /// </summary>
    public static bool IsControlled(this IPrintable printable)
    {
      if (printable == null)
      {
        throw new ArgumentNullException("printable");
      }

      // A missing field means not controlled.
      IFieldInstance field_instance = printable[DEA_ID];

      // Only the first character is tested, so "2" and "2N" both count as controlled.
      return field_instance != null && field_instance.Text.StartsWith(DEA_TRUE_PREFIX);
    }

    /// <summary>
    /// Returns whether the prescribed medication is Schedule 3, 4 or 5.
    /// </summary>
    public static bool IsControlled35(this IPrintable printable)
    {
      if (printable == null)
      {
        throw new ArgumentNullException("printable");
      }

      IFieldInstance field_instance = printable[DEA_ID];
      bool has35 = false;

      // A missing field leaves the result false.
      if (field_instance != null)
      {
        // Tries the prefixes '3', '4' and '5'; the stop character '6' is excluded, so a field
        // starting with "6" is not counted.
        for (char c = DEA_TRUE_35_START; c < DEA_TRUE_35_STOP; ++c)
        {
          if (field_instance.Text.StartsWith(c.ToString()))
          {
            has35 = true;
            break;
          }
        }
      }

      return has35;
    }
  }
}
