/*
 * Generic contract that checks a value of type T and reports the outcome as a ValidationResult.
 */
namespace EvneZo.Validation
{
	public interface IValidator<T>
	{
		ValidationResult Validate(T t);
	}
}
