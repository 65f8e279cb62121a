/*
 * Fails a print command when any of its items has no template, and otherwise converts true into a
 * passing result.
 */
namespace EvneZo
{
    using System.Linq;
    using EvneZo.Validation;

    internal class PrintCommandValidator : IValidator<PrintCommand>
    {
        public ValidationResult Validate(PrintCommand t)
        {
            var isTemplateMissing = t.Items.Any(i => i.Template == null);
            return isTemplateMissing ? ValidationResult.CreateForFailure("Error loading the requested template(s).") : (ValidationResult)true;
        }
    }
}
