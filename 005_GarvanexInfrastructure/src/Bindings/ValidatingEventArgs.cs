/*
 * Event arguments pairing an error source with its validation result, both set once in the
 * constructor and read-only afterward.
 */
using System;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Infrastructure.Bindings
{
	public class ValidatingEventArgs : EventArgs
	{
		public IErrorSource ErrorSource { get; private set; }
		public ValidationResult ValidationResult { get; private set; }

		public ValidatingEventArgs(IErrorSource errorSource, ValidationResult validationResult)
		{
			ErrorSource = errorSource;
			ValidationResult = validationResult;
		}
	}
}
