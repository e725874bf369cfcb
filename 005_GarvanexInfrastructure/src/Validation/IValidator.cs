/*
 * Declares a validator contract that checks a whole object or one named property and returns a
 * ValidationResult, plus an error source that raises two validation events and exposes its last
 * result and its data object sources.
 */
using System;
using System.Collections.Generic;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Infrastructure.Validation
{
    public interface IValidator
    {
        ValidationResult Validate(object @object);

        ValidationResult Validate(object @object, string propertyName);
    }

}

namespace Garvanex.Infrastructure.Bindings
{
    using Garvanex.Infrastructure.Validation;

    /// <summary>An object that validates itself and reports the result (ValidatableViewModel).</summary>
    public interface IErrorSource
    {
        event EventHandler Validated;

        event EventHandler ValidationError;

        ValidationResult LastValidationResult { get; }

        IEnumerable<DataObjectSource> GetDataObjectSources();
    }
}
