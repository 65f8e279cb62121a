/*
 * Plain, mutable display data for one template field: enabled flag, description, label, line and
 * column.
 */
namespace EvneZo.ViewModels
{
  public class PrintableTemplateViewModel
  {
    public bool Enabled { get;  set; }
    public string Description { get;  set; }
    public string Label { get;  set; }
    public int Line { get;  set; }
    public int Column { get;  set; }
  }
}
