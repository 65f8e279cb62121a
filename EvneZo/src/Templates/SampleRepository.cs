/*
 * Wraps the fields the field repository returns for a target in a SamplePrintable, giving template
 * previews sample content for that target.
 */
using EvneZo;
using EvneZo.Templates.Mock;
using EvneZo.Mapping;
using EvneZo.Printing;
using EvneZo.Printing.Swf;
using EvneZo.Templates.VC;
using EvneZo.Templates.Swf;
using CIA_CSS;
using Bramelio.FMDateTime;
using Bramelio.FMDateTime.VC;
using EvneZo.VC;
using EvneZo.Serialization;
using System.Xml.Serialization;

namespace EvneZo.Templates
{
  public class SampleRepository : ISampleRepository
  {
    IFieldRepository _field_repo;

    public IPrintable GetSample(Target target)
    {
      return new SamplePrintable(_field_repo.GetAll(target));
    }

    public SampleRepository(IFieldRepository fieldRepo)
    {
      _field_repo = fieldRepo;
    }
  }
}
