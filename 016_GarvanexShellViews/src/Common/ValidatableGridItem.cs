/*
 * Base class for grid rows that pass their validator's findings to the grid's error display.
 * Validate runs the whole-row check. GetPropertyError and GetError fill the grid's ErrorInfo with
 * a critical error when the validator reports one, and leave it untouched otherwise. Each call
 * runs the validator again instead of caching a result.
 */
using System.Linq;
using DevExpress.XtraEditors.DXErrorProvider;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Views.Grids
{
    /// <summary>
    /// A grid row that reports the errors its validator finds to the grid, per property and for
    /// the whole row. Without a validator the row is always valid.
    /// </summary>
    public abstract class ValidatableGridItem : CommandViewModel, IValidatableGridItem
    {
        private readonly IValidator _validator;

        protected ValidatableGridItem(IValidator validator)
        {
            _validator = validator;
        }

        protected IValidator Validator
        {
            get { return _validator; }
        }

        public virtual bool Validate()
        {
            return _validator == null || _validator.Validate(this).IsValid;
        }

        public virtual void GetPropertyError(string propertyName, ErrorInfo info)
        {
            if (_validator == null)
                return;

            var result = _validator.Validate(this, propertyName);
            if (!result.IsValid)
            {
                // Only the first message is shown for a property, even when the validator reports
                // several.
                info.ErrorText = result.ValidationErrors[0].Message;
                info.ErrorType = ErrorType.Critical;
            }
        }

        public virtual void GetError(ErrorInfo info)
        {
            if (_validator == null)
                return;

            var result = _validator.Validate(this);
            if (!result.IsValid)
            {
                // The row error lists every message, one per line. For example, two failures give
                // a two-line tooltip text.
                info.ErrorText = string.Join(System.Environment.NewLine, result.ValidationErrors.Select(x => x.Message));
                info.ErrorType = ErrorType.Critical;
            }
        }
    }
}
