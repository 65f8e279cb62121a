/*
 * Runs a print command in three steps: validate, map to a PrintDocument, then print. A failed
 * validation is reported to the user and ends without printing, while a failed mapping throws.
 */
using System;
using System.Drawing.Printing;
using EvneZo.Mapping;
using EvneZo.Messages;
using EvneZo.Validation;

namespace EvneZo.Swf
{
  internal class PrintService : IPrintService
  {
    private IMapper<PrintCommand, PrintDocument> _mapper;
    private IValidator<PrintCommand> _print_cmd_validator;
    private IMessageService _msg_svc;

    public void Execute(PrintCommand command)
    {
      var validation_result = _print_cmd_validator.Validate(command);

      // The validation result serves both as the pass/fail test and as the message text shown to
      // the user.
      if (!validation_result)
      {
        _msg_svc.ShowMessage("Print Failed", validation_result);
        return;
      }

      var print_doc = _mapper.Map(command);

      if (print_doc == null)
      {
        throw new ArgumentException("Unknown error printing.", "command");
      }

      print_doc.Print();
    }

    public PrintService(IMapper<PrintCommand, PrintDocument> mapper, IValidator<PrintCommand> printCommandValidator, IMessageService messageService)
    {
      _mapper = mapper;
      _print_cmd_validator = printCommandValidator;
      _msg_svc = messageService;
    }
  }
}
