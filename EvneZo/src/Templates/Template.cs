/*
 * Holds a print template's font, page size, margins and ordered list of field configurations. The
 * list is private and changed only through add, remove and replace, while Items exposes it for
 * reading. DeepCopy gives an independent template whose field configurations are each copied.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Templates
{
  [Serializable]
  public class Template
  {
    public string FontFamily { get; set; }
    public float FontEmSize { get; set; }
    public float PageWidth { get; set; }
    public float PageHeight { get; set; }
    public float LeftMargin { get; set; }
    public float RightMargin { get; set; }
    public float TopMargin { get; set; }
    public float BottomMargin { get; set; }
    public IEnumerable<FieldConfiguration> Items { get { return _item_configs; } }

    private List<FieldConfiguration> _item_configs = 
      new List<FieldConfiguration>();

    public void AddItemConfiguration(FieldConfiguration itemConfiguration)
    {
      _item_configs.Add(itemConfiguration);
    }

    public void RemoveItemConfiguration(string fieldId)
    {
      // Removes every configuration with this ID, duplicates included; an unknown ID changes
      // nothing.
      _item_configs.RemoveAll(c => c.TemplateItemID == fieldId);
    }

    public void ReplaceItemConfigurations(IEnumerable<FieldConfiguration>  configurations)
    {
      // Copies the sequence into a new list, so later changes to the caller's collection do not
      // reach this template; null throws from the List constructor.
      _item_configs = new List<FieldConfiguration>(configurations);
    }

    public void UpdateFont(string fontFamily, float emSize)
    {
      if (string.IsNullOrEmpty(fontFamily))
      {
        throw new ArgumentNullException("fontFamily");
      }

      if (emSize <= 0)
      {
        throw new ArgumentOutOfRangeException("emSize", "emSize must be greater than 0.");
      }

      // Both checks run before any assignment, so a rejected call leaves the old font intact.
      FontFamily = fontFamily;
      FontEmSize = emSize;
    }

    public Template DeepCopy()
    {
      Template result = new Template();

      // Copied as it is, so a template with no font set copies too.
      result.FontFamily = FontFamily;
      result.FontEmSize = FontEmSize;

      foreach (FieldConfiguration config in _item_configs)
      {
        result.AddItemConfiguration(config.Copy());
      }

      result.PageHeight = PageHeight;
      result.PageWidth = PageWidth;
      result.TopMargin = TopMargin;
      result.BottomMargin = BottomMargin;
      result.LeftMargin = LeftMargin;
      result.RightMargin = RightMargin;

      return result;
    }
  }
}
