namespace EvneZo.Validation
{
    /// <summary>
    /// The outcome of a check: true when valid, else false with the message to show. Converts to
    /// bool for the test and to string for the message.
    /// </summary>
    public class ValidationResult
    {
        public bool IsValid { get; private set; }
        public string Message { get; private set; }

        public static ValidationResult CreateForFailure(string message)
        {
            return new ValidationResult { IsValid = false, Message = message };
        }

        public static implicit operator ValidationResult(bool isValid)
        {
            return new ValidationResult { IsValid = isValid, Message = string.Empty };
        }

        public static implicit operator bool(ValidationResult result)
        {
            return !ReferenceEquals(result, null) && result.IsValid;
        }

        public static implicit operator string(ValidationResult result)
        {
            return ReferenceEquals(result, null) ? null : result.Message;
        }
    }
}
