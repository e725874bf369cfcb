/*
 * Holds the validity flag and the list of errors from one validation run.
 */
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Validation
{
    public class ValidationResult
    {
        public ValidationResult(bool isValid, IEnumerable<ValidationError> validationErrors)
        {
            IsValid = isValid;
            // isValid is taken as given rather than derived from the errors, which are copied into
            // a new list, with null becoming empty.
            ValidationErrors = validationErrors != null ? new List<ValidationError>(validationErrors) : new List<ValidationError>();
        }

        public bool IsValid { get; private set; }

        public IList<ValidationError> ValidationErrors { get; private set; }

        public void AddError(ValidationError error)
        {
            // Adding any error makes the result invalid.
            IsValid = false;
            ValidationErrors.Add(error);
        }
    }
}
