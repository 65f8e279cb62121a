/*
 * Reads printer parameters from caret-separated "id^name" text and writes back only the printer
 * name. Deserialize always returns a new parameter, and for null or empty input its Printer is
 * left unset.
 */
using System;
using EvneZo.Serialization;

namespace EvneZo.Printing
{
  internal class PrinterParameterSerializer<TParameter> : ISerializer<TParameter>
    where TParameter : IPrinterParameter, new()
  {
    private const int ID_INDEX = 0;
    private const int NAME_INDEX = 1;
    
    public TParameter Deserialize(string str)
    {
      TParameter parameter = new TParameter();

      if (!string.IsNullOrEmpty(str))
      {
        // Example: "7^Front" gives id "7" and name "Front", "7" alone leaves the name empty, and
        // fields past the second are ignored.
        string[] parts = str.Split('^');
        string id = string.Empty;
        string name = string.Empty;

        if (parts.Length >= 1)
        {
          id = parts[ID_INDEX];
        }

        if (parts.Length >= 2)
        {
          name = parts[NAME_INDEX];
        }

        parameter.Printer = new Printer(id, name);
      }

      return parameter;
    }

    public string Serialize(TParameter t)
    {
      return (t.Printer != null && !string.IsNullOrEmpty(t.Printer.Value.Name)) ?
              t.Printer.Value.Name : null;
    }
  }
}
